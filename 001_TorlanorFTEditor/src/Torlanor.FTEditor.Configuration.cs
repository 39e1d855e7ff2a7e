using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TConfiguration

   /// <summary>
   /// Configuration class, tagged with its Delphi unit name.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.Configuration")]
   public class TConfiguration {
   }

   #endregion
}
