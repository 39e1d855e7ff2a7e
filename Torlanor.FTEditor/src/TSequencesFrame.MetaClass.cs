namespace Torlanor.FTEditor {
    /// <summary>
    /// Top-level editor frame for the list of record sequences.
    /// </summary>
    public partial class TSequencesFrame : TEditorFrame {
        /// <summary>
        /// Class reference of TSequencesFrame; its class methods give the frame type details.
        /// </summary>
        public new class TMetaClass : TLayoutableFrame.TMetaClass {
        public static new readonly TMetaClass Instance = new TMetaClass();

        public override TTypeId GetTypeId() {
            return TTypeId.ftSequences;
        }

        /// <summary>
        /// Type name and caption are the same here; the source frames use a spaced caption instead.
        /// </summary>
        public override string GetTypeName() {
            return "Sequences";
        }

        public override string GetTypeCaption() {
            return "Sequences";
        }
    }
    }
}
