// Stands in for Borland VCL for .NET's StdCtrls unit (TEdit, TMemo, TLabel, TButton, TCheckBox,
// TRadioButton, TGroupBox), each derived from its Windows Forms twin.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Borland.Vcl
{
	/// <summary>The lines of a memo: Add appends a line.</summary>
	public class TStrings
	{
		private readonly TextBoxBase FEdit;

		internal TStrings(TextBoxBase AEdit)
		{
			FEdit = AEdit;
		}

		public int Add(string S)
		{
			if (FEdit.TextLength == 0)
				FEdit.Text = S;
			else
				FEdit.AppendText(Environment.NewLine + S);
			return FEdit.Lines.Length - 1;
		}

		public void Clear()
		{
			FEdit.Clear();
		}
	}

	public partial class TEdit : TextBox, TCustomEdit
	{
		public TNotifyEvent OnChange;

		public TEdit(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
			TextChanged += delegate { if (OnChange != null) OnChange(this); };
		}
	}

	public partial class TMemo : TextBox, TCustomEdit
	{
		public TNotifyEvent OnChange;
		private TStrings FLines;

		public TMemo(Component AOwner)
		{
			Multiline = true;
			TVcl.InitVcl(this, AOwner, true);
			TextChanged += delegate { if (OnChange != null) OnChange(this); };
		}

		public TStrings Lines
		{
			get { return FLines ?? (FLines = new TStrings(this)); }
		}

		public new TScrollStyle ScrollBars
		{
			get { return (TScrollStyle)(int)base.ScrollBars; }
			set { base.ScrollBars = (System.Windows.Forms.ScrollBars)(int)value; }
		}
	}

	public partial class TLabel : Label
	{
		public TLabel(Component AOwner)
		{
			AutoSize = true;
			TVcl.InitVcl(this, AOwner, true);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}
	}

	public partial class TButton : Button
	{
		private TAction FAction;
		private TModalResult FModalResult;

		public TButton(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, false);
			// Mono draws no caption whose line is taller than the button less its border (a 21-pixel "...").
			Padding = new Padding(0, -1, 0, -1);
			// OnClick (or the action) runs first; then ModalResult goes to the form, which may close it.
			Click += delegate
			{
				if (OnClick != null)
					OnClick(this);
				else if (FAction != null)
					FAction.Execute();
				Form form = FindForm();
				if (FModalResult != TModalResult.mrNone && form != null)
					form.DialogResult = (DialogResult)(int)FModalResult;
			};
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>The action whose caption and enabled state the button shows and which it executes.</summary>
		public TAction Action
		{
			get { return FAction; }
			set
			{
				if (FAction != null)
					FAction.RemoveClient(this);
				FAction = value;
				if (FAction != null)
					FAction.AddClient(this);
			}
		}

		/// <summary>Kept here rather than in DialogResult, which Windows Forms hands to the form before Click runs.</summary>
		public TModalResult ModalResult
		{
			get { return FModalResult; }
			set { FModalResult = value; }
		}
	}

	public partial class TCheckBox : CheckBox
	{
		public TCheckBox(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, false);
			CheckedChanged += delegate { if (OnClick != null) OnClick(this); };
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}
	}

	public partial class TRadioButton : RadioButton
	{
		public TRadioButton(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, false);
			CheckedChanged += delegate { if (Checked && OnClick != null) OnClick(this); };
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}
	}

	public partial class TGroupBox : GroupBox
	{
		public TGroupBox(Component AOwner)
		{
			TVcl.InitVcl(this, AOwner, true);
		}

		public string Caption
		{
			get { return Text; }
			set { Text = value; }
		}
	}
}
