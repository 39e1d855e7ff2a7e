/*
 * Gives the Float number field properties frame its add caption and its fielded-text data type.
 */
namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    public partial class TFloatFieldPropertiesFrame : TNumberFieldPropertiesFrame {
        public static new string GetAddCaption() {
            return "Float";
        }

        /// <summary>
        /// Static hiding rather than override, so calls must name TFloatFieldPropertiesFrame to get
        /// ftdtFloat.
        /// </summary>
        public static new TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.ftdtFloat;
        }
    }
}
