/*
 * Gives the DateTime field properties frame its add caption and its fielded-text data type.
 */
namespace Torlanor.FTEditor {
    using Torlanor.FieldedText;

    public partial class TDateTimeFieldPropertiesFrame : TBaseFieldPropertiesFrame {
        /// <summary>
        /// Static and marked new, so the type named in the call picks the method, not the object.
        /// </summary>
        public static new string GetAddCaption() {
            return "DateTime";
        }

        public static new TFieldedTextFieldDataType GetDataType() {
            return TFieldedTextFieldDataType.ftdtDateTime;
        }
    }
}
