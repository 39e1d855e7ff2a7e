namespace Torlanor.FTEditor {
    /// <summary>
    /// Shared base for the exact and case-insensitive string redirects.
    /// </summary>
    public abstract class TSequenceRedirect_StringPropertiesFrame : TSequenceRedirect_BasePropertiesFrame {
    }
}
