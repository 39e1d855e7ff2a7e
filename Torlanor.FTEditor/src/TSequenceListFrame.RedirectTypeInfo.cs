/*
 * Holds the lookup record that ties a sequence redirect type to its list item type id and to the
 * class of the frame that edits it, plus the static array of these records.
 */
namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Frame listing sequences and their redirects.
    /// </summary>
    public partial class TSequenceListFrame : TFrame {
        internal struct TRedirectTypeInfoRec
        {
            public Torlanor.FieldedText.TFieldedTextSequenceRedirectType Type;
            public TSequenceListFrame.TItemTypeId Id;
            public TSequenceRedirect_BasePropertiesFrame.TMetaClass FrameClass;
        }

        internal static readonly TSequenceListFrame.TRedirectTypeInfoRec[] RedirectTypeInfoArray;
    }
}
