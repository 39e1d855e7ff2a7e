using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TNumberStylesForm

   /// <summary>
   /// Form for editing number styles.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.NumberStylesForm")]
   public class TNumberStylesForm : TForm {

      /// <summary>
      /// Owner is passed to the base form, which handles its lifetime.
      /// </summary>
      public TNumberStylesForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion

}
