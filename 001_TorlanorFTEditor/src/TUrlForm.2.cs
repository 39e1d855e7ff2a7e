namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Form reached from the About area.
    /// </summary>
    public class TUrlForm : TForm {
    }
}
