namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    /// <summary>
    /// DateTime fields derive from the base field panel, not the number panel, so they get no
    /// number-specific properties.
    /// </summary>
    public class TDateTimeFieldPropertiesFrame : TBaseFieldPropertiesFrame {
        public override string GetAddCaption() {
            return "DateTime";
        }

        /// <summary>
        /// Must match the caption above, since the panel is chosen by this value.
        /// </summary>
        public override TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.DateTime;
        }
    }
}
