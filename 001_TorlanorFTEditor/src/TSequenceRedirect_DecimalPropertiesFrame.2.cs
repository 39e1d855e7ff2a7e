namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect keyed on a decimal value.
    /// </summary>
    public class TSequenceRedirect_DecimalPropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
