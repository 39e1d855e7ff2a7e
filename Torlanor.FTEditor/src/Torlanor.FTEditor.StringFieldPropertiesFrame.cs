/*
 * Supplies the String frame's add caption and data type, which the base class's reflective lookups
 * find on this class.
 */
using System;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TStringFieldPropertiesFrame

   public partial class TStringFieldPropertiesFrame : TBaseFieldPropertiesFrame {

      public static new string GetAddCaption() {
         return "String";
      }

      /// <summary>
      /// Without this, the lookup reaches the base version, which asserts.
      /// </summary>
      public static new TFieldedTextFieldDataType GetDataType() {
         return TFieldedTextFieldDataType.ftdtString;
      }
   }
   #endregion
}
