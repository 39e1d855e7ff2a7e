using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TLayoutConfigurationForm

   /// <summary>
   /// Form for arranging panels in the layout.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.LayoutConfigurationForm")]
   public class TLayoutConfigurationForm : TForm {

      /// <summary>
      /// Owner is passed to the base form, which handles its lifetime.
      /// </summary>
      public TLayoutConfigurationForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion
}
