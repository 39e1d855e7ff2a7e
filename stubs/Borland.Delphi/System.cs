// Stands in for Borland's Delphi for .NET runtime library (Borland.Delphi.dll): the Delphi object
// model (class references, TObject helpers, unit attributes) and the System unit routines that the
// projects call. Written from the callers only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Borland.Delphi
{
	/// <summary>Names the Delphi unit a type was declared in.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public sealed class TUnitNameAttribute : Attribute
	{
		public TUnitNameAttribute(string unitName)
		{
		}
	}

	/// <summary>Marks a method with its Delphi method kind (4 = class method).</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
	public sealed class TMethodAttribute : Attribute
	{
		public TMethodAttribute(uint kind)
		{
		}
	}

	/// <summary>
	/// A class reference: one object per class, telling the class it stands for and the class
	/// reference of its parent.
	/// </summary>
	public class _TClass
	{
		protected internal RuntimeTypeHandle FInstanceTypeHandle;
		protected internal __na21253d601aa31a4612b438b FClassParent;

		public Type InstanceType
		{
			get { return Type.GetTypeFromHandle(FInstanceTypeHandle); }
		}
	}

	/// <summary>
	/// Base of every class reference (metaclass) object. Each Delphi class carries a nested
	/// subclass of this whose single instance is kept in a static field of that subclass.
	/// </summary>
	public class __na21253d601aa31a4612b438b : _TClass
	{
		private static readonly Dictionary<Type, __na21253d601aa31a4612b438b> FClassRefs = new Dictionary<Type, __na21253d601aa31a4612b438b>();

		/// <summary>
		/// The class reference of a type: the single instance of the nested class reference
		/// type that stands for it, or, for a type that declares none, one made here.
		/// </summary>
		public static __na21253d601aa31a4612b438b Of(Type type)
		{
			lock (FClassRefs)
			{
				__na21253d601aa31a4612b438b result;
				if (!FClassRefs.TryGetValue(type, out result))
				{
					result = FindDeclared(type);
					if (result == null)
					{
						result = new __na21253d601aa31a4612b438b();
						result.FInstanceTypeHandle = type.TypeHandle;
						if (type.BaseType != null)
						{
							result.FClassParent = Of(type.BaseType);
						}
					}
					FClassRefs[type] = result;
				}
				return result;
			}
		}

		private static __na21253d601aa31a4612b438b FindDeclared(Type type)
		{
			foreach (Type nested in type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!typeof(__na21253d601aa31a4612b438b).IsAssignableFrom(nested) || nested.IsAbstract || nested.ContainsGenericParameters)
				{
					continue;
				}
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
				foreach (FieldInfo field in nested.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					__na21253d601aa31a4612b438b value = field.GetValue(null) as __na21253d601aa31a4612b438b;
					if (value != null && value.GetType() == nested && value.FInstanceTypeHandle.Equals(type.TypeHandle))
					{
						return value;
					}
				}
			}
			return null;
		}
	}

	/// <summary>The TObject methods every Delphi class has, for .NET objects.</summary>
	public static partial class TObjectHelper
	{
		public static void Free(object Self)
		{
			IDisposable disposable = Self as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		public static __na21253d601aa31a4612b438b ClassType(object Self)
		{
			return __na21253d601aa31a4612b438b.Of(Self.GetType());
		}

		public static string ClassName(_TClass Self)
		{
			return Self.InstanceType.Name;
		}

		public static bool ClassNameIs(_TClass Self, string Name)
		{
			return string.Compare(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public static __na21253d601aa31a4612b438b ClassParent(_TClass Self)
		{
			if (Self.FClassParent != null)
			{
				return Self.FClassParent;
			}
			Type parent = Self.InstanceType.BaseType;
			return parent == null ? null : __na21253d601aa31a4612b438b.Of(parent);
		}

		public static Type ClassInfo(_TClass Self)
		{
			return Self.InstanceType;
		}

		public static bool InheritsFrom(_TClass Self, _TClass AClass)
		{
			return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType);
		}

		public static MemberInfo MethodAddress(_TClass Self, string AName)
		{
			return Self.InstanceType.GetMethod(AName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
		}

		public static string MethodName(_TClass Self, MemberInfo ACode)
		{
			return ACode == null ? "" : ACode.Name;
		}

		public static object FieldAddress(object Self, string AName)
		{
			return Self.GetType().GetField(AName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
		}

		/// <summary>
		/// Delphi message dispatch: a TMessage goes to the most derived method marked
		/// [MessageMethod] with its number; with no such method, to DefaultHandler, which does
		/// nothing.
		/// </summary>
		public static void Dispatch(object Self, ref object Message)
		{
			if (!(Message is Borland.Vcl.TMessage))
				return;
			int msg = ((Borland.Vcl.TMessage)Message).Msg;
			for (Type type = Self.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					MessageMethodAttribute attribute = (MessageMethodAttribute)Attribute.GetCustomAttribute(method, typeof(MessageMethodAttribute), false);
					if (attribute != null && attribute.Msg == msg)
					{
						object[] args = new object[] { Message };
						method.Invoke(Self, args);
						Message = args[0];
						return;
					}
				}
			}
		}
	}
}

namespace Borland.Delphi.Units
{
	using Borland.Delphi;

	/// <summary>The routines of Delphi's System unit that the projects call.</summary>
	public partial class System
	{
		/// <summary>The exception being handled (Delphi's ExceptObject slot).</summary>
		public static Exception __n27183e02080b4dd4d85181a9;

		/// <summary>Delphi string comparison: ordinal, &lt;0, 0 or &gt;0.</summary>
		public static int __n5c13c701d68c16d38d30a747(string left, string right)
		{
			return string.CompareOrdinal(left ?? "", right ?? "");
		}

		/// <summary>A char as a one-char string.</summary>
		public static string __n52585a4b315c98648166f32b(char ch)
		{
			return new string(ch, 1);
		}

		/// <summary>The class reference of an object (its ClassType).</summary>
		public static __na21253d601aa31a4612b438b __nef0726f7190bd53527b35cfc(object instance)
		{
			return TObjectHelper.ClassType(instance);
		}

		/// <summary>Reports a failed assertion with its source file and line.</summary>
		public static void __na9e2653a6652c9751c5e0669(string message, string fileName, int lineNumber)
		{
			throw new Borland.Vcl.EAssertionFailed(message + " (" + fileName + ", line " + lineNumber.ToString() + ")");
		}
	}

}
