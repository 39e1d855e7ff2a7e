namespace Torlanor.FTEditor {
    /// <summary>
    /// Editor frame listing errors; derives from the editor frame, not the source frame.
    /// </summary>
    public partial class TErrorsFrame : TEditorFrame {
        /// <summary>
        /// Class reference of TErrorsFrame; its class methods give the frame type details.
        /// </summary>
        public new class TMetaClass : TLayoutableFrame.TMetaClass {
        public static new readonly TMetaClass Instance = new TMetaClass();

        public override TTypeId GetTypeId() {
            return TTypeId.ftErrors;
        }

        public override string GetTypeName() {
            return "Errors";
        }

        public override string GetTypeCaption() {
            return "Errors";
        }
    }
    }
}
