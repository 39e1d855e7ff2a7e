using System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.AboutForm")]
	public partial class TAboutForm : TForm
	{
		public TLabel Label1;
		public TLabel Label2;
		public TLabel VersionLabel;
		public TLabel Label3;
		public TLabel SourceForgeLineLabel;
		public TLabel FieldedTextLinkLabel;
		public TBevel Bevel1;
		public TLabel Label6;
		public TLabel Label7;
		public TLabel Label8;
		public TLabel TorlanorLinkLabel;
		public TButton Button1;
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

		public void SourceForgeLineLabelClick(object Sender)
		{
			// A null first argument passes no calling object, so the link opens in a separate
			// browser; the returned result is not checked.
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
			// The version text comes from TCommon.VersionString, so the About box always shows
			// that value.
			VersionLabel.Caption = "Version: " + TCommon.VersionString;
		}

	}
}
