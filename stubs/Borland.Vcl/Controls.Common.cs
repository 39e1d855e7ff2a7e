// Stands in for the members Borland VCL for .NET's TControl/TWinControl give each control class, as far as
// the editor and its .dfm files use them on that class (Align, Anchors, Color, Font, Parent, TabOrder, Hint,
// DragCursor, SetFocus, Free, HandleAllocated, ScreenToClient, BeginDrag and the common mouse, key, focus and
// drag events), mapped onto Windows Forms by TVcl (Controls.cs), which also fires the events declared here.
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TCustomForm : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TFrame : TWinControl
	{
		private TColor? FVclColor;
		public TCursor DragCursor = (TCursor)(-12);
		public TNotifyEvent OnEnter;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TPanel : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		/// <summary>
		/// Setting Color here leaves the ParentColor field untouched, so it stays true. VCL's Color
		/// setter also clears ParentColor.
		/// </summary>
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		/// <summary>
		/// Setting TabOrder only stores Windows Forms' TabIndex, so siblings keep their numbers and
		/// two controls can share one. VCL's TabOrder setter moves the control in its parent's tab
		/// list and renumbers the others, which keeps the orders unique and in range.
		/// </summary>
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TFlowPanel : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TGroupBox : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TBevel : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TLabel : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TEdit : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TNotifyEvent OnEnter, OnExit;
		public TKeyPressEvent OnKeyPress;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		/// <summary>
		/// In this stub, SetFocus calls Focus, which returns false without complaint when the
		/// control cannot take focus. VCL's SetFocus raises EInvalidOperation for a disabled or
		/// hidden control.
		/// </summary>
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TMemo : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TRichEdit : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TNotifyEvent OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		/// <summary>
		/// As with TEdit, this does nothing when focus is refused, where VCL raises.
		/// </summary>
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TButton : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TCheckBox : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TRadioButton : TWinControl
	{
		private TColor? FVclColor;
		public TNotifyEvent OnClick;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TComboBoxEx : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TColorBox : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TDateTimePicker : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TPageControl : TWinControl
	{
		private TColor? FVclColor;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TTabSheet : TWinControl
	{
		private TColor? FVclColor;
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TSplitter : TWinControl
	{
		private TColor? FVclColor;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TStatusBar : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TDrawGrid : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TNotifyEvent OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TMouseMoveEvent OnMouseMove;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		/// <summary>
		/// As with TEdit, this does nothing when focus is refused, where VCL raises.
		/// </summary>
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TButtonGroup : TWinControl
	{
		private TColor? FVclColor;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick;
		public TKeyEvent OnKeyDown;
		public TStartDragEvent OnStartDrag;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TCategoryButtons : TWinControl
	{
		private TColor? FVclColor;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TActionMainMenuBar : TWinControl
	{
		private TColor? FVclColor;
		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public void Free() { Dispose(); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}
}
