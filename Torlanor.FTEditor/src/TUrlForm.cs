/*
 * Asks the user for a URL. FormCreate records the edit's starting text, and OK stays disabled
 * while the text is empty or still equal to that starting text. Url reads the edit back after the
 * dialog closes.
 */
using Borland.Vcl;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.UrlForm")]
	public class TUrlForm : TForm
	{
		public TLabel UrlLabel;
		public TEdit UrlEdit;
		public TButton OkButton;
		public TButton CancelButton;
		public TActionList ActionList;
		public TAction OkAction;

		internal string FInitialText;

		public TUrlForm(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		public void OkActionUpdate(object Sender)
		{
			string Value = UrlEdit.Text;
			// For example, if the starting text is "a", OK stays disabled until the text is
			// changed to something else that is not empty.
			OkAction.Enabled = ((Value == "") || (Value == FInitialText)) ? false : true;
		}

		public void FormCreate(object Sender)
		{
			FInitialText = UrlEdit.Text;
		}

		public void OkActionExecute(object Sender)
		{
			this.ModalResult = TModalResult.mrOk;
		}

		public string GetUrl()
		{
			return UrlEdit.Text;
		}

		[System.ComponentModel.Browsable(false)]
		public string Url
		{
			get
			{
				return GetUrl();
			}
		}

	}
}
