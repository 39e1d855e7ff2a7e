/*
 * Supplies the type details of the fields editor frame: its nested TMetaClass overrides the base
 * class-reference answers with ftFields and "Fields", and TLayoutableFrame.GetClassRef reaches it
 * by reflection for this frame class.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TFieldsFrame

   public partial class TFieldsFrame : TEditorFrame {

      /// <summary>
      /// Class reference of TFieldsFrame; its class methods give the frame type details.
      /// </summary>
      public new class TMetaClass : TLayoutableFrame.TMetaClass {
      /// <summary>
      /// GetClassRef finds this public static field by the name Instance; without it, the lookup
      /// moves on to an ancestor's class reference.
      /// </summary>
      public static new readonly TMetaClass Instance = new TMetaClass();

      public override TTypeId GetTypeId() {
         return TTypeId.ftFields;
      }

      public override string GetTypeName() {
         return "Fields";
      }

      public override string GetTypeCaption() {
         return "Fields";
      }
      }
   }

   #endregion
}
