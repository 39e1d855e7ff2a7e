using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TBaseFieldPropertiesFrame

   [TUnitName("Torlanor.FTEditor.BaseFieldPropertiesFrame")]
   public class TBaseFieldPropertiesFrame : TFrame {

      /// <summary>
      /// Owner is passed to the base frame, which handles its lifetime.
      /// </summary>
      public TBaseFieldPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }

      public static string GetAddCaption() {
         return "";
      }

      /// <summary>
      /// Each field type frame must hide this with its own data type; calling the base version
      /// fails the assertion and returns the default value.
      /// </summary>
      public static TFieldedTextFieldDataType GetDataType() {
         TFieldedTextFieldDataType result = default(TFieldedTextFieldDataType);
         System.Diagnostics.Trace.Assert(false, "Assertion failure");
         return result;
      }
   }
   #endregion
}
