using System.Windows.Forms;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TIntegerFieldPropertiesFrame

   /// <summary>
   /// Integer field properties inherit the shared number frame.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.IntegerFieldPropertiesFrame")]
   public class TIntegerFieldPropertiesFrame : TNumberFieldPropertiesFrame {

      public TIntegerFieldPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }

      public static new string GetAddCaption() {
         return "Integer";
      }

      /// <summary>
      /// Static, so the result depends on the type named at the call.
      /// </summary>
      public static new TFieldedTextFieldDataType GetDataType() {
         return TFieldedTextFieldDataType.fdtInteger;
      }
   }
   #endregion
}
