/*
 * Holds a date/time field value that is read and written as text through a custom format string,
 * the field's culture and date/time styles, or as eight bytes of ticks. Text parsing trims the
 * field text, treats blank text as null, then calls DateTime.ParseExact; a constant field compares
 * the parsed value with the stored one instead of storing it. Format and styles are loaded from
 * and saved to XML meta attributes, and are saved only when they differ from the defaults. Styles
 * pass through CleanStyles both when assigned and when loaded. Reading Value while the field is
 * null throws, and setting it clears the null flag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Xml;

namespace Torlanor.FieldedText
{
    public partial class TFieldedTextField_DateTime : TFieldedTextField
    {
        /// <summary>
        /// Default custom format of year, month and day digits with no separators, so 5 March 2024
        /// is written as "20240305".
        /// </summary>
        public const string DefaultFormat = "yyyyMMdd";

        public const DateTimeStyles DefaultStyles = DateTimeStyles.None;

        /// <summary>
        /// Meaningful only while FNull is false; the Value getter enforces this by throwing.
        /// </summary>
        private DateTime FValue;

        private string FFormat;
        
        /// <summary>
        /// Holds either DefaultStyles or a result of CleanStyles, so the flags masked there never
        /// reach ParseExact.
        /// </summary>
        private DateTimeStyles FStyles;

        /// <summary>
        /// Throws EFieldedTextNullField instead of returning a stale FValue when the field is null.
        /// </summary>
        private DateTime GetValue()
        {
            if (FNull)
            {
                throw new EFieldedTextNullField(this);
            }
            else
            {
                return FValue;
            }
        }
        
        private void SetValue(DateTime aValue)
        {
            FValue = aValue;
            // Any assignment makes the field non-null, even when the value equals the old one.
            FNull = false;
        }

        /// <summary>
        /// Drops the leading-white, trailing-white, no-current-date-default and adjust-to-universal
        /// flags before storing.
        /// </summary>
        private void SetStyles(DateTimeStyles Value)
        {
            FStyles = CleanStyles(this, Value);
        }

        /// <summary>
        /// Puts format and styles back to their defaults after the base reset.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();
            FFormat = DefaultFormat;
            FStyles = DefaultStyles;
        }

        protected override TFieldedTextFieldDataType GetDataType()
        {
            return TFieldedTextFieldDataType.ftdtDateTime;
        }

        protected override Type GetValueType()
        {
            return FValue.GetType();
        }

        protected override Byte[] GetAsBytes()
        {
            // Stores Ticks as eight bytes in the platform's byte order, matching FBytesSize; goes
            // through Value, so a null field throws here.
            FRawBytes = BitConverter.GetBytes(Value.Ticks);
            return FRawBytes;
        }

        protected override string GetAsText()
        {
            if (FNull)
            {
                PrepareNullRawText();
            }
            else
            {
                // Formats with FFormat and FCulture, so the text layout mirrors what
                // ParseValueText expects.
                PrepareValueRawText(FValue.ToString(FFormat, FCulture));
            }
            return FRawText;
        }

        protected override object GetValueAsObject()
        {
            return Value;
        }

        protected override void SetValueAsObject(object aValue)
        {
            // Convert.ToDateTime accepts a DateTime as is, and parses a string with the current
            // culture rather than FFormat or FCulture.
            Value = Convert.ToDateTime(aValue);
        }

        protected override DateTime GetAsDateTime()
        {
            return Value;
        }

        protected override void SetAsDateTime(DateTime aValue)
        {
            Value = aValue;
        }

        protected override string GetValueAsString()
        {
            // Uses the current culture's default date and time pattern, not FFormat or FCulture.
            return Convert.ToString(Value);
        }

        protected override bool GetAsBoolean()
        {
            return Convert.ToBoolean(Value);
        }

        protected override Int32 GetAsInt32()
        {
            return Convert.ToInt32(Value);
        }

        protected override Int64 GetAsInt64()
        {
            return Convert.ToInt64(Value);
        }

        protected override double GetAsDouble()
        {
            return Convert.ToDouble(Value);
        }

        protected override decimal GetAsDecimal()
        {
            return Convert.ToDecimal(Value);
        }

        protected override void SetValueAsString(string aValue)
        {
        }

        protected override void SetAsBoolean(bool aValue)
        {
            Value = Convert.ToDateTime(aValue);
        }

        protected override void SetAsInt32(int aValue)
        {
            Value = Convert.ToDateTime(aValue);
        }

        protected override void SetAsInt64(long aValue)
        {
            Value = Convert.ToDateTime(aValue);
        }

        protected override void SetAsDouble(double aValue)
        {
            Value = Convert.ToDateTime(aValue);
        }

        protected override void SetAsDecimal(decimal aValue)
        {
            Value = Convert.ToDateTime(aValue);
        }

        public TFieldedTextField_DateTime()
        {
            // Eight bytes hold the Int64 tick count written by GetAsBytes and read by ParseBytes.
            FBytesSize = 8;
            FStyles = DefaultStyles;
            FAutoLeftPad = true;
        }

        public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode)
        {
            base.ParseValueText(fieldText, out errorCode);
            // Trimming is needed because CleanStyles removes the leading and trailing whitespace
            // flags, so ParseExact would reject padded text.
            FParsedText = FParsedText.Trim();
            if (!FParsedNull)
            {
                // Text that is blank after trimming counts as null even when the base parse did
                // not mark it so.
                FParsedNull = (FParsedText == "");
            }
            // The code from null handling replaces the base parse's error code.
            errorCode = ProcessParsedNull();
            if (!FNull)
            {
                if (errorCode == TFieldedTextErrorCode.ftecNone)
                {
                    try
                    {
                        // With the default format, "20240305" gives 5 March 2024 at midnight,
                        // while "2024-03-05" raises FormatException and yields ftecInvalidFormat.
                        DateTime Val = DateTime.ParseExact(FParsedText, FFormat, FCulture, FStyles);
                        // A constant field keeps FValue and reports through
                        // CheckValueConstantError whether the text matched it.
                        if (FConstant)
                        {
                            errorCode = CheckValueConstantError(FValue == Val);
                        }
                        else
                        {
                            FValue = Val;
                        }
                    }
                    catch (FormatException)
                    {
                        errorCode = TFieldedTextErrorCode.ftecInvalidFormat;
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of GetAsBytes: reads the first eight bytes as ticks and marks the field
        /// non-null.
        /// </summary>
        public override void ParseBytes(byte[] fieldBytes)
        {
            FRawBytes = fieldBytes;
            FValue = new DateTime(BitConverter.ToInt64(FRawBytes, 0));
            FNull = false;
        }

        public override bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription)
        {
            // Format and styles are read only when the base load succeeded.
            bool Result = base.LoadMeta(element, out explicitIdx, out errorDescription);
            if (Result)
            {
                if (element.HasAttribute(MetaTag_Format))
                {
                    // The format string is stored as given and is checked only when it is later
                    // used to format or parse.
                    Format = element.GetAttribute(MetaTag_Format);
                }
                if (element.HasAttribute(MetaTag_Styles))
                {
                    string InStyles = element.GetAttribute(MetaTag_Styles);
                    // When parsing fails, FStyles is reset to DefaultStyles and the error text is
                    // set. Loaded styles are cleaned as assigned ones are.
                    Result = TryXmlValueToDateTimeStyles(this, InStyles, out FStyles);
                    // Out parameters cannot go through the Styles setter, so cleaning is applied
                    // here explicitly.
                    FStyles = CleanStyles(this, FStyles);
                    if (!Result)
                    {
                        // A bad styles attribute turns the whole load into a failure even though
                        // the base part succeeded.
                        errorDescription = "Invalid " + DataTypeName + " Style: " + InStyles;
                    }
                }
            }
            return Result;
        }

        public override void SaveMeta(int idx, XmlElement element, TOverrideableMetaProperties overrideableProperties)
        {
            base.SaveMeta(idx, element, overrideableProperties);
            // Only non-default values are written; when an attribute is absent, LoadMeta keeps
            // whatever value the field already has.
            if (FFormat != DefaultFormat)
            {
                element.SetAttribute(MetaTag_Format, FFormat);
            }
            if (FStyles != DefaultStyles)
            {
                // Enum text is a comma-separated list of flag names, such as "AllowInnerWhite,
                // AssumeUniversal", which TryXmlValueToDateTimeStyles parses back.
                element.SetAttribute(MetaTag_Styles, DateTimeStylesToXmlValue(this, FStyles));
            }
        }

        public override string GetAsMetaXmlValue()
        {
            // Uses an invariant full format, so the meta XML value does not depend on FFormat or
            // FCulture.
            string Result = TFieldedTextField.CalculateDateTimeInvariantFormatString(TInvariantDateTimeFormat.Full, Value);
            return Result;
        }

        public override void SetAsMetaXmlValue(string aValue, out string errorDescription)
        {
            DateTime InValue;
            // On failure Value is left unchanged and only the error text is set.
            if (!TFieldedTextField.TryParseDateTimeInvariantFormatString(TInvariantDateTimeFormat.Full, aValue, out InValue))
            {
                errorDescription = "Invalid DateTime Value: " + aValue;
            }
            else
            {
                Value = InValue;
                errorDescription = "";
            }
        }

        public static string DateTimeStylesToXmlValue(TFieldedTextField_DateTime Self, DateTimeStyles stylesValue)
        {
            string Result = stylesValue.ToString();
            return Result;
        }

        public static bool TryXmlValueToDateTimeStyles(TFieldedTextField_DateTime Self, string xmlValue, out DateTimeStyles stylesValue)
        {
            bool Result;
            // Blank or whitespace-only text means the default styles and counts as success.
            xmlValue = xmlValue.Trim();
            if (xmlValue == "")
            {
                stylesValue = TFieldedTextField_DateTime.DefaultStyles;
                Result = true;
            }
            else
            {
                try
                {
                    // Case-insensitive, and accepts comma-separated flag names or a numeric
                    // string.
                    stylesValue = (DateTimeStyles)Enum.Parse(typeof(DateTimeStyles), xmlValue, true);
                    Result = true;
                }
                catch (ArgumentException)
                {
                    // Sets the out value to DefaultStyles on failure so the caller always receives
                    // a defined value.
                    stylesValue = TFieldedTextField_DateTime.DefaultStyles;
                    Result = false;
                }
            }
            return Result;
        }

        /// <summary>
        /// For example, AllowWhiteSpaces | AssumeUniversal becomes AllowInnerWhite |
        /// AssumeUniversal, because AllowWhiteSpaces includes the leading and trailing flags that
        /// are removed.
        /// </summary>
        public static DateTimeStyles CleanStyles(TFieldedTextField_DateTime Self, DateTimeStyles value)
        {
            const DateTimeStyles AmbiguousMask = DateTimeStyles.AllowLeadingWhite |
                                                 DateTimeStyles.AllowTrailingWhite |
                                                 DateTimeStyles.NoCurrentDateDefault |
                                                 DateTimeStyles.AdjustToUniversal;

            DateTimeStyles Result = value & ~AmbiguousMask;
            return Result;
        }
        
        [Browsable(true)]
        public DateTime Value
        {
            get
            {
                DateTime Result = GetValue();
                return Result;
            }
            set
            {
                SetValue(value);
            }
        }

        [Browsable(true)]
        public string Format
        {
            get
            {
                string Result = FFormat;
                return Result;
            }
            set
            {
                FFormat = value;
            }
        }

        [Browsable(true)]
        public DateTimeStyles Styles
        {
            get
            {
                DateTimeStyles Result = FStyles;
                return Result;
            }
            set
            {
                SetStyles(value);
            }
        }
   }

}
