/*
 * TFieldedText keeps a text layout's meta: file-level settings, an ordered list of fields,
 * sequences and single-character substitutions, plus parser state and events. Reset clears the
 * other settings and then calls ResetMetaProperties and ResetParsing. ResetMetaProperties removes
 * fields one by one, so each field also leaves the sequences. New fields come from CreateField,
 * which copies this object's culture, encoding and heading layout into them, and from AddField,
 * which hooks their Disposed event. Loading meta from a file or URL opens a stream, hands it to
 * LoadMeta(Stream) and turns open and XML errors into a meta load error instead of an exception.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using Borland.Delphi;

namespace Torlanor.FieldedText
{
	/// <summary>
	/// TFieldedText's constructor, meta properties and their defaults, parser state, events, the
	/// field, sequence and substitution lists, and the helpers LoadMeta and SaveMeta use.
	/// </summary>
	public partial class TFieldedText : IDisposable
	{
		#region Default constants
		/// <summary>
		/// Heading layout defaults. ResetMetaProperties copies them into the file-level heading
		/// settings, which CreateField then hands to every new field.
		/// </summary>
		public const TFieldedTextHeadingConstraint DefaultHeadingConstraint = TFieldedTextHeadingConstraint.ftcNone;
		public const TFieldedTextFieldQuotedType DefaultHeadingQuotedType = TFieldedTextFieldQuotedType.ftqtOptional;
		public const bool DefaultHeadingAlwaysWriteOptionalQuote = true;
		public const bool DefaultHeadingWritePrefixSpace = false;
		public const TFieldedTextFieldPadAlignment DefaultHeadingPadAlignment = TFieldedTextFieldPadAlignment.ftalLeft;
		public const TFieldedTextFieldPadCharType DefaultHeadingPadCharType = TFieldedTextFieldPadCharType.ftpcEndOfValue;
		public const char DefaultHeadingPadChar = ' ';
		public const TFieldedTextFieldTruncateType DefaultHeadingTruncateType = TFieldedTextFieldTruncateType.ftttRight;
		public const char DefaultHeadingTruncateChar = '#';
		public const char DefaultHeadingEndOfValueChar = '\u0003';
		public const string DefaultNewBooleanFieldFalseText = TFieldedTextField_Boolean.DefaultFalseText;
		public const string DefaultNewBooleanFieldTrueText = TFieldedTextField_Boolean.DefaultTrueText;
		/// <summary>
		/// "G" is the .NET general numeric format specifier, which writes the most compact plain
		/// form of the number.
		/// </summary>
		public const string DefaultNewIntegerFieldFormat = "G";
		public const string DefaultNewFloatFieldFormat = "G";
		public const string DefaultNewDateTimeFieldFormat = TFieldedTextField_DateTime.DefaultFormat;
		public const string DefaultNewDecimalFieldFormat = "G";
		public const TBooleanStyles DefaultNewBooleanFieldStyles = TFieldedTextField_Boolean.DefaultStyles;
		/// <summary>
		/// Integer allows surrounding white space and a leading sign. Float adds a decimal point
		/// and an exponent. Currency allows a sign, a decimal point, thousands separators and a
		/// currency symbol, but no exponent.
		/// </summary>
		public const NumberStyles DefaultNewIntegerFieldStyles = NumberStyles.Integer;
		public const NumberStyles DefaultNewFloatFieldStyles = NumberStyles.Float;
		public const DateTimeStyles DefaultNewDateTimeFieldStyles = DateTimeStyles.None;
		public const NumberStyles DefaultNewDecimalFieldStyles = NumberStyles.Currency;
		/// <summary>
		/// AddField(dataType) appends a number to this prefix to name new fields, for example
		/// Field4.
		/// </summary>
		public const string DefaultFieldNamePrefix = "Field";
		#endregion

		#region Nested types
		/// <summary>Class reference of TFieldedText; Self of its class methods.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class MetaClass : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			/// <summary>
			/// Set once by the static constructor below, which then also runs TFieldedText's own
			/// static constructor.
			/// </summary>
			public static MetaClass Instance;

			static MetaClass()
			{
				MetaClass.Instance = new TFieldedText.MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedText).TypeHandle);
			}

			public MetaClass()
			{
				// Ties this class reference to TFieldedText's runtime type.
				FInstanceTypeHandle = typeof(TFieldedText).TypeHandle;
			}
		}

		/// <summary>The element being loaded and the value the last Has*XmlAttribute read.</summary>
		[StructLayout(LayoutKind.Auto)]
		private struct MetaLoadContext
		{
			public XmlElement element;
			/// <summary>
			/// Raw text of the last attribute found. It is kept so that a failed parse can quote it
			/// in the error message.
			/// </summary>
			public string AttrValue;
			/// <summary>
			/// Only the member that matches the reader called is written. The others keep whatever
			/// an earlier read left in them.
			/// </summary>
			public bool BooleanValue;
			public char CharValue;
			public int IntegerValue;
			public TBooleanStyles BooleanStylesValue;
			public NumberStyles NumberStylesValue;
			public DateTimeStyles DateTimeStylesValue;
		}

		[StructLayout(LayoutKind.Auto)]
		private struct SaveMetaContext
		{
			/// <summary>
			/// Parent element that CreateMetaElement appends new child elements to.
			/// </summary>
			public XmlElement element;
		}

		[StructLayout(LayoutKind.Auto)]
		private struct TIntStrRec
		{
			/// <summary>
			/// Text that TryIntStrToInt reads as a number.
			/// </summary>
			public string IntStr;
		}

		/// <summary>A loaded field with its element position and its Index attribute (-1 if none).</summary>
		[StructLayout(LayoutKind.Auto)]
		private struct TIndexedFieldRec : IComparable
		{
			public int ImplicitIndex;
			public int ExplicitIndex;
			public TFieldedTextField Field;

			/// <summary>
			/// Orders records through the shared BaseField comparer of implicit and explicit
			/// indices, so loaded fields can be sorted. The obj argument must be another
			/// TIndexedFieldRec, or the cast throws InvalidCastException.
			/// </summary>
			public int CompareTo(object obj)
			{
				TIndexedFieldRec other = (TIndexedFieldRec) obj;
				return Torlanor.FieldedText.Units.BaseField.FieldedTextCompareIndexedElements(ImplicitIndex, ExplicitIndex, other.ImplicitIndex, other.ExplicitIndex);
			}
		}
		#endregion

		#region Constructor, Dispose, Reset
		public TFieldedText()
		{
			Initialise();
		}

		static TFieldedText()
		{
			// Runs the Main unit type's class constructor before any TFieldedText is used, so that
			// type's static state is ready.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
		}

		/// <summary>
		/// Only raises Disposed to its subscribers and frees nothing itself. Each further call
		/// raises the event again.
		/// </summary>
		public void Dispose()
		{
			if (FDisposedEvent != null)
			{
				FDisposedEvent(this, EventArgs.Empty);
			}
		}

		public event EventHandler Disposed
		{
			// Delegate.Combine keeps every handler added. Delegate.Remove of a handler that was
			// never added leaves the list unchanged.
			add { FDisposedEvent = (EventHandler) Delegate.Combine(FDisposedEvent, value); }
			remove { FDisposedEvent = (EventHandler) Delegate.Remove(FDisposedEvent, value); }
		}

		/// <summary>Returns the meta properties and every other setting to the defaults.</summary>
		public void Reset()
		{
			// Idle, so Parsing and Generating both read false after a reset.
			FOperation = TFieldedTextOperation.ftopIdle;
			FBinary = false;
			FFilePath = "";
			FUrl = "";
			FIgnoreDeclaredMeta = DefaultIgnoreDeclaredMeta;
			FMetaFilePath = "";
			FMetaUrl = "";
			FMetaTextFormatting = DefaultMetaTextFormatting;
			FMetaTextIndentation = DefaultMetaTextIndentation;
			FMetaTextIndentChar = DefaultMetaTextIndentChar;
			FEmbeddedMetaMargin = DefaultEmbeddedMetaMargin;
			FEmbeddedMetaIncludeDesignOnly = DefaultEmbeddedMetaIncludeDesignOnly;
			FEmbeddedMetaExplicitIndices = DefaultEmbeddedMetaExplicitIndices;
			ResetMetaProperties();
			ResetParsing();
		}

		/// <summary>
		/// Returns every meta property to its default and drops the fields, sequences and
		/// substitutions.
		/// </summary>
		public void ResetMetaProperties()
		{
			FSequences.Reset();
			// Removes from the end, so each RemoveField finds its field at the last index and no
			// other entry shifts. Each field also drops its Disposed hook and leaves every
			// sequence.
			while (FFields.Count > 0)
			{
				RemoveField(FFields[FFields.Count - 1]);
			}
			// An empty array means zero substitutions, so the index loops and SubstitutionCount
			// start from nothing.
			FSubstitutions = new TFieldedTextSubstitution[0];
			// Set through the properties rather than the fields, so the sequences and the active
			// sequence get the culture too. The field list is already empty at this point.
			Culture = CultureInfo.InvariantCulture;
			CharEncoding = Encoding.UTF8;
			FAutoDetectCharEncoding = DefaultAutoDetectCharEncoding;
			FEndOfLineType = DefaultEndOfLineType;
			FEndOfLineChar = DefaultEndOfLineChar;
			FEndOfLineAutoWriteType = DefaultEndOfLineAutoWriteType;
			FQuoteChar = DefaultQuoteChar;
			FDelimiterChar = DefaultDelimiterChar;
			FLineCommentChar = DefaultLineCommentChar;
			FAllowEndOfLineInQuotes = DefaultAllowEndOfLineCharInQuotes;
			FIgnoreBlankLines = DefaultIgnoreBlankLines;
			FIgnoreExtraChars = DefaultIgnoreExtraChars;
			FStuffedEmbeddedQuotes = DefaultStuffedEmbeddedQuotes;
			FSubstitutionChar = DefaultSubstitutionChar;
			FSubstitutionsEnabled = DefaultSubstitutionEnabled;
			FHeadingLineCount = DefaultHeadingLineCount;
			FMainHeadingLineIndex = DefaultMainHeadingLineIndex;
			FHeadingConstraint = DefaultHeadingConstraint;
			FHeadingQuotedType = DefaultHeadingQuotedType;
			FHeadingAlwaysWriteOptionalQuote = DefaultHeadingAlwaysWriteOptionalQuote;
			FHeadingWritePrefixSpace = DefaultHeadingWritePrefixSpace;
			FHeadingPadAlignment = DefaultHeadingPadAlignment;
			FHeadingPadCharType = DefaultHeadingPadCharType;
			FHeadingPadChar = DefaultHeadingPadChar;
			FHeadingTruncateType = DefaultHeadingTruncateType;
			FHeadingTruncateChar = DefaultHeadingTruncateChar;
			FHeadingEndOfValueChar = DefaultHeadingEndOfValueChar;
			FNewBooleanFieldFalseText = DefaultNewBooleanFieldFalseText;
			FNewBooleanFieldTrueText = DefaultNewBooleanFieldTrueText;
			FNewIntegerFieldFormat = DefaultNewIntegerFieldFormat;
			FNewFloatFieldFormat = DefaultNewFloatFieldFormat;
			FNewDateTimeFieldFormat = DefaultNewDateTimeFieldFormat;
			FNewDecimalFieldFormat = DefaultNewDecimalFieldFormat;
			FNewBooleanFieldStyles = DefaultNewBooleanFieldStyles;
			FNewIntegerFieldStyles = DefaultNewIntegerFieldStyles;
			FNewFloatFieldStyles = DefaultNewFloatFieldStyles;
			FNewDateTimeFieldStyles = DefaultNewDateTimeFieldStyles;
			FNewDecimalFieldStyles = DefaultNewDecimalFieldStyles;
		}
		#endregion

		#region Meta load from file or URL
		/// <summary>
		/// Loads the meta in a file. A file that cannot be read as XML is a meta load error, as
		/// is a meta that does not load.
		/// </summary>
		public bool LoadMeta(string filePath)
		{
			bool Result;
			FileStream metaStream;
			try
			{
				// FileShare.Read lets other readers keep the file open meanwhile.
				// FileNotFoundException and DirectoryNotFoundException derive from IOException, so
				// a missing file lands in the catch below.
				metaStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (IOException E)
			{
				// The error text holds the path and the exception's message, and the exception
				// itself is passed along with it.
				SetMetaLoadError("Unable to open Meta File: " + filePath + ": " + E.Message, E);
				return false;
			}
			// The stream is closed even when loading throws.
			try
			{
				Result = LoadMetaFromXmlStream(metaStream);
			}
			finally
			{
				metaStream.Close();
			}
			return Result;
		}

		/// <summary>Loads the meta at a URL (http, https, ftp or file).</summary>
		public bool LoadMetaFromUrl(string url)
		{
			bool Result;
			WebResponse response;
			try
			{
				// new Uri throws UriFormatException for a malformed string, and WebRequest.Create
				// throws NotSupportedException for a scheme it has no handler for. Both are caught
				// below, together with network and IO errors.
				response = WebRequest.Create(new Uri(url)).GetResponse();
			}
			catch (Exception E) when (E is WebException || E is UriFormatException || E is NotSupportedException || E is IOException)
			{
				SetMetaLoadError("Unable to open Meta Url: " + url + ": " + E.Message, E);
				return false;
			}
			// Closing the response also closes the stream it handed out.
			try
			{
				Result = LoadMetaFromXmlStream(response.GetResponseStream());
			}
			finally
			{
				response.Close();
			}
			return Result;
		}

		/// <summary>
		/// Only XmlException becomes a meta load error here. Any other exception from
		/// LoadMeta(Stream) passes on to the caller.
		/// </summary>
		private bool LoadMetaFromXmlStream(Stream metaStream)
		{
			try
			{
				return LoadMeta(metaStream);
			}
			catch (XmlException E)
			{
				SetMetaLoadError("Invalid Meta XML: " + E.Message, E);
				return false;
			}
		}
		#endregion

		#region Meta helpers
		/// <summary>
		/// Unknown text returns false and puts DefaultDataType in dataType. This method sets no
		/// meta load error itself.
		/// </summary>
		public static bool TryXmlValueToDataType(MetaClass Self, string xmlValue, out TFieldedTextFieldDataType dataType)
		{
			bool Result = true;
			switch (xmlValue)
			{
				case XmlValue_ftdtString: dataType = TFieldedTextFieldDataType.ftdtString; break;
				case XmlValue_ftdtBoolean: dataType = TFieldedTextFieldDataType.ftdtBoolean; break;
				case XmlValue_ftdtInteger: dataType = TFieldedTextFieldDataType.ftdtInteger; break;
				case XmlValue_ftdtFloat: dataType = TFieldedTextFieldDataType.ftdtFloat; break;
				case XmlValue_ftdtDateTime: dataType = TFieldedTextFieldDataType.ftdtDateTime; break;
				case XmlValue_ftdtDecimal: dataType = TFieldedTextFieldDataType.ftdtDecimal; break;
				default: dataType = DefaultDataType; Result = false; break;
			}
			return Result;
		}

		/// <summary>
		/// Any data type without its own case maps to XmlValue_ftdtCustom. TryXmlValueToDataType
		/// has no case for that value, so reading it back returns false.
		/// </summary>
		public static string DataTypeToXmlValue(MetaClass Self, TFieldedTextFieldDataType dataType)
		{
			string Result;
			switch (dataType)
			{
				case TFieldedTextFieldDataType.ftdtString: Result = XmlValue_ftdtString; break;
				case TFieldedTextFieldDataType.ftdtBoolean: Result = XmlValue_ftdtBoolean; break;
				case TFieldedTextFieldDataType.ftdtInteger: Result = XmlValue_ftdtInteger; break;
				case TFieldedTextFieldDataType.ftdtFloat: Result = XmlValue_ftdtFloat; break;
				case TFieldedTextFieldDataType.ftdtDateTime: Result = XmlValue_ftdtDateTime; break;
				case TFieldedTextFieldDataType.ftdtDecimal: Result = XmlValue_ftdtDecimal; break;
				default: Result = XmlValue_ftdtCustom; break;
			}
			return Result;
		}

		/// <summary>
		/// Unknown text returns false and puts DefaultEndOfLineType in value.
		/// </summary>
		public static bool TryXmlValueToEndOfLineType(MetaClass Self, string xmlValue, out TFieldedTextEndOfLineType value)
		{
			bool Result = true;
			switch (xmlValue)
			{
				case XmlValue_ftetAuto: value = TFieldedTextEndOfLineType.ftetAuto; break;
				case XmlValue_ftetChar: value = TFieldedTextEndOfLineType.ftetChar; break;
				case XmlValue_ftetCrLf: value = TFieldedTextEndOfLineType.ftetCrLf; break;
				default: value = DefaultEndOfLineType; Result = false; break;
			}
			return Result;
		}

		/// <summary>
		/// ftetAuto has no case of its own: it and any unlisted value both write XmlValue_ftetAuto.
		/// </summary>
		public static string EndOfLineTypeToXmlValue(MetaClass Self, TFieldedTextEndOfLineType value)
		{
			string Result;
			switch (value)
			{
				case TFieldedTextEndOfLineType.ftetChar: Result = XmlValue_ftetChar; break;
				case TFieldedTextEndOfLineType.ftetCrLf: Result = XmlValue_ftetCrLf; break;
				default: Result = XmlValue_ftetAuto; break;
			}
			return Result;
		}

		/// <summary>
		/// Unknown text returns false and puts DefaultEndOfLineAutoWriteType in value.
		/// </summary>
		public static bool TryXmlValueToEndOfLineAutoWriteType(MetaClass Self, string xmlValue, out TFieldedTextEndOfLineAutoWriteType value)
		{
			bool Result = true;
			switch (xmlValue)
			{
				case XmlValue_ftewLocal: value = TFieldedTextEndOfLineAutoWriteType.ftewLocal; break;
				case XmlValue_ftewCrLf: value = TFieldedTextEndOfLineAutoWriteType.ftewCrLf; break;
				case XmlValue_ftewCr: value = TFieldedTextEndOfLineAutoWriteType.ftewCr; break;
				case XmlValue_ftewLf: value = TFieldedTextEndOfLineAutoWriteType.ftewLf; break;
				default: value = DefaultEndOfLineAutoWriteType; Result = false; break;
			}
			return Result;
		}

		/// <summary>
		/// ftewLocal has no case of its own: it and any unlisted value both write
		/// XmlValue_ftewLocal.
		/// </summary>
		public static string EndOfLineAutoWriteTypeToXmlValue(MetaClass Self, TFieldedTextEndOfLineAutoWriteType value)
		{
			string Result;
			switch (value)
			{
				case TFieldedTextEndOfLineAutoWriteType.ftewCrLf: Result = XmlValue_ftewCrLf; break;
				case TFieldedTextEndOfLineAutoWriteType.ftewCr: Result = XmlValue_ftewCr; break;
				case TFieldedTextEndOfLineAutoWriteType.ftewLf: Result = XmlValue_ftewLf; break;
				default: Result = XmlValue_ftewLocal; break;
			}
			return Result;
		}

		/// <summary>
		/// The Has*XmlAttribute readers: true when the element has the attribute and its value
		/// reads, the value then in the context. A value that does not read is a meta load error.
		/// </summary>
		private static bool HasBooleanXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			// A missing attribute returns false and sets no error. False alone therefore doesn't
			// tell an absent attribute from an invalid one; only the error state does.
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				// The value is trimmed, then read without regard to case: " True " reads as true,
				// while "yes" and "1" fail.
				Result = bool.TryParse(context.AttrValue.Trim(), out context.BooleanValue);
				if (!Result)
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static bool HasCharXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				// The value must be exactly one character: both "" and "ab" fail.
				Result = context.AttrValue.Length == 1;
				if (Result)
				{
					context.CharValue = context.AttrValue[0];
				}
				else
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static bool HasIntegerXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				// Integer styles with the invariant culture allow surrounding white space and a
				// sign, so " -3 " reads as -3. An out-of-range value such as "3000000000" fails.
				Result = int.TryParse(context.AttrValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out context.IntegerValue);
				if (!Result)
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static bool HasBooleanStylesXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				// Parsing the boolean styles text is left to TFieldedTextField_Boolean; only its
				// true or false result is used here.
				Result = TFieldedTextField_Boolean.TryXmlValueToBooleanStyles(context.AttrValue, out context.BooleanStylesValue);
				if (!Result)
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static bool HasNumberStylesXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				// Names match without regard to case and are comma-separated for combined flags,
				// for example "allowleadingsign, allowdecimalpoint". Enum.TryParse also accepts a
				// plain number.
				Result = Enum.TryParse<NumberStyles>(context.AttrValue, true, out context.NumberStylesValue);
				if (!Result)
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static bool HasDateTimeStylesXmlAttribute(TFieldedText Self, ref MetaLoadContext context, string tag)
		{
			bool Result = false;
			if (context.element.HasAttribute(tag))
			{
				context.AttrValue = context.element.GetAttribute(tag);
				Result = TFieldedTextField_DateTime.TryXmlValueToDateTimeStyles(null, context.AttrValue, out context.DateTimeStylesValue);
				if (!Result)
				{
					Self.SetMetaLoadError("Invalid " + tag + ": " + context.AttrValue);
				}
			}
			return Result;
		}

		private static XmlElement CreateMetaElement(ref SaveMetaContext context, string tag)
		{
			// The new element is created by the parent's owner document and appended after the
			// parent's existing children. The appended element is returned.
			return (XmlElement) context.element.AppendChild(context.element.OwnerDocument.CreateElement(tag));
		}

		/// <summary>The file-level heading layout that fields inherit and leave out of their meta.</summary>
		private TFieldedTextField.TOverrideableMetaProperties GetFieldOverrideableMetaProperties()
		{
			// Only the heading layout is copied here. Culture and encoding reach new fields
			// separately, in CreateField.
			TFieldedTextField.TOverrideableMetaProperties Result;
			Result.HeadingQuotedType = FHeadingQuotedType;
			Result.HeadingAlwaysWriteOptionalQuote = FHeadingAlwaysWriteOptionalQuote;
			Result.HeadingWritePrefixSpace = FHeadingWritePrefixSpace;
			Result.HeadingPadAlignment = FHeadingPadAlignment;
			Result.HeadingPadCharType = FHeadingPadCharType;
			Result.HeadingPadChar = FHeadingPadChar;
			Result.HeadingTruncateType = FHeadingTruncateType;
			Result.HeadingTruncateChar = FHeadingTruncateChar;
			Result.HeadingEndOfValueChar = FHeadingEndOfValueChar;
			return Result;
		}

		/// <summary>Digits only, so signs and spaces do not pass as version numbers.</summary>
		private static bool TryIntStrToInt(ref TIntStrRec intStr, out int value)
		{
			// Example: "12" gives 12, while "+12", " 12" and "99999999999" (which overflows) give
			// false, with value set to 0.
			return int.TryParse(intStr.IntStr, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}

		private string CalculateEndOfLineLocalWriteString()
		{
			// Environment.NewLine is "\r\n" on Windows and "\n" on Unix-like systems.
			return Environment.NewLine;
		}
		#endregion

		#region Fields
		/// <summary>A new field of a data type, with this object's culture, encoding and heading layout.</summary>
		public TFieldedTextField CreateField(TFieldedTextFieldDataType dataType)
		{
			TFieldedTextField Result;
			switch (dataType)
			{
				case TFieldedTextFieldDataType.ftdtString: Result = new TFieldedTextField_String(); break;
				case TFieldedTextFieldDataType.ftdtBoolean: Result = new TFieldedTextField_Boolean(); break;
				case TFieldedTextFieldDataType.ftdtInteger: Result = new TFieldedTextField_Integer(); break;
				case TFieldedTextFieldDataType.ftdtFloat: Result = new TFieldedTextField_Float(); break;
				case TFieldedTextFieldDataType.ftdtDateTime: Result = new TFieldedTextField_DateTime(); break;
				case TFieldedTextFieldDataType.ftdtDecimal: Result = new TFieldedTextField_Decimal(); break;
				default:
					// Any other data type value throws rather than returning null.
					throw new EFieldedText("Cannot create Field of DataType: " + dataType.ToString(), TFieldedTextErrorCode.fterrInvalidValue);
			}
			// Culture, encoding and heading layout are copied after construction, so a new field
			// starts out matching every file-level heading setting. The heading setters then keep
			// such fields in step with later changes.
			Result.Culture = FCulture;
			Result.CharEncoding = FCharEncoding;
			Result.AssignOverrideableMetaProperties(GetFieldOverrideableMetaProperties());
			return Result;
		}

		public int AddField(TFieldedTextField field)
		{
			// The handler is hooked before the add. RemoveField unhooks it with a new but equal
			// delegate, which Delegate.Remove matches by target and method.
			field.Disposed += new EventHandler(HandleFieldDisposedEvent);
			return FFields.Add(field);
		}

		/// <summary>
		/// Adds a new field of a data type with a name no other field has and the New*Field
		/// formats, styles and texts; returns its index.
		/// </summary>
		public int AddField(TFieldedTextFieldDataType dataType)
		{
			// CreateField throws for an unknown data type before any name is picked.
			TFieldedTextField field = CreateField(dataType);
			// The count seeds the name number, which is bumped before its first use. With three
			// fields, Field4 is tried first, then Field5 and so on for as long as
			// GetFieldNameCount finds a clash. The loop always ends, since there are only so many
			// fields.
			int number = FFields.Count;
			do
			{
				number++;
				field.Name = DefaultFieldNamePrefix + number.ToString(CultureInfo.InvariantCulture);
			}
			while (GetFieldNameCount(field.Name) > 0);

			// Data types not listed here, such as string, keep what CreateField gave them.
			switch (dataType)
			{
				case TFieldedTextFieldDataType.ftdtBoolean:
					((TFieldedTextField_Boolean) field).FalseText = FNewBooleanFieldFalseText;
					((TFieldedTextField_Boolean) field).TrueText = FNewBooleanFieldTrueText;
					((TFieldedTextField_Boolean) field).Styles = FNewBooleanFieldStyles;
					break;
				case TFieldedTextFieldDataType.ftdtInteger:
					((TFieldedTextField_Number) field).Format = FNewIntegerFieldFormat;
					((TFieldedTextField_Number) field).Styles = FNewIntegerFieldStyles;
					break;
				case TFieldedTextFieldDataType.ftdtFloat:
					((TFieldedTextField_Number) field).Format = FNewFloatFieldFormat;
					((TFieldedTextField_Number) field).Styles = FNewFloatFieldStyles;
					break;
				case TFieldedTextFieldDataType.ftdtDateTime:
					((TFieldedTextField_DateTime) field).Format = FNewDateTimeFieldFormat;
					((TFieldedTextField_DateTime) field).Styles = FNewDateTimeFieldStyles;
					break;
				case TFieldedTextFieldDataType.ftdtDecimal:
					((TFieldedTextField_Number) field).Format = FNewDecimalFieldFormat;
					((TFieldedTextField_Number) field).Styles = FNewDecimalFieldStyles;
					break;
			}
			return AddField(field);
		}

		/// <summary>Takes a field out of the fields and out of every sequence.</summary>
		public void RemoveField(TFieldedTextField field)
		{
			// A field that is not in the list is ignored.
			int idx = FFields.IndexOf(field);
			if (idx >= 0)
			{
				// The field leaves the sequences before it leaves the list, so no sequence keeps a
				// field the list no longer holds.
				FSequences.RemoveField(field);
				field.Disposed -= new EventHandler(HandleFieldDisposedEvent);
				FFields.RemoveAt(idx);
			}
		}

		public void MoveField(int oldIndex, int newIndex)
		{
			FFields.Move(oldIndex, newIndex);
		}

		public int IndexOfField(string name)
		{
			return FFields.IndexOf(name);
		}

		/// <summary>How many fields have a name, matched without regard to case.</summary>
		public int GetFieldNameCount(string name)
		{
			return FFields.GetNameCount(name);
		}

		public TFieldedTextField get_Fields(int idx)
		{
			return FFields[idx];
		}

		public TFieldedTextField this[int idx]
		{
			get { return FFields[idx]; }
		}

		[Browsable(false)]
		public int FieldCount
		{
			get { return FFields.Count; }
		}
		#endregion

		#region Sequences
		public TFieldedTextSequence get_Sequences(int idx)
		{
			return FSequences[idx];
		}

		/// <summary>Inserts a new, empty sequence with a unique name at idx.</summary>
		public TFieldedTextSequence InsertSequence(int idx)
		{
			return FSequences.Insert(idx);
		}

		public void RemoveSequence(int idx)
		{
			FSequences.Remove(idx);
		}

		public void MoveSequence(int oldIndex, int newIndex)
		{
			FSequences.Move(oldIndex, newIndex);
		}

		[Browsable(false)]
		public int SequenceCount
		{
			get { return FSequences.Count; }
		}

		/// <summary>True when the layout has sequences; otherwise every record holds all fields.</summary>
		[Browsable(false)]
		public bool SequencesActive
		{
			get { return FSequences.Count > 0; }
		}

		[Browsable(false)]
		public TFieldedTextSequence RootSequence
		{
			get { return FSequences.Root; }
		}
		#endregion

		#region Substitutions
		/// <summary>Adds a string substitution with a token no other substitution has; returns its index.</summary>
		public int AddSubstitution()
		{
			// Tokens are tried from 'a' upward. With 'a' and 'b' in use, the new substitution gets
			// 'c'. With 'b' alone in use, it gets 'a'.
			char token = 'a';
			while (IndexOfSubstitutionToken(token) >= 0)
			{
				token++;
			}
			// Growing SubstitutionCount first makes room. The new entry is then written at the old
			// count, which is now the last index.
			int Result = SubstitutionCount;
			SubstitutionCount = Result + 1;
			FSubstitutions[Result] = new TFieldedTextSubstitution(token, "");
			return Result;
		}

		public void DeleteSubstitution(int idx)
		{
			int count = SubstitutionCount;
			// The range is checked here, so a bad index throws EFieldedText rather than an array
			// exception.
			if (idx < 0 || idx >= count)
			{
				throw new EFieldedText("Substitution Index out of Range: " + idx.ToString(), TFieldedTextErrorCode.ftecInternalError);
			}
			// Shifts the entries after idx down by one, then shrinks the array. For example, with
			// count 4 and idx 1, entries 2 and 3 are copied to 1 and 2, and the resize drops the
			// stale last entry.
			Array.Copy(FSubstitutions, idx + 1, FSubstitutions, idx, count - idx - 1);
			SubstitutionCount = count - 1;
		}

		private int IndexOfSubstitutionToken(char token)
		{
			int idx;
			// Linear scan, returning -1 when no entry has the token.
			for (idx = 0; idx < SubstitutionCount; idx++)
			{
				if (FSubstitutions[idx].Token == token)
				{
					return idx;
				}
			}
			return -1;
		}

		/// <summary>
		/// These accessors do no range check of their own; a bad idx throws
		/// IndexOutOfRangeException from the array.
		/// </summary>
		public char get_SubstitutionToken(int idx)
		{
			return FSubstitutions[idx].Token;
		}

		public void set_SubstitutionToken(int idx, char Value)
		{
			FSubstitutions[idx].Token = Value;
		}

		public TFieldedTextSubstitutionType get_SubstitutionType(int idx)
		{
			return FSubstitutions[idx].Type;
		}

		public void set_SubstitutionType(int idx, TFieldedTextSubstitutionType Value)
		{
			FSubstitutions[idx].Type = Value;
		}

		public string get_SubstitutionValue(int idx)
		{
			return FSubstitutions[idx].Value;
		}

		public void set_SubstitutionValue(int idx, string Value)
		{
			FSubstitutions[idx].Value = Value;
		}

		/// <summary>Setting the count drops substitutions past it or adds empty string ones.</summary>
		[Browsable(false)]
		public int SubstitutionCount
		{
			// A null array counts as zero entries.
			get { return FSubstitutions != null ? FSubstitutions.Length : 0; }
			set
			{
				int oldCount = SubstitutionCount;
				// Array.Resize keeps the leading entries and creates a new array when the
				// reference is null. A negative value throws ArgumentOutOfRangeException.
				Array.Resize<TFieldedTextSubstitution>(ref FSubstitutions, value);
				// Only slots past the old count are touched. For example, growing from 2 to 4 sets
				// Value to empty text at 2 and 3, while shrinking runs no iterations.
				for (int idx = oldCount; idx < value; idx++)
				{
					FSubstitutions[idx].Value = "";
				}
			}
		}
		#endregion

		#region Meta properties
		[Browsable(false)]
		public CultureInfo Culture
		{
			get { return FCulture; }
			set
			{
				// The culture is stored first, then pushed to the field list, to each field, to
				// all sequences and to the active sequence, so they all work with one culture.
				FCulture = value;
				FFields.SetCulture(value);
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					FFields[idx].Culture = value;
				}
				FSequences.SetCulture(value);
				FActiveSequence.SetCulture(value);
			}
		}

		/// <summary>Setting an unknown name throws ArgumentException.</summary>
		[Browsable(true)]
		public string CultureName
		{
			get { return FCulture.Name; }
			set { Culture = new CultureInfo(value); }
		}

		[Browsable(false)]
		public Encoding CharEncoding
		{
			get { return FCharEncoding; }
			set
			{
				// Only the fields get the encoding; sequences are not told of it.
				FCharEncoding = value;
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					FFields[idx].CharEncoding = value;
				}
			}
		}

		/// <summary>Setting an unknown name throws ArgumentException.</summary>
		[Browsable(true)]
		public string CharEncodingName
		{
			// WebName is the IANA-style name, for example "utf-8" for UTF-8.
			get { return FCharEncoding.WebName; }
			set { CharEncoding = Encoding.GetEncoding(value); }
		}

		[Browsable(true)]
		public bool AutoDetectCharEncoding
		{
			get { return FAutoDetectCharEncoding; }
			set { FAutoDetectCharEncoding = value; }
		}

		[Browsable(true)]
		public TFieldedTextEndOfLineType EndOfLineType
		{
			get { return FEndOfLineType; }
			set { FEndOfLineType = value; }
		}

		[Browsable(true)]
		public char EndOfLineChar
		{
			get { return FEndOfLineChar; }
			set { FEndOfLineChar = value; }
		}

		[Browsable(true)]
		public TFieldedTextEndOfLineAutoWriteType EndOfLineAutoWriteType
		{
			get { return FEndOfLineAutoWriteType; }
			set { FEndOfLineAutoWriteType = value; }
		}

		[Browsable(true)]
		public char QuoteChar
		{
			get { return FQuoteChar; }
			set { FQuoteChar = value; }
		}

		[Browsable(true)]
		public char DelimiterChar
		{
			get { return FDelimiterChar; }
			set { FDelimiterChar = value; }
		}

		[Browsable(true)]
		public char LineCommentChar
		{
			get { return FLineCommentChar; }
			set { FLineCommentChar = value; }
		}

		[Browsable(true)]
		public bool AllowEndOfLineInQuotes
		{
			get { return FAllowEndOfLineInQuotes; }
			set { FAllowEndOfLineInQuotes = value; }
		}

		[Browsable(true)]
		public bool IgnoreBlankLines
		{
			get { return FIgnoreBlankLines; }
			set { FIgnoreBlankLines = value; }
		}

		[Browsable(true)]
		public bool IgnoreExtraChars
		{
			get { return FIgnoreExtraChars; }
			set { FIgnoreExtraChars = value; }
		}

		[Browsable(true)]
		public bool StuffedEmbeddedQuotes
		{
			get { return FStuffedEmbeddedQuotes; }
			set { FStuffedEmbeddedQuotes = value; }
		}

		[Browsable(true)]
		public char SubstitutionChar
		{
			get { return FSubstitutionChar; }
			set { FSubstitutionChar = value; }
		}

		[Browsable(true)]
		public bool SubstitutionsEnabled
		{
			get { return FSubstitutionsEnabled; }
			set { FSubstitutionsEnabled = value; }
		}

		[Browsable(true)]
		public int HeadingLineCount
		{
			get { return FHeadingLineCount; }
			set { FHeadingLineCount = value; }
		}

		[Browsable(true)]
		public int MainHeadingLineIndex
		{
			get { return FMainHeadingLineIndex; }
			set { FMainHeadingLineIndex = value; }
		}

		[Browsable(true)]
		public TFieldedTextHeadingConstraint HeadingConstraint
		{
			get { return FHeadingConstraint; }
			set { FHeadingConstraint = value; }
		}

		// The file-level heading layout below is what fields inherit: a field whose heading
		// setting still equals the file-level one follows a change of it.
		[Browsable(true)]
		public TFieldedTextFieldQuotedType HeadingQuotedType
		{
			get { return FHeadingQuotedType; }
			set
			{
				// The comparison needs the old FHeadingQuotedType, so the loop must run before the
				// assignment below. Every heading setter in this group keeps this order.
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingQuotedType == FHeadingQuotedType) FFields[idx].HeadingQuotedType = value;
				}
				FHeadingQuotedType = value;
			}
		}

		[Browsable(true)]
		public bool HeadingAlwaysWriteOptionalQuote
		{
			get { return FHeadingAlwaysWriteOptionalQuote; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingAlwaysWriteOptionalQuote == FHeadingAlwaysWriteOptionalQuote) FFields[idx].HeadingAlwaysWriteOptionalQuote = value;
				}
				FHeadingAlwaysWriteOptionalQuote = value;
			}
		}

		[Browsable(true)]
		public bool HeadingWritePrefixSpace
		{
			get { return FHeadingWritePrefixSpace; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingWritePrefixSpace == FHeadingWritePrefixSpace) FFields[idx].HeadingWritePrefixSpace = value;
				}
				FHeadingWritePrefixSpace = value;
			}
		}

		[Browsable(true)]
		public TFieldedTextFieldPadAlignment HeadingPadAlignment
		{
			get { return FHeadingPadAlignment; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingPadAlignment == FHeadingPadAlignment) FFields[idx].HeadingPadAlignment = value;
				}
				FHeadingPadAlignment = value;
			}
		}

		[Browsable(true)]
		public TFieldedTextFieldPadCharType HeadingPadCharType
		{
			get { return FHeadingPadCharType; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingPadCharType == FHeadingPadCharType) FFields[idx].HeadingPadCharType = value;
				}
				FHeadingPadCharType = value;
			}
		}

		[Browsable(true)]
		public char HeadingPadChar
		{
			get { return FHeadingPadChar; }
			set
			{
				// Example: with the file-level pad char ' ', field A at ' ' and field B at '*',
				// setting '_' moves A to '_' and leaves B at '*'.
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingPadChar == FHeadingPadChar) FFields[idx].HeadingPadChar = value;
				}
				FHeadingPadChar = value;
			}
		}

		[Browsable(true)]
		public TFieldedTextFieldTruncateType HeadingTruncateType
		{
			get { return FHeadingTruncateType; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingTruncateType == FHeadingTruncateType) FFields[idx].HeadingTruncateType = value;
				}
				FHeadingTruncateType = value;
			}
		}

		[Browsable(true)]
		public char HeadingTruncateChar
		{
			get { return FHeadingTruncateChar; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingTruncateChar == FHeadingTruncateChar) FFields[idx].HeadingTruncateChar = value;
				}
				FHeadingTruncateChar = value;
			}
		}

		[Browsable(true)]
		public char HeadingEndOfValueChar
		{
			get { return FHeadingEndOfValueChar; }
			set
			{
				for (int idx = 0; idx < FFields.Count; idx++)
				{
					if (FFields[idx].HeadingEndOfValueChar == FHeadingEndOfValueChar) FFields[idx].HeadingEndOfValueChar = value;
				}
				FHeadingEndOfValueChar = value;
			}
		}

		[Browsable(true)]
		public string NewBooleanFieldFalseText
		{
			get { return FNewBooleanFieldFalseText; }
			set { FNewBooleanFieldFalseText = value; }
		}

		[Browsable(true)]
		public string NewBooleanFieldTrueText
		{
			get { return FNewBooleanFieldTrueText; }
			set { FNewBooleanFieldTrueText = value; }
		}

		[Browsable(true)]
		public string NewIntegerFieldFormat
		{
			get { return FNewIntegerFieldFormat; }
			set { FNewIntegerFieldFormat = value; }
		}

		[Browsable(true)]
		public string NewFloatFieldFormat
		{
			get { return FNewFloatFieldFormat; }
			set { FNewFloatFieldFormat = value; }
		}

		[Browsable(true)]
		public string NewDateTimeFieldFormat
		{
			get { return FNewDateTimeFieldFormat; }
			set { FNewDateTimeFieldFormat = value; }
		}

		[Browsable(true)]
		public string NewDecimalFieldFormat
		{
			get { return FNewDecimalFieldFormat; }
			set { FNewDecimalFieldFormat = value; }
		}

		[Browsable(true)]
		public TBooleanStyles NewBooleanFieldStyles
		{
			get { return FNewBooleanFieldStyles; }
			set { FNewBooleanFieldStyles = value; }
		}

		[Browsable(true)]
		public NumberStyles NewIntegerFieldStyles
		{
			get { return FNewIntegerFieldStyles; }
			set { FNewIntegerFieldStyles = value; }
		}

		[Browsable(true)]
		public NumberStyles NewFloatFieldStyles
		{
			get { return FNewFloatFieldStyles; }
			set { FNewFloatFieldStyles = value; }
		}

		[Browsable(true)]
		public DateTimeStyles NewDateTimeFieldStyles
		{
			get { return FNewDateTimeFieldStyles; }
			set { FNewDateTimeFieldStyles = value; }
		}

		[Browsable(true)]
		public NumberStyles NewDecimalFieldStyles
		{
			get { return FNewDecimalFieldStyles; }
			set { FNewDecimalFieldStyles = value; }
		}
		#endregion

		#region Other settings
		/// <summary>The path of the text being parsed or generated, if it is a file.</summary>
		[Browsable(false)]
		public string FilePath
		{
			get { return FFilePath; }
			set { FFilePath = value; }
		}

		[Browsable(false)]
		public bool IgnoreDeclaredMeta
		{
			get { return FIgnoreDeclaredMeta; }
			set { FIgnoreDeclaredMeta = value; }
		}

		[Browsable(false)]
		public Formatting MetaTextFormatting
		{
			get { return FMetaTextFormatting; }
			set { FMetaTextFormatting = value; }
		}

		[Browsable(false)]
		public int MetaTextIndentation
		{
			get { return FMetaTextIndentation; }
			set { FMetaTextIndentation = value; }
		}

		[Browsable(false)]
		public char MetaTextIndentChar
		{
			get { return FMetaTextIndentChar; }
			set { FMetaTextIndentChar = value; }
		}

		[Browsable(false)]
		public int EmbeddedMetaMargin
		{
			get { return FEmbeddedMetaMargin; }
			set { FEmbeddedMetaMargin = value; }
		}

		[Browsable(false)]
		public bool EmbeddedMetaIncludeDesignOnly
		{
			get { return FEmbeddedMetaIncludeDesignOnly; }
			set { FEmbeddedMetaIncludeDesignOnly = value; }
		}

		[Browsable(false)]
		public bool EmbeddedMetaExplicitIndices
		{
			get { return FEmbeddedMetaExplicitIndices; }
			set { FEmbeddedMetaExplicitIndices = value; }
		}

		/// <summary>Where the meta is declared to be: in a file, at a URL or embedded in the text.</summary>
		[Browsable(true)]
		public TFieldedTextMetaReferenceType MetaReferenceType
		{
			get { return FMetaReferenceType; }
			set { FMetaReferenceType = value; }
		}

		/// <summary>The meta file path or URL, as MetaReferenceType says; otherwise empty.</summary>
		[Browsable(true)]
		public string MetaReference
		{
			get
			{
				// Embedded and any other reference type give DefaultMetaReference. The stored path
				// and URL are kept, not cleared.
				string Result;
				switch (FMetaReferenceType)
				{
					case TFieldedTextMetaReferenceType.ftmrFile: Result = FMetaFilePath; break;
					case TFieldedTextMetaReferenceType.ftmrUrl: Result = FMetaUrl; break;
					default: Result = DefaultMetaReference; break;
				}
				return Result;
			}
			set
			{
				// For reference types other than file and URL, the value is dropped. Switching
				// MetaReferenceType back later brings back the path or URL stored before.
				switch (FMetaReferenceType)
				{
					case TFieldedTextMetaReferenceType.ftmrFile: FMetaFilePath = value; break;
					case TFieldedTextMetaReferenceType.ftmrUrl: FMetaUrl = value; break;
				}
			}
		}
		#endregion

		#region State
		[Browsable(false)]
		public bool Error
		{
			// Any error code other than ftecNone counts as an error.
			get { return FErrorCode != TFieldedTextErrorCode.ftecNone; }
		}

		[Browsable(false)]
		public TFieldedTextErrorCode ErrorCode
		{
			get { return FErrorCode; }
		}

		[Browsable(false)]
		public bool Parsing
		{
			get { return FOperation == TFieldedTextOperation.ftopParsing; }
		}

		[Browsable(false)]
		public bool Generating
		{
			get { return FOperation == TFieldedTextOperation.ftopGenerating; }
		}

		[Browsable(false)]
		public string MetaLoadErrorDescription
		{
			get { return FMetaLoadErrorDescription; }
		}

		[Browsable(true)]
		public bool Declared
		{
			get { return FDeclared; }
			set { FDeclared = value; }
		}

		[Browsable(false)]
		public string DeclarationErrorDescription
		{
			get { return FDeclarationErrorDescription; }
		}

		[Browsable(false)]
		public int ActiveItemIndex
		{
			get { return FActiveItemIndex; }
		}

		[Browsable(false)]
		public int RecordCount
		{
			get { return FRecordCount; }
		}

		[Browsable(false)]
		public int TableCount
		{
			get { return FTableCount; }
		}

		[Browsable(false)]
		public int LineCount
		{
			get { return FLineCount; }
		}

		[Browsable(false)]
		public int LinePos
		{
			get { return FLinePos; }
		}

		[Browsable(false)]
		public long Position
		{
			get { return FPosition; }
		}

		[Browsable(false)]
		public int HeadingLineIndex
		{
			get { return FHeadingLineIndex; }
		}

		[Browsable(false)]
		public bool InHeadingLine
		{
			get { return FInHeadingLine; }
		}

		/// <summary>The active sequence item; null before the first or past the last.</summary>
		[Browsable(false)]
		public TFieldedTextSequenceItem CurrentSequenceItem
		{
			get
			{
				TFieldedTextSequenceItem Result = null;
				if (FActiveItemIndex >= 0 && FActiveItemIndex < FActiveSequence.Count)
				{
					Result = FActiveSequence[FActiveItemIndex];
				}
				return Result;
			}
		}

		[Browsable(false)]
		public TFieldedTextField CurrentField
		{
			get
			{
				// Returns null when no item is active, without reading Field.
				TFieldedTextSequenceItem item = CurrentSequenceItem;
				return item == null ? null : item.Field;
			}
		}

		[Browsable(false)]
		public long CurrentFieldStartPosition
		{
			get { return FCurrentFieldStartPosition; }
		}

		[Browsable(false)]
		public long CurrentFieldLength
		{
			get { return FCurrentFieldLength; }
		}
		#endregion

		#region Events
		/// <summary>
		/// Each event below has its own add and remove over its own delegate field, combined the
		/// same way as Disposed.
		/// </summary>
		public event TFieldedTextParseEvent ParseEvent
		{
			add { FParseEvent = (TFieldedTextParseEvent) Delegate.Combine(FParseEvent, value); }
			remove { FParseEvent = (TFieldedTextParseEvent) Delegate.Remove(FParseEvent, value); }
		}

		public event TFieldedTextValueHeadingEvent FieldHeadingEvent
		{
			add { FFieldHeadingEvent = (TFieldedTextValueHeadingEvent) Delegate.Combine(FFieldHeadingEvent, value); }
			remove { FFieldHeadingEvent = (TFieldedTextValueHeadingEvent) Delegate.Remove(FFieldHeadingEvent, value); }
		}

		public event TFieldedTextValueHeadingEvent FieldValueEvent
		{
			add { FFieldValueEvent = (TFieldedTextValueHeadingEvent) Delegate.Combine(FFieldValueEvent, value); }
			remove { FFieldValueEvent = (TFieldedTextValueHeadingEvent) Delegate.Remove(FFieldValueEvent, value); }
		}

		public event TFieldedTextRecordFieldsBeginEvent RecordFieldsBeginEvent
		{
			add { FRecordFieldsBeginEvent = (TFieldedTextRecordFieldsBeginEvent) Delegate.Combine(FRecordFieldsBeginEvent, value); }
			remove { FRecordFieldsBeginEvent = (TFieldedTextRecordFieldsBeginEvent) Delegate.Remove(FRecordFieldsBeginEvent, value); }
		}

		public event TFieldedTextRecordFieldsEndEvent RecordFieldsEndEvent
		{
			add { FRecordFieldsEndEvent = (TFieldedTextRecordFieldsEndEvent) Delegate.Combine(FRecordFieldsEndEvent, value); }
			remove { FRecordFieldsEndEvent = (TFieldedTextRecordFieldsEndEvent) Delegate.Remove(FRecordFieldsEndEvent, value); }
		}

		public event TFieldedTextErrorEvent ErrorEvent
		{
			add { FErrorEvent = (TFieldedTextErrorEvent) Delegate.Combine(FErrorEvent, value); }
			remove { FErrorEvent = (TFieldedTextErrorEvent) Delegate.Remove(FErrorEvent, value); }
		}
		#endregion
	}
}
