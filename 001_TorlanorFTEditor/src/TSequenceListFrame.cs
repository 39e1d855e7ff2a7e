namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Frame listing sequences and their redirects.
    /// </summary>
    public class TSequenceListFrame : TFrame {
        internal struct TRedirectTypeInfoRec
        {
        }
    }
}
