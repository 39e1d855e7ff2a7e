// Stands in for Borland VCL for .NET's Dialogs unit: TOpenDialog, TSaveDialog and TFontDialog over
// the Windows Forms common dialogs, and MessageDlg.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Borland.Vcl
{
	public class TOpenDialog : TComponent
	{
		public string Filter = "";
		public string DefaultExt = "";
		public string FileName = "";
		public string Title = "";
		public int FilterIndex = 1;

		public TOpenDialog(Component AOwner) : base(AOwner)
		{
		}

		internal virtual FileDialog CreateDialog()
		{
			return new OpenFileDialog();
		}

		/// <summary>Shows the dialog; true when a file was chosen (FileName then holds it).</summary>
		public bool Execute()
		{
			using (FileDialog dialog = CreateDialog())
			{
				dialog.Filter = Filter;
				dialog.DefaultExt = DefaultExt;
				dialog.AddExtension = DefaultExt.Length > 0;
				dialog.FileName = FileName;
				dialog.Title = Title;
				dialog.FilterIndex = FilterIndex;
				if (dialog.ShowDialog(Form.ActiveForm) != DialogResult.OK)
					return false;
				FileName = dialog.FileName;
				FilterIndex = dialog.FilterIndex;
				return true;
			}
		}
	}

	public class TSaveDialog : TOpenDialog
	{
		public TSaveDialog(Component AOwner) : base(AOwner)
		{
		}

		internal override FileDialog CreateDialog()
		{
			return new SaveFileDialog();
		}
	}

	public class TFontDialog : TComponent
	{
		private readonly TFont FFont = new TFont();

		public TFontDialog(Component AOwner) : base(AOwner)
		{
		}

		public TFont Font
		{
			get { return FFont; }
			set { FFont.Assign(value); }
		}

		/// <summary>Shows the dialog with Font; true when the user chose one (Font then holds it).</summary>
		public bool Execute()
		{
			using (FontDialog dialog = new FontDialog())
			{
				dialog.ShowColor = true;
				dialog.Font = FFont.ToFont();
				dialog.Color = FFont.Color;
				if (dialog.ShowDialog(Form.ActiveForm) != DialogResult.OK)
					return false;
				TFont chosen = new TFont(dialog.Font, TVcl.ToTColor(dialog.Color));
				FFont.Assign(chosen);
				return true;
			}
		}
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>The Dialogs unit: message boxes.</summary>
	public static class Dialogs
	{
		/// <summary>Shows Msg with the icon of DlgType and the buttons in Buttons; returns the modal result.</summary>
		public static int MessageDlg(string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx)
		{
			int buttons = (int)Buttons;
			Func<Borland.Vcl.TMsgDlgBtn, bool> has = delegate (Borland.Vcl.TMsgDlgBtn b) { return (buttons & (1 << (int)b)) != 0; };
			MessageBoxButtons boxButtons;
			if (has(Borland.Vcl.TMsgDlgBtn.mbYes) && has(Borland.Vcl.TMsgDlgBtn.mbNo))
				boxButtons = has(Borland.Vcl.TMsgDlgBtn.mbCancel) ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo;
			else if (has(Borland.Vcl.TMsgDlgBtn.mbAbort))
				boxButtons = MessageBoxButtons.AbortRetryIgnore;
			else if (has(Borland.Vcl.TMsgDlgBtn.mbRetry))
				boxButtons = MessageBoxButtons.RetryCancel;
			else
				boxButtons = has(Borland.Vcl.TMsgDlgBtn.mbCancel) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
			MessageBoxIcon icon;
			string caption;
			switch (DlgType)
			{
				case Borland.Vcl.TMsgDlgType.mtWarning: icon = MessageBoxIcon.Warning; caption = "Warning"; break;
				case Borland.Vcl.TMsgDlgType.mtError: icon = MessageBoxIcon.Error; caption = "Error"; break;
				case Borland.Vcl.TMsgDlgType.mtInformation: icon = MessageBoxIcon.Information; caption = "Information"; break;
				case Borland.Vcl.TMsgDlgType.mtConfirmation: icon = MessageBoxIcon.Question; caption = "Confirm"; break;
				default: icon = MessageBoxIcon.None; caption = Forms.Application.Title; break;
			}
			return (int)MessageBox.Show(Form.ActiveForm, Msg, caption, boxButtons, icon);
		}

		/// <summary>
		/// Hands an address to the desktop's URL opener. As with the shell call TBrowseURL makes, an
		/// opener that cannot be started is not reported.
		/// </summary>
		internal static void OpenURL(string AURL)
		{
			try
			{
				using (System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + AURL.Replace("\"", "%22") + "\"") { UseShellExecute = false }))
				{
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
			}
		}
	}

	/// <summary>The SysUtils unit.</summary>
	public static class SysUtils
	{
		public static void Beep()
		{
			System.Media.SystemSounds.Beep.Play();
		}
	}

	/// <summary>The Types unit.</summary>
	public static class Types
	{
		public static Borland.Vcl.TPoint Point(int AX, int AY)
		{
			return new Borland.Vcl.TPoint(AX, AY);
		}
	}

	/// <summary>
	/// The Messages unit: the rich edit messages the editor sends, carried out on the Windows Forms
	/// rich text box behind the handle.
	/// </summary>
	public static class Messages
	{
		public const int EM_CHARFROMPOS = 0x00D7;
		public const int EM_SETCHARFORMAT = 0x0444;
		private const uint CFM_BOLD = 1, CFM_ITALIC = 2, CFM_UNDERLINE = 4, CFM_STRIKEOUT = 8;
		private const uint CFM_COLOR = 0x40000000, CFM_BACKCOLOR = 0x04000000;
		private const uint CFE_AUTOCOLOR = 0x40000000, CFE_AUTOBACKCOLOR = 0x04000000;

		/// <summary>Sends a message whose parameter is a record; EM_SETCHARFORMAT formats the selection.</summary>
		public static IntPtr SendStructMessage(IntPtr Handle, int Msg, Borland.Vcl.THandle WParam, Borland.Vcl.CHARFORMAT2 LParam)
		{
			RichTextBox edit = Control.FromHandle(Handle) as RichTextBox;
			if (edit == null || Msg != EM_SETCHARFORMAT)
				return IntPtr.Zero;
			uint mask = LParam.dwMask, effects = LParam.dwEffects;
			if ((mask & CFM_COLOR) != 0)
				edit.SelectionColor = (effects & CFE_AUTOCOLOR) != 0 ? edit.ForeColor : Win32Color(LParam.crTextColor);
			if ((mask & CFM_BACKCOLOR) != 0 && edit is TRichEdit)
				((TRichEdit)edit).SetSelectionBackColor((effects & CFE_AUTOBACKCOLOR) != 0 ? edit.BackColor : Win32Color(LParam.crBackColor));
			else if ((mask & CFM_BACKCOLOR) != 0)
				edit.SelectionBackColor = (effects & CFE_AUTOBACKCOLOR) != 0 ? edit.BackColor : Win32Color(LParam.crBackColor);
			if ((mask & (CFM_BOLD | CFM_ITALIC | CFM_UNDERLINE | CFM_STRIKEOUT)) != 0)
			{
				System.Drawing.Font font = edit.SelectionFont ?? edit.Font;
				System.Drawing.FontStyle style = font.Style;
				foreach (uint bit in new uint[] { CFM_BOLD, CFM_ITALIC, CFM_UNDERLINE, CFM_STRIKEOUT })
					if ((mask & bit) != 0)
						style = (effects & bit) != 0 ? style | (System.Drawing.FontStyle)bit : style & ~(System.Drawing.FontStyle)bit;
				if (style != font.Style)
					edit.SelectionFont = new System.Drawing.Font(font, style);
			}
			return new IntPtr(1);
		}

		private static System.Drawing.Color Win32Color(uint AValue)
		{
			return System.Drawing.ColorTranslator.FromWin32(unchecked((int)AValue));
		}
	}

	// Units the editor names only to run their initialisation (typeof in its unit start-up code).
	public static class Variants { }
	public static class Classes { }
	public static class Menus { }
	public static class ComCtrls { }
	public static class ToolWin { }
	public static class ActnMan { }
	public static class ActnCtrls { }
	public static class ActnMenus { }
	public static class ActnList { }
	public static class XPStyleActnCtrls { }
	public static class StdCtrls { }
	public static class ExtCtrls { }
	public static class StdActns { }
	public static class BandActn { }
	public static class ExtActns { }
	public static class ListActns { }
}
