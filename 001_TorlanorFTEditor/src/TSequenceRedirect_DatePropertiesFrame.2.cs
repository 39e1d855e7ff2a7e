namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect keyed on a date value.
    /// </summary>
    public class TSequenceRedirect_DatePropertiesFrame : TSequenceRedirect_DateTimePropertiesFrame {
    }
}
