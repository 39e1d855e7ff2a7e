using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TLayoutConfiguration

   [TUnitName("Torlanor.FTEditor.LayoutConfiguration")]
   public partial class TLayoutConfiguration {

      #region THalf

      public partial class THalf {

         #region Construction

         /// <summary>
         /// Each half starts with an empty frame list and its own page control, identified by the
         /// given id.
         /// </summary>
         public THalf(THalfId myId) {
            FLayoutableFrames = new TList();
            tabs = new TLayouterPageControl();
            FhalfId = myId;
         }

         #endregion

      }

      #endregion

   }

   #endregion
}
