/*
 * Holds what every field in a fielded text shares: its name, id, width, and the padding, quoting,
 * truncation and null layout of both its value and its heading; subclasses for each data type hold
 * and convert the value itself. Reading a line goes through ParseValueText or ParseHeadingText,
 * which put the text in FRawText and have ParseRawText strip the padding into FParsedText and
 * FParsedNull. A subclass then converts FParsedText and calls ProcessParsedNull. LoadMeta and
 * SaveMeta move the shared layout to and from XML attributes through paired converter methods, and
 * SaveMeta leaves out values that equal their defaults. Setting FixedWidth, Width, CharEncoding or
 * ValueEndOfValueChar through its property calls the virtual UpdateBytesSize, so FBytesSize and
 * FEndOfValueByte follow the layout.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using Borland.Delphi;

namespace Torlanor.FieldedText
{
	/// <summary>
	/// The base of the six field classes. It holds the field's name, width and the layout of its
	/// value and heading text, prepares and parses the raw text and saves and loads the meta
	/// attributes all fields share. The data type classes hold the value.
	/// </summary>
	[TUnitName("Torlanor.FieldedText.BaseField")]
	public abstract partial class TFieldedTextField : IDisposable
	{
		#region Fields
		/// <summary>
		/// Never null: the constructor sets it to empty and the Name setter turns null into empty.
		/// Exception messages from CreateFieldException append it.
		/// </summary>
		private string FName;
		/// <summary>
		/// Zero is the unset value. SaveMeta writes the Id attribute only when this is nonzero.
		/// </summary>
		private int FId;
		/// <summary>
		/// Only unquoted fixed width text is unpadded or tested for null in ParseRawText.
		/// CheckField rejects a negative Width only while this is true.
		/// </summary>
		private bool FFixedWidth;
		private int FWidth;
		/// <summary>
		/// Defaults to UTF-8. Setting it through CharEncoding recomputes the byte size.
		/// </summary>
		private Encoding FCharEncoding;
		/// <summary>
		/// Starts empty. set_Headings grows it on demand, and HeadingsAsCommaText replaces it
		/// whole.
		/// </summary>
		private string[] FHeadings;
		private TFieldedTextHeadingConstraint FHeadingConstraint;
		/// <summary>
		/// Value layout. Each of these starts at the matching Default constant, and SaveMeta writes
		/// only the ones that differ from it.
		/// </summary>
		private TFieldedTextFieldQuotedType FValueQuotedType;
		private bool FValueAlwaysWriteOptionalQuote;
		private bool FValueWritePrefixSpace;
		private TFieldedTextFieldPadAlignment FValuePadAlignment;
		private TFieldedTextFieldPadCharType FValuePadCharType;
		private char FValuePadChar;
		private TFieldedTextFieldTruncateType FValueTruncateType;
		private char FValueTruncateChar;
		private char FValueNullChar;
		/// <summary>
		/// Heading layout. These match TOverrideableMetaProperties one to one; they start from the
		/// TFieldedText defaults and are compared with the file-level values on save.
		/// </summary>
		private TFieldedTextFieldQuotedType FHeadingQuotedType;
		private bool FHeadingAlwaysWriteOptionalQuote;
		private bool FHeadingWritePrefixSpace;
		private TFieldedTextFieldPadAlignment FHeadingPadAlignment;
		private TFieldedTextFieldPadCharType FHeadingPadCharType;
		private char FHeadingPadChar;
		private TFieldedTextFieldTruncateType FHeadingTruncateType;
		private char FHeadingTruncateChar;
		private char FHeadingEndOfValueChar;
		/// <summary>
		/// A single handler, not a multicast list. Index calls it to learn this field's position
		/// and gives -1 when none is set.
		/// </summary>
		private TFieldedTextRequireFieldIndexEvent FRequireIndexEvent;
		/// <summary>
		/// Multicast handlers fired by the Trigger methods; each can set the shared stop flag.
		/// </summary>
		private TFieldedTextNotifyField FHeadingEvent;
		private TFieldedTextNotifyField FParseValueEvent;
		private TFieldedTextNotifyField FValueEvent;
		private EventHandler FDisposedEvent;

		/// <summary>
		/// True for a new field. ProcessParsedNull and AsObject's setter change it, and so does a
		/// constant's Null meta.
		/// </summary>
		protected bool FNull;
		protected byte[] FRawBytes;
		/// <summary>
		/// Input of ParseRawText during a read, and output of PrepareNullRawText and
		/// PrepareValueRawText during a write.
		/// </summary>
		protected string FRawText;
		/// <summary>-1 when the byte size is variable.</summary>
		protected int FBytesSize;
		/// <summary>True for the types whose text lines up to the right (numbers, dates).</summary>
		protected bool FAutoLeftPad;
		/// <summary>
		/// When true, parsing does not change FNull; a parse that disagrees with it is reported as
		/// an error instead.
		/// </summary>
		protected bool FConstant;
		/// <summary>
		/// Starts as the invariant culture, so formatting does not depend on the machine unless a
		/// caller sets Culture.
		/// </summary>
		protected CultureInfo FCulture;
		/// <summary>
		/// Results of the last ParseRawText. ParseRawText always sets both: FParsedNull is cleared
		/// first, and FParsedText is assigned at its end.
		/// </summary>
		protected bool FParsedNull;
		protected string FParsedText;
		/// <summary>
		/// Set by the quoted overloads before a parse. Quoted fixed width text keeps its padding,
		/// because it lies inside the quotes.
		/// </summary>
		protected bool FQuoted;
		/// <summary>
		/// Unlike the heading one, its property setter calls UpdateBytesSize, since a subclass may
		/// derive FEndOfValueByte from it.
		/// </summary>
		protected char FValueEndOfValueChar;
		protected byte FEndOfValueByte;
		#endregion

		#region Constants
		/// <summary>
		/// XML attribute names used by LoadMeta and SaveMeta. Subclasses also use the Format,
		/// Styles, FalseText and TrueText tags.
		/// </summary>
		public const string MetaTag_Index = "Index";
		public const string MetaTag_Name = "Name";
		public const string MetaTag_Id = "Id";
		public const string MetaTag_Headings = "Headings";
		public const string MetaTag_HeadingConstraint = "HeadingConstraint";
		public const string MetaTag_Constant = "Constant";
		public const string MetaTag_Null = "Null";
		public const string MetaTag_Value = "Value";
		public const string MetaTag_FixedWidth = "FixedWidth";
		public const string MetaTag_Width = "Width";
		public const string MetaTag_ValueQuotedType = "ValueQuotedType";
		public const string MetaTag_ValueAlwaysWriteOptionalQuote = "ValueAlwaysWriteOptionalQuote";
		public const string MetaTag_ValueWritePrefixSpace = "ValueWritePrefixSpace";
		public const string MetaTag_ValuePadAlignment = "ValuePadAlignment";
		public const string MetaTag_ValuePadCharType = "ValuePadCharType";
		public const string MetaTag_ValuePadChar = "ValuePadChar";
		public const string MetaTag_ValueEndOfValueChar = "ValueEndOfValueChar";
		public const string MetaTag_ValueTruncateType = "ValueTruncateType";
		public const string MetaTag_ValueTruncateChar = "ValueTruncateChar";
		public const string MetaTag_ValueNullChar = "ValueNullChar";
		public const string MetaTag_HeadingQuotedType = "HeadingQuotedType";
		public const string MetaTag_HeadingAlwaysWriteOptionalQuote = "HeadingAlwaysWriteOptionalQuote";
		public const string MetaTag_HeadingWritePrefixSpace = "HeadingWritePrefixSpace";
		public const string MetaTag_HeadingPadAlignment = "HeadingPadAlignment";
		public const string MetaTag_HeadingPadCharType = "HeadingPadCharType";
		public const string MetaTag_HeadingPadChar = "HeadingPadChar";
		public const string MetaTag_HeadingTruncateType = "HeadingTruncateType";
		public const string MetaTag_HeadingTruncateChar = "HeadingTruncateChar";
		public const string MetaTag_HeadingEndOfValueChar = "HeadingEndOfValueChar";
		public const string MetaTag_Format = "Format";
		public const string MetaTag_Styles = "Styles";
		public const string MetaTag_FalseText = "FalseText";
		public const string MetaTag_TrueText = "TrueText";
		/// <summary>
		/// XML text for each enum value. "Auto" and "Left" appear in more than one enum, which is
		/// safe because each converter matches only its own set.
		/// </summary>
		public const string XmlValue_ftcNone = "None";
		public const string XmlValue_ftcAllConstant = "AllConstant";
		public const string XmlValue_ftcMainConstant = "MainConstant";
		public const string XmlValue_ftcNameConstant = "NameConstant";
		public const string XmlValue_ftcNameIsMain = "NameIsMain";
		public const string XmlValue_ftqtNever = "Never";
		public const string XmlValue_ftqtOptional = "Optional";
		public const string XmlValue_ftqtAlways = "Always";
		public const string XmlValue_ftalAuto = "Auto";
		public const string XmlValue_ftalLeft = "Left";
		public const string XmlValue_ftalRight = "Right";
		public const string XmlValue_ftpcAuto = "Auto";
		public const string XmlValue_ftpcSpecifiedChar = "SpecifiedChar";
		public const string XmlValue_ftpcEndOfValue = "EndOfValue";
		public const string XmlValue_ftttLeft = "Left";
		public const string XmlValue_ftttRight = "Right";
		public const string XmlValue_ftttTruncateChar = "TruncateChar";
		public const string XmlValue_ftttNullChar = "NullChar";
		public const string XmlValue_ftttException = "Exception";
		/// <summary>The first byte of a field's bytes tells whether it is null; this is "not null".</summary>
		public const byte NullIndicationByte = 0;
		/// <summary>
		/// Value layout defaults. The constructor starts from them, and SaveMeta omits any value
		/// layout attribute that still equals its default.
		/// </summary>
		public const TFieldedTextFieldQuotedType DefaultValueQuotedType = TFieldedTextFieldQuotedType.ftqtOptional;
		public const bool DefaultValueAlwaysWriteOptionalQuote = false;
		public const bool DefaultValueWritePrefixSpace = false;
		public const TFieldedTextFieldPadAlignment DefaultValuePadAlignment = TFieldedTextFieldPadAlignment.ftalAuto;
		public const TFieldedTextFieldPadCharType DefaultValuePadCharType = TFieldedTextFieldPadCharType.ftpcAuto;
		public const char DefaultValuePadChar = ' ';
		public const char DefaultValueEndOfValueChar = '\u0003';
		public const TFieldedTextFieldTruncateType DefaultValueTruncateType = TFieldedTextFieldTruncateType.ftttRight;
		public const char DefaultValueTruncateChar = '#';
		public const char DefaultValueNullChar = ' ';
		#endregion

		#region Nested types
		/// <summary>
		/// The two invariant date methods take this, but they always use the same fixed format
		/// string.
		/// </summary>
		public enum TInvariantDateTimeFormat
		{
			Full
		}

		/// <summary>
		/// The file-level heading layout. A field leaves a heading attribute out of its meta when
		/// its value equals the file-level one, and a field made for a meta load starts with them.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		public struct TOverrideableMetaProperties
		{
			/// <summary>
			/// The file-level heading layout. Adding a field here means adding it to SaveMeta's
			/// comparisons and to AssignOverrideableMetaProperties as well.
			/// </summary>
			public TFieldedTextFieldQuotedType HeadingQuotedType;
			public bool HeadingAlwaysWriteOptionalQuote;
			public bool HeadingWritePrefixSpace;
			public TFieldedTextFieldPadAlignment HeadingPadAlignment;
			public TFieldedTextFieldPadCharType HeadingPadCharType;
			public char HeadingPadChar;
			public TFieldedTextFieldTruncateType HeadingTruncateType;
			public char HeadingTruncateChar;
			public char HeadingEndOfValueChar;
		}

		/// <summary>The class reference that the class methods below take as Self.</summary>
		public static class MetaClass
		{
			/// <summary>
			/// Returns the single class reference l.bx, which the class methods below take as their
			/// Self argument.
			/// </summary>
			public static l Instance
			{
				get { return l.bx; }
			}
		}
		#endregion

		#region Constructor, Dispose
		/// <summary>
		/// Sets every field to its default before calling Initialise last. A subclass override of
		/// Initialise therefore sees these defaults, and it runs after the subclass's field
		/// initialisers but before its constructor body.
		/// </summary>
		protected TFieldedTextField()
		{
			FName = "";
			// -1 marks the byte size as variable until UpdateBytesSize in a subclass works it out.
			FBytesSize = -1;
			FRawBytes = new byte[0];
			FRawText = "";
			FParsedText = "";
			// A new field has no value, so AsObject returns null until a value is set or parsed.
			FNull = true;
			FCulture = CultureInfo.InvariantCulture;
			FCharEncoding = Encoding.UTF8;
			FHeadings = new string[0];
			FHeadingConstraint = TFieldedTextHeadingConstraint.ftcNone;
			FValueQuotedType = DefaultValueQuotedType;
			FValueAlwaysWriteOptionalQuote = DefaultValueAlwaysWriteOptionalQuote;
			FValueWritePrefixSpace = DefaultValueWritePrefixSpace;
			FValuePadAlignment = DefaultValuePadAlignment;
			FValuePadCharType = DefaultValuePadCharType;
			FValuePadChar = DefaultValuePadChar;
			FValueEndOfValueChar = DefaultValueEndOfValueChar;
			FValueTruncateType = DefaultValueTruncateType;
			FValueTruncateChar = DefaultValueTruncateChar;
			FValueNullChar = DefaultValueNullChar;
			// The heading layout starts from the TFieldedText defaults.
			// AssignOverrideableMetaProperties can then replace it with a file's own layout.
			FHeadingQuotedType = TFieldedText.DefaultHeadingQuotedType;
			FHeadingAlwaysWriteOptionalQuote = TFieldedText.DefaultHeadingAlwaysWriteOptionalQuote;
			FHeadingWritePrefixSpace = TFieldedText.DefaultHeadingWritePrefixSpace;
			FHeadingPadAlignment = TFieldedText.DefaultHeadingPadAlignment;
			FHeadingPadCharType = TFieldedText.DefaultHeadingPadCharType;
			FHeadingPadChar = TFieldedText.DefaultHeadingPadChar;
			FHeadingTruncateType = TFieldedText.DefaultHeadingTruncateType;
			FHeadingTruncateChar = TFieldedText.DefaultHeadingTruncateChar;
			FHeadingEndOfValueChar = TFieldedText.DefaultHeadingEndOfValueChar;
			Initialise();
		}

		/// <summary>
		/// Raises Disposed on every call. Nothing else is released here.
		/// </summary>
		public void Dispose()
		{
			if (FDisposedEvent != null)
			{
				FDisposedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The add and remove accessors combine delegates into FDisposedEvent, so several listeners
		/// can subscribe and each one is removed singly.
		/// </summary>
		public event EventHandler Disposed
		{
			add { FDisposedEvent = (EventHandler) Delegate.Combine(FDisposedEvent, value); }
			remove { FDisposedEvent = (EventHandler) Delegate.Remove(FDisposedEvent, value); }
		}

		/// <summary>
		/// Runs the class constructor of Units.BaseField before any member of this class is used.
		/// </summary>
		static TFieldedTextField()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
		}
		#endregion

		#region Overridden by the data type classes
		/// <summary>Sets the data type's own defaults; runs from the constructor.</summary>
		protected virtual void Initialise()
		{
		}

		/// <summary>
		/// Data type subclasses implement these. The As properties below forward to them without
		/// their own null check, except AsObject.
		/// </summary>
		protected abstract TFieldedTextFieldDataType GetDataType();
		protected abstract Type GetValueType();
		protected abstract byte[] GetAsBytes();
		protected abstract string GetAsText();
		protected abstract object GetValueAsObject();
		protected abstract void SetValueAsObject(object aValue);
		protected abstract string GetValueAsString();
		protected abstract void SetValueAsString(string aValue);
		protected abstract bool GetAsBoolean();
		protected abstract int GetAsInt32();
		protected abstract long GetAsInt64();
		protected abstract double GetAsDouble();
		protected abstract DateTime GetAsDateTime();
		protected abstract decimal GetAsDecimal();
		protected abstract void SetAsBoolean(bool aValue);
		protected abstract void SetAsInt32(int aValue);
		protected abstract void SetAsInt64(long aValue);
		protected abstract void SetAsDouble(double aValue);
		protected abstract void SetAsDateTime(DateTime aValue);
		protected abstract void SetAsDecimal(decimal aValue);
		/// <summary>
		/// ParseBytes and the two meta value methods are public and abstract, so each data type
		/// decides its own byte and meta text forms.
		/// </summary>
		public abstract void ParseBytes(byte[] fieldBytes);
		public abstract string GetAsMetaXmlValue();
		public abstract void SetAsMetaXmlValue(string aValue, out string errorDescription);

		/// <summary>Works out FBytesSize and FEndOfValueByte after a layout change.</summary>
		protected virtual void UpdateBytesSize()
		{
		}

		/// <summary>Checks the field can be parsed, as text or as bytes; throws if not.</summary>
		public virtual void CheckField(bool usingBytes)
		{
			// Brings FBytesSize up to date with the current layout before any check relies on it.
			UpdateBytesSize();
			// Only fixed width fields are checked here, and a Width of 0 passes.
			if (FixedWidth && Width < 0)
			{
				throw CreateFieldException("Width must not be negative for FixedWidth", TFieldedTextErrorCode.etecBadFixedWidthField);
			}
		}

		/// <summary>
		/// Fills FParsedText with the value text less its padding and FParsedNull with whether the
		/// text stands for null. The data type classes then convert FParsedText.
		/// </summary>
		public virtual void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode)
		{
			// This overload leaves FQuoted as the last call set it. Use the three-argument
			// overload to set it for this text.
			FRawText = fieldText;
			// value is true, so the value pad char is used and null detection is on.
			ParseRawText(ValuePadAlignment, ValuePadCharType, ValueEndOfValueChar, true);
			// The base parse never fails. Subclass overrides set their own code after converting
			// FParsedText.
			errorCode = TFieldedTextErrorCode.ftecNone;
		}
		#endregion

		#region Raw text
		public void ParseValueText(string fieldText, bool quoted, out TFieldedTextErrorCode errorCode)
		{
			FQuoted = quoted;
			// Dispatches to the virtual overload, so a subclass's conversion runs after FQuoted is
			// set.
			ParseValueText(fieldText, out errorCode);
		}

		/// <summary>The heading text in a heading line's field text, less its padding.</summary>
		public string ParseHeadingText(string fieldText, bool quoted)
		{
			FQuoted = quoted;
			FRawText = fieldText;
			// value is false, so heading text is never taken as null and the heading pad char is
			// used.
			ParseRawText(HeadingPadAlignment, HeadingPadCharType, HeadingEndOfValueChar, false);
			return FParsedText;
		}

		/// <summary>
		/// Takes the padding off FRawText into FParsedText. Only fixed width text is padded: the
		/// value stands on the side its alignment says and, with the end-of-value pad type and a
		/// left-standing value, ends at the end-of-value char. A fixed width value made only of
		/// the null char is null.
		/// </summary>
		protected void ParseRawText(TFieldedTextFieldPadAlignment padAlignment, TFieldedTextFieldPadCharType padCharType, char endOfValueChar, bool value)
		{
			// Null raw text is handled as empty.
			string text = FRawText ?? "";
			// The pad char always comes from the pad char property. padCharType only decides
			// whether the end-of-value cut below applies.
			char padChar = value ? ValuePadChar : HeadingPadChar;
			// Cleared first, so a null from an earlier parse cannot carry over.
			FParsedNull = false;
			// Delimited or quoted text reaches FParsedText unchanged.
			if (FixedWidth && !FQuoted)
			{
				// Nonempty text made only of the null char is null. With the default null char '
				// ', "     " is null and gives "", while "" is not null. Because the default pad
				// char is also ' ', a fixed width value that is all padding reads as null.
				if (value && text.Length > 0 && text.Trim(ValueNullChar).Length == 0)
				{
					FParsedNull = true;
					text = "";
				}
				else
				{
					// Padding sits on the left for right alignment, or for Auto when the data type
					// sets FAutoLeftPad. For example, Auto on a number field with pad ' ' turns "
					// 42" into "42".
					bool leftPad = (padAlignment == TFieldedTextFieldPadAlignment.ftalRight) || ((padAlignment == TFieldedTextFieldPadAlignment.ftalAuto) && FAutoLeftPad);
					if (leftPad)
					{
						// Removes every leading pad char, including ones that belong to the value.
						// With pad char '0', "00100" becomes "100".
						text = text.TrimStart(padChar);
					}
					else
					{
						if (padCharType == TFieldedTextFieldPadCharType.ftpcEndOfValue)
						{
							// The value ends at the first end-of-value char and everything after
							// it is dropped. With E as that char, "AB" + E + "zz" gives "AB".
							int endOfValueIdx = text.IndexOf(endOfValueChar);
							if (endOfValueIdx >= 0)
							{
								text = text.Substring(0, endOfValueIdx);
							}
							else
							{
								// With no end-of-value char in the text, padding is trimmed as for
								// the other pad types.
								text = text.TrimEnd(padChar);
							}
						}
						else
						{
							text = text.TrimEnd(padChar);
						}
					}
				}
			}
			FParsedText = text;
		}

		/// <summary>
		/// Sets the null state from the parse. A constant field keeps its own state, and a parse
		/// that differs from it is an error.
		/// </summary>
		protected TFieldedTextErrorCode ProcessParsedNull()
		{
			// Subclasses call this after a parse. For example, a constant field with FNull false
			// that parses null text returns fterrInvalidValue and stays not null.
			TFieldedTextErrorCode result = TFieldedTextErrorCode.ftecNone;
			if (FConstant)
			{
				if (FParsedNull != FNull)
				{
					result = CheckValueConstantError(false);
				}
			}
			else
			{
				// A non-constant field simply takes the parsed null state.
				FNull = FParsedNull;
			}
			return result;
		}

		/// <summary>
		/// Turns a comparison result into an error code: equal gives ftecNone, and anything else
		/// gives fterrInvalidValue. Subclasses pass in their own constant value comparisons.
		/// </summary>
		protected TFieldedTextErrorCode CheckValueConstantError(bool equal)
		{
			TFieldedTextErrorCode result;
			if (equal)
			{
				result = TFieldedTextErrorCode.ftecNone;
			}
			else
			{
				result = TFieldedTextErrorCode.fterrInvalidValue;
			}
			return result;
		}

		/// <summary>The raw text of a null value is empty; the writer fills it with the null char.</summary>
		protected void PrepareNullRawText()
		{
			FRawText = "";
		}

		/// <summary>The raw text of a value is its formatted text; the writer pads and quotes it.</summary>
		protected void PrepareValueRawText(string valueText)
		{
			FRawText = valueText ?? "";
		}

		/// <summary>
		/// Builds the exception but does not throw it; callers throw it themselves. The message
		/// gets the field name appended, for example "... (Field: Amount)".
		/// </summary>
		public EFieldedTextField CreateFieldException(string message, TFieldedTextErrorCode errorCode)
		{
			return CreateFieldException(message, errorCode, null);
		}

		public EFieldedTextField CreateFieldException(string message, TFieldedTextErrorCode errorCode, Exception innerException)
		{
			return new EFieldedTextField(message + " (Field: " + Name + ")", this, errorCode, innerException);
		}
		#endregion

		#region Events
		/// <summary>
		/// Replaces the handler rather than adding to it. Only the owning list is meant to answer
		/// Index.
		/// </summary>
		public void set_RequireIndexEvent(TFieldedTextRequireFieldIndexEvent Value)
		{
			FRequireIndexEvent = Value;
		}

		public event TFieldedTextNotifyField HeadingEvent
		{
			add { FHeadingEvent = (TFieldedTextNotifyField) Delegate.Combine(FHeadingEvent, value); }
			remove { FHeadingEvent = (TFieldedTextNotifyField) Delegate.Remove(FHeadingEvent, value); }
		}

		public event TFieldedTextNotifyField ParseValueEvent
		{
			add { FParseValueEvent = (TFieldedTextNotifyField) Delegate.Combine(FParseValueEvent, value); }
			remove { FParseValueEvent = (TFieldedTextNotifyField) Delegate.Remove(FParseValueEvent, value); }
		}

		public event TFieldedTextNotifyField ValueEvent
		{
			add { FValueEvent = (TFieldedTextNotifyField) Delegate.Combine(FValueEvent, value); }
			remove { FValueEvent = (TFieldedTextNotifyField) Delegate.Remove(FValueEvent, value); }
		}

		/// <summary>
		/// Every handler of a multicast delegate gets the same ref variable, so a later handler
		/// sees a stop flag an earlier one has set.
		/// </summary>
		public void TriggerHeadingEvent(ref bool stop)
		{
			if (FHeadingEvent != null)
			{
				FHeadingEvent(this, ref stop);
			}
		}

		public void TriggerParseValueEvent(ref bool stop)
		{
			if (FParseValueEvent != null)
			{
				FParseValueEvent(this, ref stop);
			}
		}

		public void TriggerValueEvent(ref bool stop)
		{
			if (FValueEvent != null)
			{
				FValueEvent(this, ref stop);
			}
		}
		#endregion

		#region Headings
		public string get_Headings(int idx)
		{
			string result;
			// Any index out of range, negative included, gives an empty heading rather than an
			// exception.
			if (idx >= 0 && idx < FHeadings.Length)
			{
				result = FHeadings[idx];
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>A heading past the end grows the list; the headings between are empty.</summary>
		public void set_Headings(int idx, string Value)
		{
			// Growing example: with length 1, set_Headings(3, "X") resizes the array to 4, sets
			// indexes 1 and 2 to "", and index 3 to "X".
			if (idx >= FHeadings.Length)
			{
				int oldLength = FHeadings.Length;
				Array.Resize<string>(ref FHeadings, idx + 1);
				for (int i = oldLength; i < idx; i++)
				{
					FHeadings[i] = "";
				}
			}
			// A null heading is stored as "", which keeps get_Headings from returning null for a
			// set slot.
			FHeadings[idx] = Value ?? "";
		}

		/// <summary>The headings as comma text (TCommaText).</summary>
		[Browsable(true)]
		public string HeadingsAsCommaText
		{
			// Uses TCommaText with its default separators both ways, so a saved Headings attribute
			// loads back into the same array.
			get { return TCommaText.From(TCommaText.DefaultSeparatorChars, FHeadings); }
			set { FHeadings = TCommaText.ToStringArray(TCommaText.DefaultSeparatorChars, value); }
		}
		#endregion

		#region Meta
		/// <summary>
		/// Reads the attributes all fields share. An absent attribute leaves the property as it
		/// is. explicitIdx is -1 when the element has no Index attribute.
		/// </summary>
		public virtual bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription)
		{
			string attrValue;
			// Stays -1 unless a valid, non-negative Index attribute is present.
			explicitIdx = -1;
			errorDescription = "";

			if (element.HasAttribute(MetaTag_Index))
			{
				attrValue = element.GetAttribute(MetaTag_Index);
				// Text that is not an integer, or is negative, is an error; for example "abc"
				// gives "Invalid Index: abc".
				if (!int.TryParse(attrValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out explicitIdx) || explicitIdx < 0)
				{
					explicitIdx = -1;
					errorDescription = "Invalid Index: " + attrValue;
				}
			}
			// From here on, each step runs only while there is no error, so the first bad
			// attribute stops the load. Attributes read before it stay applied, which leaves a
			// partial load.
			if (errorDescription == "" && element.HasAttribute(MetaTag_Name))
			{
				Name = element.GetAttribute(MetaTag_Name);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_Id))
			{
				attrValue = element.GetAttribute(MetaTag_Id);
				// int.TryParse writes straight into FId, and on failure it sets 0, so a bad Id
				// resets the Id instead of keeping the old one. Width behaves the same way.
				if (!int.TryParse(attrValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out FId))
				{
					errorDescription = "Invalid Id: " + attrValue;
				}
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_Headings))
			{
				HeadingsAsCommaText = element.GetAttribute(MetaTag_Headings);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_HeadingConstraint))
			{
				attrValue = element.GetAttribute(MetaTag_HeadingConstraint);
				// The converters also write straight into the field and put their fallback value
				// there on failure; for example, an unknown quoted type leaves ftqtOptional.
				if (!TryXmlValueToHeadingConstraint(MetaClass.Instance, attrValue, out FHeadingConstraint))
				{
					errorDescription = "Invalid HeadingConstraint: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				// Fields are set directly rather than through properties, so UpdateBytesSize runs
				// once at the end instead of after every change.
				LoadBooleanMeta(element, MetaTag_FixedWidth, ref FFixedWidth, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_Width))
			{
				attrValue = element.GetAttribute(MetaTag_Width);
				if (!int.TryParse(attrValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out FWidth))
				{
					errorDescription = "Invalid Width: " + attrValue;
				}
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_ValueQuotedType))
			{
				attrValue = element.GetAttribute(MetaTag_ValueQuotedType);
				if (!TryXmlValueToQuotedType(MetaClass.Instance, attrValue, out FValueQuotedType))
				{
					errorDescription = "Invalid ValueQuotedType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				LoadBooleanMeta(element, MetaTag_ValueAlwaysWriteOptionalQuote, ref FValueAlwaysWriteOptionalQuote, ref errorDescription);
			}
			if (errorDescription == "")
			{
				LoadBooleanMeta(element, MetaTag_ValueWritePrefixSpace, ref FValueWritePrefixSpace, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_ValuePadAlignment))
			{
				attrValue = element.GetAttribute(MetaTag_ValuePadAlignment);
				if (!TryXmlValueToPadAlignment(MetaClass.Instance, attrValue, out FValuePadAlignment))
				{
					errorDescription = "Invalid ValuePadAlignment: " + attrValue;
				}
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_ValuePadCharType))
			{
				attrValue = element.GetAttribute(MetaTag_ValuePadCharType);
				if (!TryXmlValueToPadCharType(MetaClass.Instance, attrValue, out FValuePadCharType))
				{
					errorDescription = "Invalid ValuePadCharType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				// A char attribute must be exactly one character long. "" or "ab" is an error and
				// leaves the char as it was.
				LoadCharMeta(element, MetaTag_ValuePadChar, ref FValuePadChar, ref errorDescription);
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_ValueEndOfValueChar, ref FValueEndOfValueChar, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_ValueTruncateType))
			{
				attrValue = element.GetAttribute(MetaTag_ValueTruncateType);
				if (!TryXmlValueToTruncateType(MetaClass.Instance, attrValue, out FValueTruncateType))
				{
					errorDescription = "Invalid ValueTruncateType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_ValueTruncateChar, ref FValueTruncateChar, ref errorDescription);
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_ValueNullChar, ref FValueNullChar, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_HeadingQuotedType))
			{
				attrValue = element.GetAttribute(MetaTag_HeadingQuotedType);
				if (!TryXmlValueToQuotedType(MetaClass.Instance, attrValue, out FHeadingQuotedType))
				{
					errorDescription = "Invalid HeadingQuotedType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				LoadBooleanMeta(element, MetaTag_HeadingAlwaysWriteOptionalQuote, ref FHeadingAlwaysWriteOptionalQuote, ref errorDescription);
			}
			if (errorDescription == "")
			{
				LoadBooleanMeta(element, MetaTag_HeadingWritePrefixSpace, ref FHeadingWritePrefixSpace, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_HeadingPadAlignment))
			{
				attrValue = element.GetAttribute(MetaTag_HeadingPadAlignment);
				if (!TryXmlValueToPadAlignment(MetaClass.Instance, attrValue, out FHeadingPadAlignment))
				{
					errorDescription = "Invalid HeadingPadAlignment: " + attrValue;
				}
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_HeadingPadCharType))
			{
				attrValue = element.GetAttribute(MetaTag_HeadingPadCharType);
				if (!TryXmlValueToPadCharType(MetaClass.Instance, attrValue, out FHeadingPadCharType))
				{
					errorDescription = "Invalid HeadingPadCharType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_HeadingPadChar, ref FHeadingPadChar, ref errorDescription);
			}
			if (errorDescription == "" && element.HasAttribute(MetaTag_HeadingTruncateType))
			{
				attrValue = element.GetAttribute(MetaTag_HeadingTruncateType);
				if (!TryXmlValueToTruncateType(MetaClass.Instance, attrValue, out FHeadingTruncateType))
				{
					errorDescription = "Invalid HeadingTruncateType: " + attrValue;
				}
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_HeadingTruncateChar, ref FHeadingTruncateChar, ref errorDescription);
			}
			if (errorDescription == "")
			{
				LoadCharMeta(element, MetaTag_HeadingEndOfValueChar, ref FHeadingEndOfValueChar, ref errorDescription);
			}
			// A constant field carries its value, or Null, in the meta.
			if (errorDescription == "")
			{
				// Constant and its value are read after every layout attribute has been read.
				LoadBooleanMeta(element, MetaTag_Constant, ref FConstant, ref errorDescription);
			}
			// Null and Value are read only for a constant field. Null="True" makes the field null;
			// with neither Null nor Value, the null state stays as it was.
			if (errorDescription == "" && FConstant)
			{
				bool nullValue = false;
				LoadBooleanMeta(element, MetaTag_Null, ref nullValue, ref errorDescription);
				if (errorDescription == "")
				{
					if (nullValue)
					{
						FNull = true;
					}
					else if (element.HasAttribute(MetaTag_Value))
					{
						// The subclass parses the text and may set errorDescription itself.
						SetAsMetaXmlValue(element.GetAttribute(MetaTag_Value), out errorDescription);
					}
				}
			}
			// Runs even when an error stopped the load, so the byte size matches whatever was
			// applied.
			UpdateBytesSize();
			return errorDescription == "";
		}

		/// <summary>
		/// Writes the shared attributes that differ from their defaults; heading layout is left out
		/// where it equals the file-level layout in overrideableProperties.
		/// </summary>
		public virtual void SaveMeta(int idx, XmlElement element, TOverrideableMetaProperties overrideableProperties)
		{
			// Index and Name are always written, even when Name is empty.
			element.SetAttribute(MetaTag_Index, idx.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute(MetaTag_Name, Name);
			if (FId != 0)
			{
				element.SetAttribute(MetaTag_Id, FId.ToString(CultureInfo.InvariantCulture));
			}
			if (FHeadings.Length > 0)
			{
				element.SetAttribute(MetaTag_Headings, HeadingsAsCommaText);
			}
			if (FHeadingConstraint != TFieldedTextHeadingConstraint.ftcNone)
			{
				element.SetAttribute(MetaTag_HeadingConstraint, HeadingConstraintToXmlValue(MetaClass.Instance, FHeadingConstraint));
			}
			// bool values are written as "True" or "False", which bool.TryParse in LoadBooleanMeta
			// reads back.
			if (FFixedWidth)
			{
				element.SetAttribute(MetaTag_FixedWidth, FFixedWidth.ToString(CultureInfo.InvariantCulture));
			}
			if (FWidth != 0)
			{
				element.SetAttribute(MetaTag_Width, FWidth.ToString(CultureInfo.InvariantCulture));
			}
			// Value layout is compared with the class defaults; heading layout below is compared
			// with the file-level values passed in.
			if (FValueQuotedType != DefaultValueQuotedType)
			{
				element.SetAttribute(MetaTag_ValueQuotedType, QuotedTypeToXmlValue(MetaClass.Instance, FValueQuotedType));
			}
			if (FValueAlwaysWriteOptionalQuote != DefaultValueAlwaysWriteOptionalQuote)
			{
				element.SetAttribute(MetaTag_ValueAlwaysWriteOptionalQuote, FValueAlwaysWriteOptionalQuote.ToString(CultureInfo.InvariantCulture));
			}
			if (FValueWritePrefixSpace != DefaultValueWritePrefixSpace)
			{
				element.SetAttribute(MetaTag_ValueWritePrefixSpace, FValueWritePrefixSpace.ToString(CultureInfo.InvariantCulture));
			}
			if (FValuePadAlignment != DefaultValuePadAlignment)
			{
				element.SetAttribute(MetaTag_ValuePadAlignment, PadAlignmentToXmlValue(MetaClass.Instance, FValuePadAlignment));
			}
			if (FValuePadCharType != DefaultValuePadCharType)
			{
				element.SetAttribute(MetaTag_ValuePadCharType, PadCharTypeToXmlValue(MetaClass.Instance, FValuePadCharType));
			}
			if (FValuePadChar != DefaultValuePadChar)
			{
				// Chars are written as one-character strings, which is the only length
				// LoadCharMeta accepts.
				element.SetAttribute(MetaTag_ValuePadChar, FValuePadChar.ToString());
			}
			if (FValueEndOfValueChar != DefaultValueEndOfValueChar)
			{
				element.SetAttribute(MetaTag_ValueEndOfValueChar, FValueEndOfValueChar.ToString());
			}
			if (FValueTruncateType != DefaultValueTruncateType)
			{
				element.SetAttribute(MetaTag_ValueTruncateType, TruncateTypeToXmlValue(MetaClass.Instance, FValueTruncateType));
			}
			if (FValueTruncateChar != DefaultValueTruncateChar)
			{
				element.SetAttribute(MetaTag_ValueTruncateChar, FValueTruncateChar.ToString());
			}
			if (FValueNullChar != DefaultValueNullChar)
			{
				element.SetAttribute(MetaTag_ValueNullChar, FValueNullChar.ToString());
			}
			if (FHeadingQuotedType != overrideableProperties.HeadingQuotedType)
			{
				element.SetAttribute(MetaTag_HeadingQuotedType, QuotedTypeToXmlValue(MetaClass.Instance, FHeadingQuotedType));
			}
			if (FHeadingAlwaysWriteOptionalQuote != overrideableProperties.HeadingAlwaysWriteOptionalQuote)
			{
				element.SetAttribute(MetaTag_HeadingAlwaysWriteOptionalQuote, FHeadingAlwaysWriteOptionalQuote.ToString(CultureInfo.InvariantCulture));
			}
			if (FHeadingWritePrefixSpace != overrideableProperties.HeadingWritePrefixSpace)
			{
				element.SetAttribute(MetaTag_HeadingWritePrefixSpace, FHeadingWritePrefixSpace.ToString(CultureInfo.InvariantCulture));
			}
			if (FHeadingPadAlignment != overrideableProperties.HeadingPadAlignment)
			{
				element.SetAttribute(MetaTag_HeadingPadAlignment, PadAlignmentToXmlValue(MetaClass.Instance, FHeadingPadAlignment));
			}
			if (FHeadingPadCharType != overrideableProperties.HeadingPadCharType)
			{
				element.SetAttribute(MetaTag_HeadingPadCharType, PadCharTypeToXmlValue(MetaClass.Instance, FHeadingPadCharType));
			}
			if (FHeadingPadChar != overrideableProperties.HeadingPadChar)
			{
				element.SetAttribute(MetaTag_HeadingPadChar, FHeadingPadChar.ToString());
			}
			if (FHeadingTruncateType != overrideableProperties.HeadingTruncateType)
			{
				element.SetAttribute(MetaTag_HeadingTruncateType, TruncateTypeToXmlValue(MetaClass.Instance, FHeadingTruncateType));
			}
			if (FHeadingTruncateChar != overrideableProperties.HeadingTruncateChar)
			{
				element.SetAttribute(MetaTag_HeadingTruncateChar, FHeadingTruncateChar.ToString());
			}
			if (FHeadingEndOfValueChar != overrideableProperties.HeadingEndOfValueChar)
			{
				element.SetAttribute(MetaTag_HeadingEndOfValueChar, FHeadingEndOfValueChar.ToString());
			}
			// Mirrors LoadMeta: a constant writes either Null or its value as meta text, never
			// both.
			if (FConstant)
			{
				element.SetAttribute(MetaTag_Constant, FConstant.ToString(CultureInfo.InvariantCulture));
				if (FNull)
				{
					element.SetAttribute(MetaTag_Null, FNull.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					element.SetAttribute(MetaTag_Value, GetAsMetaXmlValue());
				}
			}
		}

		/// <summary>Gives a field made for a meta load the file-level heading layout.</summary>
		public void AssignOverrideableMetaProperties(TOverrideableMetaProperties overrideableProperties)
		{
			// Called on a field before LoadMeta, this makes heading attributes that SaveMeta left
			// out come back as the file-level values.
			FHeadingQuotedType = overrideableProperties.HeadingQuotedType;
			FHeadingAlwaysWriteOptionalQuote = overrideableProperties.HeadingAlwaysWriteOptionalQuote;
			FHeadingWritePrefixSpace = overrideableProperties.HeadingWritePrefixSpace;
			FHeadingPadAlignment = overrideableProperties.HeadingPadAlignment;
			FHeadingPadCharType = overrideableProperties.HeadingPadCharType;
			FHeadingPadChar = overrideableProperties.HeadingPadChar;
			FHeadingTruncateType = overrideableProperties.HeadingTruncateType;
			FHeadingTruncateChar = overrideableProperties.HeadingTruncateChar;
			FHeadingEndOfValueChar = overrideableProperties.HeadingEndOfValueChar;
		}

		/// <summary>
		/// Trims the text before parsing, and bool.TryParse ignores case, so " true " and "TRUE"
		/// both load. On failure TryParse also sets value to false.
		/// </summary>
		private static void LoadBooleanMeta(XmlElement element, string tag, ref bool value, ref string errorDescription)
		{
			if (element.HasAttribute(tag))
			{
				string attrValue = element.GetAttribute(tag);
				if (!bool.TryParse(attrValue.Trim(), out value))
				{
					errorDescription = "Invalid " + tag + ": " + attrValue;
				}
			}
		}

		/// <summary>
		/// Leaves value unchanged both when the attribute is absent and when its length is wrong.
		/// </summary>
		private static void LoadCharMeta(XmlElement element, string tag, ref char value, ref string errorDescription)
		{
			if (element.HasAttribute(tag))
			{
				string attrValue = element.GetAttribute(tag);
				if (attrValue.Length != 1)
				{
					errorDescription = "Invalid " + tag + ": " + attrValue;
				}
				else
				{
					value = attrValue[0];
				}
			}
		}
		#endregion

		#region Class methods
		/// <summary>
		/// Matching is exact and case-sensitive. Anything else, null included, falls to the default
		/// branch, which gives ftcNone and false. Self is not used.
		/// </summary>
		public static bool TryXmlValueToHeadingConstraint(l Self, string xmlValue, out TFieldedTextHeadingConstraint value)
		{
			bool result = true;
			switch (xmlValue)
			{
				case XmlValue_ftcNone: value = TFieldedTextHeadingConstraint.ftcNone; break;
				case XmlValue_ftcAllConstant: value = TFieldedTextHeadingConstraint.ftcAllConstant; break;
				case XmlValue_ftcMainConstant: value = TFieldedTextHeadingConstraint.ftcMainConstant; break;
				case XmlValue_ftcNameConstant: value = TFieldedTextHeadingConstraint.ftcNameConstant; break;
				case XmlValue_ftcNameIsMain: value = TFieldedTextHeadingConstraint.ftcNameIsMain; break;
				default: value = TFieldedTextHeadingConstraint.ftcNone; result = false; break;
			}
			return result;
		}

		/// <summary>
		/// Any value not listed, ftcNone included, is written as "None", which the Try method above
		/// reads back.
		/// </summary>
		public static string HeadingConstraintToXmlValue(l Self, TFieldedTextHeadingConstraint value)
		{
			string result;
			switch (value)
			{
				case TFieldedTextHeadingConstraint.ftcAllConstant: result = XmlValue_ftcAllConstant; break;
				case TFieldedTextHeadingConstraint.ftcMainConstant: result = XmlValue_ftcMainConstant; break;
				case TFieldedTextHeadingConstraint.ftcNameConstant: result = XmlValue_ftcNameConstant; break;
				case TFieldedTextHeadingConstraint.ftcNameIsMain: result = XmlValue_ftcNameIsMain; break;
				default: result = XmlValue_ftcNone; break;
			}
			return result;
		}

		/// <summary>
		/// An unknown text gives ftqtOptional, which is also DefaultValueQuotedType.
		/// </summary>
		public static bool TryXmlValueToQuotedType(l Self, string xmlValue, out TFieldedTextFieldQuotedType value)
		{
			bool result = true;
			switch (xmlValue)
			{
				case XmlValue_ftqtNever: value = TFieldedTextFieldQuotedType.ftqtNever; break;
				case XmlValue_ftqtOptional: value = TFieldedTextFieldQuotedType.ftqtOptional; break;
				case XmlValue_ftqtAlways: value = TFieldedTextFieldQuotedType.ftqtAlways; break;
				default: value = TFieldedTextFieldQuotedType.ftqtOptional; result = false; break;
			}
			return result;
		}

		public static string QuotedTypeToXmlValue(l Self, TFieldedTextFieldQuotedType value)
		{
			string result;
			switch (value)
			{
				case TFieldedTextFieldQuotedType.ftqtNever: result = XmlValue_ftqtNever; break;
				case TFieldedTextFieldQuotedType.ftqtAlways: result = XmlValue_ftqtAlways; break;
				default: result = XmlValue_ftqtOptional; break;
			}
			return result;
		}

		/// <summary>
		/// An unknown text gives ftalAuto and returns false.
		/// </summary>
		public static bool TryXmlValueToPadAlignment(l Self, string xmlValue, out TFieldedTextFieldPadAlignment value)
		{
			bool result = true;
			switch (xmlValue)
			{
				case XmlValue_ftalAuto: value = TFieldedTextFieldPadAlignment.ftalAuto; break;
				case XmlValue_ftalLeft: value = TFieldedTextFieldPadAlignment.ftalLeft; break;
				case XmlValue_ftalRight: value = TFieldedTextFieldPadAlignment.ftalRight; break;
				default: value = TFieldedTextFieldPadAlignment.ftalAuto; result = false; break;
			}
			return result;
		}

		public static string PadAlignmentToXmlValue(l Self, TFieldedTextFieldPadAlignment value)
		{
			string result;
			switch (value)
			{
				case TFieldedTextFieldPadAlignment.ftalLeft: result = XmlValue_ftalLeft; break;
				case TFieldedTextFieldPadAlignment.ftalRight: result = XmlValue_ftalRight; break;
				default: result = XmlValue_ftalAuto; break;
			}
			return result;
		}

		/// <summary>
		/// An unknown text gives ftpcAuto and returns false.
		/// </summary>
		public static bool TryXmlValueToPadCharType(l Self, string xmlValue, out TFieldedTextFieldPadCharType value)
		{
			bool result = true;
			switch (xmlValue)
			{
				case XmlValue_ftpcAuto: value = TFieldedTextFieldPadCharType.ftpcAuto; break;
				case XmlValue_ftpcSpecifiedChar: value = TFieldedTextFieldPadCharType.ftpcSpecifiedChar; break;
				case XmlValue_ftpcEndOfValue: value = TFieldedTextFieldPadCharType.ftpcEndOfValue; break;
				default: value = TFieldedTextFieldPadCharType.ftpcAuto; result = false; break;
			}
			return result;
		}

		public static string PadCharTypeToXmlValue(l Self, TFieldedTextFieldPadCharType value)
		{
			string result;
			switch (value)
			{
				case TFieldedTextFieldPadCharType.ftpcSpecifiedChar: result = XmlValue_ftpcSpecifiedChar; break;
				case TFieldedTextFieldPadCharType.ftpcEndOfValue: result = XmlValue_ftpcEndOfValue; break;
				default: result = XmlValue_ftpcAuto; break;
			}
			return result;
		}

		/// <summary>
		/// An unknown text gives ftttRight, which is also DefaultValueTruncateType.
		/// </summary>
		public static bool TryXmlValueToTruncateType(l Self, string xmlValue, out TFieldedTextFieldTruncateType value)
		{
			bool result = true;
			switch (xmlValue)
			{
				case XmlValue_ftttLeft: value = TFieldedTextFieldTruncateType.ftttLeft; break;
				case XmlValue_ftttRight: value = TFieldedTextFieldTruncateType.ftttRight; break;
				case XmlValue_ftttTruncateChar: value = TFieldedTextFieldTruncateType.ftttTruncateChar; break;
				case XmlValue_ftttNullChar: value = TFieldedTextFieldTruncateType.ftttNullChar; break;
				case XmlValue_ftttException: value = TFieldedTextFieldTruncateType.ftttException; break;
				default: value = TFieldedTextFieldTruncateType.ftttRight; result = false; break;
			}
			return result;
		}

		public static string TruncateTypeToXmlValue(l Self, TFieldedTextFieldTruncateType value)
		{
			string result;
			switch (value)
			{
				case TFieldedTextFieldTruncateType.ftttLeft: result = XmlValue_ftttLeft; break;
				case TFieldedTextFieldTruncateType.ftttTruncateChar: result = XmlValue_ftttTruncateChar; break;
				case TFieldedTextFieldTruncateType.ftttNullChar: result = XmlValue_ftttNullChar; break;
				case TFieldedTextFieldTruncateType.ftttException: result = XmlValue_ftttException; break;
				default: result = XmlValue_ftttRight; break;
			}
			return result;
		}

		/// <summary>
		/// Seven fraction digits match DateTime's 100-nanosecond ticks, so the time of day survives
		/// a round trip exactly. No offset or kind is written.
		/// </summary>
		private const string InvariantDateTimeFormatString = "yyyy-MM-ddTHH:mm:ss.fffffff";

		/// <summary>A date and time as meta text, the same on every machine.</summary>
		public static string CalculateDateTimeInvariantFormatString(TInvariantDateTimeFormat format, DateTime value)
		{
			// Uses the invariant culture, so the text is the same on every machine.
			return value.ToString(InvariantDateTimeFormatString, CultureInfo.InvariantCulture);
		}

		public static bool TryParseDateTimeInvariantFormatString(TInvariantDateTimeFormat format, string text, out DateTime value)
		{
			// Needs an exact match: text with fewer fraction digits, or with an offset, fails. A
			// parsed value has DateTimeKind.Unspecified.
			return DateTime.TryParseExact(text, InvariantDateTimeFormatString, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
		}
		#endregion

		#region Properties
		[Browsable(true)]
		public string Name
		{
			get { return FName; }
			set { FName = value ?? ""; }
		}

		[Browsable(true)]
		public int Id
		{
			get { return FId; }
			set { FId = value; }
		}

		/// <summary>The position in the owning field list; -1 when in none.</summary>
		[Browsable(false)]
		public int Index
		{
			get
			{
				int result;
				// With no handler set, the field counts as outside any list.
				if (FRequireIndexEvent == null)
				{
					result = -1;
				}
				else
				{
					result = FRequireIndexEvent(this);
				}
				return result;
			}
		}

		[Browsable(false)]
		public TFieldedTextFieldDataType DataType
		{
			get { return GetDataType(); }
		}

		[Browsable(false)]
		public string DataTypeName
		{
			// Gets the text name through TFieldedText's data type converter, so it matches the
			// data type name used in meta.
			get { return TFieldedText.DataTypeToXmlValue(TFieldedText.MetaClass.Instance, GetDataType()); }
		}

		[Browsable(false)]
		public Type ValueType
		{
			get { return GetValueType(); }
		}

		[Browsable(true)]
		public bool Null
		{
			get { return FNull; }
			set { FNull = value; }
		}

		[Browsable(true)]
		public bool Constant
		{
			get { return FConstant; }
			set { FConstant = value; }
		}

		[Browsable(true)]
		public bool FixedWidth
		{
			get { return FFixedWidth; }
			// FixedWidth, Width, CharEncoding and ValueEndOfValueChar are the setters that call
			// UpdateBytesSize; the other layout setters only store their value.
			set
			{
				FFixedWidth = value;
				UpdateBytesSize();
			}
		}

		[Browsable(true)]
		public int Width
		{
			get { return FWidth; }
			set
			{
				FWidth = value;
				UpdateBytesSize();
			}
		}

		[Browsable(false)]
		public Encoding CharEncoding
		{
			get { return FCharEncoding; }
			set
			{
				FCharEncoding = value;
				UpdateBytesSize();
			}
		}

		[Browsable(false)]
		public CultureInfo Culture
		{
			get { return FCulture; }
			set { FCulture = value; }
		}

		[Browsable(false)]
		public bool AutoLeftPad
		{
			// Read-only here; data type subclasses set FAutoLeftPad, usually from Initialise.
			get { return FAutoLeftPad; }
		}

		[Browsable(false)]
		public byte[] RawBytes
		{
			// Returns the field's own array, so changing it changes the field's bytes.
			get { return FRawBytes; }
		}

		[Browsable(false)]
		public TFieldedTextHeadingConstraint HeadingConstraint
		{
			get { return FHeadingConstraint; }
			set { FHeadingConstraint = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldQuotedType ValueQuotedType
		{
			get { return FValueQuotedType; }
			set { FValueQuotedType = value; }
		}

		[Browsable(true)]
		public bool ValueAlwaysWriteOptionalQuote
		{
			get { return FValueAlwaysWriteOptionalQuote; }
			set { FValueAlwaysWriteOptionalQuote = value; }
		}

		[Browsable(true)]
		public bool ValueWritePrefixSpace
		{
			get { return FValueWritePrefixSpace; }
			set { FValueWritePrefixSpace = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldPadAlignment ValuePadAlignment
		{
			get { return FValuePadAlignment; }
			set { FValuePadAlignment = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldPadCharType ValuePadCharType
		{
			get { return FValuePadCharType; }
			set { FValuePadCharType = value; }
		}

		[Browsable(true)]
		public char ValuePadChar
		{
			get { return FValuePadChar; }
			set { FValuePadChar = value; }
		}

		[Browsable(true)]
		public char ValueEndOfValueChar
		{
			get { return FValueEndOfValueChar; }
			set
			{
				FValueEndOfValueChar = value;
				UpdateBytesSize();
			}
		}

		[Browsable(true)]
		public TFieldedTextFieldTruncateType ValueTruncateType
		{
			get { return FValueTruncateType; }
			set { FValueTruncateType = value; }
		}

		[Browsable(true)]
		public char ValueTruncateChar
		{
			get { return FValueTruncateChar; }
			set { FValueTruncateChar = value; }
		}

		[Browsable(true)]
		public char ValueNullChar
		{
			get { return FValueNullChar; }
			set { FValueNullChar = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldQuotedType HeadingQuotedType
		{
			get { return FHeadingQuotedType; }
			set { FHeadingQuotedType = value; }
		}

		[Browsable(true)]
		public bool HeadingAlwaysWriteOptionalQuote
		{
			get { return FHeadingAlwaysWriteOptionalQuote; }
			set { FHeadingAlwaysWriteOptionalQuote = value; }
		}

		[Browsable(true)]
		public bool HeadingWritePrefixSpace
		{
			get { return FHeadingWritePrefixSpace; }
			set { FHeadingWritePrefixSpace = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldPadAlignment HeadingPadAlignment
		{
			get { return FHeadingPadAlignment; }
			set { FHeadingPadAlignment = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldPadCharType HeadingPadCharType
		{
			get { return FHeadingPadCharType; }
			set { FHeadingPadCharType = value; }
		}

		[Browsable(true)]
		public char HeadingPadChar
		{
			get { return FHeadingPadChar; }
			set { FHeadingPadChar = value; }
		}

		[Browsable(true)]
		public TFieldedTextFieldTruncateType HeadingTruncateType
		{
			get { return FHeadingTruncateType; }
			set { FHeadingTruncateType = value; }
		}

		[Browsable(true)]
		public char HeadingTruncateChar
		{
			get { return FHeadingTruncateChar; }
			set { FHeadingTruncateChar = value; }
		}

		[Browsable(true)]
		public char HeadingEndOfValueChar
		{
			get { return FHeadingEndOfValueChar; }
			set { FHeadingEndOfValueChar = value; }
		}

		[Browsable(false)]
		public byte[] AsBytes
		{
			get { return GetAsBytes(); }
		}

		/// <summary>The value as the text that stands in the file, before padding and quoting.</summary>
		[Browsable(false)]
		public string AsText
		{
			get { return GetAsText(); }
		}

		/// <summary>The value, or null when the field is Null (setting null makes it Null).</summary>
		[Browsable(false)]
		public object AsObject
		{
			// Setting null only marks the field null and keeps the old value in the subclass. Any
			// other value goes to SetValueAsObject.
			get { return FNull ? null : GetValueAsObject(); }
			set { if (value == null) FNull = true; else SetValueAsObject(value); }
		}

		[Browsable(false)]
		public string AsString
		{
			get { return GetValueAsString(); }
			set { SetValueAsString(value); }
		}

		[Browsable(false)]
		public bool AsBoolean
		{
			get { return GetAsBoolean(); }
			set { SetAsBoolean(value); }
		}

		[Browsable(false)]
		public int AsInt32
		{
			get { return GetAsInt32(); }
			set { SetAsInt32(value); }
		}

		[Browsable(false)]
		public long AsInt64
		{
			get { return GetAsInt64(); }
			set { SetAsInt64(value); }
		}

		[Browsable(false)]
		public double AsDouble
		{
			get { return GetAsDouble(); }
			set { SetAsDouble(value); }
		}

		[Browsable(false)]
		public DateTime AsDateTime
		{
			get { return GetAsDateTime(); }
			set { SetAsDateTime(value); }
		}

		[Browsable(false)]
		public decimal AsDecimal
		{
			get { return GetAsDecimal(); }
			set { SetAsDecimal(value); }
		}
		#endregion

		/// <summary>Class reference of TFieldedTextField; its single instance is l.bx.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class l : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public static l bx;

			static l()
			{
				// bx is created before TFieldedTextField's class constructor is run, so
				// MetaClass.Instance already has a value when that constructor runs.
				l.bx = new TFieldedTextField.l();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField).TypeHandle);
			}

			public l()
			{
				FInstanceTypeHandle = typeof(TFieldedTextField).TypeHandle;
			}
		}
	}
}
