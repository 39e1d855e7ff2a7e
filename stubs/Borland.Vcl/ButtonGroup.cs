// Stands in for Borland VCL for .NET's ButtonGroup and CategoryButtons units: TButtonGroup (a
// column of buttons with ItemIndex, OnButtonClicked and drag reordering) and TCategoryButtons
// (buttons under category headers with SelectedItem, hit tests and insertion marks).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public class TBaseButtonItem : TCollectionItem
	{
		private string FCaption = "";
		private string FHint = "";
		public object Data;

		public string Caption
		{
			get { return FCaption; }
			set { FCaption = value; Changed(); }
		}

		public string Hint
		{
			get { return FHint; }
			set { FHint = value; Changed(); }
		}
	}

	public class TGrpButtonItem : TBaseButtonItem
	{
	}

	public class TGrpButtonItems : TItemList<TGrpButtonItem>
	{
		internal TGrpButtonItems() : base(delegate { return new TGrpButtonItem(); })
		{
		}
	}

	[Flags]
	public enum TGrpButtonOptions { gboAllowReorder = 1, gboFullSize = 2, gboGroupStyle = 4, gboShowCaptions = 8 }

	/// <summary>Draws a list of buttons laid out one per row over the full width.</summary>
	internal static class TButtonPainter
	{
		public static void Draw(Graphics g, Rectangle r, string ACaption, bool ASelected, bool AHot, Font AFont, Color AFore)
		{
			using (SolidBrush back = new SolidBrush(ASelected ? SystemColors.Highlight : AHot ? SystemColors.ControlLight : SystemColors.Control))
				g.FillRectangle(back, r);
			ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			TextRenderer.DrawText(g, ACaption, AFont, Rectangle.Inflate(r, -4, 0), ASelected ? SystemColors.HighlightText : AFore,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
		}
	}

	public partial class TButtonGroup : ScrollableControl
	{
		private readonly TGrpButtonItems FItems = new TGrpButtonItems();
		private int FItemIndex = -1;
		private int FHotIndex = -1;
		private int FDownIndex = -1;
		private int FButtonHeight = 24;
		private bool FDropped;
		/// <summary>
		/// Of these options only gboAllowReorder is read. This stub always lays one full-width
		/// button per row and always draws captions. VCL's TButtonGroup instead sizes buttons by
		/// ButtonWidth and flows them across unless gboFullSize is set, and it shows captions only
		/// with gboShowCaptions.
		/// </summary>
		public TGrpButtonOptions ButtonOptions = TGrpButtonOptions.gboShowCaptions | TGrpButtonOptions.gboFullSize;
		public TGrpButtonEvent OnButtonClicked;
		public TGrpButtonReorderEvent OnReorderButton;

		public TButtonGroup(Component AOwner)
		{
			TVcl.OwnerDrawn(this, SetStyle);
			AutoScroll = true;
			FItems.OnChanged = ItemsChanged;
			MouseDown += DoMouseDown;
			MouseMove += DoMouseMove;
			MouseLeave += DoMouseLeave;
			KeyDown += DoKeyDown;
			TVcl.InitVcl(this, AOwner, false);
			TVcl.SetSelfDrag(this, new TVcl.TSelfDrag
			{
				DragOver = delegate (object Source, int X, int Y)
				{
					return Source == this && (ButtonOptions & TGrpButtonOptions.gboAllowReorder) != 0 && FDownIndex >= 0 && IndexOfButtonAt(X, Y) >= 0;
				},
				DragDrop = delegate (object Source, int X, int Y)
				{
					int oldIndex = FDownIndex, newIndex = IndexOfButtonAt(X, Y);
					FDropped = true;
					if (newIndex != oldIndex)
					{
						FItems.Move(oldIndex, newIndex);
						FItemIndex = newIndex;
						if (OnReorderButton != null)
							OnReorderButton(this, oldIndex, newIndex);
					}
				},
				EndDrag = delegate { FDropped = true; },
			});
		}

		public TGrpButtonItems Items
		{
			get { return FItems; }
		}

		public int ButtonHeight
		{
			get { return FButtonHeight; }
			set { FButtonHeight = value; ItemsChanged(); }
		}

		public int ItemIndex
		{
			get { return FItemIndex; }
			set { FItemIndex = value >= -1 && value < FItems.Count ? value : -1; Invalidate(); }
		}

		private void ItemsChanged()
		{
			if (FItemIndex >= FItems.Count)
				FItemIndex = -1;
			AutoScrollMinSize = new Size(0, FItems.Count * FButtonHeight);
			Invalidate();
		}

		private Rectangle ButtonRect(int Index)
		{
			return new Rectangle(0, Index * FButtonHeight + AutoScrollPosition.Y, ClientSize.Width, FButtonHeight);
		}

		/// <summary>The index of the button at the client point, or -1.</summary>
		public int IndexOfButtonAt(int X, int Y)
		{
			if (X < 0 || X >= ClientSize.Width)
				return -1;
			int Result = (Y - AutoScrollPosition.Y) / FButtonHeight;
			return Y - AutoScrollPosition.Y >= 0 && Result < FItems.Count ? Result : -1;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			for (int i = 0; i < FItems.Count; i++)
			{
				Rectangle r = ButtonRect(i);
				if (r.Bottom >= 0 && r.Top <= ClientSize.Height)
					TButtonPainter.Draw(e.Graphics, r, FItems[i].Caption, i == FItemIndex, i == FHotIndex, base.Font, ForeColor);
			}
			if (Focused && FItemIndex >= 0)
				ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(ButtonRect(FItemIndex), -2, -2));
		}

		private void DoMouseMove(object sender, MouseEventArgs e)
		{
			int hot = IndexOfButtonAt(e.X, e.Y);
			if (hot != FHotIndex)
			{
				FHotIndex = hot;
				TVcl.SetHint(this, hot >= 0 ? FItems[hot].Hint : "");
				Invalidate();
			}
		}

		private void DoMouseLeave(object sender, EventArgs e)
		{
			FHotIndex = -1;
			Invalidate();
		}

		private void DoMouseDown(object sender, MouseEventArgs e)
		{
			if (!Focused)
				Focus();
			FDropped = false;
			FDownIndex = e.Button == MouseButtons.Left ? IndexOfButtonAt(e.X, e.Y) : -1;
			if (FDownIndex >= 0 && (ButtonOptions & TGrpButtonOptions.gboAllowReorder) != 0)
				TVcl.BeginDrag(this, false, -1);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool dragged = TVcl.Dragging || FDropped;
			base.OnMouseUp(e);
			int index = IndexOfButtonAt(e.X, e.Y);
			if (!dragged && e.Button == MouseButtons.Left && index >= 0 && index == FDownIndex)
			{
				FItemIndex = index;
				Invalidate();
				if (OnButtonClicked != null)
					OnButtonClicked(this, index);
				if (OnClick != null)
					OnClick(this);
			}
			FDownIndex = -1;
		}

		protected override bool IsInputKey(Keys keyData)
		{
			return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
		}

		/// <summary>Up/Down move ItemIndex (and scroll it into view) before OnKeyDown runs.</summary>
		private void DoKeyDown(object sender, KeyEventArgs e)
		{
			int index = e.KeyCode == Keys.Up ? FItemIndex - 1 : e.KeyCode == Keys.Down ? FItemIndex + 1 : FItemIndex;
			if (index != FItemIndex && index >= 0 && index < FItems.Count)
			{
				ItemIndex = index;
				Rectangle r = ButtonRect(index);
				if (r.Top < 0 || r.Bottom > ClientSize.Height)
					AutoScrollPosition = new Point(0, r.Top < 0 ? index * FButtonHeight : (index + 1) * FButtonHeight - ClientSize.Height);
			}
		}
	}

	public class TButtonItem : TBaseButtonItem
	{
		internal TButtonCategory FCategory;

		public TButtonCategory Category
		{
			get { return FCategory; }
		}
	}

	public class TButtonCollection : TItemList<TButtonItem>
	{
		internal TButtonCollection(TButtonCategory ACategory) : base(delegate { return new TButtonItem { FCategory = ACategory }; })
		{
		}
	}

	public class TButtonCategory : TCollectionItem
	{
		private string FCaption = "";
		private bool FCollapsed;
		private readonly TButtonCollection FItems;

		public TButtonCategory()
		{
			FItems = new TButtonCollection(this);
			FItems.OnChanged = Changed;
		}

		public string Caption
		{
			get { return FCaption; }
			set { FCaption = value; Changed(); }
		}

		public bool Collapsed
		{
			get { return FCollapsed; }
			set { FCollapsed = value; Changed(); }
		}

		public TButtonCollection Items
		{
			get { return FItems; }
		}
	}

	public class TButtonCategories : TItemList<TButtonCategory>
	{
		internal TButtonCategories() : base(delegate { return new TButtonCategory(); })
		{
		}
	}

	/// <summary>Buttons listed under category headers; a click selects a button.</summary>
	public partial class TCategoryButtons : ScrollableControl
	{
		private readonly TButtonCategories FCategories = new TButtonCategories();
		private TButtonItem FSelectedItem;
		private TButtonItem FFocusedItem;
		private TButtonItem FDragButton;
		private TButtonItem FInsertionButton;
		private TButtonItem FHotItem;
		private int FButtonHeight = 24;
		public TCatButtonEvent OnSelectedItemChange;

		private struct TEntry
		{
			public Rectangle Rect;
			public TButtonCategory Category;
			public TButtonItem Button;
		}

		public TCategoryButtons(Component AOwner)
		{
			TVcl.OwnerDrawn(this, SetStyle);
			AutoScroll = true;
			FCategories.OnChanged = LayoutChanged;
			MouseDown += DoMouseDown;
			MouseMove += DoMouseMove;
			MouseLeave += DoMouseLeave;
			TVcl.InitVcl(this, AOwner, true);
		}

		public TButtonCategories Categories
		{
			get { return FCategories; }
		}

		public int ButtonHeight
		{
			get { return FButtonHeight; }
			set { FButtonHeight = value; LayoutChanged(); }
		}

		public TButtonItem SelectedItem
		{
			get { return FSelectedItem; }
			set
			{
				if (FSelectedItem == value)
					return;
				FSelectedItem = value;
				Invalidate();
				if (OnSelectedItemChange != null)
					OnSelectedItemChange(this, value);
			}
		}

		public TButtonItem FocusedItem
		{
			get { return FFocusedItem; }
			set { FFocusedItem = value; Invalidate(); }
		}

		/// <summary>The button the left mouse button went down on, while it is held.</summary>
		public TButtonItem DragButton
		{
			get { return FDragButton; }
		}

		private void LayoutChanged()
		{
			List<TEntry> entries = Entries();
			AutoScrollMinSize = new Size(0, entries.Count * FButtonHeight);
			if (FSelectedItem != null && FSelectedItem.Index < 0)
				FSelectedItem = null;
			Invalidate();
		}

		private List<TEntry> Entries()
		{
			List<TEntry> Result = new List<TEntry>();
			int y = AutoScrollPosition.Y;
			foreach (TButtonCategory category in FCategories)
			{
				Result.Add(new TEntry { Rect = new Rectangle(0, y, ClientSize.Width, FButtonHeight), Category = category });
				y += FButtonHeight;
				if (!category.Collapsed)
					foreach (TButtonItem button in category.Items)
					{
						Result.Add(new TEntry { Rect = new Rectangle(0, y, ClientSize.Width, FButtonHeight), Category = category, Button = button });
						y += FButtonHeight;
					}
			}
			return Result;
		}

		/// <summary>The button at the client point (only in Category, when given), or null.</summary>
		public TButtonItem GetButtonAt(int X, int Y, TButtonCategory Category)
		{
			foreach (TEntry entry in Entries())
				if (entry.Button != null && entry.Rect.Contains(X, Y) && (Category == null || entry.Category == Category))
					return entry.Button;
			return null;
		}

		/// <summary>The category whose header or buttons are at the client point, or null.</summary>
		public TButtonCategory GetCategoryAt(int X, int Y)
		{
			foreach (TEntry entry in Entries())
				if (entry.Rect.Contains(X, Y))
					return entry.Category;
			return null;
		}

		/// <summary>Marks where a dragged button would go: before Button.</summary>
		public void SetInsertionButton(TButtonItem InsertionButton, TButtonCategory InsertionCategory)
		{
			if (FInsertionButton != InsertionButton)
			{
				FInsertionButton = InsertionButton;
				Invalidate();
			}
		}

		public void RemoveInsertionPoints()
		{
			SetInsertionButton(null, null);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			foreach (TEntry entry in Entries())
			{
				Rectangle r = entry.Rect;
				if (r.Bottom < 0 || r.Top > ClientSize.Height)
					continue;
				if (entry.Button == null)
				{
					using (SolidBrush back = new SolidBrush(SystemColors.ControlDark))
						e.Graphics.FillRectangle(back, r);
					using (Font bold = new Font(base.Font, FontStyle.Bold))
						TextRenderer.DrawText(e.Graphics, (entry.Category.Collapsed ? "+ " : "- ") + entry.Category.Caption, bold, Rectangle.Inflate(r, -4, 0),
							SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
				}
				else
				{
					TButtonPainter.Draw(e.Graphics, Rectangle.FromLTRB(r.Left + 8, r.Top, r.Right, r.Bottom), entry.Button.Caption,
						entry.Button == FSelectedItem, entry.Button == FHotItem, base.Font, ForeColor);
					if (entry.Button == FInsertionButton)
						using (Pen pen = new Pen(SystemColors.HotTrack, 2))
							e.Graphics.DrawLine(pen, r.Left + 8, r.Top + 1, r.Right, r.Top + 1);
					if (Focused && entry.Button == FFocusedItem)
						ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(Rectangle.FromLTRB(r.Left + 8, r.Top, r.Right, r.Bottom), -2, -2));
				}
			}
		}

		private void DoMouseDown(object sender, MouseEventArgs e)
		{
			if (!Focused)
				Focus();
			FDragButton = e.Button == MouseButtons.Left ? GetButtonAt(e.X, e.Y, null) : null;
		}

		private void DoMouseMove(object sender, MouseEventArgs e)
		{
			TButtonItem hot = GetButtonAt(e.X, e.Y, null);
			if (hot != FHotItem)
			{
				FHotItem = hot;
				TVcl.SetHint(this, hot != null ? hot.Hint : "");
				Invalidate();
			}
		}

		private void DoMouseLeave(object sender, EventArgs e)
		{
			FHotItem = null;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			bool dragging = TVcl.Dragging;
			base.OnMouseUp(e);
			TButtonItem down = FDragButton;
			FDragButton = null;
			if (dragging || e.Button != MouseButtons.Left)
				return;
			TButtonItem button = GetButtonAt(e.X, e.Y, null);
			if (button != null && button == down)
			{
				FFocusedItem = button;
				SelectedItem = button;
			}
			else if (button == null && down == null)
			{
				foreach (TEntry entry in Entries())
					if (entry.Button == null && entry.Rect.Contains(e.X, e.Y))
						entry.Category.Collapsed = !entry.Category.Collapsed;
			}
		}
	}
}
