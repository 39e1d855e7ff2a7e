/*
 * Gives the Decimal number field properties frame its add caption and its fielded-text data type.
 */
namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    public partial class TDecimalFieldPropertiesFrame : TNumberFieldPropertiesFrame {
        public static new string GetAddCaption() {
            return "Decimal";
        }

        /// <summary>
        /// Static and marked new: a call naming a base class never reaches this method.
        /// </summary>
        public static new TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.ftdtDecimal;
        }
    }
}
