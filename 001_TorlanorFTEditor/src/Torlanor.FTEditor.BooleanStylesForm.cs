using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TBooleanStylesForm

   /// <summary>
   /// Form for editing true/false styles.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.BooleanStylesForm")]
   public class TBooleanStylesForm : TForm {

      /// <summary>
      /// Owner is passed to the base form, which handles its lifetime.
      /// </summary>
      public TBooleanStylesForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion

}
