/*
 * Supplies the Integer frame's add caption and data type, hiding the versions inherited through
 * TNumberFieldPropertiesFrame when looked up by class reference.
 */
using System.Windows.Forms;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TIntegerFieldPropertiesFrame

   public partial class TIntegerFieldPropertiesFrame : TNumberFieldPropertiesFrame {

      public static new string GetAddCaption() {
         return "Integer";
      }

      /// <summary>
      /// Also answers for any subclass that declares no GetDataType of its own.
      /// </summary>
      public static new TFieldedTextFieldDataType GetDataType() {
         return TFieldedTextFieldDataType.ftdtInteger;
      }
   }
   #endregion
}
