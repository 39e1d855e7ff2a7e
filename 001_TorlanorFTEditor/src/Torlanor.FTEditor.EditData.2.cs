using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;

using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Borland.Delphi.Graphics;

using Torlanor;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor {
   #region TEditData

   [TUnitName("Torlanor.FTEditor.EditData")]
   public partial class TEditData {
      #region TRows

      /// <summary>
      /// Row list held by the edit data; kept private to this class.
      /// </summary>
      private class TRows : CollectionBase {
      }

      #endregion


      #region TAllCells

      /// <summary>
      /// Flat list of cells across all rows, with the usual ArrayList constructors passed through.
      /// </summary>
      private class TAllCells : ArrayList {

         public TAllCells() {
         }

         /// <summary>
         /// Capacity only presizes storage; the list starts empty.
         /// </summary>
         public TAllCells(int capacity) : base(capacity) {
         }

         /// <summary>
         /// Copies the entries of the given collection; a null collection throws.
         /// </summary>
         public TAllCells(ICollection c) : base(c) {
         }
      }

      #endregion


      #region TAllCellsEntry

      private partial class TAllCellsEntry : IComparable {

      }

      #endregion

      #region Constructors

      /// <summary>
      /// The display culture is stored once and governs how values are shown to the user.
      /// </summary>
      public TEditData(CultureInfo myDisplayCulture) {
         FDisplayCulture = myDisplayCulture;
      }

      #endregion

   }

   #endregion


   #region TRow

   [TUnitName("Torlanor.FTEditor.EditData")]
   public partial class TRow {

      #region Constructors

      /// <summary>
      /// A heading row and a data row share this type; the number, source line and table number are
      /// stored as given, without checks.
      /// </summary>
      public TRow(bool myHeading, int myNumber, int myLineNumber, int myTableNr) {
         FHeading = myHeading;
         FNumber = myNumber;
         FLineNumber = myLineNumber;
         FTableNr = myTableNr;
      }

      #endregion

   }
   #endregion


   #region TCellCollection

   /// <summary>
   /// Typed cell collection, tagged with its Delphi unit name.
   /// </summary>
   [TUnitName("Torlanor.FTEditor.EditData")]
   public class TCellCollection : CollectionBase {
   }

   #endregion


   #region TCell

   [TUnitName("Torlanor.FTEditor.EditData")]
   public partial class TCell {

      #region Constructors

      /// <summary>
      /// A cell records both its position in the raw file (file offset, line, column, text length)
      /// and its position in the rich text view (offset, length); the two pairs can differ.
      /// </summary>
      public TCell(int myActiveIndex, object myValue, TFieldedTextSequenceItem mySequenceItem, long myFilePos,
            int myRichPos, int myLineNumber, int myLinePos, int myTextLength, int myRichLength, TRow myRow, CultureInfo myDisplayCulture) {
         // Values are stored as given, without range checks; the row reference ties the cell back
         // to its owning row.
         FActiveIndex = myActiveIndex;
         FRawValue = myValue;
         FSequenceItem = mySequenceItem;
         FFilePos = myFilePos;
         FRichPos = myRichPos;
         FLineNumber = myLineNumber;
         FLinePos = myLinePos;
         FTextLength = myTextLength;
         FRichLength = myRichLength;
         FRow = myRow;
         FDisplayCulture = myDisplayCulture;
      }

      #endregion

   }

   #endregion
}
