using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TEditorFrame

   /// <summary>
   /// Abstract base for frames that edit the fielded text definition.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.EditorFrame")]
   public abstract class TEditorFrame : TLayoutableFrame {

      protected TEditorFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }

   #endregion

}
