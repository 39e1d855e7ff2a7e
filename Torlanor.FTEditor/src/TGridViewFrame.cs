/*
 * Shows the edit engine's parsed rows as a draw grid: column 0 holds row numbers and each further
 * column holds one cell of the row, and GridDrawCell paints every cell with Configuration colours
 * chosen by its state. Prepare subscribes to the engine's events, which reshape the grid through
 * UpdateGrid, repaint it or move its selection; Unprepare removes them. Selection flows both ways:
 * a user selection is posted to WMCellSelected and sent to the engine with SetCursorCell, while a
 * cursor change elsewhere moves Grid.Col and Grid.Row. FSelectingCell stops each direction from
 * echoing the other, and FDataRowOffset converts grid rows to engine row indices.
 */
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.ComponentModel;
namespace Torlanor.FTEditor
{
	public partial class TGridViewFrame : TSourceFrame
	{
		#region Designer Managed Code
		public Borland.Vcl.TButton GenerateButton;
		public Borland.Vcl.TDrawGrid Grid;
		public Borland.Vcl.TSplitter TopSplitter;
		#endregion

		/// <summary>
		/// True while the mouse is inside this grid; mouse-over highlighting is drawn only when it
		/// is false, that is, for a mouse-over cell set from elsewhere.
		/// </summary>
		internal bool FHasMouse;
		/// <summary>
		/// True while the grid has input focus; then the grid's own focused or selected cell gets
		/// the cursor colours instead of the engine's cursor cell.
		/// </summary>
		internal bool FCursorActive;
		/// <summary>
		/// Set while the selection is moved in code or forwarded to the engine, so GridSelectCell,
		/// WMCellSelected and HandleCursorActiveChangedEvent skip their work instead of feeding the
		/// change back.
		/// </summary>
		internal bool FSelectingCell;
		/// <summary>
		/// 1 when UpdateGrid adds a field-name row at grid row 0, otherwise 0; engine row index =
		/// grid row minus this offset.
		/// </summary>
		internal int FDataRowOffset;
		/// <summary>
		/// Field names for that extra row, or null when it is not shown.
		/// </summary>
		internal string[] FFieldNames;

		#region event handlers
		public void GridDrawCell(Object Sender, int ACol, int ARow, Borland.Vcl.TRect Rect, Borland.Vcl.TGridDrawState State)
		{
			var myRectCopy = new RectLocals();
			myRectCopy.Rect = Rect;
			TResolvedColorId colorId;
			int rIdx;
			int cIdx;
			string myText = "";
			
			// Example: with a field-name row (offset 1), grid cell ACol 3, ARow 2 maps to engine
			// row 1, cell 2; ACol 0 gives cIdx -1, the row-number column.
			rIdx = checked(ARow - FDataRowOffset);
			cIdx = checked(ACol - 1);
			if ((rIdx >= FEditEngine.RowCount))
			{
				// Beyond the rows
				colorId = TResolvedColorId.rcGridBeyondBoundary;
				RectIndent(ref myRectCopy);
			}
			else if (((rIdx >= 0) && (cIdx >= FEditEngine.get_CellsInRowCount(rIdx))))
			{
				// Beyond the cells in the row
				colorId = TResolvedColorId.rcGridBeyondBoundary;
				// Reached when the row exists but has fewer cells than the widest row: a row with
				// 3 cells draws grid columns 4 and up in the boundary colour.
				RectIndent(ref myRectCopy);
			}
			else if ((rIdx < 0))
			{
				// Not part of the main grid
				if ((ACol == 0))
				{
					// Must be the Field heading row
					myText = "N";
					colorId = TResolvedColorId.rcGridFieldNamesRow;
				}
				else
				{
					// Must be the Field heading column
					if ((cIdx < FFieldNames?.Length) )
					{
						// A null FFieldNames makes the lifted comparison false, so the heading
						// stays blank; columns past the last name are blank too.
						myText = FFieldNames[cIdx];
					}
					else
					{
						myText = "";
					}
					colorId = TResolvedColorId.rcGridFieldNamesColumn;
				}
				// Header and boundary cells are drawn 1 pixel inside their rectangle on each side.
				RectIndent(ref myRectCopy);
			}
			else
			{
				var myRow = FEditEngine.get_Rows(rIdx);
				var inError = myRow.Error;
				if ((ACol == 0))
				{
					// Row number column
					if (myRow.Heading)
					{
						myText = "H" + myRow.Number;
					}
					else
					{
						myText = myRow.Number.ToString();
					}
					// The engine's mouse-over row is highlighted only while the mouse is outside
					// this grid and GridTrackMouse is on; otherwise the row's own resolved colour
					// applies.
					if ((!FHasMouse && Torlanor.FTEditor.Units.Configuration.Self.GridTrackMouse && FEditEngine.IsMouseOverRow(myRow)))
					{
						if (inError)
						{
							colorId = TResolvedColorId.rcGridMouseOverRowError;
						}
						else
						{
							colorId = TResolvedColorId.rcGridMouseOverRow;
						}
					}
					else
					{
						colorId = myRow.ResolvedColorId;
					}
				}
				else
				{
					// Cells
					var myCell = FEditEngine.get_Cells(cIdx, rIdx);
					inError = myCell.Error;
					if ((!FHasMouse && Torlanor.FTEditor.Units.Configuration.Self.GridTrackMouse && FEditEngine.IsMouseOverCell(myCell)))
					{
						if (inError)
						{
							colorId = TResolvedColorId.rcGridMouseOverCellError;
						}
						else
						{
							colorId = TResolvedColorId.rcGridMouseOverCell;
						}
					}
					else if ((((!FCursorActive && Torlanor.FTEditor.Units.Configuration.Self.GridTrackCursor && FEditEngine.IsCursorActiveCell(myCell))) || ((FCursorActive && ((State & TGridDrawState.gdFocused) != 0 || (State & TGridDrawState.gdSelected) != 0)))))
					{
						// Cursor colours apply either to the engine's cursor cell while the grid
						// is unfocused and GridTrackCursor is on, or to the grid's focused or
						// selected cell while it has focus.
						if (myCell.Error)
						{
							colorId = TResolvedColorId.rcGridFocusedCellError;
						}
						else
						{
							colorId = TResolvedColorId.rcGridFocusedCell;
						}
					}
					else
					{
						colorId = myCell.GridResolvedColorId;
					}
					myText = myCell.ValueAsString;
				}
			}
			// The colour id is cast to byte to index Configuration.Colors, which gives the
			// background, font colour and font style for this cell.
			Grid.Canvas.Brush.Color = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)colorId].Background;
			Grid.Canvas.Font.Color = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)colorId].Font;
			Grid.Canvas.Font.Style = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)colorId].FontStyles;
			Grid.Canvas.FillRect(myRectCopy.Rect);
			Grid.Canvas.TextRect(myRectCopy.Rect, checked(myRectCopy.Rect.Left + 2), checked(myRectCopy.Rect.Top + 2), myText);
			if ((State & TGridDrawState.gdFocused) != 0)
			{
				Grid.Canvas.DrawFocusRect(myRectCopy.Rect);
			}
		}

		public void GridSelectCell(Object Sender, int ACol, int ARow, ref bool CanSelect)
		{
			if ((!FSelectingCell))
			{
				// Grid coordinates are converted to engine indices before the engine is asked;
				// while FSelectingCell is set, CanSelect is left as the grid passed it.
				CanSelect = checked(FEditEngine.CanSelectCell(ACol - 1, ARow - FDataRowOffset));
				if ((CanSelect && FEditEngine.Synchronised))
				{
					// WM_CELL_SELECTED is handled by WMCellSelected. Posting it defers the cursor
					// update until the grid has finished changing Col and Row, so the new
					// selection can be read there.
					Windows.PostMessage(Handle, TTextViewFrame.WM_CELL_SELECTED, IntPtr.Zero, IntPtr.Zero);
				}
			}
		}

		public void FrameComponentClick(Object Sender)
		{
			Grid.SetFocus();
		}

		public void GridMouseMove(Object Sender, Borland.Vcl.TShiftState Shift, int X, int Y)
		{
			ProcessMousePos(X, Y);
		}

		public void GridMouseLeave(Object Sender)
		{
			// Passing -1, -1 clears the engine's mouse-over cell when the mouse leaves the grid.
			FEditEngine.SetMouseOverCell(this, -1, -1);
			FHasMouse = false;
		}

		public void GridMouseEnter(Object Sender)
		{
			FHasMouse = true;
		}

		public void GridEnter(Object Sender)
		{
			FCursorActive = true;
			if (Torlanor.FTEditor.Units.Configuration.Self.GridTrackCursor)
			{
				Grid.Invalidate();
			}
		}

		public void GridExit(Object Sender)
		{
			FCursorActive = false;
			if (Torlanor.FTEditor.Units.Configuration.Self.GridTrackCursor)
			{
				Grid.Invalidate();
			}
		}

		public void GenerateButtonClick(Object Sender)
		{
			FEditEngine.Generate(this);
		}
		#endregion
		#region event handlers for EditEngine

		internal void HandleEditEngineNewOpenTextEvent()
		{
			ClearGrid();
		}
		internal void HandleEditEngineParseEvent()
		{
			UpdateGrid();
			if (FHasMouse)
			{
				// The cell under the resting mouse is recomputed in grid coordinates.
				TPoint MousePos = Grid.ScreenToClient(Borland.Vcl.Units.Controls.Mouse.CursorPos);
				ProcessMousePos(MousePos.X, MousePos.Y);
			}
		}

		internal void HandleEditEngineMetaChangeEvent()
		{
			CheckDoAutoGenerate();
		}

		internal void HandleEditEngineTextChangeEvent(Borland.Vcl.TFrame source)
		{
			UpdateGrid();
		}

		internal void HandleMouseOverChangedEvent()
		{
			if ((!FHasMouse && Torlanor.FTEditor.Units.Configuration.Self.GridTrackMouse))
			{
				Grid.Invalidate();
			}
		}

		internal void HandleCursorActiveChangedEvent(bool frameChanged, bool cellChanged)
		{
			PopulateActiveCursorInfo(frameChanged, cellChanged);
			if (((frameChanged || cellChanged) && ! (FCursorActive) && Torlanor.FTEditor.Units.Configuration.Self.GridTrackCursor && ! (FSelectingCell)))
			{
				if (FEditEngine.CursorActiveCell != null)
				{
					// The grid selection follows the engine's cursor cell only while the grid is
					// unfocused; engine indices are converted back, so row 0, column 2 with offset
					// 1 becomes Grid.Row 1, Grid.Col 3.
					int r = checked(FEditEngine.CursorActiveRowIdx + FDataRowOffset);
					int c = checked(FEditEngine.CursorActiveColIdx + 1);
					// FSelectingCell stays set while Col and Row change, so the resulting
					// GridSelectCell call does not post the selection back to the engine.
					FSelectingCell = true;
					try
					{
						Grid.Col = c;
						// The target row may be lower than FixedRows, and only then is the first
						// row below the fixed rows assigned to Grid.Row instead.
						if ((r >= Grid.FixedRows))
						{
							Grid.Row = r;
						}
						else
						{
							// A fixed row cannot take the selection, so the first scrollable row is
							// chosen instead.
							Grid.Row = Grid.FixedRows;
						}
					}
					finally
					{
						FSelectingCell = false;
					}
				}
				Grid.Invalidate();
			}
		}

		#endregion
		#region Utilities
		internal void ProcessMousePos(int X, int Y)
		{
			int c = 0;
			int r = 0;
			
			Grid.MouseToCell(X, Y, ref c, ref r);
			// The grid cell from MouseToCell is shifted into engine indices by the same mapping
			// that GridDrawCell uses.
			FEditEngine.SetMouseOverCell(this, checked(c - 1), checked(r - FDataRowOffset));
		}

		internal void CheckDoAutoGenerate()
		{
			// Auto-generation runs only while this frame is the active source and the engine is not
			// synchronising, which stops generate and parse from triggering each other.
			if ((! FEditEngine.Synchronising && SourceState == TSourceState.ssActive && Torlanor.FTEditor.Units.Configuration.Self.AutoGenerate))
			{
				FEditEngine.Generate(this);
			}
		}

		internal void ClearGrid()
		{
			Grid.RowCount = 1;
		}

		internal void UpdateGrid()
		{
			if ((FEditEngine.RowCount == 0))
			{
				ClearGrid();
			}
			else
			{
				int fixedRowCount;
				// Heading rows are fixed only when GridFixedHeadingRows is set; if none are fixed,
				// one fixed field-name row may be added instead, which moves the data rows down by
				// one.
				fixedRowCount = Torlanor.FTEditor.Units.Configuration.Self.GridFixedHeadingRows? FEditEngine.HeadingCount: 0;
				FFieldNames = null;
				if ((fixedRowCount == 0) && Torlanor.FTEditor.Units.Configuration.Self.GridShowFieldNamesIfNoFixedHeadingRows)
				{
					FFieldNames = FEditEngine.GetOrderedRootFieldNames();
					FDataRowOffset = 1;
					fixedRowCount = 1;
				}
				else
				{
					FDataRowOffset = 0;
				}
				int r;
				// At least one row is kept below the fixed rows, as the grid needs FixedRows below
				// RowCount: with 1 engine row and HeadingCount 1, 1 <= 1 holds, so r = 2.
				if (checked((FEditEngine.RowCount + FDataRowOffset) <= fixedRowCount))
				{
					r = checked((fixedRowCount + 1));
				}
				else
				{
					r = checked((FEditEngine.RowCount + FDataRowOffset));
				}
				if ((Grid.RowCount != r))
				{
					Grid.RowCount = r;
				}
				if ((Grid.FixedRows != fixedRowCount))
				{
					Grid.FixedRows = fixedRowCount;
				}
				// Column 0 is the fixed row-number column, so the column count is the widest row's
				// cell count plus 1, and 2 when no row has cells.
				if ((FEditEngine.MaxCellsInRowCount == 0))
				{
					if ((Grid.ColCount != 2))
					{
						Grid.ColCount = 2;
					}
				}
				else if ((Grid.ColCount != checked((FEditEngine.MaxCellsInRowCount + 1))))
				{
					Grid.ColCount = checked((FEditEngine.MaxCellsInRowCount + 1));
				}
				if ((Grid.FixedCols != 1))
				{
					Grid.FixedCols = 1;
				}
				Grid.Invalidate();
			}
		}


		#endregion
		#region overrides
		protected internal override int GetInitialHeight()
		{
			return 150;
		}

		protected internal override int GetInitialWidth()
		{
			return 300;
		}

		protected internal override void ProcessConfigurationChange()
		{
			base.ProcessConfigurationChange();
			// Font, background, row height and grid-line options are reapplied from Configuration,
			// then the grid repaints and auto-generation is checked.
			Grid.Font = Torlanor.FTEditor.Units.Configuration.Self.GridFont;
			Grid.Color = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)TResolvedColorId.rcGridView].Background;
			Grid.Font.Color = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)TResolvedColorId.rcGridView].Font;
			Grid.Font.Style = Torlanor.FTEditor.Units.Configuration.Self.Colors[(byte)TResolvedColorId.rcGridView].FontStyles;
			if (!Torlanor.FTEditor.Units.Configuration.Self.GridRowHeightAuto)
			{
				Grid.DefaultRowHeight = Torlanor.FTEditor.Units.Configuration.Self.GridManualRowHeight;
			}
			else
			{
				Grid.DefaultRowHeight = CalculateGridAutoRowHeight(this, Grid.Font);
			}
			if (Torlanor.FTEditor.Units.Configuration.Self.GridHorizontalLinesVisible)
			{
				Grid.Options = Grid.Options | (TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine);
			}
			else
			{
				Grid.Options = Grid.Options & ~(TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine);
			}
			if (Torlanor.FTEditor.Units.Configuration.Self.GridVerticalLinesVisible)
			{
				Grid.Options = Grid.Options | (TGridOptions.goFixedVertLine | TGridOptions.goVertLine);
			}
			else
			{
				Grid.Options = Grid.Options & ~(TGridOptions.goFixedVertLine | TGridOptions.goVertLine);
			}
			Grid.Invalidate();
			CheckDoAutoGenerate();
		}

		protected internal override void SetActive(bool value)
		{
		}

		protected internal override void PopulateActiveCursorInfo(bool frameChanged, bool cellChanged)
		{
			base.PopulateActiveCursorInfo(frameChanged, cellChanged);
			// The cursor cell's line, line position and file position are shown only while the
			// engine is synchronised and has a cursor cell.
			if (FEditEngine.Synchronised)
			{
				var myCell = FEditEngine.CursorActiveCell;
				if (myCell != null)
				{
					LineNrEdit.Text = myCell.LineNumber.ToString();
					LinePosEdit.Text = myCell.LinePos.ToString();
					FilePosEdit.Text = myCell.FilePos.ToString();
				}
			}
		}

		public override void Prepare(TEditEngine myEditEngine, TBinder myBinder)
		{
			base.Prepare(myEditEngine, myBinder);
			FEditEngine.NewOpenTextEvent += new TNewOpenTextEvent(HandleEditEngineNewOpenTextEvent);
			FEditEngine.ParseEvent += new TParseEvent(HandleEditEngineParseEvent);
			FEditEngine.MetaChangeEvent += new TMetaChangeEvent(HandleEditEngineMetaChangeEvent);
			FEditEngine.TextChangeEvent += new TTextChangeEvent(HandleEditEngineTextChangeEvent);
			FEditEngine.MouseOverChangedEvent += new TMouseOverChangedEvent(HandleMouseOverChangedEvent);
			FEditEngine.CursorActiveChangedEvent += new TCursorActiveChangedEvent(HandleCursorActiveChangedEvent);
			// Configuration and grid size are applied right after subscribing, so the grid shows
			// the current engine state without waiting for an event.
			ProcessConfigurationChange();
			UpdateGrid();
		}

		public override void Unprepare()
		{
			// Fresh delegates remove the earlier subscriptions, because delegates compare equal by
			// target and method.
			FEditEngine.NewOpenTextEvent -= new TNewOpenTextEvent(HandleEditEngineNewOpenTextEvent);
			FEditEngine.ParseEvent -= new TParseEvent(HandleEditEngineParseEvent);
			FEditEngine.MetaChangeEvent -= new TMetaChangeEvent(HandleEditEngineMetaChangeEvent);
			FEditEngine.TextChangeEvent -= new TTextChangeEvent(HandleEditEngineTextChangeEvent);
			FEditEngine.MouseOverChangedEvent -= new TMouseOverChangedEvent(HandleMouseOverChangedEvent);
			FEditEngine.CursorActiveChangedEvent -= new TCursorActiveChangedEvent(HandleCursorActiveChangedEvent);
			base.Unprepare();
		}
		#endregion

		#region new Methods in Grid View Frame
		#region message handlers

		[MessageMethod(TTextViewFrame.WM_CELL_SELECTED)]
		public virtual void WMCellSelected(ref TMessage Msg)
		{
			int idx;
			int row;

			if ((!FSelectingCell))
			{
				FSelectingCell = true;
				try
				{
					// Grid.Col and Grid.Row are read here, after the grid has finished changing
					// them, and converted to engine indices.
					idx = checked(Grid.Col - 1);
					row = checked(Grid.Row - FDataRowOffset);
					FEditEngine.SetCursorCell(this,  idx, row);
				}
				finally
				{
					FSelectingCell = false;
				}
			}
		}
		#endregion
		#endregion
		static TGridViewFrame()
		{
			// Runs the type initializer of Units.GridViewFrame before this class is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.GridViewFrame).TypeHandle);
		}
		public TGridViewFrame(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			
		}
		
		/// <summary>
		/// Shrinks the rectangle by 1 pixel on every side, so (10,20)-(50,40) becomes
		/// (11,21)-(49,39).
		/// </summary>
		private static void RectIndent(ref RectLocals c)
		{
			c.Rect.Left = checked(c.Rect.Left + 1);
			c.Rect.Right = checked(c.Rect.Right - 1);
			c.Rect.Top = checked(c.Rect.Top + 1);
			c.Rect.Bottom = checked(c.Rect.Bottom - 1);
		}

		/// <summary>
		/// A positive font Height includes internal leading and gets 2 more pixels; a negative one
		/// is the character height, which is negated and given 4 more: Height -13 gives 17, and
		/// Height 15 gives 17.
		/// </summary>
		public static int CalculateGridAutoRowHeight(TGridViewFrame Self, Borland.Vcl.TFont aFont)
		{
			int calcHeight;
			
			calcHeight = aFont.Height;
			if (calcHeight > 0)
			{
				calcHeight = checked(calcHeight + 2);
			}
			else
			{
				calcHeight = checked(calcHeight * -1);
				calcHeight = checked(calcHeight + 4);
			}
			return calcHeight;
		}

	}
}
