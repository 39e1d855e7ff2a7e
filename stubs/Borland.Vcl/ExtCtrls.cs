// Stands in for Borland VCL for .NET's ExtCtrls unit (TPanel, TFlowPanel, TBevel, TSplitter,
// TColorBox), each derived from its Windows Forms twin.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public partial class TPanel : Panel
	{
		public TBevelCut BevelInner = TBevelCut.bvNone;
		public TBevelCut BevelOuter = TBevelCut.bvRaised;
		public TBevelKind BevelKind = TBevelKind.bkNone;
		public bool ParentColor = true;

		public TPanel(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
		}

		private bool FVclVisible = true;

		/// <summary>VCL's Visible is the panel's own flag; Windows Forms answers false while a parent is hidden.</summary>
		public new bool Visible
		{
			get { return FVclVisible; }
			set { base.Visible = value; }
		}

		protected override void SetVisibleCore(bool value)
		{
			FVclVisible = value;
			base.SetVisibleCore(value);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		public int BorderWidth
		{
			get { return Padding.Left; }
			set { Padding = new Padding(value); }
		}
	}

	public partial class TFlowPanel : FlowLayoutPanel
	{
		public TBevelCut BevelOuter = TBevelCut.bvRaised;

		public TFlowPanel(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
		}
	}

	/// <summary>A sunken line or box.</summary>
	public partial class TBevel : Control
	{
		private TBevelShape FShape = TBevelShape.bsBox;

		public TBevel(Component AOwner)
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			BackColor = System.Drawing.Color.Transparent;
			TabStop = false;
			TVcl.InitVcl(this, AOwner, false);
		}

		public TBevelShape Shape
		{
			get { return FShape; }
			set { FShape = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// This always draws the lowered look. VCL's TBevel also has a Style property that can
			// make it raised, which this stub lacks.
			Border3DStyle style = Border3DStyle.SunkenOuter;
			Rectangle r = ClientRectangle;
			switch (FShape)
			{
				case TBevelShape.bsBox:
				case TBevelShape.bsFrame: ControlPaint.DrawBorder3D(e.Graphics, r, FShape == TBevelShape.bsFrame ? Border3DStyle.Etched : style); break;
				case TBevelShape.bsTopLine: ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(r.Left, r.Top, r.Width, 2), style, Border3DSide.Top | Border3DSide.Bottom); break;
				case TBevelShape.bsBottomLine: ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(r.Left, r.Bottom - 2, r.Width, 2), style, Border3DSide.Top | Border3DSide.Bottom); break;
				case TBevelShape.bsLeftLine: ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(r.Left, r.Top, 2, r.Height), style, Border3DSide.Left | Border3DSide.Right); break;
				case TBevelShape.bsRightLine: ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(r.Right - 2, r.Top, 2, r.Height), style, Border3DSide.Left | Border3DSide.Right); break;
			}
		}
	}

	public partial class TSplitter : Splitter
	{
		/// <summary>
		/// AutoSnap, Beveled and ResizeStyle are only stored in this stub and never change how the
		/// splitter behaves, unlike VCL's TSplitter.
		/// </summary>
		public bool AutoSnap = true;
		public bool Beveled;
		public TResizeStyle ResizeStyle = TResizeStyle.rsPattern;
		public TNotifyEvent OnMoved;

		public TSplitter(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, false);
			SplitterMoved += delegate { if (OnMoved != null) OnMoved(this); };
		}
	}

	/// <summary>A drop-down list of colours: Default, the standard and extended colours, and Custom….</summary>
	public partial class TColorBox : ComboBox
	{
		private TColor FDefaultColorColor = (TColor)0;
		public TNotifyEvent OnChange;

		private static readonly string[] FStandardNames =
		{
			"clBlack", "clMaroon", "clGreen", "clOlive", "clNavy", "clPurple", "clTeal", "clGray", "clSilver", "clRed",
			"clLime", "clYellow", "clBlue", "clFuchsia", "clAqua", "clWhite", "clMoneyGreen", "clSkyBlue", "clCream", "clMedGray",
		};

		private class TColorItem
		{
			public TColor Color;
			public string Caption;
			public bool Custom;

			public override string ToString()
			{
				return Caption;
			}
		}

		public TColorBox(Component AOwner)
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			TVcl.InitVcl(this, AOwner, true);
			// The item list is always the same: Default, the twenty named colours, then Custom.
			// VCL's TColorBox builds its list from its Style set.
			Items.Add(new TColorItem { Color = TColor.clDefault, Caption = "Default" });
			foreach (string name in FStandardNames)
				Items.Add(new TColorItem { Color = Units.Graphics.StringToColor(name), Caption = name.Substring(2) });
			Items.Add(new TColorItem { Color = (TColor)0, Caption = "Custom...", Custom = true });
			SelectionChangeCommitted += delegate
			{
				TColorItem item = SelectedItem as TColorItem;
				if (item != null && item.Custom)
					PickCustomColor(item);
				if (OnChange != null)
					OnChange(this);
			};
		}

		private void PickCustomColor(TColorItem AItem)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = AItem.Color;
				if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
				{
					AItem.Color = (TColor)ColorTranslator.ToWin32(dialog.Color);
					Items[SelectedIndex] = AItem;
				}
			}
		}

		/// <summary>The chosen colour; clNone when nothing is chosen.</summary>
		public TColor Selected
		{
			get
			{
				TColorItem item = SelectedItem as TColorItem;
				return item == null ? TColor.clNone : item.Color;
			}
			set
			{
				for (int i = 0; i < Items.Count; i++)
					if (!((TColorItem)Items[i]).Custom && ((TColorItem)Items[i]).Color == value)
					{
						SelectedIndex = i;
						return;
					}
				if (value == TColor.clNone)
				{
					SelectedIndex = -1;
					return;
				}
				TColorItem custom = (TColorItem)Items[Items.Count - 1];
				custom.Color = value;
				Items[Items.Count - 1] = custom;
				SelectedIndex = Items.Count - 1;
			}
		}

		/// <summary>The colour the Default entry shows.</summary>
		public TColor DefaultColorColor
		{
			get { return FDefaultColorColor; }
			set { FDefaultColorColor = value; Invalidate(); }
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			if (e.Index >= 0)
			{
				TColorItem item = (TColorItem)Items[e.Index];
				TColor color = item.Color == TColor.clDefault ? FDefaultColorColor : item.Color;
				Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Height * 3 / 2, e.Bounds.Height - 4);
				if (color != TColor.clNone && color != TColor.clDefault)
					using (SolidBrush brush = new SolidBrush(color))
						e.Graphics.FillRectangle(brush, swatch);
				e.Graphics.DrawRectangle(Pens.Black, swatch);
				TextRenderer.DrawText(e.Graphics, item.Caption, base.Font, new Point(swatch.Right + 4, e.Bounds.Top + 1), e.ForeColor);
			}
			e.DrawFocusRectangle();
		}
	}
}
