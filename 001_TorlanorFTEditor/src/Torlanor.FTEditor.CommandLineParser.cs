using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;

using Torlanor;

namespace Torlanor.FTEditor {
   #region TCommandLineParser

   /// <summary>
   /// Command-line parsing class, tagged with its Delphi unit name.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.CommandLineParser")]
   public class TCommandLineParser {
   }

   #endregion

}
