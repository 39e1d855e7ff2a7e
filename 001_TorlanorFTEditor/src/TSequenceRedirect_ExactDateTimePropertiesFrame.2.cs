namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect that matches a date and time exactly.
    /// </summary>
    public class TSequenceRedirect_ExactDateTimePropertiesFrame : TSequenceRedirect_DateTimePropertiesFrame {
    }
}
