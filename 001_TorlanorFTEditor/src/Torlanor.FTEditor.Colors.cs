using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;


namespace Torlanor.FTEditor {
   #region TColorItems

   /// <summary>
   /// Colour items class, tagged with its Delphi unit name.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.Colors")]
   public class TColorItems {
   }
   #endregion


   #region TColorScheme

   [TUnitName("Torlanor.FTEditor.Colors")]
   public partial class TColorScheme {

      #region Constructors

      /// <summary>
      /// Parameterless constructor leaves name and values unset.
      /// </summary>
      public TColorScheme() {
      }

      /// <summary>
      /// The scheme keeps its own copy of the value array, so later changes to the caller's array
      /// do not alter it.
      /// </summary>
      public TColorScheme(string myName, TColorItemValue[] myValues) {
         // Clone copies the array only; the item objects are shared. A null array throws here,
         // before the name is stored.
         TValues = (TColorItemValue[])myValues.Clone();
         FName = myName;
      }

      #endregion

   }

   #endregion

}
