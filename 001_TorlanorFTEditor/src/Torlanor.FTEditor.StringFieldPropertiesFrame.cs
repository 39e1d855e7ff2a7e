using System;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TStringFieldPropertiesFrame

   /// <summary>
   /// Frame for string field properties.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.StringFieldPropertiesFrame")]
   public class TStringFieldPropertiesFrame : TBaseFieldPropertiesFrame {

      public TStringFieldPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }

      public static new string GetAddCaption() {
         return "String";
      }

      /// <summary>
      /// Static, so the result depends on the type named at the call.
      /// </summary>
      public static new TFieldedTextFieldDataType GetDataType() {
         return TFieldedTextFieldDataType.fdtString;
      }
   }
   #endregion
}
