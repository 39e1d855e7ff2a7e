/*
 * Edits a System.Globalization.DateTimeStyles value through one check box that owns bit 4 via its
 * Tag. SetAsString parses text into FValue and syncs the box, and a click toggles that bit.
 * AsString returns the enum's text, and FormClose sets the modal result from the OK flag.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Torlanor.FTEditor
{
	#region DateTimeStylesForm Unit
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.DateTimeStylesForm")]
	public partial class TDateTimeStylesForm : TForm
	{
		public TCheckBox AllowInnerWhiteCheckBox;
		public TButton OkButton;
		public TButton CancelButton;

		#region Form Fields

		internal DateTimeStyles FValue;
		internal bool FLoadingControls;
		internal bool FOk;

		#endregion Form Fields

		public TDateTimeStylesForm(Component AOwner) : base(AOwner)
		{
		}

		#region Events
		public void FormClose(object Sender, ref TCloseAction Action)
		{
			if (FOk)
				ModalResult = TModalResult.mrOk;
			else
				ModalResult = TModalResult.mrCancel;
		}
		public void FormCreate(object Sender)
		{
			AllowInnerWhiteCheckBox.Tag = 4;
		}
		public void OkButtonClick(object Sender)
		{
			FOk = true;
		}
		public void AllowInnerWhiteCheckBoxClick(object Sender)
		{
			if (!FLoadingControls)
			{
				TCheckBox checkBox = (TCheckBox)Sender;
				// Only bit 4 changes: with FValue 6, unchecking gives 6 & ~4 = 2, and checking
				// again gives 2 | 4 = 6. Other bits loaded by SetAsString are kept even though no
				// box shows them.
				int tagValue = Convert.ToInt32(checkBox.Tag);
				if (checkBox.Checked)
					FValue = (DateTimeStyles)((int)FValue | tagValue);
				else
					FValue = (DateTimeStyles)((int)FValue & ~tagValue);

				LoadControls();
			}
		}

		#endregion Events
		#region Controller Functions

		/// <summary>
		/// Checks the box exactly when all bits of its Tag are set in FValue.
		/// </summary>
		internal void SetCheckBox(TCheckBox checkBox)
		{
			int tagValue = Convert.ToInt32(checkBox.Tag);
			checkBox.Checked = ((int)FValue & tagValue) == tagValue;
		}

		internal void LoadControls()
		{
			// Makes AllowInnerWhiteCheckBoxClick ignore the Checked change made here, so a refresh
			// never rewrites FValue.
			FLoadingControls = true;
			try
			{
				SetCheckBox(AllowInnerWhiteCheckBox);
			}
			finally
			{
				FLoadingControls = false;
			}
		}

		internal string GetAsString()
		{
			// ToString on this flags enum gives comma-separated member names, or a number when the
			// bits match no members.
			return FValue.ToString();
		}

		[Browsable(false)]
		public string AsString  {
			get { return GetAsString(); }
		}

		public void SetAsString(string asStringValue, DateTimeStyles fallBack, DateTimeStyles @default)
		{
			if ((asStringValue.Trim() == ("")))
				FValue = @default;
			else
			{
				try
				{
					// The parse ignores case. Text naming no member raises ArgumentException and
					// FValue falls back to fallBack, while blank text already took @default above.
					FValue = (DateTimeStyles)Enum.Parse(typeof(DateTimeStyles), asStringValue, true);
				}
				catch (ArgumentException E)
				{
					FValue = fallBack;
				}
			}

			LoadControls();
		}

		#endregion Controller Functions
	}
	#endregion DateTimeStylesForm Unit
}
