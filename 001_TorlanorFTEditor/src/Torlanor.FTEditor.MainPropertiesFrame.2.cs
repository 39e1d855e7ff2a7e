using System.Windows.Forms;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TMainPropertiesFrame

   [TUnitName("Torlanor.FTEditor.MainPropertiesFrame")]
   public class TMainPropertiesFrame : TEditorFrame {

      /// <summary>
      /// Owner is passed to the base frame, which handles its lifetime.
      /// </summary>
      public TMainPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }

      /// <summary>
      /// Static, so these values are chosen by the declared type used at the call, not by the
      /// runtime type.
      /// </summary>
      public static new TTypeId GetTypeId() {
         return TTypeId.ftMainProperties;
      }

      public static new string GetTypeName() {
         return "MainProperties";
      }

      public static new string GetTypeCaption() {
         return "Main";
      }
   }
   #endregion
}
