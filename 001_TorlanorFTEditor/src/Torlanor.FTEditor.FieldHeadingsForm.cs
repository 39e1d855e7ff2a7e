using System.Windows.Forms;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TFieldHeadingsForm

   /// <summary>
   /// Form for editing field headings.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.FieldHeadingsForm")]
   public class TFieldHeadingsForm : TForm {

      public TFieldHeadingsForm(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion
}
