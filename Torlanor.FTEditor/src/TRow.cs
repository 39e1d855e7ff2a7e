/*
 * Holds one grid row: its cells, whether it is a heading, its number, the line it started on, its
 * table number and an error flag. Resolve turns these flags and the number's parity into a colour
 * id, so it should run once they are final.
 */
namespace Torlanor.FTEditor {
	
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditData")]
	public class TRow {
		private TCellCollection FCells;
		private bool FHeading;
		private int FNumber;
		private int FLineNumber;
		private int FTableNr;
		private bool FNewTable;
		private bool FError;
		private TResolvedColorId FResolvedColorId;

		private TCell GetLastCell() { 
			TCell result;
			result = FCells.Last;
			return result;
		}
		
		public TRow(bool myHeading, int myNumber, int myLineNumber, int myTableNr) 
		{
			FCells = new TCellCollection();
			FHeading = myHeading;
			FNumber = myNumber;
			FLineNumber = myLineNumber;
			FTableNr = myTableNr;
		}
		
		/// <summary>
		/// Only a change from false to true raises TableNr, and clearing the flag never lowers it.
		/// Example: TableNr 2 becomes 3 when set true, stays 3 when set true again, and stays 3
		/// when set false.
		/// </summary>
		public void SetNewTable(bool Value) { 
			if (Value && !FNewTable) {
				FTableNr = FTableNr + 1;
			}
			FNewTable = Value;
		}

		[System.ComponentModel.Browsable(false)]
		public TCellCollection Cells { get { return FCells; } }

		[System.ComponentModel.Browsable(false)]
		public TCell LastCell { get { return GetLastCell(); } }

		[System.ComponentModel.Browsable(false)]
		public bool Heading { get { return FHeading; } }

		[System.ComponentModel.Browsable(false)]
		public int Number { get { return FNumber; } }

		[System.ComponentModel.Browsable(false)]
		public int LineNumber { get { return FLineNumber; } }

		[System.ComponentModel.Browsable(false)]
		public int TableNr { get { return FTableNr; } }

		[System.ComponentModel.Browsable(false)]
		public bool NewTable { 
			get {
				return FNewTable;
			}
			set {
				SetNewTable(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool Error { 
			get {
				return FError;
			}
			set {
				FError = value;
			}
		}
		
		/// <summary>
		/// Heading rows get the heading colour or the heading-error colour. For records, the error
		/// colour wins; otherwise even Numbers get the plain colour and odd ones the Alt colour,
		/// with a separate set for new-table rows. Example: record Number 3, no error, not a new
		/// table gives rcGridRecordRowAlt.
		/// </summary>
		public void Resolve() { 
			if (FHeading) {
				if (Error) {
					FResolvedColorId = TResolvedColorId.rcGridHeadingRowError;
				} else {
					FResolvedColorId = TResolvedColorId.rcGridHeadingRow;
				}
			} else {
				if (NewTable) {
					if (Error) {
						FResolvedColorId = TResolvedColorId.rcGridNewTableRecordRowError;
					} else {
						if ((Number % 2) == 0) {
							FResolvedColorId = TResolvedColorId.rcGridNewTableRecordRow;
						} else {
							FResolvedColorId = TResolvedColorId.rcGridNewTableRecordRowAlt;
						}
					}
				} else {
					if (FError) {
						FResolvedColorId = TResolvedColorId.rcGridRecordRowError;
					} else {
						if ((Number % 2) == 0) {
							FResolvedColorId = TResolvedColorId.rcGridRecordRow;
						} else {
							FResolvedColorId = TResolvedColorId.rcGridRecordRowAlt;
						}
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TResolvedColorId ResolvedColorId { 
			get {
				return FResolvedColorId;
			}
			set {
				FResolvedColorId = value;
			}
		}
	}
}
