/*
 * Builds a grid model of fielded text while a parser walks the file, and answers lookups on it
 * afterwards. A parse runs ResetParsing first. Then, for each line, it calls StartLine, adds rows
 * with AddHeading or AddRecord, calls AddCell for each cell and closes the line with FinishLine.
 * Resolve runs at the end. A line table maps file offsets to rich positions, where consecutive
 * lines are one position apart. Rows hold cells by column, and a flat list of all cells lets
 * FindCellAtRichPos turn a rich position back into a cell, column and row.
 */
namespace Torlanor.FTEditor {
	
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditData")]
	public class TEditData {
		/// <summary>
		/// Row list owned by TEditData. The indexer throws for an index outside 0..Count-1, while
		/// CheckGetRow returns null instead.
		/// </summary>
		private class TRows : System.Collections.CollectionBase {
			private TRow GetRows(int idx) { 
				return (TRow) InnerList[idx];
			}
			
			private TRow GetLastRow() { 
				TRow result;
				result = this[Count - 1];
				return result;
			}
			
			[System.Runtime.CompilerServices.IndexerName("Rows")]
			[System.ComponentModel.Browsable(false)]
			public TRow this[int idx] { get { return GetRows(idx); } }

			[System.ComponentModel.Browsable(false)]
			public TRow LastRow { get { return GetLastRow(); } }

			public TRow CheckGetRow(int idx) { 
				TRow result;
				if ((idx < 0) || (idx >= Count)) {
					result = null;
				} else {
					result = this[idx];
				}
				return result;
			}
			
			public int AddRow(TRow row) { 
				int result;
				result = InnerList.Add(row);
				return result;
			}
		}
		
		/// <summary>
		/// Flat list of every cell with its column and row, in the order AddCell adds them. Find's
		/// binary search relies on that order being ascending by RichPos.
		/// </summary>
		private class TAllCells : System.Collections.ArrayList {
			public TAllCells() {
			}

			public TAllCells(int capacity) : base(capacity) {
			}

			public TAllCells(System.Collections.ICollection c) : base(c) {
			}

			private TCell GetCells(int idx) { 
				TCell result;
				result = ((TAllCellsEntry)base[idx]).Cell;
				return result;
			}
			
			private int GetCols(int idx) { 
				int result;
				result = ((TAllCellsEntry)base[idx]).Col;
				return result;
			}
			
			private int GetRows(int idx) { 
				int result;
				result = ((TAllCellsEntry)base[idx]).Row;
				return result;
			}
			
			[System.Runtime.CompilerServices.IndexerName("Cells")]
			[System.ComponentModel.Browsable(false)]
			public new TCell this[int idx] { get { return GetCells(idx); } }

			public int get_Cols(int idx) { return GetCols(idx); }

			public int get_Rows(int idx) { return GetRows(idx); }
			
			public void Add(TCell aCell, int aCol, int aRow) { 
				TAllCellsEntry allCellsEntry;
				allCellsEntry = new TAllCellsEntry();
				allCellsEntry.Cell = aCell;
				allCellsEntry.Col = aCol;
				allCellsEntry.Row = aRow;
				base.Add(allCellsEntry);
			}
			
			/// <summary>
			/// An exact start match returns its index. Otherwise ~idx is the insertion point, and
			/// the entry before it is the last cell starting earlier; that cell covers richPos only
			/// if richPos is below its end. Example: cells at 0 (length 5) and 8 (length 3). For
			/// richPos 9 the insertion point is 2, the candidate is 1 and 9 &lt; 11, so it is
			/// found. For richPos 6 the candidate is 0, and 6 is not below 5, so it fails. An empty
			/// list or a position before the first cell gives false.
			/// </summary>
			public bool Find(int richPos, out int idx) { 
				bool result;
				TCell cell = default(TCell);
				idx = -1;
				if (Count == 0) {
					result = false;
				} else {
					idx = BinarySearch(richPos);
					if (idx >= 0) {
						result = true;
					} else {
						idx = ~ idx;
						idx = idx - 1;
						if (idx < 0) {
							result = false;
						} else {
							cell = this[idx];
							result = richPos < (cell.RichPos + cell.RichLength);
						}
					}
				}
				return result;
			}
		}
		
		/// <summary>
		/// CompareTo compares the cell's RichPos with the boxed int that Find hands to
		/// BinarySearch, so a search needs only a position, not a whole entry.
		/// </summary>
		private class TAllCellsEntry : System.IComparable {
			public int Col;
			public int Row;
			public TCell Cell;
			
			public int GetRichPos() { 
				int result;
				result = Cell.RichPos;
				return result;
			}

			[System.ComponentModel.Browsable(false)]
			public int RichPos { get { return GetRichPos(); } }
			
			public int CompareTo(object obj) { 
				int result;
				result = Cell.RichPos.CompareTo(obj);
				return result;
			}
		}
		
		/// <summary>
		/// One source line: FilePos is its file offset, RichPos is its rich start, and Length is
		/// set by FinishLine from file offsets.
		/// </summary>
		private struct TLineRec : System.IComparable {
			public long FilePos;
			public int RichPos;
			public int Length;
			
			public int CompareTo(object obj) { 
				int result;
				result = RichPos.CompareTo(obj);
				return result;
			}
		}
		
		private string FText;
		private TRows FRows;
		private TAllCells FAllCells;
		/// <summary>
		/// Has spare capacity; only the first FLineCount entries are valid until Resolve trims the
		/// table.
		/// </summary>
		private TLineRec[] FLines;
		private int FLineCount;
		private int FLastLineIdx;
		private int FHeadingCount;
		private int FRecordCount;
		private int FMaxCellsInRowCount;
		private TRow FMainHeadingRow;
		private System.Globalization.CultureInfo FDisplayCulture;
		
		/// <summary>
		/// Capacity goes to 100, then 1000, then 5000 entries, and after that grows by 10000 each
		/// time. Example: a full 5000-entry table grows to 15000.
		/// </summary>
		private void GrowLines() { 
			if (FLineCount < 100) {
				System.Array.Resize(ref FLines, 100);
			} else {
				if (FLineCount < 1000) {
					System.Array.Resize(ref FLines, 1000);
				} else {
					if (FLineCount < 5000) {
						System.Array.Resize(ref FLines, 5000);
					} else {
						System.Array.Resize(ref FLines, checked(((FLines == null) ? 0 : FLines.Length) + 10000));
					}
				}
			}
		}
		
		/// <summary>
		/// FLineCount - 1 is the index of the current line, so a row must be added after its
		/// StartLine.
		/// </summary>
		private int AddRow(bool heading, int number, int tableNr) { 
			int result;
			TRow newRow = default(TRow);
			newRow = new TRow(heading, number, FLineCount - 1, tableNr);
			result = FRows.AddRow(newRow);
			return result;
		}
		
		private long GetCharCount() { 
			long result;
			result = ((FText != default(string)) ? FText.Length : 0);
			return result;
		}
		
		private int GetRowCount() { 
			int result;
			result = FRows.Count;
			return result;
		}
		
		private TRow GetLastRow() { 
			TRow result;
			if (RowCount > 0) {
				result = FRows[RowCount - 1];
			} else {
				result = null;
			}
			return result;
		}
		
		private int GetLastRowIdx() { 
			int result;
			result = RowCount - 1;
			return result;
		}
		
		/// <summary>
		/// Any row or column out of range gives null rather than throwing.
		/// </summary>
		private TCell GetCells(int aCol, int aRow) { 
			TCell result;
			if ((aRow < 0) || (aRow >= FRows.Count)) {
				result = null;
			} else {
				if ((aCol < 0) || (aCol >= FRows[aRow].Cells.Count)) {
					result = null;
				} else {
					result = FRows[aRow].Cells[aCol];
				}
			}
			return result;
		}
		
		private TRow GetRows(int aRow) { 
			TRow result;
			result = FRows[aRow];
			return result;
		}
		
		private int GetCellsInRowCount(int aRow) { 
			int result;
			result = FRows[aRow].Cells.Count;
			return result;
		}
		
		/// <summary>
		/// Null when no main heading exists or when aCol is at or past that row's cell count.
		/// </summary>
		private string GetHeading(int aCol) { 
			string result;
			if (FMainHeadingRow == null) {
				result = null;
			} else {
				if (aCol >= FMainHeadingRow.Cells.Count) {
					result = null;
				} else {
					result = FMainHeadingRow.Cells[aCol].ValueAsString;
				}
			}
			return result;
		}

		private TRow LastRow { get { return GetLastRow(); } }

		private int LastRowIdx { get { return GetLastRowIdx(); } }
		
		public TEditData(System.Globalization.CultureInfo myDisplayCulture) 
		{
			FText = "";
			FRows = new TRows();
			FAllCells = new TAllCells();
			ResetParsing(myDisplayCulture);
		}

		[System.ComponentModel.Browsable(false)]
		public int RowCount { get { return GetRowCount(); } }

		[System.ComponentModel.Browsable(false)]
		public int HeadingCount { get { return FHeadingCount; } }

		[System.Runtime.CompilerServices.IndexerName("Heading")]
		[System.ComponentModel.Browsable(false)]
		public string this[int aCol] { get { return GetHeading(aCol); } }

		[System.ComponentModel.Browsable(false)]
		public int MaxCellsInRowCount { get { return FMaxCellsInRowCount; } }

		public int get_CellsInRowCount(int aRow) { return GetCellsInRowCount(aRow); }

		public TCell get_Cells(int aCol, int aRow) { return GetCells(aCol, aRow); }

		public TRow get_Rows(int aRow) { return GetRows(aRow); }
		
		public TRow CheckGetRow(int aRow) { 
			TRow result;
			result = FRows.CheckGetRow(aRow);
			return result;
		}

		[System.ComponentModel.Browsable(false)]
		public string Text { 
			get {
				return FText;
			}
			set {
				FText = value;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public int LineCount { get { return FLineCount; } }
		
		[System.ComponentModel.Browsable(false)]
		public long CharCount { get { return GetCharCount(); } }
		
		[System.ComponentModel.Browsable(false)]
		public int RecordCount { get { return FRecordCount; } }
		
		/// <summary>
		/// Also clears the text, and falls back to the invariant culture.
		/// </summary>
		public void Reset() { 
			FText = "";
			ResetParsing(System.Globalization.CultureInfo.InvariantCulture);
		}
		
		/// <summary>
		/// The display culture is stored for the cells the next parse adds.
		/// </summary>
		public void ResetParsing(System.Globalization.CultureInfo myDisplayCulture) { 
			FDisplayCulture = myDisplayCulture;
			FRows.Clear();
			FAllCells.Clear();
			FHeadingCount = 0;
			FRecordCount = 0;
			FMaxCellsInRowCount = 0;
			// With no table left, the next StartLine grows it afresh to 100 entries.
			FLines = null;
			FLineCount = 0;
			FLastLineIdx = -1;
			FMainHeadingRow = null;
		}
		
		/// <summary>
		/// Trims the line table to the lines used, then resolves every cell and then every row, so
		/// row colours reflect the flags set while parsing.
		/// </summary>
		public void Resolve() { 
			System.Array.Resize(ref FLines, FLineCount);
			for (int i = 0; i < FAllCells.Count; i++)
			{
				FAllCells[i].Resolve();
			}
			for (int i = 0; i < FRows.Count; i++)
			{
				FRows[i].Resolve();
			}
		}
		
		public void StartLine(long filePos) { 
			if (((FLines == null) ? 0 : FLines.Length) <= FLineCount) {
				GrowLines();
			}
			FLastLineIdx = FLineCount;
			FLineCount = FLineCount + 1;
			FLines[FLastLineIdx].FilePos = filePos;
			if (FLastLineIdx == 0) {
				FLines[FLastLineIdx].RichPos = 0;
			} else {
				FLines[FLastLineIdx].RichPos = FLines[FLastLineIdx - 1].RichPos + FLines[FLastLineIdx - 1].Length + 1;
			}
		}
		
		/// <summary>
		/// Checked arithmetic throws OverflowException if the length does not fit an int.
		/// </summary>
		public void FinishLine(long filePos) { 
			FLines[FLastLineIdx].Length = checked((int) (filePos - FLines[FLastLineIdx].FilePos));
		}
		
		/// <summary>
		/// Heading rows are numbered 0, 1, ... and get table number -1. Passing main makes this row
		/// the source of the Heading indexer.
		/// </summary>
		public int AddHeading(bool main) { 
			int result;
			int idx = default(int);
			idx = AddRow(true, FHeadingCount, -1);
			FHeadingCount = FHeadingCount + 1;
			if (main) {
				FMainHeadingRow = FRows[idx];
			}
			result = idx;
			return result;
		}
		
		public int AddRecord(int recNr, int tableNr) { 
			int result;
			int idx = default(int);
			idx = AddRow(false, recNr, tableNr);
			FRecordCount = FRecordCount + 1;
			result = idx;
			return result;
		}
		
		/// <summary>
		/// Needs at least one row. Through TRow.SetNewTable, the first time this is set the row's
		/// TableNr goes up by one.
		/// </summary>
		public void SetLastRecordAsNewTable() { 
			LastRow.NewTable = true;
		}
		
		/// <summary>
		/// Turns a cell's file offset into display offsets using the line table. Example: the line
		/// has RichPos 11 and FilePos 100, with filePos 104 and textLength 3. The end is 107, so
		/// cellRichEnd is 18, cellRichPos 15, cellLinePos 4 and cellRichLength 3.
		/// </summary>
		public void AddCell(int activeIndex, object value, Torlanor.FieldedText.TFieldedTextSequenceItem sequenceItem, long filePos, int textLength) { 
			int i = default(int);
			TCell cell = default(TCell);
			TRow row = default(TRow);
			int lastRecRow = default(int);
			int cellRichPos = default(int);
			int cellLinePos = default(int);
			int cellRichLength = default(int);
			// Needs a row already added and a line already started: the cell joins the last row,
			// and its end is measured from the last line.
			lastRecRow = LastRowIdx;
			row = LastRow;
			long cellFileEnd = filePos + textLength;
			int cellRichEnd = checked((int) (FLines[FLastLineIdx].RichPos + (cellFileEnd - FLines[FLastLineIdx].FilePos)));
			for (i = FLastLineIdx; i >= 0; i--) {
				int s = checked((int) (filePos - FLines[i].FilePos));
				if (s >= 0) break;
			}
			cellRichPos = FLines[i].RichPos + checked((int) (filePos - FLines[i].FilePos));
			cellLinePos = checked((int) (filePos - FLines[i].FilePos));
			cellRichLength = cellRichEnd - cellRichPos;
			cell = new TCell(activeIndex, value, sequenceItem, filePos, cellRichPos, i, cellLinePos, textLength, cellRichLength, row, FDisplayCulture);
			// The index that Add returns is the cell's column. The widest row count is kept as
			// that index plus one.
			i = row.Cells.Add(cell);
			if (i >= FMaxCellsInRowCount) {
				FMaxCellsInRowCount = i + 1;
			}
			FAllCells.Add(cell, i, lastRecRow);
		}
		
		/// <summary>
		/// Flags the last row, and flags its last cell too only when that cell has the same
		/// activeIndex. With no rows, nothing changes.
		/// </summary>
		public void SetError(int activeIndex) { 
			TCell lastCell = default(TCell);
			TRow lastRow = default(TRow);
			lastRow = LastRow;
			if (lastRow != null) {
				LastRow.Error = true;
				lastCell = LastRow.LastCell;
				if (lastCell != default(TCell) && lastCell.ActiveIndex == activeIndex) {
					lastCell.Error = true;
				}
			}
		}
		
		public bool CanSelectCell(int ACol, int ARow) { 
			bool result;
			if ((ARow < FRows.Count) && (ACol < FRows[ARow].Cells.Count)) {
				result = true;
			} else {
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Gives a null cell with column and row -1 when no cell covers pos. Otherwise it gives the
		/// cell and the column and row stored for it when it was added.
		/// </summary>
		public void FindCellAtRichPos(int pos, out TCell aCell, out int aCol, out int aRow) { 
			TCell res = default(TCell);
			int col = default(int);
			int row = default(int);
			int idx = default(int);
			if (!FAllCells.Find(pos, out idx)) {
				res = default(TCell);
				col = -1;
				row = -1;
			} else {
				res = FAllCells[idx];
				col = FAllCells.get_Cols(idx);
				row = FAllCells.get_Rows(idx);
			}
			aCell = res;
			aCol = col;
			aRow = row;
		}

		[System.ComponentModel.Browsable(false)]
		public System.Globalization.CultureInfo DisplayCulture { 
			get {
				return FDisplayCulture;
			}
			set {
				FDisplayCulture = value;
			}
		}
	}
}
