/*
 * Defines two field exceptions (one for a truncated value, one for reading a null field), a string
 * field, and an abstract base for numeric fields. The string field keeps its value together with
 * the inherited FNull flag, so a null string and a null field are the same state. Typed getters
 * and setters convert through System.Convert. Raw text and bytes are built from the value, and
 * parsed text is written back to it. The number base holds a format string and NumberStyles, and
 * reads and writes both as XML attributes, emitting an attribute only when it differs from the
 * per-class default. Each static constructor forces the class constructor of a Units type to run
 * before the class is first used.
 */
namespace Torlanor.FieldedText
{
    #region EFieldedTextFieldTruncated
    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.BaseField")]
    public partial class EFieldedTextFieldTruncated : EFieldedTextField
    {
        /// <summary>
        /// Wraps an inner exception and always reports etecValueTruncated as the error code.
        /// </summary>
        public EFieldedTextFieldTruncated(string myMessage, TFieldedTextField myfield, global::System.Exception innerException)
            : base(myMessage, myfield, TFieldedTextErrorCode.etecValueTruncated, innerException)
        {
        }


        /// <summary>
        /// Runs the BaseField unit's class constructor first, so its static state exists before
        /// this exception is created.
        /// </summary>
        static EFieldedTextFieldTruncated()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
        }
    }
    #endregion

    #region EFieldedTextNullField
    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.BaseField")]
    public partial class EFieldedTextNullField : EFieldedTextField
    {
        /// <summary>
        /// Has a fixed message and error code, so callers only supply the field that was read while
        /// null.
        /// </summary>
        public EFieldedTextNullField(TFieldedTextField myfield)
            : base("Cannot read Null Value", myfield, TFieldedTextErrorCode.etecReadingNullField)
        {
        }


        static EFieldedTextNullField()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
        }
    }
    #endregion

    #region TFieldedTextField_String
    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.StandardFields")]
    public partial class TFieldedTextField_String : TFieldedTextField
    {
        /// <summary>
        /// Holds the value only while FNull is false; SetValue keeps the two in step.
        /// </summary>
        string FValue;

        /// <summary>
        /// Every typed getter goes through Value and so through this check, so reading a null field
        /// throws instead of returning null or a converted default.
        /// </summary>
        string GetValue()
        {
            if (FNull)
            {
                throw new EFieldedTextNullField(this);
            }

            return FValue;
        }

        void SetValue([global::System.Runtime.InteropServices.InAttribute()] string aValue)
        {
            FValue = aValue;
            // Assigning null is how the field is made null; any non-null string, even an empty
            // one, makes it non-null.
            FNull = aValue == null;
        }

        protected override TFieldedTextFieldDataType GetDataType()
        {
            TFieldedTextFieldDataType result = TFieldedTextFieldDataType.ftdtString;
            return result;
        }

        protected override global::System.Type GetValueType()
        {
            global::System.Type result = typeof(string);
            return result;
        }

        /// <summary>
        /// The buffer is sized for the worst case plus one leading null-indicator byte, encoded
        /// from offset 1, then shrunk to the real byte count plus one. For example, "ab" with
        /// end-of-value char ';' under ASCII encodes to three bytes, so the result has four.
        /// </summary>
        protected override byte[] GetAsBytes()
        {
            int size;
            string s;

            // Only variable-width fields get the end-of-value char appended, because fixed-width
            // fields are delimited by their width.
            if (FixedWidth)
            {
                s = AsText;
            }
            else
            {
                s = AsText + ValueEndOfValueChar;
            }

            size = CharEncoding.GetMaxByteCount(s == null ? 0 : s.Length);
            global::System.Array.Resize(ref FRawBytes, size + 1/*Null Indicator*/);
            RawBytes[0] = NullIndicationByte;
            size = CharEncoding.GetBytes(s, 0, s == null ? 0 : s.Length, FRawBytes, 1 /*Leave space for the Null Indicator*/);
            global::System.Array.Resize(ref FRawBytes, size + 1/*Null Indicator*/);
            byte[] result = FRawBytes;
            return result;
        }

        /// <summary>
        /// Builds the raw text from either the null form or the current value and returns FRawText,
        /// so AsText depends on these Prepare calls filling that field.
        /// </summary>
        protected override string GetAsText()
        {
            if (FNull)
            {
                PrepareNullRawText();
            }
            else
            {
                PrepareValueRawText(FValue);
            }
            string result = FRawText;
            return result;
        }

        protected override object GetValueAsObject()
        {
            object result = Value;
            return result;
        }

        /// <summary>
        /// Convert.ToString(object) returns an empty string for null, so passing null here stores
        /// an empty, non-null value rather than making the field null.
        /// </summary>
        protected override void SetValueAsObject([global::System.Runtime.InteropServices.InAttribute()] object aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override string GetValueAsString()
        {
            string result = Value;
            return result;
        }

        protected override void SetValueAsString([global::System.Runtime.InteropServices.InAttribute()] string aValue)
        {
            Value = aValue;
        }

        /// <summary>
        /// These conversions parse the stored text with System.Convert, which uses the current
        /// culture for numbers and dates. A null field throws before the conversion is reached.
        /// </summary>
        protected override bool GetAsBoolean()
        {
            bool result = System.Convert.ToBoolean(Value);
            return result;
        }

        protected override int GetAsInt32()
        {
            int result = System.Convert.ToInt32(Value);
            return result;
        }

        protected override long GetAsInt64()
        {
            long result = System.Convert.ToInt64(Value);
            return result;
        }

        protected override double GetAsDouble()
        {
            double result = System.Convert.ToDouble(Value);
            return result;
        }

        protected override global::System.DateTime GetAsDateTime()
        {
            global::System.DateTime result = System.Convert.ToDateTime(Value);
            return result;
        }

        protected override decimal GetAsDecimal()
        {
            decimal result = System.Convert.ToDecimal(Value);
            return result;
        }

        /// <summary>
        /// The setters format with Convert.ToString and the current culture, so a double or date
        /// written here reads back through the matching getter only under the same culture.
        /// </summary>
        protected override void SetAsBoolean([global::System.Runtime.InteropServices.InAttribute()] bool aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override void SetAsInt32([global::System.Runtime.InteropServices.InAttribute()] int aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override void SetAsInt64([global::System.Runtime.InteropServices.InAttribute()] long aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override void SetAsDouble([global::System.Runtime.InteropServices.InAttribute()] double aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override void SetAsDateTime([global::System.Runtime.InteropServices.InAttribute()] global::System.DateTime aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        protected override void SetAsDecimal([global::System.Runtime.InteropServices.InAttribute()] decimal aValue)
        {
            Value = System.Convert.ToString(aValue);
        }

        /// <summary>
        /// A fixed byte size is known only for fixed-width ASCII fields, where it equals Width;
        /// every other case uses -1. The end-of-value byte is also refreshed here.
        /// </summary>
        protected override void UpdateBytesSize()
        {
            char[] ch = new char[1];
            byte[] by = new byte[1];

            if (CharEncoding == null)
            {
                FBytesSize = -1;
            }
            else
            {
                if (FixedWidth && CharEncoding is global::System.Text.ASCIIEncoding)
                {
                    FBytesSize = Width;
                }
                else
                {
                    FBytesSize = -1;
                }

                // Encodes the end-of-value char and keeps only its first byte. If the encoding
                // yields no bytes, FEndOfValueByte stays 0 from the zeroed buffer.
                ch[0] = FValueEndOfValueChar;
                byte[] b = CharEncoding.GetBytes(ch);
                if (b != null)
                {
                    int len = b.Length;
                    if (len > 1)
                        len = 1;
                    global::System.Array.Copy(b, by, len);
                }
                FEndOfValueByte = by[0];
            }
        }



        public TFieldedTextField_String()
            : base()
        {
            // Starts with a variable byte size until UpdateBytesSize runs.
            FBytesSize = -1;
        }


        /// <summary>
        /// After the base checks, fixed-width fields need a positive Width, and binary (byte) mode
        /// needs ASCIIEncoding.
        /// </summary>
        public override void CheckField(bool usingBytes)
        {
            base.CheckField(usingBytes);
            if (FixedWidth && Width <= 0)
            {
                throw CreateFieldException("FixedSize must be > 0 for FixedLength", TFieldedTextErrorCode.etecBadFixedWidthField);
            }
            if (usingBytes && !(CharEncoding is global::System.Text.ASCIIEncoding))
            {
                throw CreateFieldException("String Fields must use ASCII Encoding in Binary", TFieldedTextErrorCode.etecBadFixedWidthField);
            }
        }


        public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode)
        {
            base.ParseValueText(fieldText, out errorCode);
            // Adds a rule after the base parse: when quoting is ftqtAlways, an empty field that
            // was not quoted counts as null. For example, ,, gives null, while ,"", gives an empty
            // string.
            if (FParsedNull == false)
            {
                FParsedNull = FParsedText == "" && ValueQuotedType == TFieldedTextFieldQuotedType.ftqtAlways && FQuoted == false;
            }
            // ProcessParsedNull decides the outcome of the null case. The value is applied only
            // for non-null fields with a successful code.
            errorCode = ProcessParsedNull();
            if (!FNull && errorCode == TFieldedTextErrorCode.ftecSuccessful)
            {
                // Constant fields keep their stored value and only report whether the parsed text
                // matches it exactly.
                if (FConstant)
                {
                    errorCode = CheckValueConstantError(FParsedText == FValue);
                }
                else
                {
                    FValue = FParsedText;
                }
            }
        }
        /// <summary>
        /// Keeps the given bytes as the raw bytes, decodes all of them with CharEncoding, and then
        /// parses that text like ordinary field text.
        /// </summary>
        public override void ParseBytes([global::System.Runtime.InteropServices.InAttribute()] byte[] fieldBytes)
        {
            FRawBytes = fieldBytes;
            FRawText = CharEncoding.GetString(FRawBytes);
            ParseRawText(ValuePadAlignment, ValuePadCharType, ValueEndOfValueChar, true);
        }

        public override string GetAsMetaXmlValue()
        {
            string result = Value;
            return result;
        }
        /// <summary>
        /// Any string is accepted, so errorDescription is always empty. Reading a null field
        /// through GetAsMetaXmlValue throws.
        /// </summary>
        public override void SetAsMetaXmlValue(string aValue, out string errorDescription)
        {
            Value = aValue;
            errorDescription = "";
        }

        #region Property Getters and Setters

        [global::System.ComponentModel.BrowsableAttribute(true)]
        public string Value
        {
            get
            {
                string result = GetValue();
                return result;
            }
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetValue(value);
            }
        }

        #endregion

        static TFieldedTextField_String()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.StandardFields).TypeHandle);
        }
    }

    #endregion

    #region TFieldedTextField_Number

    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FieldedText.StandardFields")]
    public abstract partial class TFieldedTextField_Number : TFieldedTextField
    {
        protected string FFormat;
        protected global::System.Globalization.NumberStyles FStyles;

        /// <summary>
        /// Subclasses supply the numeric value behind the read-only AsNumber property.
        /// </summary>
        abstract protected double GetAsNumber();

        /// <summary>
        /// The object's runtime class is taken as s, so the static helpers below are called with
        /// the concrete subclass.
        /// </summary>
        private s MetaClass
        {
            get
            {
                s result = global::Borland.Delphi.TObjectHelper.ClassType(this) as s;
                return result;
            }
        }

        /// <summary>
        /// The Styles setter goes through CleanStyles, so the white-space flags are added to any
        /// non-None value assigned here.
        /// </summary>
        private void SetStyles([global::System.Runtime.InteropServices.InAttribute()] global::System.Globalization.NumberStyles Value)
        {
            FStyles = CleanStyles(MetaClass, Value);
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static string NumberStylesToXmlValue(TFieldedTextField_Number.s Self, global::System.Globalization.NumberStyles stylesValue)
        {
            string Result = stylesValue.ToString();
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool TryXmlValueToNumberStyles(TFieldedTextField_Number.s Self, string xmlValue, out global::System.Globalization.NumberStyles stylesValue)
        {
            xmlValue = xmlValue.Trim();
            bool result;
            if (xmlValue == "")
            {
                stylesValue = Self.GetDefaultStyles();
                result = true;
            }
            else
            {
                try
                {
                    stylesValue = (global::System.Globalization.NumberStyles)global::System.Enum.Parse(typeof(global::System.Globalization.NumberStyles), xmlValue, true);
                    result = true;
                }
                catch (global::System.ArgumentException)
                {
                    stylesValue = default(global::System.Globalization.NumberStyles);
                    result = false;
                }
            }
            return result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static global::System.Globalization.NumberStyles CleanStyles(TFieldedTextField_Number.s Self, global::System.Globalization.NumberStyles value)
        {
            global::System.Globalization.NumberStyles result;
            if (value == global::System.Globalization.NumberStyles.None)
            {
                result = value;
            }
            else
            {
                result = value | (global::System.Globalization.NumberStyles.AllowLeadingWhite | global::System.Globalization.NumberStyles.AllowTrailingWhite);
            }
            return result;
        }

        /// <summary>
        /// Reads Format and Styles only after the base load succeeds. A missing attribute leaves
        /// the current value unchanged.
        /// </summary>
        public override bool LoadMeta(global::System.Xml.XmlElement element, out int explicitIdx, out string errorDescription)
        {
            bool result = base.LoadMeta(element, out explicitIdx, out errorDescription);
            if (result)
            {
                if (element.HasAttribute(MetaTag_Format))
                {
                    this.Format = element.GetAttribute(MetaTag_Format);
                }
                if (element.HasAttribute(MetaTag_Styles))
                {
                    string xmlValue = element.GetAttribute(MetaTag_Styles);
                    // Writes FStyles directly rather than through the Styles setter, so the parsed
                    // flags are stored without CleanStyles. On failure, result becomes false and
                    // the error text names the bad value.
                    result = TryXmlValueToNumberStyles(MetaClass, xmlValue, out FStyles);
                    if (!result)
                    {
                        errorDescription = "Invalid " + DataTypeName + " Number Style: " + xmlValue;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes Format and Styles only when they differ from the class defaults. The loader
        /// treats an absent attribute as "keep current", so a default value is not written out.
        /// </summary>
        public override void SaveMeta(int idx, global::System.Xml.XmlElement element, [global::System.Runtime.InteropServices.InAttribute()] TFieldedTextField.TOverrideableMetaProperties overrideableProperties)
        {
            base.SaveMeta(idx, element, overrideableProperties);
            if (FFormat != MetaClass.GetDefaultFormat())
            {
                element.SetAttribute(MetaTag_Format, FFormat);
            }
            if (FStyles != MetaClass.GetDefaultStyles())
            {
                element.SetAttribute(MetaTag_Styles, NumberStylesToXmlValue(MetaClass, FStyles));
            }
        }

        #region Property Getters and Setters

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public double AsNumber
        {
            get
            {
                double result = GetAsNumber();
                return result;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(true)]
        public string Format
        {
            get
            {
                string result = FFormat;
                return result;
            }
            // Stored verbatim, with no check on the format string.
            set
            {
                FFormat = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(true)]
        public global::System.Globalization.NumberStyles Styles
        {
            get
            {
                global::System.Globalization.NumberStyles result = FStyles;
                return result;
            }
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetStyles(value);
            }
        }

        #endregion

        /// <summary>
        /// Runs the StandardFields unit's class constructor first, the same as the string field.
        /// </summary>
        static TFieldedTextField_Number()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.StandardFields).TypeHandle);
        }
    }
    #endregion
}
