/*
 * Holds a decimal field value that is read and written as text using the number format and styles
 * kept in the TFieldedTextField_Number base under the field's culture, or as sixteen bytes built
 * from decimal.GetBits. Text parsing trims the field text, treats blank text as null, and maps
 * parse failures to ftecInvalidFormat or ftecOverflow; a constant field compares the parsed value
 * instead of storing it. The meta XML value is written and read with the invariant culture.
 * Reading Value while the field is null throws, and setting it clears the null flag.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Torlanor.FieldedText
{
    public partial class TFieldedTextField_Decimal : TFieldedTextField_Number
    {
        /// <summary>
        /// General format; for decimal it keeps the value's scale, so 1234.50m is written as
        /// "1234.50".
        /// </summary>
        public const char DefaultFormat = 'G';

        /// <summary>
        /// Currency styles allow surrounding whitespace, a sign or parentheses, a decimal point,
        /// thousands separators and the culture's currency symbol.
        /// </summary>
        public const NumberStyles DefaultStyles = NumberStyles.Currency;

        private const byte SizeOfInt32 = 4;

        /// <summary>
        /// decimal.GetBits yields four ints: the low, middle and high parts of the 96-bit integer,
        /// then the sign and scale flags.
        /// </summary>
        private const byte BitsArrayLength = 4;

        private decimal FValue;

        private decimal GetValue()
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

        private void SetValue(decimal aValue)
        {
            FValue = aValue;
            FNull = false;
        }

        protected override void Initialise()
        {
            base.Initialise();
            FFormat = DefaultFormat.ToString();
            FStyles = DefaultStyles;
        }

        protected override TFieldedTextFieldDataType GetDataType()
        {
            return TFieldedTextFieldDataType.ftdtDecimal;
        }

        protected override Type GetValueType()
        {
            return FValue.GetType();
        }

        /// <summary>
        /// Reads FValue directly rather than Value, so there is no null check here.
        /// </summary>
        protected override byte[] GetAsBytes()
        {
            int[] Bits = new int[BitsArrayLength];

            int[] ValBits = decimal.GetBits(FValue);
            if (ValBits != null)
            {
                int Len = ValBits.Length;
                // Copies at most four ints, so Bits always has exactly BitsArrayLength entries to
                // serialise.
                if (Len > BitsArrayLength)
                {
                    Len = BitsArrayLength;
                }
                Array.Copy(ValBits, Bits, Len);
            }

            // Allocates when FRawBytes is null and fixes its length at 16, and the loop below
            // overwrites every byte.
            Array.Resize(ref FRawBytes, 16);

            for (int I = 0; I < BitsArrayLength; I++)
            {
                byte[] Bytes = BitConverter.GetBytes(Bits[I]);
                Array.Copy(Bytes, 0, FRawBytes, I * SizeOfInt32, Bytes.Length);
            }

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
                PrepareValueRawText(FValue.ToString(Format, FCulture));
            }
            return FRawText;
        }

        protected override object GetValueAsObject()
        {
            return Value;
        }

        protected override void SetValueAsObject(object aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        protected override double GetAsNumber()
        {
            // Converting to double can lose digits beyond about 15 to 17 significant figures.
            return decimal.ToDouble(Value);
        }

        protected override decimal GetAsDecimal()
        {
            return Value;
        }

        protected override void SetAsDecimal(decimal aValue)
        {
            Value = aValue;
        }

        protected override string GetValueAsString()
        {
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

        protected override DateTime GetAsDateTime()
        {
            return Convert.ToDateTime(Value);
        }

        protected override void SetValueAsString(string aValue)
        {
            // Parses with the current culture and default number styles, not FStyles or
            // FCulture.
            Value = Convert.ToDecimal(aValue);
        }

        protected override void SetAsBoolean(bool aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        protected override void SetAsInt32(int aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        protected override void SetAsInt64(long aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        protected override void SetAsDouble(double aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        protected override void SetAsDateTime(DateTime aValue)
        {
            Value = Convert.ToDecimal(aValue);
        }

        public TFieldedTextField_Decimal()
        {
            // Sixteen bytes are the four 4-byte ints from decimal.GetBits.
            FBytesSize = 16;
            FStyles = DefaultStyles;
            FAutoLeftPad = true;
        }

        public override void ParseValueText(string fieldText, out TFieldedTextErrorCode errorCode)
        {
            base.ParseValueText(fieldText, out errorCode);
            // Trimming makes surrounding padding harmless, and lets blank text be detected as null
            // below.
            FParsedText = FParsedText.Trim();
            if (!FParsedNull)
            {
                FParsedNull = (FParsedText == "");
            }
            errorCode = ProcessParsedNull();
            if (!FNull)
            {
                if (errorCode == TFieldedTextErrorCode.ftecNone)
                {
                    try
                    {
                        // With an en-US culture and the default styles, "(1,234.50)" parses to
                        // -1234.50, while a value beyond the decimal range raises
                        // OverflowException and yields ftecOverflow.
                        decimal Val = decimal.Parse(FParsedText, FStyles, FCulture);
                        if (FConstant)
                        {
                            // A constant field keeps FValue and only reports whether the text
                            // matched it.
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
                    catch (OverflowException)
                    {
                        errorCode = TFieldedTextErrorCode.ftecOverflow;
                    }
                }
            }
        }

        public override void ParseBytes(byte[] fieldBytes)
        {
            int[] Bits = new int[BitsArrayLength];

            FRawBytes = fieldBytes;

            for (int I = 0; I < BitsArrayLength; I++)
            {
                // I << 2 is I*4, mirroring the offsets used in GetAsBytes.
                Bits[I] = BitConverter.ToInt32(FRawBytes, I << 2);
            }

            try
            {
                // The decimal constructor rejects flag words with a scale above 28 or with stray
                // bits, and that ArgumentException is rethrown as an ftecParse field error.
                FValue = new decimal(Bits);
                FNull = false;
            }
            catch (ArgumentException Error)
            {
                throw new EFieldedTextField("Decimal Parse Bytes Error: " + Error.Message, this, TFieldedTextErrorCode.ftecParse, Error);
            }
        }

        public override string GetAsMetaXmlValue()
        {
            // Invariant culture gives a '.' decimal point whatever the field's culture is.
            return Value.ToString(CultureInfo.InvariantCulture);
        }

        public override void SetAsMetaXmlValue(string aValue, out string errorDescription)
        {
            try
            {
                // Parses with the default Number style, so a currency symbol or parentheses are
                // rejected; on failure Value is left unchanged.
                Value = decimal.Parse(aValue, CultureInfo.InvariantCulture);
                errorDescription = "";
            }
            catch (FormatException)
            {
                errorDescription = "Invalid Decimal Field Value: " + aValue;
            }
            catch (OverflowException)
            {
                errorDescription = "Decimal Field Value Overflow: " + aValue;
            }
        }

        [Browsable(true)]
        public decimal Value
        {
            get
            {
                decimal Result = GetValue();
                return Result;
            }
            set
            {
                SetValue(value);
            }
        }
    }
}
