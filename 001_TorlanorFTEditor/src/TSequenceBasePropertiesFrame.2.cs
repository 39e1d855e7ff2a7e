namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Common base for the sequence, sequence item and redirect property panels.
    /// </summary>
    public abstract class TSequenceBasePropertiesFrame : TFrame {
    }
}
