using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TMainForm

   /// <summary>
   /// Registers the unit name the Delphi runtime uses for this form class; the partial definition
   /// lies elsewhere.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.MainForm")]
   public class TMainForm : TForm {

      public TMainForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }


   #endregion
}
