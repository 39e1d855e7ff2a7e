using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TFieldsFrame

   /// <summary>
   /// Frame listing the defined fields.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.FieldsFrame")]
   public class TFieldsFrame : TEditorFrame {

      internal struct TDataTypeInfoRec {
      }

      public TFieldsFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }

      /// <summary>
      /// Static and hidden with new, so these values come only from a call made through this class
      /// name.
      /// </summary>
      public static new TTypeId GetTypeId() {
         return TTypeId.ftFields;
      }

      public static new string GetTypeName() {
         return "Fields";
      }

      public static new string GetTypeCaption() {
         return "Fields";
      }
   }

   #endregion
}
