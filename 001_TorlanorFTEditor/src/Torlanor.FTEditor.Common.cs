using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TCommon

   /// <summary>
   /// Shared helpers class, tagged with its Delphi unit name.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.Common")]
   public class TCommon {
   }

   #endregion
}
