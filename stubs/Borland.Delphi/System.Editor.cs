// Stands in for the parts of Borland's Delphi for .NET runtime (Borland.Delphi.dll) that only the
// editor uses: the attributes TAliasType, TIdentifier and MessageMethod, LongBool, the System unit's
// Assert/_Assert, and the namespaces the editor's files import.
using System;

namespace Borland.Delphi
{
	/// <summary>Names the Delphi class-reference type a method returns.</summary>
	[AttributeUsage(AttributeTargets.ReturnValue | AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public sealed class TAliasTypeAttribute : Attribute
	{
		public TAliasTypeAttribute(Type AAliasType)
		{
		}
	}

	/// <summary>Names the Delphi identifier of a member (for example a CreateNew constructor).</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
	public sealed class TIdentifierAttribute : Attribute
	{
		public TIdentifierAttribute(string AIdentifier)
		{
		}
	}

	/// <summary>Marks a message method: the handler of window message Msg.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class MessageMethodAttribute : Attribute
	{
		public readonly int Msg;

		public MessageMethodAttribute(int AMsg)
		{
			Msg = AMsg;
		}
	}

	/// <summary>A 32-bit Windows BOOL: zero is false, anything else true.</summary>
	public struct LongBool
	{
		public int Value;

		public static implicit operator LongBool(bool AValue)
		{
			LongBool Result;
			Result.Value = AValue ? -1 : 0;
			return Result;
		}

		public static implicit operator bool(LongBool AValue)
		{
			return AValue.Value != 0;
		}
	}
}

namespace Borland.Delphi.Units
{
	public partial class System
	{
		/// <summary>Raises EAssertionFailed with Msg when Condition is false.</summary>
		public static void Assert(bool Condition, string Msg)
		{
			if (!Condition)
				throw new Borland.Vcl.EAssertionFailed(Msg);
		}

		/// <summary>Raises EAssertionFailed for a failed assertion at FileName, line LineNumber.</summary>
		public static void _Assert(string Msg, string FileName, int LineNumber)
		{
			__na9e2653a6652c9751c5e0669(Msg, FileName, LineNumber);
		}
	}
}

// Namespaces the editor's files import (each needs a type to exist).
namespace Borland.Delphi.System { public static class __NamespaceSystem { } }
namespace Borland.Delphi.Classes { public static class __NamespaceClasses { } }
namespace Borland.Delphi.Graphics { public static class __NamespaceGraphics { } }
namespace Borland.Delphi.Forms { public static class __NamespaceForms { } }
namespace Borland.Delphi.Windows { public static class __NamespaceWindows { } }
namespace Borland.Delphi.SysTypes { public static class __NamespaceSysTypes { } }
namespace Borland.Delphi.RTL { public static class __NamespaceRTL { } }
namespace Borland.Vcl.CompLib { public static class __NamespaceCompLib { } }
namespace Borland.Vcl.IO { public static class __NamespaceIO { } }
namespace Borland.Vcl.Design { public static class __NamespaceDesign { } }
namespace Borland.Vcl.ComCtrls { public static class __NamespaceComCtrls { } }
namespace Borland.Vcl.Dialogs { public static class __NamespaceDialogs { } }
namespace Borland.Vcl.StdCtrls { public static class __NamespaceStdCtrls { } }
namespace Borland.Vcl.Mask { public static class __NamespaceMask { } }
namespace Borland.VCLActnBand { public static class __NamespaceVCLActnBand { } }
