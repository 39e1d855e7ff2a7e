// Stands in for the behaviour Borland VCL for .NET's Controls unit gives every control: alignment
// (Align/Anchors onto Windows Forms docking), VCL colours, hints, mouse/key event translation and
// the VCL drag-and-drop protocol (BeginDrag, OnStartDrag, OnDragOver, OnDragDrop).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Borland.Vcl
{
	internal static class TVcl
	{
		private static ToolTip FToolTip;

		// ---- alignment ----

		public static TAlign GetAlign(Control AControl)
		{
			switch (AControl.Dock)
			{
				case DockStyle.Top: return TAlign.alTop;
				case DockStyle.Bottom: return TAlign.alBottom;
				case DockStyle.Left: return TAlign.alLeft;
				case DockStyle.Right: return TAlign.alRight;
				case DockStyle.Fill: return TAlign.alClient;
				default: return TAlign.alNone;
			}
		}

		public static void SetAlign(Control AControl, TAlign Value)
		{
			DockStyle dock;
			switch (Value)
			{
				case TAlign.alTop: dock = DockStyle.Top; break;
				case TAlign.alBottom: dock = DockStyle.Bottom; break;
				case TAlign.alLeft: dock = DockStyle.Left; break;
				case TAlign.alRight: dock = DockStyle.Right; break;
				case TAlign.alClient: dock = DockStyle.Fill; break;
				default: dock = DockStyle.None; break;
			}
			// Docking moves a control at once; the parent's layout waits so that Realign orders the control by
			// the position it was given before its Align, as VCL does.
			Control parent = AControl.Parent;
			if (parent != null)
				parent.SuspendLayout();
			if (AControl.Dock != dock)
			{
				// A VCL splitter may be unaligned (alNone); the Windows Forms one refuses DockStyle.None,
				// so its base Control setter is called.
				if (dock == DockStyle.None && AControl is Splitter)
					UndockSplitter(AControl);
				else
					AControl.Dock = dock;
			}
			// Also when the dock is unchanged: a control docked from birth (a status bar) takes its place by
			// the bounds read before its Align.
			Realign(AControl.Parent);
			if (parent != null)
				parent.ResumeLayout(true);
		}

		private static Action<Control> FUndockSplitter;

		private static void UndockSplitter(Control AControl)
		{
			if (FUndockSplitter == null)
			{
				System.Reflection.Emit.DynamicMethod method = new System.Reflection.Emit.DynamicMethod("UndockSplitter", null,
					new Type[] { typeof(Control) }, typeof(TVcl).Module, true);
				System.Reflection.Emit.ILGenerator il = method.GetILGenerator();
				il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
				il.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, (int)DockStyle.None);
				il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(Control).GetProperty("Dock").GetSetMethod());
				il.Emit(System.Reflection.Emit.OpCodes.Ret);
				FUndockSplitter = (Action<Control>)method.CreateDelegate(typeof(Action<Control>));
			}
			FUndockSplitter(AControl);
		}

		/// <summary>
		/// Orders the docked children the VCL way: top ones from the top down, bottom ones from the
		/// bottom up, then left, right and last the client one (Windows Forms docks in reverse
		/// child order).
		/// </summary>
		public static void Realign(Control AParent)
		{
			if (AParent == null)
				return;
			List<Control> docked = new List<Control>();
			foreach (Control child in AParent.Controls)
				if (child.Dock != DockStyle.None)
					docked.Add(child);
			if (docked.Count < 2)
				return;
			// A control hidden in a shown parent has stale bounds (layout passes it by): it stays docked after
			// the control it followed.
			List<Control> order = docked.FindAll(delegate (Control C) { return C.Visible || !AParent.Visible; });
			order.Sort(delegate (Control A, Control B)
			{
				int rankA = Rank(A.Dock), rankB = Rank(B.Dock);
				if (rankA != rankB)
					return rankA.CompareTo(rankB);
				int result;
				switch (A.Dock)
				{
					case DockStyle.Top: result = A.Top.CompareTo(B.Top); break;
					case DockStyle.Bottom: result = B.Bottom.CompareTo(A.Bottom); break;
					case DockStyle.Left: result = A.Left.CompareTo(B.Left); break;
					case DockStyle.Right: result = B.Right.CompareTo(A.Right); break;
					default: result = 0; break;
				}
				return result != 0 ? result : docked.IndexOf(B).CompareTo(docked.IndexOf(A));
			});
			for (int i = docked.Count - 1; i >= 0; i--)
				if (!order.Contains(docked[i]))
					order.Insert(i == docked.Count - 1 ? 0 : order.IndexOf(docked[i + 1]) + 1, docked[i]);
			AParent.SuspendLayout();
			try
			{
				int count = AParent.Controls.Count;
				for (int i = 0; i < order.Count; i++)
					AParent.Controls.SetChildIndex(order[i], count - 1 - i);
			}
			finally
			{
				AParent.ResumeLayout(true);
			}
		}

		private static int Rank(DockStyle ADock)
		{
			switch (ADock)
			{
				case DockStyle.Top: return 0;
				case DockStyle.Bottom: return 1;
				case DockStyle.Left: return 2;
				case DockStyle.Right: return 3;
				default: return 4;
			}
		}

		public static void SetParent(Control AControl, Control AParent)
		{
			// As in SetAlign: an aligned control is ordered by its position before docking moves it.
			if (AParent != null)
				AParent.SuspendLayout();
			AControl.Parent = AParent;
			if (AControl.Dock != DockStyle.None)
				Realign(AParent);
			if (AParent != null)
				AParent.ResumeLayout(true);
		}

		public static TAnchors GetAnchors(Control AControl)
		{
			TAnchors Result = 0;
			AnchorStyles anchor = AControl.Anchor;
			if ((anchor & AnchorStyles.Left) != 0) Result |= TAnchors.akLeft;
			if ((anchor & AnchorStyles.Top) != 0) Result |= TAnchors.akTop;
			if ((anchor & AnchorStyles.Right) != 0) Result |= TAnchors.akRight;
			if ((anchor & AnchorStyles.Bottom) != 0) Result |= TAnchors.akBottom;
			return Result;
		}

		public static void SetAnchors(Control AControl, TAnchors Value)
		{
			AnchorStyles anchor = AnchorStyles.None;
			if ((Value & TAnchors.akLeft) != 0) anchor |= AnchorStyles.Left;
			if ((Value & TAnchors.akTop) != 0) anchor |= AnchorStyles.Top;
			if ((Value & TAnchors.akRight) != 0) anchor |= AnchorStyles.Right;
			if ((Value & TAnchors.akBottom) != 0) anchor |= AnchorStyles.Bottom;
			AControl.Anchor = anchor;
		}

		// ---- colours and hints ----

		public static TColor ToTColor(Color AColor)
		{
			if (AColor.IsSystemColor)
			{
				for (int i = 0; i <= 30; i++)
					if (Units.Graphics.ToSystemColor(unchecked((TColor)(0xFF000000 | (uint)i))).ToKnownColor() == AColor.ToKnownColor())
						return unchecked((TColor)(0xFF000000 | (uint)i));
			}
			return (TColor)ColorTranslator.ToWin32(AColor);
		}

		public static void SetBackColor(Control AControl, TColor Value)
		{
			if (Value == TColor.clNone || Value == TColor.clDefault)
				AControl.ResetBackColor();
			else
				AControl.BackColor = Value;
		}

		public static void SetHint(Control AControl, string Value)
		{
			if (FToolTip == null)
				FToolTip = new ToolTip();
			FToolTip.SetToolTip(AControl, Value);
		}

		public static string GetHint(Control AControl)
		{
			return FToolTip == null ? "" : FToolTip.GetToolTip(AControl);
		}

		// ---- mouse and keys ----

		public static TShiftState Shift(MouseButtons AButtons)
		{
			TShiftState Result = KeyShift();
			if ((AButtons & MouseButtons.Left) != 0) Result |= TShiftState.ssLeft;
			if ((AButtons & MouseButtons.Right) != 0) Result |= TShiftState.ssRight;
			if ((AButtons & MouseButtons.Middle) != 0) Result |= TShiftState.ssMiddle;
			return Result;
		}

		public static TShiftState KeyShift()
		{
			TShiftState Result = 0;
			Keys modifiers = Control.ModifierKeys;
			if ((modifiers & Keys.Shift) != 0) Result |= TShiftState.ssShift;
			if ((modifiers & Keys.Alt) != 0) Result |= TShiftState.ssAlt;
			if ((modifiers & Keys.Control) != 0) Result |= TShiftState.ssCtrl;
			return Result;
		}

		public static TMouseButton Button(MouseButtons AButton)
		{
			if (AButton == MouseButtons.Right) return TMouseButton.mbRight;
			if (AButton == MouseButtons.Middle) return TMouseButton.mbMiddle;
			return TMouseButton.mbLeft;
		}

		public static void KeyPress(object Sender, KeyPressEventArgs e, TKeyPressEvent AEvent)
		{
			if (AEvent == null)
				return;
			char key = e.KeyChar;
			AEvent(Sender, ref key);
			if (key == '\0')
				e.Handled = true;
			else
				e.KeyChar = key;
		}

		public static void KeyDown(object Sender, KeyEventArgs e, TKeyEvent AEvent)
		{
			if (AEvent == null)
				return;
			ushort key = (ushort)e.KeyCode;
			AEvent(Sender, ref key, KeyShift());
			if (key == 0)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
			}
		}

		/// <summary>
		/// Hands a new control to its owner and hooks the VCL events its class declares (OnEnter, OnExit,
		/// OnMouseEnter, OnMouseLeave, OnKeyPress, OnKeyDown, OnMouseDown, OnMouseMove and, unless the
		/// control runs OnClick itself, OnClick) onto its Windows Forms events.
		/// </summary>
		public static void InitVcl(Control AControl, System.ComponentModel.Component AOwner, bool AWireClick)
		{
			TOwnership.Insert(AOwner, AControl);
			AControl.Enter += delegate { Notify(AControl, "OnEnter"); };
			AControl.Leave += delegate { Notify(AControl, "OnExit"); };
			AControl.MouseEnter += delegate { Notify(AControl, "OnMouseEnter"); };
			AControl.MouseLeave += delegate { Notify(AControl, "OnMouseLeave"); };
			AControl.KeyPress += delegate (object s, KeyPressEventArgs e) { KeyPress(AControl, e, FieldOf<TKeyPressEvent>(AControl, "OnKeyPress")); };
			AControl.KeyDown += delegate (object s, KeyEventArgs e) { KeyDown(AControl, e, FieldOf<TKeyEvent>(AControl, "OnKeyDown")); };
			AControl.MouseDown += delegate (object s, MouseEventArgs e)
			{
				TMouseEvent ev = FieldOf<TMouseEvent>(AControl, "OnMouseDown");
				if (ev != null) ev(AControl, Button(e.Button), Shift(Control.MouseButtons), e.X, e.Y);
			};
			AControl.MouseMove += delegate (object s, MouseEventArgs e)
			{
				if (FDragging)
					return;
				TMouseMoveEvent ev = FieldOf<TMouseMoveEvent>(AControl, "OnMouseMove");
				if (ev != null) ev(AControl, Shift(e.Button), e.X, e.Y);
			};
			if (AWireClick)
				AControl.Click += delegate { Notify(AControl, "OnClick"); };
		}

		private static void Notify(Control AControl, string AName)
		{
			TNotifyEvent ev = FieldOf<TNotifyEvent>(AControl, AName);
			if (ev != null) ev(AControl);
		}

		/// <summary>
		/// Makes a control painted by its class (through its protected SetStyle) and focusable, repainted
		/// when it gets or loses the focus (its focus mark).
		/// </summary>
		public static void OwnerDrawn(Control AControl, Action<ControlStyles, bool> ASetStyle)
		{
			ASetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			AControl.TabStop = true;
			AControl.Enter += delegate { AControl.Invalidate(); };
			AControl.Leave += delegate { AControl.Invalidate(); };
		}

		public static TPoint ScreenToClient(Control AControl, TPoint APoint)
		{
			Point p = AControl.PointToClient(new Point(APoint.X, APoint.Y));
			return new TPoint(p.X, p.Y);
		}

		// ---- drag and drop ----

		/// <summary>How a control takes drags of its own (a button group reordering its buttons).</summary>
		internal class TSelfDrag
		{
			public Func<object, int, int, bool> DragOver;
			public Action<object, int, int> DragDrop;
			public Action EndDrag;
		}

		private static readonly Dictionary<Control, TSelfDrag> FSelfDrags = new Dictionary<Control, TSelfDrag>();
		private static Control FSource;
		private static bool FDragging;
		private static Point FStartPos;
		private static int FThreshold;
		private static Control FTarget;
		private static bool FAccepted;

		/// <summary>True while a drag is in progress.</summary>
		public static bool Dragging
		{
			get { return FDragging; }
		}

		public static void SetSelfDrag(Control AControl, TSelfDrag ASelfDrag)
		{
			FSelfDrags[AControl] = ASelfDrag;
			AControl.Disposed += delegate { FSelfDrags.Remove(AControl); };
		}

		private static T FieldOf<T>(Control AControl, string AName) where T : class
		{
			System.Reflection.FieldInfo field = AControl.GetType().GetField(AName);
			return field == null ? null : field.GetValue(AControl) as T;
		}

		private static bool HasDragOver(Control AControl)
		{
			return FSelfDrags.ContainsKey(AControl) || FieldOf<TDragOverEvent>(AControl, "OnDragOver") != null;
		}

		private static bool DoDragOver(Control AControl, int X, int Y, TDragState State)
		{
			TSelfDrag self;
			if (FSelfDrags.TryGetValue(AControl, out self) && self.DragOver(FSource, X, Y))
				return true;
			TDragOverEvent handler = FieldOf<TDragOverEvent>(AControl, "OnDragOver");
			bool Accept = handler != null;
			if (handler != null)
				handler(AControl, FSource, X, Y, State, ref Accept);
			return Accept;
		}

		private static void DoDragDrop(Control AControl, Control ASource, int X, int Y)
		{
			TSelfDrag self;
			if (FSelfDrags.TryGetValue(AControl, out self) && self.DragOver(ASource, X, Y))
				self.DragDrop(ASource, X, Y);
			else
			{
				TDragDropEvent handler = FieldOf<TDragDropEvent>(AControl, "OnDragDrop");
				if (handler != null)
					handler(AControl, ASource, X, Y);
			}
		}

		/// <summary>
		/// Starts a drag from AControl: at once when Immediate, else after the mouse has moved
		/// Threshold pixels (-1: the system threshold) with the button held.
		/// </summary>
		public static void BeginDrag(Control AControl, bool Immediate, int Threshold)
		{
			if (FSource != null)
				return;
			FSource = AControl;
			FThreshold = Threshold < 0 ? Units.Controls.Mouse.DragThreshold : Threshold;
			FStartPos = Control.MousePosition;
			FTarget = null;
			FAccepted = false;
			AControl.MouseMove += SourceMouseMove;
			AControl.MouseUp += SourceMouseUp;
			AControl.Capture = true;
			if (Immediate)
				StartDragging();
		}

		private static void StartDragging()
		{
			FDragging = true;
			TStartDragEvent handler = FieldOf<TStartDragEvent>(FSource, "OnStartDrag");
			if (handler != null)
			{
				TDragObject DragObject = null;
				handler(FSource, ref DragObject);
			}
			DragMove();
		}

		private static void SourceMouseMove(object Sender, MouseEventArgs e)
		{
			if (!FDragging)
			{
				Point pos = Control.MousePosition;
				if (Math.Abs(pos.X - FStartPos.X) >= FThreshold || Math.Abs(pos.Y - FStartPos.Y) >= FThreshold)
					StartDragging();
			}
			else
				DragMove();
		}

		/// <summary>The innermost control under the screen point that takes drags.</summary>
		private static Control FindTarget(Point AScreenPos)
		{
			Form form = FSource.FindForm();
			Control Result = null;
			Control control = form;
			while (control != null)
			{
				if (HasDragOver(control))
					Result = control;
				control = control.GetChildAtPoint(control.PointToClient(AScreenPos), GetChildAtPointSkip.Invisible);
			}
			return Result;
		}

		private static void DragMove()
		{
			Point pos = Control.MousePosition;
			Control target = FindTarget(pos);
			if (target != FTarget && FTarget != null && !FTarget.IsDisposed)
			{
				Point old = FTarget.PointToClient(pos);
				DoDragOver(FTarget, old.X, old.Y, TDragState.dsDragLeave);
			}
			FAccepted = false;
			if (target != null)
			{
				Point client = target.PointToClient(pos);
				FAccepted = DoDragOver(target, client.X, client.Y, target != FTarget ? TDragState.dsDragEnter : TDragState.dsDragMove);
			}
			FTarget = target;
			System.Reflection.FieldInfo cursorField = FSource.GetType().GetField("DragCursor");
			short cursor = cursorField != null ? (short)(TCursor)cursorField.GetValue(FSource) : (short)-12;
			FSource.Cursor = !FAccepted ? Cursors.No : cursor == -16 ? Cursors.SizeAll : Cursors.Hand;
		}

		private static void SourceMouseUp(object Sender, MouseEventArgs e)
		{
			Control source = FSource;
			bool dragging = FDragging;
			Control target = FTarget;
			bool accepted = FAccepted;
			EndDrag();
			if (dragging && accepted && target != null)
			{
				Point client = target.PointToClient(Control.MousePosition);
				DoDragDrop(target, source, client.X, client.Y);
			}
		}

		private static void EndDrag()
		{
			Control source = FSource;
			if (source == null)
				return;
			source.MouseMove -= SourceMouseMove;
			source.MouseUp -= SourceMouseUp;
			FSource = null;
			FDragging = false;
			FTarget = null;
			source.Capture = false;
			source.Cursor = Cursors.Default;
			TSelfDrag self;
			if (FSelfDrags.TryGetValue(source, out self) && self.EndDrag != null)
				self.EndDrag();
		}
	}
}
