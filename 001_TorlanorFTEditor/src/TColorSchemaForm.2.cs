namespace Torlanor.FTEditor {
    using Borland.Vcl;

    /// <summary>
    /// Form for editing colour schemes.
    /// </summary>
    public class TColorSchemaForm : TForm {
    }
}
