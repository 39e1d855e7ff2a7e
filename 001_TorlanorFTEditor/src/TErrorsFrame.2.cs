namespace Torlanor.FTEditor {
    /// <summary>
    /// Editor frame listing errors; derives from the editor frame, not the source frame.
    /// </summary>
    public class TErrorsFrame : TEditorFrame {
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
