/*
 * Class reference for the main properties frame. A single shared TMetaClass instance answers the
 * type id, name and caption that identify this kind of frame.
 */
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

   public partial class TMainPropertiesFrame : TEditorFrame {

      /// <summary>
      /// Class reference of TMainPropertiesFrame; its class methods give the frame type details.
      /// </summary>
      public new class TMetaClass : TLayoutableFrame.TMetaClass {
      /// <summary>
      /// One shared instance. The new modifier hides the base class's Instance, so code using this
      /// type gets details for the main frame.
      /// </summary>
      public static new readonly TMetaClass Instance = new TMetaClass();

      public override TTypeId GetTypeId() {
         return TTypeId.ftMainProperties;
      }

      public override string GetTypeName() {
         return "MainProperties";
      }

      public override string GetTypeCaption() {
         return "Main";
      }
      }
   }
   #endregion
}
