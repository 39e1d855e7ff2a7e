using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TDateTimeStylesForm

   /// <summary>
   /// Form for editing date and time styles.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.DateTimeStylesForm")]
   public class TDateTimeStylesForm : TForm {

      /// <summary>
      /// Owner is passed to the base form, which handles its lifetime.
      /// </summary>
      public TDateTimeStylesForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion

}
