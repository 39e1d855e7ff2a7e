using System.Windows.Forms;
using System.Reflection;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TBinder

   [TUnitName("Torlanor.FTEditor.Binder")]
   public partial class TBinder {

      #region TControlTag

      private partial class TControlTag {

         #region Construction

         /// <summary>
         /// Each bound control carries the property identifier it edits.
         /// </summary>
         public TControlTag(TPropertyId myPropertyId) {
            FPropertyId = myPropertyId;
         }

         #endregion

      }

      #endregion


      #region Construction

      /// <summary>
      /// The binder works through the edit engine given here; it is stored without a null check.
      /// </summary>
      public TBinder(TEditEngine myEditEngine) {
         FEditEngine = myEditEngine;
      }

      #endregion

   }

   #endregion
}
