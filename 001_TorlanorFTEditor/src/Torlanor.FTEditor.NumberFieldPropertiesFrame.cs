using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TNumberFieldPropertiesFrame

   /// <summary>
   /// Shared base for numeric field frames; it gives no caption or data type of its own, so calls
   /// through it reach the base versions.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.NumberFieldPropertiesFrame")]
   public class TNumberFieldPropertiesFrame : TBaseFieldPropertiesFrame {

      public TNumberFieldPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
   }
   #endregion
}
