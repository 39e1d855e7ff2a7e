using System;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TLayoutableFrame

   [TUnitName("Torlanor.FTEditor.LayoutableFrame")]
   public abstract partial class TLayoutableFrame : TFrame {

      #region Construction

      /// <summary>
      /// Abstract base for frames that can be placed in the layout.
      /// </summary>
      protected TLayoutableFrame(System.ComponentModel.Component AOwner) : base(AOwner) {
      }
      #endregion

      #region Type information

      /// <summary>
      /// These static type details are hidden with new in each subclass, not overridden, so a call
      /// through this base type always returns ftNone and empty strings.
      /// </summary>
      public static TTypeId GetTypeId() {
         return TTypeId.ftNone;
      }

      public static string GetTypeName() {
         return "";
      }

      public static string GetTypeCaption() {
         return "";
      }

      #endregion

   }
   #endregion
}
