namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect keyed on a Boolean value.
    /// </summary>
    public class TSequenceRedirect_BooleanPropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
