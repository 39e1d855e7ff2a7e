namespace Torlanor.FTEditor {
    using Borland.Vcl;
    using Torlanor.FieldedText;

    /// <summary>
    /// Base for redirect panels; each subclass covers one redirect value type.
    /// </summary>
    public abstract class TSequenceRedirect_BasePropertiesFrame : TSequenceBasePropertiesFrame {
    }
}
