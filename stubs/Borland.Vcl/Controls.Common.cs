// Generated per control class: the members Borland VCL for .NET's TControl/TWinControl give every
// control (Align, Anchors, Color, Font, Parent, TabOrder, Hint, DragCursor, SetFocus, Free,
// HandleAllocated, ScreenToClient, BeginDrag and the common mouse, key, focus and drag events),
// mapped onto Windows Forms by TVcl (Controls.cs).
using System.ComponentModel;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TCustomForm : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TFrame : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TPanel : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TFlowPanel : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TGroupBox : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TBevel : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TLabel : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TEdit : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TMemo : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TRichEdit : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TButton : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TCheckBox : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TRadioButton : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TComboBoxEx : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TColorBox : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TDateTimePicker : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TPageControl : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TTabSheet : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TSplitter : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TStatusBar : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TDrawGrid : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TButtonGroup : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TCategoryButtons : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
			Click += delegate { if (OnClick != null) OnClick(this); };
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}

	public partial class TActionMainMenuBar : TWinControl
	{
		private TColor? FVclColor;
		private TFont FVclFont;
		public TDragMode DragMode;
		public TCursor DragCursor = (TCursor)(-12);
		public bool ShowHint;
		public TNotifyEvent OnClick, OnEnter, OnExit, OnMouseEnter, OnMouseLeave;
		public TKeyPressEvent OnKeyPress;
		public TKeyEvent OnKeyDown;
		public TMouseEvent OnMouseDown;
		public TMouseMoveEvent OnMouseMove;
		public TDragOverEvent OnDragOver;
		public TDragDropEvent OnDragDrop;
		public TStartDragEvent OnStartDrag;

		private void InitVcl(Component AOwner)
		{
			TOwnership.Insert(AOwner, this);
			TVcl.WireCommon(this, () => OnEnter, () => OnExit, () => OnMouseEnter, () => OnMouseLeave, () => OnKeyPress,
				() => OnKeyDown, () => OnMouseDown, () => OnMouseMove, () => DragMode);
		}

		public TAlign Align { get { return TVcl.GetAlign(this); } set { TVcl.SetAlign(this, value); } }
		public TAnchors Anchors { get { return TVcl.GetAnchors(this); } set { TVcl.SetAnchors(this, value); } }
		public TColor Color { get { return FVclColor ?? TVcl.ToTColor(BackColor); } set { FVclColor = value; TVcl.SetBackColor(this, value); } }
		public new TFont Font { get { return FVclFont ?? (FVclFont = TFont.ForControl(this)); } set { Font.Assign(value); } }
		public new TWinControl Parent { get { return base.Parent as TWinControl; } set { TVcl.SetParent(this, (Control)value); } }
		public int TabOrder { get { return TabIndex; } set { TabIndex = value; } }
		public string Hint { get { return TVcl.GetHint(this); } set { TVcl.SetHint(this, value); } }
		public void SetFocus() { Focus(); }
		public void Free() { Dispose(); }
		public bool HandleAllocated() { return IsHandleCreated; }
		public TPoint ScreenToClient(TPoint Point) { return TVcl.ScreenToClient(this, Point); }
		public void BeginDrag(bool Immediate, int Threshold) { TVcl.BeginDrag(this, Immediate, Threshold); }
	}
}
