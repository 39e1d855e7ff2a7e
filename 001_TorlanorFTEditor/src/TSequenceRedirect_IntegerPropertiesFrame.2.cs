namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect keyed on an integer value.
    /// </summary>
    public class TSequenceRedirect_IntegerPropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
