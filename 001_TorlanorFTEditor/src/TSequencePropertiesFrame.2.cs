namespace Torlanor.FTEditor {
    /// <summary>
    /// Properties panel for a whole sequence.
    /// </summary>
    public class TSequencePropertiesFrame : TSequenceBasePropertiesFrame {
    }
}
