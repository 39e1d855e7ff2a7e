// Stands in for the VCL's form streaming (TReader reading a form's or frame's text .dfm when the form
// or frame is constructed): parses the Delphi text form embedded beside the unit, creates the
// components, sets their names, fields, parents and properties, and binds the events to the root's
// methods by name. Written from the .dfm text format and from what the editor's forms need.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SWFControl = System.Windows.Forms.Control;

namespace Borland.Vcl
{
	public static class TDfmStreaming
	{
		private const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<string, Type> FTypes = new Dictionary<string, Type>();
		private static readonly Dictionary<Type, Dictionary<string, MemberInfo>> FMembers = new Dictionary<Type, Dictionary<string, MemberInfo>>();

		/// <summary>A fault in a .dfm or a member it names that the classes lack; the message names the dfm, line, component and property.</summary>
		private sealed class EDfmError : InvalidOperationException
		{
			public EDfmError(string Msg, Exception Inner) : base(Msg, Inner) { }
		}

		/// <summary>Reads the .dfm of the root's class (its ancestors' first) into the root.</summary>
		public static void Load(object root)
		{
			List<Type> Chain = new List<Type>();
			for (Type t = root.GetType(); t != null && t.Assembly != typeof(TDfmStreaming).Assembly && t != typeof(object); t = t.BaseType)
				Chain.Insert(0, t);
			TLoader Loader = null;
			foreach (Type t in Chain)
			{
				string Name;
				string Text = FindDfm(t, out Name);
				if (Text == null)
					continue;
				if (Loader == null)
					Loader = new TLoader(root);
				Loader.Apply(new TParser(Text, Name).ReadObject(), Name);
			}
			if (Loader != null)
				Loader.Finish();
		}

		/// <summary>The text of the .dfm named after the type's unit, or null.</summary>
		private static string FindDfm(Type t, out string Name)
		{
			List<string> Names = new List<string>();
			foreach (CustomAttributeData a in CustomAttributeData.GetCustomAttributes(t))
				if (a.AttributeType.Name == "TUnitNameAttribute" && a.ConstructorArguments.Count > 0 && a.ConstructorArguments[0].Value is string)
					Names.Add((string)a.ConstructorArguments[0].Value);
			string Short = t.Name.StartsWith("T") ? t.Name.Substring(1) : t.Name;
			Names.Add(string.IsNullOrEmpty(t.Namespace) ? Short : t.Namespace + "." + Short);
			Names.Add(t.FullName);
			string[] Resources = t.Assembly.GetManifestResourceNames();
			foreach (string n in Names)
				foreach (string r in Resources)
					if (string.Equals(r, n + ".dfm", StringComparison.OrdinalIgnoreCase))
					{
						Name = r;
						using (StreamReader Reader = new StreamReader(t.Assembly.GetManifestResourceStream(r), Encoding.UTF8, true))
							return Reader.ReadToEnd();
					}
			Name = null;
			return null;
		}

		// ---- parsed form ----

		private sealed class TDfmObject
		{
			public string Kind, Name, ClassName;
			public int Line;
			public List<TDfmProperty> Properties = new List<TDfmProperty>();
			public List<TDfmObject> Children = new List<TDfmObject>();
		}

		private sealed class TDfmProperty
		{
			public string Path;
			public object Value;
			public int Line;
		}

		private sealed class TDfmIdent { public string Name; public override string ToString() { return Name; } }
		private sealed class TDfmSet { public List<object> Items = new List<object>(); }
		private sealed class TDfmList { public List<object> Items = new List<object>(); }
		private sealed class TDfmCollection { public List<List<TDfmProperty>> Items = new List<List<TDfmProperty>>(); }
		private sealed class TDfmBinary { }

		private sealed class TParser
		{
			private readonly string FText, FName;
			private int FPos, FLine = 1;
			private object FToken;	// string ident, TDfmString, long, double, char symbol or null at the end
			private int FTokenLine;

			private sealed class TDfmString { public string Value; }

			public TParser(string AText, string AName)
			{
				FText = AText;
				FName = AName;
				Next();
			}

			private Exception Error(string Msg)
			{
				return new FormatException(string.Format("{0}({1}): {2}", FName, FTokenLine, Msg));
			}

			private char Peek(int Offset) { return FPos + Offset < FText.Length ? FText[FPos + Offset] : '\0'; }

			private void Next()
			{
				for (;;)
				{
					while (FPos < FText.Length && char.IsWhiteSpace(FText[FPos]))
					{
						if (FText[FPos] == '\n')
							FLine++;
						FPos++;
					}
					if (Peek(0) == '/' && Peek(1) == '/')
						while (FPos < FText.Length && FText[FPos] != '\n')
							FPos++;
					else
						break;
				}
				FTokenLine = FLine;
				if (FPos >= FText.Length)
				{
					FToken = null;
					return;
				}
				char c = FText[FPos];
				if (char.IsLetter(c) || c == '_')
				{
					int Start = FPos;
					while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '_' || FText[FPos] == '.' && FPos + 1 < FText.Length && (char.IsLetter(FText[FPos + 1]) || FText[FPos + 1] == '_')))
						FPos++;
					FToken = FText.Substring(Start, FPos - Start);
				}
				else if (c == '\'' || c == '#')
				{
					StringBuilder Result = new StringBuilder();
					while (Peek(0) == '\'' || Peek(0) == '#')
						if (FText[FPos] == '#')
						{
							FPos++;
							int Start = FPos;
							bool Hex = Peek(0) == '$';
							if (Hex)
								Start = ++FPos;
							while (FPos < FText.Length && Uri.IsHexDigit(FText[FPos]) && (Hex || char.IsDigit(FText[FPos])))
								FPos++;
							if (FPos == Start)
								throw Error("character code expected after #");
							Result.Append((char)int.Parse(FText.Substring(Start, FPos - Start), Hex ? NumberStyles.HexNumber : NumberStyles.Integer, CultureInfo.InvariantCulture));
						}
						else
						{
							FPos++;
							for (;;)
							{
								if (FPos >= FText.Length || FText[FPos] == '\n')
									throw Error("unterminated string");
								if (FText[FPos] == '\'')
								{
									if (Peek(1) != '\'')
										break;
									FPos++;
								}
								Result.Append(FText[FPos++]);
							}
							FPos++;
						}
					FToken = new TDfmString { Value = Result.ToString() };
				}
				else if (char.IsDigit(c) || c == '$' || (c == '-' || c == '+') && (char.IsDigit(Peek(1)) || Peek(1) == '$'))
				{
					bool Negative = c == '-';
					if (c == '-' || c == '+')
						FPos++;
					int Start = FPos;
					if (FText[FPos] == '$')
					{
						Start = ++FPos;
						while (FPos < FText.Length && Uri.IsHexDigit(FText[FPos]))
							FPos++;
						long Value = long.Parse(FText.Substring(Start, FPos - Start), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
						FToken = Negative ? -Value : Value;
						return;
					}
					bool Float = false;
					while (FPos < FText.Length && (char.IsDigit(FText[FPos]) || FText[FPos] == '.' && char.IsDigit(Peek(1))
						|| (FText[FPos] == 'e' || FText[FPos] == 'E') && (char.IsDigit(Peek(1)) || (Peek(1) == '-' || Peek(1) == '+') && char.IsDigit(Peek(2)))))
					{
						if (!char.IsDigit(FText[FPos]))
						{
							Float = true;
							if (FText[FPos] != '.')
								FPos++;
						}
						FPos++;
					}
					string s = FText.Substring(Start, FPos - Start);
					if (Float && FPos < FText.Length && "scdSCD".IndexOf(FText[FPos]) >= 0)
						FPos++;	// single, currency or date suffix
					if (Float)
						FToken = (Negative ? -1 : 1) * double.Parse(s, CultureInfo.InvariantCulture);
					else
						FToken = (Negative ? -1 : 1) * long.Parse(s, CultureInfo.InvariantCulture);
				}
				else
				{
					FToken = c;
					FPos++;
				}
			}

			private bool IsIdent(string Name) { return FToken is string && string.Equals((string)FToken, Name, StringComparison.OrdinalIgnoreCase); }
			private bool IsSymbol(char c) { return FToken is char && (char)FToken == c; }
			/// <summary>Skips the index in brackets ([0]) that may follow an object's or collection item's name.</summary>
			private void SkipIndex() { if (IsSymbol('[')) { Next(); Next(); Expect(']'); } }

			private string ReadIdent()
			{
				string Result = FToken as string;
				if (Result == null)
					throw Error("identifier expected");
				Next();
				return Result;
			}

			private void Expect(char c)
			{
				if (!IsSymbol(c))
					throw Error("'" + c + "' expected");
				Next();
			}

			public TDfmObject ReadObject()
			{
				TDfmObject Result = new TDfmObject { Line = FTokenLine };
				if (!(IsIdent("object") || IsIdent("inherited") || IsIdent("inline")))
					throw Error("object, inherited or inline expected");
				Result.Kind = ReadIdent().ToLowerInvariant();
				Result.ClassName = ReadIdent();
				if (IsSymbol(':'))
				{
					Next();
					Result.Name = Result.ClassName;
					Result.ClassName = ReadIdent();
				}
				else if (Result.Kind != "object")
				{
					Result.Name = Result.ClassName;	// "inherited Name" without the class
					Result.ClassName = null;
				}
				SkipIndex();
				while (!IsIdent("end"))
					if (IsIdent("object") || IsIdent("inherited") || IsIdent("inline"))
						Result.Children.Add(ReadObject());
					else
						Result.Properties.Add(ReadProperty());
				Next();
				return Result;
			}

			private TDfmProperty ReadProperty()
			{
				TDfmProperty Result = new TDfmProperty { Line = FTokenLine };
				Result.Path = ReadIdent();
				Expect('=');
				Result.Value = ReadValue();
				return Result;
			}

			private object ReadValue()
			{
				object Result = FToken;
				if (FToken is TDfmString)
				{
					string s = ((TDfmString)FToken).Value;
					Next();
					while (IsSymbol('+'))
					{
						Next();
						if (!(FToken is TDfmString))
							throw Error("string expected after +");
						s += ((TDfmString)FToken).Value;
						Next();
					}
					return s;
				}
				if (FToken is long || FToken is double)
				{
					Next();
					return Result;
				}
				if (FToken is string)
				{
					Next();
					return new TDfmIdent { Name = (string)Result };
				}
				if (IsSymbol('['))
				{
					TDfmSet Set = new TDfmSet();
					Next();
					while (!IsSymbol(']'))
					{
						Set.Items.Add(ReadValue());
						if (IsSymbol(','))
							Next();
						else if (!IsSymbol(']'))
							throw Error("',' or ']' expected");
					}
					Next();
					return Set;
				}
				if (IsSymbol('('))
				{
					TDfmList List = new TDfmList();
					Next();
					while (!IsSymbol(')'))
						List.Items.Add(ReadValue());
					Next();
					return List;
				}
				if (IsSymbol('<'))
				{
					TDfmCollection Collection = new TDfmCollection();
					Next();
					while (!IsSymbol('>'))
					{
						if (!IsIdent("item"))
							throw Error("item expected");
						Next();
						SkipIndex();
						List<TDfmProperty> Item = new List<TDfmProperty>();
						while (!IsIdent("end"))
							Item.Add(ReadProperty());
						Next();
						Collection.Items.Add(Item);
					}
					Next();
					return Collection;
				}
				// The braced block is only skipped up to the next closing brace, counting its
				// newlines so later error messages keep correct line numbers. Its bytes are never
				// read, unlike the VCL's reader.
				if (IsSymbol('{'))
				{
					int End = FText.IndexOf('}', FPos);
					if (End < 0)
						throw Error("unterminated binary data");
					for (int i = FPos; i < End; i++)
						if (FText[i] == '\n')
							FLine++;
					FPos = End + 1;
					Next();
					return new TDfmBinary();
				}
				throw Error(FToken == null ? "unexpected end of file" : "value expected");
			}
		}

		// ---- applying a parsed form to the root ----

		private sealed class TLoader
		{
			private readonly object FRoot;
			private string FRootName, FDfmName;
			private readonly Dictionary<string, object> FComponents = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			private readonly List<object> FLoaded = new List<object>();
			private readonly List<TFixup> FFixups = new List<TFixup>();
			private readonly Dictionary<string, Delegate> FEventHandlers = new Dictionary<string, Delegate>();
			private readonly Dictionary<object, int> FIds = new Dictionary<object, int>();

			public TLoader(object ARoot)
			{
				FRoot = ARoot;
				SWFControl c = FRoot as SWFControl;
				if (c != null)
					c.SuspendLayout();
			}

			private Exception Error(int Line, string Component, string Property, string Msg, Exception Inner = null)
			{
				return new EDfmError(string.Format("{0}({1}): {2}{3}: {4}", FDfmName, Line, Component,
					Property == null ? "" : "." + Property, Msg), Inner);
			}

			public void Apply(TDfmObject Node, string DfmName)
			{
				FDfmName = DfmName;
				if (FRootName == null)
				{
					FRootName = Node.Name;
					if (Node.Name != null)
					{
						MemberInfo m = FindMember(FRoot.GetType(), "Name");
						if (m != null && string.IsNullOrEmpty(GetValue(FRoot, m) as string) && CanWrite(m))
							SetValue(FRoot, m, Node.Name);
					}
					FLoaded.Add(FRoot);
				}
				ApplyProperties(FRoot, Node.Properties, Node.Name);
				foreach (TDfmObject Child in Node.Children)
					ApplyChild(Child, FRoot, FRoot);
			}

			/// <summary>Creates or finds the component of a nested block, then reads its properties and children.</summary>
			private void ApplyChild(TDfmObject Node, object Parent, object Scope)
			{
				object Instance;
				if (Node.Kind == "inherited")
				{
					Instance = FindComponent(Scope, Node.Name);
					if (Instance == null)
						throw Error(Node.Line, Node.Name, null, "inherited component not found in the ancestor");
				}
				else
				{
					Type t = ResolveType(Node.ClassName);
					if (t == null)
						throw Error(Node.Line, Node.Name, null, "class " + Node.ClassName + " not found");
					try
					{
						ConstructorInfo Ctor = null;
						foreach (ConstructorInfo c in t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						{
							ParameterInfo[] p = c.GetParameters();
							// The VCL always creates a streamed component through its
							// Create(AOwner) constructor with the root as owner. This stub prefers
							// a one-parameter constructor that takes the root, and otherwise falls
							// back to a parameterless one, which leaves the component without that
							// owner.
							if (p.Length == 1 && p[0].ParameterType.IsInstanceOfType(FRoot))
								Ctor = c;
							else if (p.Length == 0 && Ctor == null)
								Ctor = c;
						}
						if (Ctor == null)
							throw new MissingMethodException(t.FullName + " has neither an (AOwner) nor a parameterless constructor");
						Instance = Ctor.Invoke(Ctor.GetParameters().Length == 1 ? new object[] { FRoot } : new object[0]);
					}
					catch (TargetInvocationException E)
					{
						throw Error(Node.Line, Node.Name, null, "creating " + Node.ClassName + " failed: " + E.InnerException.Message, E.InnerException);
					}
					if (Node.Name != null)
					{
						MemberInfo m = FindMember(t, "Name");
						if (m != null && CanWrite(m))
							SetValue(Instance, m, Node.Name);
						FComponents[Node.Name] = Instance;
						FieldInfo f = FindField(FRoot.GetType(), Node.Name);
						if (f != null)
						{
							if (!f.FieldType.IsInstanceOfType(Instance))
								throw Error(Node.Line, Node.Name, null, string.Format("field type {0} does not take a {1}", f.FieldType.Name, t.Name));
							f.SetValue(FRoot, Instance);
						}
					}
					SetParent(Instance, Parent, Node);
					FLoaded.Add(Instance);
				}
				ApplyProperties(Instance, Node.Properties, Node.Name ?? Node.ClassName);
				foreach (TDfmObject Child in Node.Children)
					ApplyChild(Child, Instance, Node.Kind == "inline" ? Instance : Scope);
			}

			private void SetParent(object Instance, object Parent, TDfmObject Node)
			{
				if (Parent == FRoot && !(Instance is SWFControl))
					return;
				MethodInfo SetParentComponent = FindMethod(Instance.GetType(), "SetParentComponent", 1);
				MemberInfo m = FindMember(Instance.GetType(), "Parent");
				try
				{
					if (SetParentComponent != null && SetParentComponent.GetParameters()[0].ParameterType.IsInstanceOfType(Parent))
						SetParentComponent.Invoke(Instance, new object[] { Parent });
					else if (m != null && CanWrite(m) && MemberType(m).IsInstanceOfType(Parent))
						SetValue(Instance, m, Parent);
					else if (Instance is SWFControl && Parent is SWFControl)
						((SWFControl)Instance).Parent = (SWFControl)Parent;
				}
				catch (TargetInvocationException E)
				{
					throw Error(Node.Line, Node.Name, "Parent", E.InnerException.Message, E.InnerException);
				}
			}

			/// <summary>The component of that name: one read so far, or one the scope (the root or an inline frame) holds.</summary>
			private object FindComponent(object Scope, string Name)
			{
				object Result;
				if (Scope == FRoot && FComponents.TryGetValue(Name, out Result))
					return Result;
				if (Scope == FRoot && string.Equals(Name, FRootName, StringComparison.OrdinalIgnoreCase))
					return FRoot;
				FieldInfo f = FindField(Scope.GetType(), Name);
				if (f != null && f.GetValue(Scope) != null)
					return f.GetValue(Scope);
				MethodInfo Find = FindMethod(Scope.GetType(), "FindComponent", 1);
				if (Find != null && Find.GetParameters()[0].ParameterType == typeof(string) && (Result = Find.Invoke(Scope, new object[] { Name })) != null)
					return Result;
				SWFControl c = Scope as SWFControl;
				if (c != null)
				{
					SWFControl[] Found = c.Controls.Find(Name, true);
					if (Found.Length > 0)
						return Found[0];
				}
				return null;
			}

			private void ApplyProperties(object Instance, List<TDfmProperty> Properties, string Component)
			{
				foreach (TDfmProperty p in Properties)
				{
					try
					{
						SetPath(Instance, p.Path.Split('.'), 0, p, Component);
					}
					catch (TargetInvocationException E)
					{
						throw Error(p.Line, Component, p.Path, E.InnerException.Message, E.InnerException);
					}
					catch (Exception E) when (!(E is EDfmError))
					{
						throw Error(p.Line, Component, p.Path, E.Message, E);
					}
				}
			}

			private void SetPath(object Instance, string[] Path, int Index, TDfmProperty p, string Component)
			{
				string Name = Path[Index];
				MemberInfo m = FindMember(Instance.GetType(), Name);
				bool Last = Index == Path.Length - 1;
				if (m == null)
				{
					// A property in braces whose name matches no member is passed over silently,
					// and one that does match is dropped in Assign. Unlike the VCL, which hands
					// such binary data to the component's defined-property readers (for example a
					// picture's or image list's stored data), this stub never loads that data, so
					// such properties keep their constructed defaults.
					if (p.Value is TDfmBinary)
						return;
					throw Error(p.Line, Component, p.Path, string.Format("{0} has no property {1}", Instance.GetType().Name, Name));
				}
				if (Last || Index == Path.Length - 2 && Path[Index + 1] == "Strings" && p.Value is TDfmList && FindMember(MemberType(m), "Strings") == null)
				{
					Assign(Instance, m, p.Value, p, Component);
					return;
				}
				object Value = GetValue(Instance, m);
				if (Value == null)
					throw Error(p.Line, Component, p.Path, Name + " is nil");
				SetPath(Value, Path, Index + 1, p, Component);
				if (Value.GetType().IsValueType)
					SetValue(Instance, m, Value);
			}

			private void Assign(object Instance, MemberInfo m, object Value, TDfmProperty p, string Component)
			{
				Type t = MemberType(m);
				if (Value is TDfmBinary)
					return;
				if (typeof(Delegate).IsAssignableFrom(t))
				{
					BindEvent(Instance, m, t, Value, p, Component);
					return;
				}
				if (Value is TDfmList)
				{
					object List = GetValue(Instance, m);
					if (List == null)
						throw Error(p.Line, Component, p.Path, "the list is nil");
					AddStrings(List, (TDfmList)Value);
					return;
				}
				if (Value is TDfmCollection)
				{
					object Collection = GetValue(Instance, m);
					if (Collection == null)
						throw Error(p.Line, Component, p.Path, "the collection is nil");
					FillCollection(Collection, (TDfmCollection)Value, p, Component);
					return;
				}
				if (!CanWrite(m))
					throw Error(p.Line, Component, p.Path, "the property is read-only");
				object Converted;
				if (TryConvert(Value, t, out Converted))
				{
					SetValue(Instance, m, Converted);
					return;
				}
				TDfmIdent Ident = Value as TDfmIdent;
				if (Ident != null && !t.IsValueType && t != typeof(string))
				{
					if (string.Equals(Ident.Name, "nil", StringComparison.OrdinalIgnoreCase))
						SetValue(Instance, m, null);
					else
					{
						// The stored exception carries only the place (dfm, line, component and
						// property) with an empty message. Finish appends the actual reason to it
						// when the reference cannot be resolved.
						FFixups.Add(new TFixup { Name = Ident.Name, Instance = Instance, Member = m, Error = Error(p.Line, Component, p.Path, "") });
					}
					return;
				}
				throw Error(p.Line, Component, p.Path, string.Format("cannot assign {0} to a {1}", Describe(Value), t.Name));
			}

			/// <summary>A reference to a component, set once the whole form is read.</summary>
			private sealed class TFixup
			{
				public string Name;
				public object Instance;
				public MemberInfo Member;
				public Exception Error;	// names the place
			}

			private void BindEvent(object Instance, MemberInfo m, Type t, object Value, TDfmProperty p, string Component)
			{
				TDfmIdent Ident = Value as TDfmIdent;
				if (Ident == null)
					throw Error(p.Line, Component, p.Path, "a method name is expected");
				Delegate Handler = null;
				if (!string.Equals(Ident.Name, "nil", StringComparison.OrdinalIgnoreCase))
				{
					bool Found = false;
					for (int Pass = 0; Pass < 2 && Handler == null; Pass++)
						for (Type c = FRoot.GetType(); c != null && Handler == null; c = c.BaseType)
							foreach (MethodInfo mi in c.GetMethods(AllInstance))
								if (string.Equals(mi.Name, Ident.Name, Pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase))
								{
									Found = true;
									if ((Handler = Delegate.CreateDelegate(t, FRoot, mi, false)) != null)
										break;
								}
					if (Handler == null)
						throw Error(p.Line, Component, p.Path, Found
							? string.Format("method {0}.{1} does not match {2}", FRoot.GetType().Name, Ident.Name, t.Name)
							: string.Format("method {0} not found in {1}", Ident.Name, FRoot.GetType().Name));
				}
				EventInfo e = m as EventInfo;
				if (e == null)
				{
					SetValue(Instance, m, Handler);
					return;
				}
				string Key = IdOf(Instance) + "." + e.Name;
				Delegate Old;
				if (FEventHandlers.TryGetValue(Key, out Old))
					e.RemoveEventHandler(Instance, Old);
				if (Handler != null)
					e.AddEventHandler(Instance, Handler);
				FEventHandlers[Key] = Handler;
			}

			private string IdOf(object Instance)
			{
				int Result;
				if (!FIds.TryGetValue(Instance, out Result))
					FIds[Instance] = Result = FIds.Count;
				return Result.ToString();
			}

			/// <summary>Fills a string list (TStrings: Clear and Add) with the lines, replacing what it held.</summary>
			private static void AddStrings(object List, TDfmList Lines)
			{
				MethodInfo Clear = FindMethod(List.GetType(), "Clear", 0);
				MethodInfo Add = FindMethod(List.GetType(), "Add", 1);
				if (Clear == null || Add == null || Add.GetParameters()[0].ParameterType != typeof(string))
					throw new InvalidOperationException(List.GetType().Name + " is not a list of strings");
				Clear.Invoke(List, null);
				foreach (object Line in Lines.Items)
					Add.Invoke(List, new object[] { Line is TDfmIdent ? ((TDfmIdent)Line).Name : Convert.ToString(Line, CultureInfo.InvariantCulture) });
			}

			/// <summary>Replaces a collection's items (Clear) by new ones (Add()) with the items' properties.</summary>
			private void FillCollection(object Collection, TDfmCollection Items, TDfmProperty p, string Component)
			{
				MethodInfo Clear = FindMethod(Collection.GetType(), "Clear", 0);
				MethodInfo Add = FindMethod(Collection.GetType(), "Add", 0);
				if (Clear == null || Add == null)
					throw Error(p.Line, Component, p.Path, Collection.GetType().Name + " has no Clear() and Add()");
				Clear.Invoke(Collection, null);
				for (int i = 0; i < Items.Items.Count; i++)
					ApplyProperties(Add.Invoke(Collection, null), Items.Items[i], string.Format("{0}.{1}[{2}]", Component, p.Path, i));
			}

			/// <summary>Resolves the component references and calls Loaded once the whole form is read.</summary>
			public void Finish()
			{
				foreach (TFixup Fixup in FFixups)
				{
					string[] Names = Fixup.Name.Split('.');
					// References are looked up only from this root, following dotted parts through
					// the components found. A name that is not found fails the whole load at once.
					// The VCL, by contrast, can keep a reference to a component of another form
					// pending until that form is loaded.
					object Target = FindComponent(FRoot, Names[0]);
					for (int j = 1; j < Names.Length && Target != null; j++)
						Target = FindComponent(Target, Names[j]);
					Type t = MemberType(Fixup.Member);
					if (Target == null || !t.IsInstanceOfType(Target))
						throw new EDfmError(Fixup.Error.Message + (Target == null ? "component " + Fixup.Name + " not found"
							: string.Format("{0} is a {1}, not a {2}", Fixup.Name, Target.GetType().Name, t.Name)), null);
					try
					{
						SetValue(Fixup.Instance, Fixup.Member, Target);
					}
					catch (TargetInvocationException E)
					{
						throw new EDfmError(Fixup.Error.Message + E.InnerException.Message, E.InnerException);
					}
				}
				foreach (object Component in FLoaded)
					for (Type t = Component.GetType(); t != null && !IsFramework(t); t = t.BaseType)
					{
						MethodInfo Loaded = t.GetMethod("Loaded", AllInstance, null, Type.EmptyTypes, null);
						if (Loaded != null)
						{
							Loaded.Invoke(Component, null);
							break;
						}
					}
				SWFControl c = FRoot as SWFControl;
				if (c != null)
					c.ResumeLayout(true);
			}

			private Type ResolveType(string ClassName)
			{
				Type Result;
				string Key = FRoot.GetType().Assembly.FullName + "|" + ClassName;
				lock (FTypes)
					if (FTypes.TryGetValue(Key, out Result))
						return Result;
				foreach (Type t in typeof(TDfmStreaming).Assembly.GetTypes())
					if (t.Name == ClassName && !t.IsNested && (Result == null || t.Namespace == "Borland.Vcl"))
						Result = t;
				for (Type r = FRoot.GetType(); Result == null && r != null && !IsFramework(r); r = r.BaseType)
					foreach (Type t in r.Assembly.GetTypes())
						if (t.Name == ClassName && !t.IsNested && (Result == null || t.Namespace == FRoot.GetType().Namespace))
							Result = t;
				lock (FTypes)
					FTypes[Key] = Result;
				return Result;
			}
		}

		// ---- reflection helpers ----

		private static bool IsFramework(Type t)
		{
			return t.Assembly == typeof(object).Assembly || t.Assembly == typeof(SWFControl).Assembly || t.Assembly == typeof(Component).Assembly;
		}

		/// <summary>The property, event or field of that name, the most derived first (so `new` members win).</summary>
		private static MemberInfo FindMember(Type t, string Name)
		{
			lock (FMembers)
			{
				Dictionary<string, MemberInfo> Members;
				if (!FMembers.TryGetValue(t, out Members))
					FMembers[t] = Members = new Dictionary<string, MemberInfo>();
				MemberInfo Result;
				if (!Members.TryGetValue(Name, out Result))
					Members[Name] = Result = LookUpMember(t, Name);
				return Result;
			}
		}

		private static MemberInfo LookUpMember(Type t, string Name)
		{
			for (int Pass = 0; Pass < 2; Pass++)
			{
				StringComparison Cmp = Pass == 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
				for (Type c = t; c != null; c = c.BaseType)
				{
					foreach (PropertyInfo p in c.GetProperties(AllInstance))
						if (string.Equals(p.Name, Name, Cmp) && p.GetIndexParameters().Length == 0 && (!IsFramework(c) || IsVisible(p.GetGetMethod(true)) || IsVisible(p.GetSetMethod(true))))
							return p;
					foreach (EventInfo e in c.GetEvents(AllInstance))
						if (string.Equals(e.Name, Name, Cmp))
							return e;
					foreach (FieldInfo f in c.GetFields(AllInstance))
						if (string.Equals(f.Name, Name, Cmp) && (!IsFramework(c) || f.IsPublic || f.IsFamily || f.IsFamilyOrAssembly))
							return f;
				}
			}
			return null;
		}

		/// <summary>Whether a framework method is public or protected (its internals are no property of the form).</summary>
		private static bool IsVisible(MethodBase m)
		{
			return m != null && (m.IsPublic || m.IsFamily || m.IsFamilyOrAssembly);
		}

		private static FieldInfo FindField(Type t, string Name)
		{
			for (Type c = t; c != null && !IsFramework(c); c = c.BaseType)
			{
				FieldInfo f = c.GetField(Name, AllInstance);
				if (f != null)
					return f;
			}
			return null;
		}

		private static MethodInfo FindMethod(Type t, string Name, int ParamCount)
		{
			for (Type c = t; c != null; c = c.BaseType)
				foreach (MethodInfo m in c.GetMethods(AllInstance))
					if (m.Name == Name && m.GetParameters().Length == ParamCount && !m.IsGenericMethodDefinition)
						return m;
			return null;
		}

		private static Type MemberType(MemberInfo m)
		{
			return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : m is FieldInfo ? ((FieldInfo)m).FieldType : ((EventInfo)m).EventHandlerType;
		}

		private static bool CanWrite(MemberInfo m)
		{
			return m is PropertyInfo ? ((PropertyInfo)m).GetSetMethod(true) != null : m is FieldInfo ? !((FieldInfo)m).IsInitOnly : true;
		}

		private static object GetValue(object Instance, MemberInfo m)
		{
			return m is PropertyInfo ? ((PropertyInfo)m).GetValue(Instance, null) : m is FieldInfo ? ((FieldInfo)m).GetValue(Instance) : null;
		}

		private static void SetValue(object Instance, MemberInfo m, object Value)
		{
			if (m is PropertyInfo)
				((PropertyInfo)m).GetSetMethod(true).Invoke(Instance, new object[] { Value });
			else
				((FieldInfo)m).SetValue(Instance, Value);
		}

		private static string Describe(object Value)
		{
			return Value is TDfmIdent ? "identifier " + Value : Value is TDfmSet ? "a set" : Value is string ? "'" + Value + "'" : Convert.ToString(Value, CultureInfo.InvariantCulture);
		}

		// ---- value conversion ----

		/// <summary>Converts a .dfm value (number, string, identifier, set) to the member's type.</summary>
		private static bool TryConvert(object Value, Type t, out object Result)
		{
			Result = null;
			Type u = Nullable.GetUnderlyingType(t) ?? t;
			if (Value is TDfmSet)
			{
				if (!u.IsEnum)
					return false;
				long Bits = 0;
				foreach (object Item in ((TDfmSet)Value).Items)
				{
					object e;
					if (!TryConvert(Item, u, out e))
						throw new InvalidOperationException(string.Format("{0} is not a {1}", Describe(Item), u.Name));
					Bits |= Convert.ToInt64(e);
				}
				Result = Enum.ToObject(u, Bits);
				return true;
			}
			TDfmIdent Ident = Value as TDfmIdent;
			if (Ident != null)
			{
				if (u == typeof(bool) && (Ident.Name.Equals("True", StringComparison.OrdinalIgnoreCase) || Ident.Name.Equals("False", StringComparison.OrdinalIgnoreCase)))
				{
					Result = Ident.Name.Equals("True", StringComparison.OrdinalIgnoreCase);
					return true;
				}
				if (u.IsEnum)
					foreach (string n in Enum.GetNames(u))
						if (n == Ident.Name)
							return (Result = Enum.Parse(u, n)) != null;
				return false;
			}
			if (Value == null || u.IsInstanceOfType(Value))
			{
				Result = Value;
				return !(Value is TDfmList || Value is TDfmCollection);
			}
			if ((Value is long || Value is double) && u.IsEnum)
			{
				Result = Enum.ToObject(u, Convert.ToInt64(Value));
				return true;
			}
			if ((Value is long || Value is double) && (u.IsPrimitive && u != typeof(bool) && u != typeof(char) || u == typeof(decimal)))
			{
				Result = Convert.ChangeType(Value, u, CultureInfo.InvariantCulture);
				return true;
			}
			return false;
		}
	}
}
