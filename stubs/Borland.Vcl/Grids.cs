// Stands in for Borland VCL for .NET's Grids and ValEdit units: TDrawGrid (an owner-drawn grid with
// fixed rows/columns, selection, scrolling and OnDrawCell/OnSelectCell), TStringGrid (cells held as
// strings, edited in place with goEditing) and TValueListEditor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TDrawGrid : Control
	{
		private int FColCount = 5;
		private int FRowCount = 5;
		private int FFixedCols = 1;
		private int FFixedRows = 1;
		private int FCol = 1;
		private int FRow = 1;
		private int FLeftCol = 1;
		private int FTopRow = 1;
		private int FDefaultColWidth = 64;
		private int FDefaultRowHeight = 24;
		private readonly Dictionary<int, int> FColWidths = new Dictionary<int, int>();
		/// <summary>
		/// goRangeSelect is among the default options, as in the VCL. However, this stub keeps only
		/// a single current cell (Col, Row). It has no Selection range that a drag or shift-click
		/// could extend, so range selection never takes effect here.
		/// </summary>
		private TGridOptions FOptions = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect;
		private readonly TCanvas FCanvas = new TCanvas();
		private readonly HScrollBar FHScroll = new HScrollBar();
		private readonly VScrollBar FVScroll = new VScrollBar();
		public bool DefaultDrawing = true;
		public TDrawCellEvent OnDrawCell;
		public TSelectCellEvent OnSelectCell;

		public TDrawGrid(Component AOwner)
		{
			TVcl.OwnerDrawn(this, SetStyle);
			BackColor = SystemColors.Window;
			FHScroll.Dock = DockStyle.Bottom;
			FVScroll.Dock = DockStyle.Right;
			FHScroll.Scroll += delegate { FLeftCol = FFixedCols + FHScroll.Value; Invalidate(); };
			FVScroll.Scroll += delegate { FTopRow = FFixedRows + FVScroll.Value; Invalidate(); };
			base.Controls.Add(FHScroll);
			base.Controls.Add(FVScroll);
			MouseDown += DoMouseDown;
			TVcl.InitVcl(this, AOwner, true);
			KeyDown += DoKeyDown;
			KeyPress += DoKeyPress;
		}

		// ---- dimensions ----

		public int ColCount
		{
			get { return FColCount; }
			set { FColCount = Math.Max(value, 1); if (FFixedCols >= FColCount) FFixedCols = FColCount - 1; Changed(); }
		}

		public int RowCount
		{
			get { return FRowCount; }
			set { FRowCount = Math.Max(value, 1); if (FFixedRows >= FRowCount) FFixedRows = FRowCount - 1; Changed(); }
		}

		public int FixedCols
		{
			get { return FFixedCols; }
			// Too large a value is clamped to ColCount - 1 here, unlike the VCL, which raises an
			// error when the fixed column count is not less than the column count. For example,
			// with 5 columns, FixedCols = 9 gives 4.
			set { FFixedCols = Math.Max(0, Math.Min(value, FColCount - 1)); Changed(); }
		}

		public int FixedRows
		{
			get { return FFixedRows; }
			// Too large a value is clamped to RowCount - 1, unlike the VCL, which raises an error
			// when the fixed row count is not less than the row count.
			set { FFixedRows = Math.Max(0, Math.Min(value, FRowCount - 1)); Changed(); }
		}

		public int DefaultRowHeight
		{
			get { return FDefaultRowHeight; }
			set { FDefaultRowHeight = value; Changed(); }
		}

		/// <summary>
		/// Only column widths can differ per index in this stub. Every row is DefaultRowHeight tall
		/// plus a one-pixel line, and there is no RowHeights. That is unlike the VCL grid, where
		/// each row can have its own height.
		/// </summary>
		public int get_ColWidths(int Index)
		{
			int Result;
			return FColWidths.TryGetValue(Index, out Result) ? Result : FDefaultColWidth;
		}

		public void set_ColWidths(int Index, int Value)
		{
			FColWidths[Index] = Value;
			Changed();
		}

		public TGridOptions Options
		{
			get { return FOptions; }
			set { FOptions = value; Invalidate(); }
		}

		public TCanvas Canvas
		{
			get { return FCanvas; }
		}

		// ---- selection ----

		public int Col
		{
			get { return FCol; }
			set { FocusCell(value, FRow); }
		}

		public int Row
		{
			get { return FRow; }
			set { FocusCell(FCol, value); }
		}

		private void Changed()
		{
			FCol = Math.Max(FFixedCols, Math.Min(FCol, FColCount - 1));
			FRow = Math.Max(FFixedRows, Math.Min(FRow, FRowCount - 1));
			FLeftCol = Math.Max(FFixedCols, Math.Min(FLeftCol, FColCount - 1));
			FTopRow = Math.Max(FFixedRows, Math.Min(FTopRow, FRowCount - 1));
			UpdateScrollBars();
			Invalidate();
		}

		/// <summary>Asks OnSelectCell; when allowed, makes the cell the current one and shows it.</summary>
		private bool SelectCell(int ACol, int ARow)
		{
			bool CanSelect = true;
			if (OnSelectCell != null)
				OnSelectCell(this, ACol, ARow, ref CanSelect);
			if (CanSelect)
				FocusCell(ACol, ARow);
			return CanSelect;
		}

		private void FocusCell(int ACol, int ARow)
		{
			EndEdit(true);
			FCol = Math.Max(FFixedCols, Math.Min(ACol, FColCount - 1));
			FRow = Math.Max(FFixedRows, Math.Min(ARow, FRowCount - 1));
			if (FCol < FLeftCol)
				FLeftCol = FCol;
			while (FLeftCol < FCol && CellRect(FCol, FRow).Right > DataWidth)
				FLeftCol++;
			if (FRow < FTopRow)
				FTopRow = FRow;
			while (FTopRow < FRow && CellRect(FCol, FRow).Bottom > DataHeight)
				FTopRow++;
			UpdateScrollBars();
			Invalidate();
		}

		// ---- geometry ----

		private int DataWidth
		{
			get { return ClientSize.Width - (FVScroll.Visible ? FVScroll.Width : 0); }
		}

		private int DataHeight
		{
			get { return ClientSize.Height - (FHScroll.Visible ? FHScroll.Height : 0); }
		}

		private int ColLeft(int ACol)
		{
			int x = 0;
			for (int c = 0; c < FFixedCols && c < ACol; c++)
				x += get_ColWidths(c) + 1;
			if (ACol >= FFixedCols)
				for (int c = FLeftCol; c < ACol; c++)
					x += get_ColWidths(c) + 1;
			return x;
		}

		private int RowTop(int ARow)
		{
			if (ARow < FFixedRows)
				return ARow * (FDefaultRowHeight + 1);
			return (FFixedRows + ARow - FTopRow) * (FDefaultRowHeight + 1);
		}

		/// <summary>The cell's rectangle without its grid lines.</summary>
		private Rectangle CellRect(int ACol, int ARow)
		{
			return new Rectangle(ColLeft(ACol), RowTop(ARow), get_ColWidths(ACol), FDefaultRowHeight);
		}

		public void MouseToCell(int X, int Y, ref int ACol, ref int ARow)
		{
			ACol = -1;
			ARow = -1;
			for (int c = 0; c < FColCount; c++)
			{
				if (c >= FFixedCols && c < FLeftCol)
					continue;
				Rectangle r = CellRect(c, 0);
				if (X >= r.Left && X <= r.Right)
				{
					ACol = c;
					break;
				}
			}
			for (int rw = 0; rw < FRowCount; rw++)
			{
				if (rw >= FFixedRows && rw < FTopRow)
					continue;
				Rectangle r = CellRect(0, rw);
				if (Y >= r.Top && Y <= r.Bottom)
				{
					ARow = rw;
					break;
				}
			}
		}

		private void UpdateScrollBars()
		{
			int scrollCols = FColCount - FFixedCols;
			int scrollRows = FRowCount - FFixedRows;
			int fixedWidth = ColLeft(FFixedCols) - (FLeftCol > FFixedCols ? 0 : 0);
			int total = 0;
			for (int c = 0; c < FColCount; c++)
				total += get_ColWidths(c) + 1;
			FHScroll.Visible = total > ClientSize.Width && scrollCols > 1;
			FVScroll.Visible = FRowCount * (FDefaultRowHeight + 1) > ClientSize.Height && scrollRows > 1;
			FHScroll.Maximum = Math.Max(scrollCols - 1, 0);
			FHScroll.LargeChange = 1;
			FHScroll.Value = Math.Max(0, Math.Min(FLeftCol - FFixedCols, FHScroll.Maximum));
			FVScroll.Maximum = Math.Max(scrollRows - 1, 0);
			FVScroll.LargeChange = 1;
			FVScroll.Value = Math.Max(0, Math.Min(FTopRow - FFixedRows, FVScroll.Maximum));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBars();
		}

		// ---- painting ----

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			FCanvas.FGraphics = g;
			try
			{
				for (int r = 0; r < FRowCount; r++)
				{
					if (r >= FFixedRows && r < FTopRow)
						continue;
					int top = RowTop(r);
					if (top > DataHeight)
						break;
					for (int c = 0; c < FColCount; c++)
					{
						if (c >= FFixedCols && c < FLeftCol)
							continue;
						Rectangle rect = CellRect(c, r);
						if (rect.Left > DataWidth)
							break;
						DrawCell(g, c, r, rect);
					}
				}
			}
			finally
			{
				FCanvas.FGraphics = null;
			}
		}

		private void DrawCell(Graphics g, int ACol, int ARow, Rectangle ARect)
		{
			bool isFixed = ACol < FFixedCols || ARow < FFixedRows;
			TGridDrawState state = 0;
			if (isFixed)
				state |= TGridDrawState.gdFixed;
			else if (ACol == FCol && ARow == FRow)
			{
				state |= TGridDrawState.gdSelected;
				if (Focused)
					state |= TGridDrawState.gdFocused;
			}
			TGridOptions vert = isFixed ? TGridOptions.goFixedVertLine : TGridOptions.goVertLine;
			TGridOptions horz = isFixed ? TGridOptions.goFixedHorzLine : TGridOptions.goHorzLine;
			using (Pen pen = new Pen(isFixed ? SystemColors.ControlDark : SystemColors.ControlLight))
			{
				if ((FOptions & vert) != 0)
					g.DrawLine(pen, ARect.Right, ARect.Top, ARect.Right, ARect.Bottom);
				if ((FOptions & horz) != 0)
					g.DrawLine(pen, ARect.Left, ARect.Bottom, ARect.Right, ARect.Bottom);
			}
			if (DefaultDrawing)
			{
				FCanvas.Font.Assign(Font);
				FCanvas.Brush.Color = isFixed ? TColor.clBtnFace : (state & TGridDrawState.gdSelected) != 0 && !Focused ? Color : (state & TGridDrawState.gdSelected) != 0 ? unchecked((TColor)0xFF00000D) : Color;
				if ((state & TGridDrawState.gdSelected) != 0 && Focused)
					FCanvas.Font.Color = unchecked((TColor)0xFF00000E);
				FCanvas.FillRect(TRect.FromRectangle(ARect));
				DrawCellText(ACol, ARow, ARect);
			}
			if (OnDrawCell != null)
			{
				FCanvas.Font.Assign(Font);
				FCanvas.Brush.Color = isFixed ? TColor.clBtnFace : Color;
				OnDrawCell(this, ACol, ARow, TRect.FromRectangle(ARect), state);
			}
		}

		/// <summary>Draws what the grid itself holds in a cell (nothing; a string grid draws its text).</summary>
		internal virtual void DrawCellText(int ACol, int ARow, Rectangle ARect)
		{
		}

		// ---- input ----

		private void DoMouseDown(object sender, MouseEventArgs e)
		{
			if (!Focused)
				Focus();
			int c = 0, r = 0;
			MouseToCell(e.X, e.Y, ref c, ref r);
			if (e.Button == MouseButtons.Left && c >= FFixedCols && r >= FFixedRows)
				SelectCell(c, r);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			int step = e.Delta > 0 ? -3 : 3;
			FTopRow = Math.Max(FFixedRows, Math.Min(FTopRow + step, FRowCount - 1));
			UpdateScrollBars();
			Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
				case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		private void DoKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;
			int page = Math.Max(1, DataHeight / (FDefaultRowHeight + 1) - FFixedRows);
			switch (e.KeyCode)
			{
				case Keys.Left: SelectCell(FCol - 1, FRow); break;
				case Keys.Right: SelectCell(FCol + 1, FRow); break;
				case Keys.Up: SelectCell(FCol, FRow - 1); break;
				case Keys.Down: SelectCell(FCol, FRow + 1); break;
				case Keys.PageUp: SelectCell(FCol, FRow - page); break;
				case Keys.PageDown: SelectCell(FCol, FRow + page); break;
				case Keys.Home: SelectCell(FFixedCols, FRow); break;
				case Keys.End: SelectCell(FColCount - 1, FRow); break;
				case Keys.F2: BeginEdit(null); break;
			}
		}

		private void DoKeyPress(object sender, KeyPressEventArgs e)
		{
			if (!e.Handled && !char.IsControl(e.KeyChar))
				BeginEdit(e.KeyChar.ToString());
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			BeginEdit(null);
		}

		// ---- in-place editing (a string grid with goEditing) ----

		private TextBox FEditor;

		internal virtual bool CanEdit
		{
			get { return false; }
		}

		internal virtual string GetEditText(int ACol, int ARow)
		{
			return "";
		}

		internal virtual void SetEditText(int ACol, int ARow, string Value)
		{
		}

		private void BeginEdit(string AInitial)
		{
			if (!CanEdit || (FOptions & TGridOptions.goEditing) == 0 || FEditor != null)
				return;
			FEditor = new TextBox();
			FEditor.BorderStyle = BorderStyle.None;
			FEditor.Bounds = CellRect(FCol, FRow);
			FEditor.Font = base.Font;
			FEditor.Text = AInitial ?? GetEditText(FCol, FRow);
			FEditor.KeyDown += delegate (object s, KeyEventArgs ke)
			{
				if (ke.KeyCode == Keys.Enter) { EndEdit(true); Focus(); ke.Handled = true; ke.SuppressKeyPress = true; }
				else if (ke.KeyCode == Keys.Escape) { EndEdit(false); Focus(); ke.Handled = true; ke.SuppressKeyPress = true; }
			};
			FEditor.Leave += delegate { EndEdit(true); };
			base.Controls.Add(FEditor);
			FEditor.Focus();
			FEditor.SelectionStart = FEditor.TextLength;
		}

		private void EndEdit(bool ACommit)
		{
			TextBox editor = FEditor;
			if (editor == null)
				return;
			FEditor = null;
			if (ACommit)
				SetEditText(FCol, FRow, editor.Text);
			base.Controls.Remove(editor);
			editor.Dispose();
			Invalidate();
		}
	}

	public class TStringGrid : TDrawGrid
	{
		private readonly Dictionary<long, string> FCells = new Dictionary<long, string>();

		public TStringGrid(Component AOwner) : base(AOwner)
		{
		}

		private static long Key(int ACol, int ARow)
		{
			return ((long)ACol << 32) | (uint)ARow;
		}

		public string get_Cells(int ACol, int ARow)
		{
			string Result;
			return FCells.TryGetValue(Key(ACol, ARow), out Result) ? Result : "";
		}

		public void set_Cells(int ACol, int ARow, string Value)
		{
			FCells[Key(ACol, ARow)] = Value;
			Invalidate();
		}

		internal override bool CanEdit
		{
			get { return true; }
		}

		internal override string GetEditText(int ACol, int ARow)
		{
			return get_Cells(ACol, ARow);
		}

		internal override void SetEditText(int ACol, int ARow, string Value)
		{
			set_Cells(ACol, ARow, Value);
		}

		internal override void DrawCellText(int ACol, int ARow, Rectangle ARect)
		{
			string text = get_Cells(ACol, ARow);
			if (text.Length > 0)
				Canvas.TextRect(TRect.FromRectangle(ARect), ARect.Left + 2, ARect.Top + 2, text);
		}
	}

	/// <summary>A two-column string grid of names and values.</summary>
	public class TValueListEditor : TStringGrid
	{
		public TValueListEditor(Component AOwner) : base(AOwner)
		{
			ColCount = 2;
			RowCount = 2;
			FixedCols = 0;
		}
	}
}
