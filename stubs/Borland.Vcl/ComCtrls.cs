// Stands in for Borland VCL for .NET's ComCtrls unit (TRichEdit, TDateTimePicker, TPageControl,
// TTabSheet, TStatusBar with owner-drawn panels, TComboBoxEx with its ItemsEx), each derived from
// its Windows Forms twin.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TRichEdit : RichTextBox, TCustomEdit
	{
		public TNotifyEvent OnChange;

		public TRichEdit(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
			TextChanged += delegate { if (OnChange != null) OnChange(this); };
			// A click gives a rich edit the keyboard; Mono's RichTextBox takes it only while its form
			// holds the focus.
			MouseDown += delegate { Focus(); };
		}

		/// <summary>
		/// The text with each line break as CR LF, as a rich edit hands it out; inside the box (and
		/// so in SelStart/SelLength) a line break stays one character.
		/// </summary>
		public override string Text
		{
			get { return base.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
			set { base.Text = value == null ? value : value.Replace("\r\n", "\n").Replace('\r', '\n'); }
		}

		public int SelStart
		{
			get { return SelectionStart; }
			set { SelectionStart = value; }
		}

		public int SelLength
		{
			get { return SelectionLength; }
			set { SelectionLength = value; }
		}

		public new TScrollStyle ScrollBars
		{
			get { return (TScrollStyle)(int)base.ScrollBars; }
			set { base.ScrollBars = (RichTextBoxScrollBars)(int)value; }
		}

		/// <summary>
		/// Colours the background of the selection. Mono's rich text box keeps SelectionBackColor
		/// without painting it, so there the colour is also given to its text document's format.
		/// </summary>
		internal void SetSelectionBackColor(System.Drawing.Color AColor)
		{
			const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
			SelectionBackColor = AColor;
			System.Reflection.FieldInfo documentField = typeof(TextBoxBase).GetField("document", Flags);
			if (documentField == null)
				return;
			object document = documentField.GetValue(this);
			Type documentType = document.GetType();
			object selStart = documentType.GetField("selection_start", Flags).GetValue(document);
			object selEnd = documentType.GetField("selection_end", Flags).GetValue(document);
			System.Reflection.FieldInfo lineField = selStart.GetType().GetField("line", Flags);
			System.Reflection.FieldInfo posField = selStart.GetType().GetField("pos", Flags);
			Type specifiedType = documentType.Assembly.GetType("System.Windows.Forms.FormatSpecified");
			System.Reflection.MethodInfo formatText = documentType.GetMethod("FormatText", Flags, null,
				new Type[] { lineField.FieldType, typeof(int), lineField.FieldType, typeof(int), typeof(Font), typeof(System.Drawing.Color), typeof(System.Drawing.Color), specifiedType }, null);
			// positions are 1-based there; 2 = FormatSpecified.BackColor
			formatText.Invoke(document, new object[] { lineField.GetValue(selStart), (int)posField.GetValue(selStart) + 1,
				lineField.GetValue(selEnd), (int)posField.GetValue(selEnd) + 1, null, System.Drawing.Color.Empty, AColor, Enum.ToObject(specifiedType, 2) });
			Invalidate();
		}

		/// <summary>Handles the rich edit messages the editor sends: EM_CHARFROMPOS with a TPoint.</summary>
		public IntPtr Perform(uint Msg, IntPtr WParam, ref object LParam)
		{
			if (Msg == Units.Messages.EM_CHARFROMPOS && LParam is TPoint)
			{
				TPoint point = (TPoint)LParam;
				return new IntPtr(GetCharIndexFromPosition(new Point(point.X, point.Y)));
			}
			return IntPtr.Zero;
		}
	}

	public enum TDateTimeKind { dtkDate, dtkTime }

	public partial class TDateTimePicker : DateTimePicker
	{
		public TNotifyEvent OnChange;

		public TDateTimePicker(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
			// Kind dtkDate (the default) shows a short date.
			Format = DateTimePickerFormat.Short;
			ValueChanged += delegate { if (OnChange != null) OnChange(this); };
		}

		public TDateTimeKind Kind
		{
			get { return Format == DateTimePickerFormat.Time ? TDateTimeKind.dtkTime : TDateTimeKind.dtkDate; }
			set
			{
				Format = value == TDateTimeKind.dtkTime ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
				ShowUpDown = value == TDateTimeKind.dtkTime;
			}
		}

		/// <summary>The date part of the value; the time part is kept.</summary>
		public TDateTime Date
		{
			get { return (TDateTime)Value.Date; }
			set { Value = ((DateTime)value).Date + Value.TimeOfDay; }
		}

		/// <summary>The time part of the value; the date part is kept.</summary>
		public TDateTime Time
		{
			get { return (TDateTime)(Value.TimeOfDay.TotalDays); }
			set { Value = Value.Date + ((DateTime)value).TimeOfDay; }
		}
	}

	public partial class TPageControl : TabControl
	{
		public TNotifyEvent OnChange;

		public TPageControl(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
			SelectedIndexChanged += delegate { if (OnChange != null) OnChange(this); };
		}

		public TTabSheet ActivePage
		{
			get { return SelectedTab as TTabSheet; }
			set { SelectedTab = value; }
		}

		public TTabPosition TabPosition
		{
			get { return (TTabPosition)(int)Alignment; }
			set
			{
				Alignment = (TabAlignment)(int)value;
				Multiline = value == TTabPosition.tpLeft || value == TTabPosition.tpRight;
			}
		}

		public TRect TabRect(int Index)
		{
			return TRect.FromRectangle(GetTabRect(Index));
		}
	}

	public partial class TTabSheet : TabPage
	{
		public TTabSheet(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>The page control the sheet is a page of.</summary>
		public TPageControl PageControl
		{
			get { return base.Parent as TPageControl; }
			set
			{
				if (base.Parent is TabControl)
					((TabControl)base.Parent).TabPages.Remove(this);
				if (value != null)
					value.TabPages.Add(this);
			}
		}
	}

	/// <summary>A panel of a status bar.</summary>
	public class TStatusPanel : TCollectionItem
	{
		internal readonly StatusBarPanel FPanel = new StatusBarPanel();

		public TStatusPanel()
		{
			FPanel.Width = 50;
			FPanel.AutoSize = StatusBarPanelAutoSize.None;
		}

		public string Text
		{
			get { return FPanel.Text; }
			set { FPanel.Text = value; }
		}

		public int Width
		{
			get { return FPanel.Width; }
			set { FPanel.Width = value; }
		}

		public TStatusPanelStyle Style
		{
			get { return FPanel.Style == StatusBarPanelStyle.OwnerDraw ? TStatusPanelStyle.psOwnerDraw : TStatusPanelStyle.psText; }
			set { FPanel.Style = value == TStatusPanelStyle.psOwnerDraw ? StatusBarPanelStyle.OwnerDraw : StatusBarPanelStyle.Text; }
		}
	}

	public class TStatusPanels : TItemList<TStatusPanel>
	{
		private readonly StatusBar FBar;

		internal TStatusPanels(StatusBar ABar) : base(delegate { return new TStatusPanel(); })
		{
			FBar = ABar;
			OnChanged = delegate
			{
				FBar.Panels.Clear();
				foreach (TStatusPanel panel in FItems)
					FBar.Panels.Add(panel.FPanel);
			};
		}
	}

	/// <summary>A status bar whose owner-drawn panels are painted by OnDrawPanel on Canvas.</summary>
	public partial class TStatusBar : StatusBar
	{
		private readonly TStatusPanels FPanels;
		private readonly TCanvas FCanvas = new TCanvas();
		public TDrawPanelEvent OnDrawPanel;
		public TNotifyEvent OnHint;

		public TStatusBar(Component AOwner)
		{
			ShowPanels = true;
			Dock = DockStyle.Bottom;
			FPanels = new TStatusPanels(this);
			TVcl.InitVcl(this, AOwner, true);
			DrawItem += delegate (object sender, StatusBarDrawItemEventArgs e)
			{
				foreach (TStatusPanel panel in FPanels)
					if (panel.FPanel == e.Panel)
					{
						FCanvas.FGraphics = e.Graphics;
						FCanvas.Font.Assign(Font);
						FCanvas.Brush.Color = Color;
						try
						{
							if (OnDrawPanel != null)
								OnDrawPanel(this, panel, TRect.FromRectangle(e.Bounds));
						}
						finally
						{
							FCanvas.FGraphics = null;
						}
					}
			};
		}

		public new TStatusPanels Panels
		{
			get { return FPanels; }
		}

		public TCanvas Canvas
		{
			get { return FCanvas; }
		}
	}

	public enum TComboBoxExStyle { csExDropDown, csExSimple, csExDropDownList }

	public class TComboExItem : TListControlItem
	{
	}

	/// <summary>The items of a TComboBoxEx, held in the combo box's own item list.</summary>
	public class TComboExItems : TListControlItems
	{
		private readonly ComboBox FCombo;
		private TListItemsSortType FSortType;

		internal TComboExItems(ComboBox ACombo)
		{
			FCombo = ACombo;
		}

		public int Count
		{
			get { return FCombo.Items.Count; }
		}

		public TComboExItem this[int Index]
		{
			get { return get_Items(Index); }
		}

		public TComboExItem get_Items(int Index)
		{
			return FCombo.Items[Index] as TComboExItem;
		}

		TListControlItem TListControlItems.get_Items(int Index)
		{
			return get_Items(Index);
		}

		public TComboExItem get_ComboItems(int Index)
		{
			return get_Items(Index);
		}

		public TComboExItem Add()
		{
			TComboExItem Result = new TComboExItem();
			Insert(Result);
			return Result;
		}

		/// <summary>Adds an item with a caption and data; no images are shown, so the image indexes and indent are not kept.</summary>
		public TComboExItem AddItem(string Caption, int ImageIndex, int SelectedImageIndex, int OverlayImageIndex, int Indent, object Data)
		{
			TComboExItem Result = new TComboExItem();
			Result.Caption = Caption;
			Result.Data = Data;
			Insert(Result);
			return Result;
		}

		private void Insert(TComboExItem AItem)
		{
			AItem.FOwnerList = FCombo.Items;
			AItem.FOnChange = ItemChanged;
			FCombo.Items.Add(AItem);
			if (FSortType == TListItemsSortType.stText || FSortType == TListItemsSortType.stBoth)
				Sort();
		}

		private void ItemChanged(TCollectionItem AItem)
		{
			int index = FCombo.Items.IndexOf(AItem);
			if (index >= 0)
				FCombo.Items[index] = AItem;
			if (FSortType == TListItemsSortType.stText || FSortType == TListItemsSortType.stBoth)
				Sort();
		}

		public void Clear()
		{
			FCombo.Items.Clear();
		}

		public void Delete(int Index)
		{
			FCombo.Items.RemoveAt(Index);
		}

		public TListItemsSortType SortType
		{
			get { return FSortType; }
			set
			{
				FSortType = value;
				if (value == TListItemsSortType.stText || value == TListItemsSortType.stBoth)
					Sort();
			}
		}

		/// <summary>Orders the items by caption, keeping the selected item selected.</summary>
		public void Sort()
		{
			object selected = FCombo.SelectedItem;
			List<object> items = new List<object>();
			foreach (object item in FCombo.Items)
				items.Add(item);
			List<object> sorted = new List<object>(items);
			sorted.Sort(delegate (object A, object B) { return string.Compare(A.ToString(), B.ToString(), StringComparison.CurrentCulture); });
			bool same = true;
			for (int i = 0; i < items.Count; i++)
				same = same && items[i] == sorted[i];
			if (same)
				return;
			FCombo.BeginUpdate();
			try
			{
				FCombo.Items.Clear();
				FCombo.Items.AddRange(sorted.ToArray());
				if (selected != null)
					FCombo.SelectedItem = selected;
			}
			finally
			{
				FCombo.EndUpdate();
			}
		}
	}

	public partial class TComboBoxEx : ComboBox, TCustomListControl
	{
		private readonly TComboExItems FItemsEx;
		private bool FKeyDown;
		private int FDropDownIndex = -2;
		public TNotifyEvent OnChange;
		public TNotifyEvent OnDropDown;

		public TComboBoxEx(Component AOwner)
		{
			FItemsEx = new TComboExItems(this);
			TVcl.InitVcl(this, AOwner, true);
			// OnChange is the user's choice only: a key on the closed combo, or a pick (by mouse or
			// keys) in the drop-down list once it closes; an ItemIndex set in code raises nothing.
			SelectedIndexChanged += delegate { if (FKeyDown && FDropDownIndex == -2 && OnChange != null) OnChange(this); };
			KeyUp += delegate { FKeyDown = false; };
			TextUpdate += delegate { if (OnChange != null) OnChange(this); };
			DropDown += delegate
			{
				FDropDownIndex = SelectedIndex;
				if (OnDropDown != null) OnDropDown(this);
			};
			DropDownClosed += delegate
			{
				int dropDownIndex = FDropDownIndex;
				FDropDownIndex = -2;
				if (SelectedIndex != dropDownIndex && OnChange != null) OnChange(this);
			};
		}

		/// <summary>Marks the key before ComboBox moves the selection on it.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			FKeyDown = true;
			base.OnKeyDown(e);
		}

		public TComboExItems ItemsEx
		{
			get { return FItemsEx; }
		}

		public int ItemIndex
		{
			get { return SelectedIndex; }
			set { SelectedIndex = value; }
		}

		public TComboBoxExStyle Style
		{
			get
			{
				switch (DropDownStyle)
				{
					case ComboBoxStyle.Simple: return TComboBoxExStyle.csExSimple;
					case ComboBoxStyle.DropDownList: return TComboBoxExStyle.csExDropDownList;
					default: return TComboBoxExStyle.csExDropDown;
				}
			}
			set
			{
				switch (value)
				{
					case TComboBoxExStyle.csExSimple: DropDownStyle = ComboBoxStyle.Simple; break;
					case TComboBoxExStyle.csExDropDownList: DropDownStyle = ComboBoxStyle.DropDownList; break;
					default: DropDownStyle = ComboBoxStyle.DropDown; break;
				}
			}
		}
	}
}
