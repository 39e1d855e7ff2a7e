namespace Torlanor.FTEditor {
    /// <summary>
    /// Source view showing the file as plain text.
    /// </summary>
    public partial class TTextViewFrame : TSourceFrame {
        /// <summary>
        /// Class reference of TTextViewFrame; its class methods give the frame type details.
        /// </summary>
        public new class TMetaClass : TLayoutableFrame.TMetaClass {
        public static new readonly TMetaClass Instance = new TMetaClass();

        public override TTypeId GetTypeId() {
            return TTypeId.ftTextView;
        }

        public override string GetTypeName() {
            return "TextView";
        }

        /// <summary>
        /// Caption carries a space; the type name above does not, so the two are not
        /// interchangeable.
        /// </summary>
        public override string GetTypeCaption() {
            return "Text View";
        }
    }
    }
}
