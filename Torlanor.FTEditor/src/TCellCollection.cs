/*
 * Holds one row's cells in the order they are added, as a typed list. Add returns the new cell's
 * index, which TEditData.AddCell uses as the cell's column.
 */
namespace Torlanor.FTEditor {
	
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.EditData")]
	public class TCellCollection : System.Collections.CollectionBase {
		private TCell GetCells(int idx) { 
			TCell result;
			result = (TCell) InnerList[idx];
			return result;
		}

		[System.Runtime.CompilerServices.IndexerName("Cells")]
		[System.ComponentModel.Browsable(false)]
		public TCell this[int idx] { get { return GetCells(idx); } }

		[System.ComponentModel.Browsable(false)]
		public TCell Last { get { return GetLast(); } }
		
		private TCell GetLast() { 
			TCell result;
			// An empty collection gives null instead of indexing at -1, so TRow.LastCell can be
			// tested for null.
			if (Count == 0) {
				result = null;
			} else {
				result = this[Count - 1];
			}
			return result;
		}
		
		public int Add(TCell cell) { 
			int result;
			result = InnerList.Add(cell);
			return result;
		}
	}
}
