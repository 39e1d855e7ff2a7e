namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    /// <summary>
    /// Decimal field panel; shares the number-field panel with Float and differs only in caption
    /// and data type.
    /// </summary>
    public class TDecimalFieldPropertiesFrame : TNumberFieldPropertiesFrame {
        public override string GetAddCaption() {
            return "Decimal";
        }

        public override TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.Decimal;
        }
    }
}
