namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect keyed on a float value.
    /// </summary>
    public class TSequenceRedirect_FloatPropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
