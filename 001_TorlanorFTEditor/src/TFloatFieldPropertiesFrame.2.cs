namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    /// <summary>
    /// Float field panel; reuses the number-field panel and only fixes the caption and data type it
    /// reports.
    /// </summary>
    public class TFloatFieldPropertiesFrame : TNumberFieldPropertiesFrame {
        public override string GetAddCaption() {
            return "Float";
        }

        /// <summary>
        /// Must match the caption above, since the panel is chosen by this value.
        /// </summary>
        public override TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.Float;
        }
    }
}
