namespace Torlanor.FTEditor {
    /// <summary>
    /// Properties panel for one item within a sequence.
    /// </summary>
    public class TSequenceItemPropertiesFrame : TSequenceBasePropertiesFrame {
    }
}
