namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Form for editor options.
    /// </summary>
    public class TOptionsForm : TForm {
    }
}
