/*
 * Shows the about dialog. FormCreate fills in the version label, and each link label's click
 * handler passes one fixed address to UrlMon.HlinkNavigateString, which starts the desktop URL
 * opener. The HRESULT it returns is discarded, so the dialog shows nothing whether or not the
 * opener started.
 */
using System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.AboutForm")]
	public partial class TAboutForm : TForm
	{
		public TLabel TitleLabel;
		public TLabel DescriptionLabel;
		public TLabel VersionLabel;
		public TLabel ProjectHomeLabel;
		public TLabel SourceForgeLinkLabel;
		public TLabel FieldedTextLinkLabel;
		public TBevel LinksBevel;
		public TLabel FieldedTextLabel;
		public TLabel EditorPageLabel;
		public TLabel TorlanorLabel;
		public TLabel TorlanorLinkLabel;
		public TButton OkButton;
		public TLabel TorlanorFTEditorLinkLabel;

		public TAboutForm(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// CreateNew path of the class reference (TAboutForm.__ClassType.CreateNew).
		/// </summary>
		public TAboutForm(System.ComponentModel.Component AOwner, int Dummy, InitCheck Check) : base(AOwner, Dummy, Check)
		{
		}

		/// <summary>
		/// Sender is not used, so this handler acts the same for whichever control triggers it.
		/// </summary>
		public void SourceForgeLinkLabelClick(object Sender)
		{
			UrlMon.HlinkNavigateString(null, "http://sourceforge.net/projects/FTEditor");
		}

		public void FieldedTextLinkLabelClick(object Sender)
		{
			UrlMon.HlinkNavigateString(null, "http://www.fieldedtext.org");
		}

		public void TorlanorFTEditorLinkLabelClick(object Sender)
		{
			UrlMon.HlinkNavigateString(null, "http://www.torlanor.example/FieldedTextEditor.html");
		}

		public void TorlanorLinkLabelClick(object Sender)
		{
			UrlMon.HlinkNavigateString(null, "http://www.torlanor.example");
		}

		public void FormCreate(object Sender)
		{
			// The caption is built once, when the form is created, by putting "Version: " in front
			// of TCommon.VersionString.
			VersionLabel.Caption = "Version: " + TCommon.VersionString;
		}

	}
}
