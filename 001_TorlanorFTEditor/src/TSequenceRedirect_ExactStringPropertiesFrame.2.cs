namespace Torlanor.FTEditor {
    /// <summary>
    /// Redirect that matches a string exactly.
    /// </summary>
    public class TSequenceRedirect_ExactStringPropertiesFrame : TSequenceRedirect_StringPropertiesFrame {
    }
}
