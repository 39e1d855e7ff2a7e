namespace Torlanor.FTEditor {
    /// <summary>
    /// Shared base for the exact date-time and date redirects.
    /// </summary>
    public abstract class TSequenceRedirect_DateTimePropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
