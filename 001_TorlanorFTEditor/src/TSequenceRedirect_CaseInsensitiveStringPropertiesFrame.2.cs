namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect that matches a string ignoring case.
    /// </summary>
    public class TSequenceRedirect_CaseInsensitiveStringPropertiesFrame : TSequenceRedirect_StringPropertiesFrame {
    }
}
