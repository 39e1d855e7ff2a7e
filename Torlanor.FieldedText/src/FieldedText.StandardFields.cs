/*
 * Implements boolean, 64-bit integer and double fields for fielded text, each holding a typed
 * FValue next to the inherited FNull flag. Text input runs through ParseValueText, which lets the
 * base method fill FParsedText and FParsedNull, then trims, null-checks and parses it with the
 * field's culture and styles. Text output runs through GetAsText, which formats the value and
 * passes it to the base raw-text preparation. Binary records use ParseBytes and GetAsBytes with a
 * fixed byte size, and meta XML uses culture-invariant text so saved values reload the same under
 * any culture. All typed accessors go through Value, so reading a null field throws and assigning
 * any value clears the null flag.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Torlanor.FieldedText.Units;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Torlanor.FieldedText {
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.StandardFields")]
	public partial class TFieldedTextField_Boolean : TFieldedTextField {
		/// <summary>
		/// Last parsed or assigned value; only meaningful while FNull is false, and also the
		/// reference value that constant fields are checked against.
		/// </summary>
		private bool FValue;
		/// <summary>
		/// Texts written for false and true and matched against on parsing, under the rules in
		/// FStyles.
		/// </summary>
		private string FFalseText;
		private string FTrueText;
		/// <summary>
		/// Flags that decide how CompareText matches parsed text against FTrueText and FFalseText.
		/// </summary>
		private TBooleanStyles FStyles;
		public const string DefaultFalseText = "False";
		public const string DefaultTrueText = "True";
		public const TBooleanStyles DefaultStyles = TBooleanStyles.IgnoreCase | TBooleanStyles.MatchFirstCharOnly;
		/// <summary>
		/// Single-byte binary encoding: ParseBytes reads 0x00 as false, 0x01 as true and any other
		/// byte as null.
		/// </summary>
		public const byte NullByteValue = 0xFF;
		public const byte FalseByteValue = 0x00;
		public const byte TrueByteValue = 0x01;
		
		/// <summary>
		/// Decides whether parsed text matches a state text. Empty state text matches empty text,
		/// or any text when IgnoreTrailingChars is set. MatchFirstCharOnly wins over
		/// IgnoreTrailingChars: with IgnoreCase and state "True", "t" and "Tx" both match. With
		/// IgnoreTrailingChars alone, "Trueish" is cut to "True" and matches, while "Tru" is
		/// shorter and fails.
		/// </summary>
		private bool CompareText(string aText, string stateText) {
			bool result;
			if (string.IsNullOrEmpty(stateText)) {
				if (string.IsNullOrEmpty(aText)) {
					result = true;
				} else {
					result = (FStyles & TBooleanStyles.IgnoreTrailingChars) == TBooleanStyles.IgnoreTrailingChars;
				}
			} else if (string.IsNullOrEmpty(aText)) {
				result = false;
			} else {
				bool ignoreCase = (FStyles & TBooleanStyles.IgnoreCase) == TBooleanStyles.IgnoreCase;
				if ((FStyles & TBooleanStyles.MatchFirstCharOnly) == TBooleanStyles.MatchFirstCharOnly) {
					// Characters are compared as one-character strings so the culture and case
					// option in FCulture apply.
					result = string.Compare(aText[0].ToString(), stateText[0].ToString(), ignoreCase, FCulture) == 0;
				} else if ((FStyles & TBooleanStyles.IgnoreTrailingChars) != TBooleanStyles.IgnoreTrailingChars) {
					result = string.Compare(aText, stateText, ignoreCase, FCulture) == 0;
				} else {
					int aTextLength = aText.Length;
					int stateTextLength = stateText.Length;
					if (aTextLength < stateTextLength) {
						result = false;
					} else {
						if (aTextLength > stateTextLength) {
							// Cuts the input to the state text's length so trailing characters are
							// ignored in the comparison that follows.
							aText = aText.Substring(0, stateTextLength);
						}
						result = string.Compare(aText, stateText, ignoreCase, FCulture) == 0;
					}
				}
			}
			return result;
		}
		
		private string BooleanToText(bool aValue) {
			string result;
			if (aValue) {
				result = FTrueText;
			} else {
				result = FFalseText;
			}
			return result;
		}
		
		/// <summary>
		/// Returns false only when the text matches neither state text and FalseIfNotMatchTrue is
		/// off. True is tried first, so text matching both state texts (e.g. same first character
		/// under MatchFirstCharOnly) reads as true.
		/// </summary>
		private bool TryTextToBoolean(string text, out bool aValue) {
			bool result = true;
			if (CompareText(text, FTrueText)) {
				aValue = true;
			} else if ((FStyles & TBooleanStyles.FalseIfNotMatchTrue) == TBooleanStyles.FalseIfNotMatchTrue) {
				aValue = false;
			} else if (CompareText(text, FFalseText)) {
				aValue = false;
			} else {
				aValue = false;
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Fixed "True"/"False" regardless of TrueText and FalseText, so meta XML does not depend
		/// on field settings.
		/// </summary>
		private string BooleanToInvariantText(bool aValue) {
			string result;
			if (aValue) {
				result = "True";
			} else {
				result = "False";
			}
			return result;
		}
		
		/// <summary>
		/// Accepts only "True" or "False", ignoring case under the invariant culture; the
		/// configured texts are not recognised here.
		/// </summary>
		private bool TryInvariantTextToBoolean(string text, out bool aValue) {
			bool result = true;
			if (string.Compare(text, "True", true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
				aValue = true;
			} else if (string.Compare(text, "False", true, System.Globalization.CultureInfo.InvariantCulture) == 0) {
				aValue = false;
			} else {
				aValue = false;
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Guards every typed read: a null field throws EFieldedTextNullField instead of returning
		/// the stale FValue.
		/// </summary>
		private bool GetValue() {
			if (FNull) {
				throw new EFieldedTextNullField(this);
			}
			bool result = FValue;
			return result;
		}
		
		/// <summary>
		/// Any assignment, through Value or a SetAs* conversion, makes the field non-null.
		/// </summary>
		private void SetValue([System.Runtime.InteropServices.InAttribute()] bool aValue) {
			FValue = aValue;
			FNull = false;
		}
		
		/// <summary>
		/// Restores the default texts and styles on top of the base initialisation.
		/// </summary>
		protected override void Initialise() {
			base.Initialise();
			FFalseText = DefaultFalseText;
			FTrueText = DefaultTrueText;
			FStyles = DefaultStyles;
		}
		
		protected override TFieldedTextFieldDataType GetDataType() {
			TFieldedTextFieldDataType result = TFieldedTextFieldDataType.ftdtBoolean;
			return result;
		}
		
		/// <summary>
		/// FValue is a value-type field, so this yields the bool type even while the field is null.
		/// </summary>
		protected override Type GetValueType() {
			Type result = FValue.GetType();
			return result;
		}
		
		/// <summary>
		/// Writes into the one-byte FRawBytes buffer sized in the constructor and returns that same
		/// array; a null field is encoded as 0xFF instead of throwing.
		/// </summary>
		protected override byte[] GetAsBytes() {
			if (Null) {
				FRawBytes[0] = NullByteValue;
			} else if (Value) {
				FRawBytes[0] = TrueByteValue;
			} else {
				FRawBytes[0] = FalseByteValue;
			}
			byte[] result = FRawBytes;
			return result;
		}
		
		/// <summary>
		/// The result is read from FRawText after the base prepare call, with the value first
		/// mapped to TrueText or FalseText.
		/// </summary>
		protected override string GetAsText() {
			if (FNull) {
				PrepareNullRawText();
			} else {
				PrepareValueRawText(BooleanToText(FValue));
			}
			string result = FRawText;
			return result;
		}
		
		protected override object GetValueAsObject() {
			object result = Value;
			return result;
		}
		
		protected override void SetValueAsObject([System.Runtime.InteropServices.InAttribute()] object aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		protected override bool GetAsBoolean() {
			bool result = Value;
			return result;
		}
		
		protected override void SetAsBoolean([System.Runtime.InteropServices.InAttribute()] bool aValue) {
			this.Value = aValue;
		}
		
		protected override string GetValueAsString() {
			string result = System.Convert.ToString(Value);
			return result;
		}
		
		/// <summary>
		/// Convert maps true to 1 and false to 0; the Int64, Double and Decimal getters below do
		/// the same.
		/// </summary>
		protected override int GetAsInt32() {
			int result = System.Convert.ToInt32(Value);
			return result;
		}
		
		protected override long GetAsInt64() {
			long result = System.Convert.ToInt64(Value);
			return result;
		}
		
		protected override double GetAsDouble() {
			double result = System.Convert.ToDouble(Value);
			return result;
		}
		
		protected override System.DateTime GetAsDateTime() {
			System.DateTime result = System.Convert.ToDateTime(Value);
			return result;
		}
		
		protected override decimal GetAsDecimal() {
			decimal result = System.Convert.ToDecimal(Value);
			return result;
		}
		
		/// <summary>
		/// Convert.ToBoolean on a string accepts only "True" or "False" ignoring case, not TrueText
		/// or FalseText, and throws FormatException otherwise.
		/// </summary>
		protected override void SetValueAsString([System.Runtime.InteropServices.InAttribute()] string aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		/// <summary>
		/// Any non-zero number becomes true, zero becomes false; the Int64, Double and Decimal
		/// setters follow the same rule.
		/// </summary>
		protected override void SetAsInt32([System.Runtime.InteropServices.InAttribute()] int aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		protected override void SetAsInt64([System.Runtime.InteropServices.InAttribute()] long aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		protected override void SetAsDouble([System.Runtime.InteropServices.InAttribute()] double aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		protected override void SetAsDateTime([System.Runtime.InteropServices.InAttribute()] System.DateTime aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		protected override void SetAsDecimal([System.Runtime.InteropServices.InAttribute()] decimal aValue) {
			this.Value = System.Convert.ToBoolean(aValue);
		}
		
		/// <summary>
		/// Resizes the raw byte buffer to one byte, keeping whatever the first byte held before;
		/// booleans are not left padded.
		/// </summary>
		public TFieldedTextField_Boolean() : base() {
			FBytesSize = 1;
			byte[] newRawBytes = new byte[FBytesSize < 0 ? 0 : FBytesSize];
			if (FRawBytes != null) {
				System.Array.Copy(FRawBytes, newRawBytes, Math.Min(FRawBytes.Length, newRawBytes.Length));
			}
			this.FRawBytes = newRawBytes;
			FAutoLeftPad = false;
		}
		
		/// <summary>
		/// Base attributes are loaded first and the boolean attributes are only read if that
		/// succeeds. An unparseable Styles attribute leaves FStyles unchanged, returns false and
		/// sets errorDescription.
		/// </summary>
		public override bool LoadMeta(System.Xml.XmlElement element, out int explicitIdx, out string errorDescription) {
			bool result = base.LoadMeta(element, out explicitIdx, out errorDescription);
			if (result) {
				if (element.HasAttribute(MetaTag_FalseText)) {
					this.FalseText = element.GetAttribute(MetaTag_FalseText);
				}
				if (element.HasAttribute(MetaTag_TrueText)) {
					this.TrueText = element.GetAttribute(MetaTag_TrueText);
				}
				if (element.HasAttribute(MetaTag_Styles)) {
					string stylesValue = element.GetAttribute(MetaTag_Styles);
					TBooleanStyles parsedStyles;
					result = TFieldedTextField_Boolean.TryXmlValueToBooleanStyles(stylesValue, out parsedStyles);
					if (result) {
						FStyles = parsedStyles;
					} else {
						errorDescription = "Invalid " + DataTypeName + " Style: " + stylesValue;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Writes only attributes that differ from the defaults, so a default boolean field adds
		/// nothing beyond the base attributes.
		/// </summary>
		public override void SaveMeta(int idx, System.Xml.XmlElement element, [System.Runtime.InteropServices.InAttribute()] TFieldedTextField.TOverrideableMetaProperties overrideableProperties) {
			base.SaveMeta(idx, element, overrideableProperties);
			if (FalseText != TFieldedTextField_Boolean.DefaultFalseText) {
				element.SetAttribute(MetaTag_FalseText, FalseText);
			}
			if (TrueText != TFieldedTextField_Boolean.DefaultTrueText) {
				element.SetAttribute(MetaTag_TrueText, TrueText);
			}
			if (FStyles != TFieldedTextField_Boolean.DefaultStyles) {
				// The enum's ToString form is what TryXmlValueToBooleanStyles parses back with
				// Enum.Parse.
				element.SetAttribute(MetaTag_Styles, TFieldedTextField_Boolean.BooleanStylesToXmlValue(FStyles));
			}
		}
		
		public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode) {
			base.ParseValueText(fieldText, out errorCode);
			// Surrounding whitespace is dropped, and text that is empty after trimming counts as
			// null, so "   " reads as a null field.
			FParsedText = FParsedText.Trim();
			if (!FParsedNull) {
				FParsedNull = string.IsNullOrEmpty(FParsedText);
			}
			// The value is only parsed when ProcessParsedNull leaves the field non-null and
			// reports success.
			errorCode = ProcessParsedNull();
			if (!FNull && errorCode == TFieldedTextErrorCode.ftecSuccessful) {
				bool aValue;
				if (!TryTextToBoolean(FParsedText, out aValue)) {
					errorCode = TFieldedTextErrorCode.ftecInvalidFormat;
				} else if (FConstant) {
					errorCode = CheckValueConstantError(FValue == aValue);
				} else {
					FValue = aValue;
				}
			}
		}
		
		/// <summary>
		/// Keeps the given array as FRawBytes and decodes its first byte; 0xFF and every byte other
		/// than 0x00 and 0x01 make the field null.
		/// </summary>
		public override void ParseBytes([System.Runtime.InteropServices.InAttribute()] byte[] fieldBytes) {
			FRawBytes = fieldBytes;
			switch (FRawBytes[0]) {
				case FalseByteValue:
					this.FValue = false;
					this.FNull = false;
					break;
				case TrueByteValue:
					this.FValue = true;
					this.FNull = false;
					break;
				default:
					this.FValue = false;
					this.FNull = true;
					break;
			}
		}
		
		/// <summary>
		/// Reads through Value, so a null field throws here.
		/// </summary>
		public override string GetAsMetaXmlValue() {
			string result = BooleanToInvariantText(Value);
			return result;
		}
		
		/// <summary>
		/// On failure Value keeps its previous content and only errorDescription is set.
		/// </summary>
		public override void SetAsMetaXmlValue(string aValue, out string errorDescription) {
			bool localValue;
			if (!TryInvariantTextToBoolean(aValue, out localValue)) {
				errorDescription = "Invalid Invariant Boolean XML Value: " + aValue;
			} else {
				Value = localValue;
				errorDescription = "";
			}
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static string BooleanStylesToXmlValue(TBooleanStyles aValue) {
			string result = aValue.ToString();
			return result;
		}
		
		[Borland.Delphi.TMethodAttribute(4u)]
		public static bool TryXmlValueToBooleanStyles(string xmlValue, out TBooleanStyles stylesValue) {
			xmlValue = xmlValue.Trim();
			bool result;
			if (string.IsNullOrEmpty(xmlValue)) {
				stylesValue = DefaultStyles;
				result = true;
			} else {
				try {
					stylesValue = (TBooleanStyles)System.Enum.Parse(typeof(TBooleanStyles), xmlValue, true);
					result = true;
				} catch (System.ArgumentException) {
					stylesValue = DefaultStyles;
					result = false;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Reading throws while the field is null; writing clears the null flag.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public bool Value {
			get {
				return GetValue();
			}
			[param: System.Runtime.InteropServices.InAttribute()]
			set {
				SetValue(value);
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public string FalseText {
			get {
				string result = FFalseText;
				return result;
			}
			set {
				this.FFalseText = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public string TrueText {
			get {
				string result = FTrueText;
				return result;
			}
			set {
				this.FTrueText = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public TBooleanStyles Styles {
			get {
				TBooleanStyles result = FStyles;
				return result;
			}
			set {
				this.FStyles = value;
			}
		}
		
		/// <summary>
		/// Makes sure the static constructor of the StandardFields unit class has run before this
		/// type is used; the runtime runs a class constructor at most once.
		/// </summary>
		static TFieldedTextField_Boolean() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.StandardFields).TypeHandle);
		}
	}
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.StandardFields")]
	public partial class TFieldedTextField_Integer : TFieldedTextField_Number {
		/// <summary>
		/// Stored as a long, so parsing, binary and XML forms all cover the full 64-bit range.
		/// </summary>
		private long FValue;
		public const char DefaultFormat = 'G';
		public const System.Globalization.NumberStyles DefaultStyles = System.Globalization.NumberStyles.Integer;
		
		private long GetValue() {
			if (FNull) {
				throw new EFieldedTextNullField(this);
			}
			long result = FValue;
			return result;
		}
		
		private void SetValue([System.Runtime.InteropServices.InAttribute()] long aValue) {
			FValue = aValue;
			FNull = false;
		}
		
		/// <summary>
		/// Format "G" writes the shortest general form, e.g. 1234 becomes "1234" in the field's
		/// culture.
		/// </summary>
		protected override void Initialise() {
			base.Initialise();
			FFormat = DefaultFormat.ToString();
			FStyles = DefaultStyles;
		}
		
		protected override TFieldedTextFieldDataType GetDataType() {
			TFieldedTextFieldDataType result = TFieldedTextFieldDataType.ftdtInteger;
			return result;
		}
		
		protected override Type GetValueType() {
			Type result = FValue.GetType();
			return result;
		}
		
		/// <summary>
		/// Reads Value, so a null field throws; BitConverter yields 8 bytes in the platform's byte
		/// order, the same order ParseBytes reads back.
		/// </summary>
		protected override byte[] GetAsBytes() {
			FRawBytes = BitConverter.GetBytes(Value);
			byte[] result = FRawBytes;
			return result;
		}
		
		/// <summary>
		/// The formatted FValue uses Format and FCulture, then FRawText is returned after the base
		/// prepare call.
		/// </summary>
		protected override string GetAsText() {
			if (FNull) {
				PrepareNullRawText();
			} else {
				PrepareValueRawText(FValue.ToString(Format, FCulture));
			}
			string result = FRawText;
			return result;
		}
		
		protected override object GetValueAsObject() {
			object result = Value;
			return result;
		}
		
		protected override void SetValueAsObject([System.Runtime.InteropServices.InAttribute()] object aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		/// <summary>
		/// Values beyond 2^53 lose precision in the double, e.g. 9007199254740993 becomes
		/// 9007199254740992.
		/// </summary>
		protected override double GetAsNumber() {
			double result = Value;
			if (double.IsInfinity(result) || double.IsNaN(result)) {
				throw new System.OverflowException();
			}
			return result;
		}
		
		protected override long GetAsInt64() {
			long result = Value;
			return result;
		}
		
		protected override void SetAsInt64([System.Runtime.InteropServices.InAttribute()] long aValue) {
			this.Value = aValue;
		}
		
		protected override string GetValueAsString() {
			string result = System.Convert.ToString(Value);
			return result;
		}
		
		protected override bool GetAsBoolean() {
			bool result = System.Convert.ToBoolean(Value);
			return result;
		}
		
		/// <summary>
		/// Convert.ToInt32 throws OverflowException for values outside the Int32 range.
		/// </summary>
		protected override int GetAsInt32() {
			int result = System.Convert.ToInt32(Value);
			return result;
		}
		
		protected override double GetAsDouble() {
			double result = System.Convert.ToDouble(Value);
			return result;
		}
		
		protected override System.DateTime GetAsDateTime() {
			System.DateTime result = System.Convert.ToDateTime(Value);
			return result;
		}
		
		protected override decimal GetAsDecimal() {
			decimal result = System.Convert.ToDecimal(Value);
			return result;
		}
		
		/// <summary>
		/// Convert.ToInt64 on a string parses with the current culture, not FCulture or FStyles.
		/// </summary>
		protected override void SetValueAsString([System.Runtime.InteropServices.InAttribute()] string aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		protected override void SetAsBoolean([System.Runtime.InteropServices.InAttribute()] bool aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		protected override void SetAsInt32([System.Runtime.InteropServices.InAttribute()] int aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		/// <summary>
		/// Convert.ToInt64 rounds to the nearest integer with ties to even, so 2.5 becomes 2 and
		/// 3.5 becomes 4.
		/// </summary>
		protected override void SetAsDouble([System.Runtime.InteropServices.InAttribute()] double aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		protected override void SetAsDateTime([System.Runtime.InteropServices.InAttribute()] System.DateTime aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		protected override void SetAsDecimal([System.Runtime.InteropServices.InAttribute()] decimal aValue) {
			this.Value = System.Convert.ToInt64(aValue);
		}
		
		/// <summary>
		/// Eight bytes matches the size of a long in GetAsBytes and ParseBytes; numbers are left
		/// padded by default.
		/// </summary>
		public TFieldedTextField_Integer() : base() {
			FBytesSize = 8;
			FStyles = DefaultStyles;
			FAutoLeftPad = true;
		}
		
		public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode) {
			base.ParseValueText(fieldText, out errorCode);
			// Trimming and the empty-means-null rule match the boolean field, so "  " parses as
			// null.
			FParsedText = FParsedText.Trim();
			if (!FParsedNull) {
				FParsedNull = string.IsNullOrEmpty(FParsedText);
			}
			errorCode = ProcessParsedNull();
			if (!FNull && errorCode == TFieldedTextErrorCode.ftecSuccessful) {
				try {
					// NumberStyles.Integer allows surrounding whitespace and a leading sign only,
					// so "1,000" raises FormatException and "9223372036854775808" raises
					// OverflowException.
					long aValue = long.Parse(FParsedText, FStyles, FCulture);
					if (FConstant) {
						// Constant fields compare the parsed value with FValue without storing it.
						errorCode = CheckValueConstantError(FValue == aValue);
					} else {
						FValue = aValue;
					}
				} catch (System.FormatException) {
					errorCode = TFieldedTextErrorCode.ftecInvalidFormat;
				} catch (System.OverflowException) {
					errorCode = TFieldedTextErrorCode.ftecOverflow;
				}
			}
		}
		
		/// <summary>
		/// Reads the first 8 bytes as a long in platform byte order; binary integer fields are
		/// never null.
		/// </summary>
		public override void ParseBytes([System.Runtime.InteropServices.InAttribute()] byte[] fieldBytes) {
			FRawBytes = fieldBytes;
			FValue = System.BitConverter.ToInt64(FRawBytes, 0);
			FNull = false;
		}
		
		public override string GetAsMetaXmlValue() {
			// Invariant digits, e.g. -42 becomes "-42", independent of the field's culture and
			// format.
			string result = Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			return result;
		}
		
		/// <summary>
		/// Parses with the invariant culture; on failure Value is left unchanged and only
		/// errorDescription reports the reason.
		/// </summary>
		public override void SetAsMetaXmlValue(string aValue, out string errorDescription) {
			try {
				Value = long.Parse(aValue, System.Globalization.CultureInfo.InvariantCulture);
				errorDescription = "";
			} catch (System.FormatException) {
				errorDescription = "Invalid Int64 Field Value: " + aValue;
			} catch (System.OverflowException) {
				errorDescription = "Int64 Field Value Overflow: " + aValue;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public long Value {
			get {
				return GetValue();
			}
			[param: System.Runtime.InteropServices.InAttribute()]
			set {
				SetValue(value);
			}
		}
		
		static TFieldedTextField_Integer() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.StandardFields).TypeHandle);
		}
	}
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.StandardFields")]
	public partial class TFieldedTextField_Float : TFieldedTextField_Number {
		/// <summary>
		/// Stored as a double and written in binary as its 8-byte IEEE 754 form.
		/// </summary>
		private double FValue;
		public const char DefaultFormat = 'G';
		public const System.Globalization.NumberStyles DefaultStyles = System.Globalization.NumberStyles.Float;
		private double GetValue() {
			if (FNull) {
				throw new EFieldedTextNullField(this);
			}
			double result = FValue;
			return result;
		}
		
		private void SetValue([System.Runtime.InteropServices.InAttribute()] double aValue) {
			FValue = aValue;
			FNull = false;
		}
		
		/// <summary>
		/// Format "G" gives the general form, e.g. 0.1 becomes "0.1", using FCulture's decimal
		/// separator.
		/// </summary>
		protected override void Initialise() {
			base.Initialise();
			FFormat = DefaultFormat.ToString();
			FStyles = DefaultStyles;
		}
		
		protected override TFieldedTextFieldDataType GetDataType() {
			TFieldedTextFieldDataType result = TFieldedTextFieldDataType.ftdtFloat;
			return result;
		}
		
		protected override Type GetValueType() {
			Type result = FValue.GetType();
			return result;
		}
		
		/// <summary>
		/// Reads Value, so a null field throws; the 8 bytes follow the platform byte order that
		/// ParseBytes also uses.
		/// </summary>
		protected override byte[] GetAsBytes() {
			FRawBytes = BitConverter.GetBytes(Value);
			byte[] result = FRawBytes;
			return result;
		}
		
		protected override string GetAsText() {
			if (FNull) {
				PrepareNullRawText();
			} else {
				PrepareValueRawText(FValue.ToString(Format, FCulture));
			}
			string result = FRawText;
			return result;
		}
		
		protected override object GetValueAsObject() {
			object result = Value;
			return result;
		}
		
		protected override void SetValueAsObject([System.Runtime.InteropServices.InAttribute()] object aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		/// <summary>
		/// Returns the double unchanged, so infinity and NaN pass through.
		/// </summary>
		protected override double GetAsNumber() {
			double result = Value;
			return result;
		}
		
		protected override double GetAsDouble() {
			double result = Value;
			return result;
		}
		
		protected override void SetAsDouble([System.Runtime.InteropServices.InAttribute()] double aValue) {
			this.Value = aValue;
		}
		
		protected override string GetValueAsString() {
			string result = System.Convert.ToString(Value);
			return result;
		}
		
		protected override bool GetAsBoolean() {
			bool result = System.Convert.ToBoolean(Value);
			return result;
		}
		
		/// <summary>
		/// Convert rounds to the nearest integer with ties to even and throws OverflowException
		/// when the value does not fit.
		/// </summary>
		protected override int GetAsInt32() {
			int result = System.Convert.ToInt32(Value);
			return result;
		}
		
		protected override long GetAsInt64() {
			long result = System.Convert.ToInt64(Value);
			return result;
		}
		
		protected override System.DateTime GetAsDateTime() {
			System.DateTime result = System.Convert.ToDateTime(Value);
			return result;
		}
		
		/// <summary>
		/// Convert.ToDecimal throws OverflowException for NaN, infinity or magnitudes beyond
		/// decimal's range.
		/// </summary>
		protected override decimal GetAsDecimal() {
			decimal result = System.Convert.ToDecimal(Value);
			return result;
		}
		
		protected override void SetValueAsString([System.Runtime.InteropServices.InAttribute()] string aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		protected override void SetAsBoolean([System.Runtime.InteropServices.InAttribute()] bool aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		protected override void SetAsInt32([System.Runtime.InteropServices.InAttribute()] int aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		protected override void SetAsInt64([System.Runtime.InteropServices.InAttribute()] long aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		protected override void SetAsDateTime([System.Runtime.InteropServices.InAttribute()] System.DateTime aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		protected override void SetAsDecimal([System.Runtime.InteropServices.InAttribute()] decimal aValue) {
			this.Value = System.Convert.ToDouble(aValue);
		}
		
		/// <summary>
		/// Eight bytes matches the size of a double in GetAsBytes and ParseBytes.
		/// </summary>
		public TFieldedTextField_Float() : base() {
			FBytesSize = 8;
			FStyles = DefaultStyles;
			FAutoLeftPad = true;
		}
		
		public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode) {
			base.ParseValueText(fieldText, out errorCode);
			FParsedText = FParsedText.Trim();
			if (!FParsedNull) {
				FParsedNull = string.IsNullOrEmpty(FParsedText);
			}
			errorCode = ProcessParsedNull();
			if (!FNull && errorCode == TFieldedTextErrorCode.ftecSuccessful) {
				try {
					// NumberStyles.Float allows whitespace, a leading sign, a decimal point and an
					// exponent but no thousands separators, so "1e3" gives 1000 and "1,000" fails
					// as an invalid format.
					double aValue = double.Parse(FParsedText, FStyles, FCulture);
					if (FConstant) {
						// Exact equality: a constant only matches when the parsed double has the
						// same bits as the stored one.
						errorCode = CheckValueConstantError(FValue == aValue);
					} else {
						FValue = aValue;
					}
				} catch (System.FormatException) {
					errorCode = TFieldedTextErrorCode.ftecInvalidFormat;
				} catch (System.OverflowException) {
					errorCode = TFieldedTextErrorCode.ftecOverflow;
				}
			}
		}
		
		/// <summary>
		/// Reads the first 8 bytes as a double; binary float fields are never null.
		/// </summary>
		public override void ParseBytes([System.Runtime.InteropServices.InAttribute()] byte[] fieldBytes) {
			FRawBytes = fieldBytes;
			FValue = System.BitConverter.ToDouble(FRawBytes, 0);
			FNull = false;
		}
		
		public override string GetAsMetaXmlValue() {
			// "R" keeps every digit, so the reloaded constant equals the saved one.
			string result = Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			return result;
		}
		
		/// <summary>
		/// Invariant parsing pairs with the "R" output above; a failed parse leaves Value
		/// unchanged.
		/// </summary>
		public override void SetAsMetaXmlValue(string aValue, out string errorDescription) {
			try {
				Value = double.Parse(aValue, System.Globalization.CultureInfo.InvariantCulture);
				errorDescription = "";
			} catch (System.FormatException) {
				errorDescription = "Invalid Double Field Value: " + aValue;
			} catch (System.OverflowException) {
				errorDescription = "Double Field Value Overflow: " + aValue;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public double Value {
			get {
				return GetValue();
			}
			[param: System.Runtime.InteropServices.InAttribute()]
			set {
				SetValue(value);
			}
		}
		
		/// <summary>
		/// Runs the StandardFields unit's static constructor ahead of first use of this type, as
		/// the other two fields do.
		/// </summary>
		static TFieldedTextField_Float() {
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.StandardFields).TypeHandle);
		}
	}
}
