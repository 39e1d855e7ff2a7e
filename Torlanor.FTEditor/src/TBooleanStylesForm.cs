/*
 * Edits a TBooleanStyles flag value with four check boxes, each owning one bit through its Tag.
 * SetAsString loads FValue from text and refreshes the boxes. A box click sets or clears its bit
 * and refreshes again. AsString reads the result back, and FormClose turns the OK flag into the
 * modal result.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	#region BooleanStylesForm Unit
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.BooleanStylesForm")]
	public partial class TBooleanStylesForm : TForm
	{
		public TButton OkButton;
		public TButton CancelButton;
		public TCheckBox IgnoreCaseCheckBox;
		public TCheckBox MatchFirstCharOnlyCheckBox;
		public TCheckBox IgnoreTrailingCharsCheckBox;
		public TCheckBox FalseIfNotMatchTrueCheckBox;

		#region Form Fields

		internal TBooleanStyles FValue;
		internal bool FLoadingControls;
		internal bool FOk;

		#endregion Form Fields

		public TBooleanStylesForm(Component AOwner) : base(AOwner)
		{
		}

		#region Events
		public void OkButtonClick(object Sender)
		{
			FOk = true;
		}
		public void FormClose(object Sender, ref TCloseAction Action)
		{
			if (FOk)
				ModalResult = TModalResult.mrOk;
			else
				ModalResult = TModalResult.mrCancel;
		}
		public void FormCreate(object Sender)
		{
			// The Tags are distinct single bits (1, 2, 4, 8), so each box maps to exactly one
			// flag, and the all-bits test in SetCheckBox only ever checks one bit.
			IgnoreCaseCheckBox.Tag = 1;
			MatchFirstCharOnlyCheckBox.Tag = 2;
			IgnoreTrailingCharsCheckBox.Tag = 4;
			FalseIfNotMatchTrueCheckBox.Tag = 8;
		}
		public void CheckBoxClick(object Sender)
		{
			if (!FLoadingControls)
			{
				TCheckBox checkBox = (TCheckBox)Sender;
				int tagValue = Convert.ToInt32(checkBox.Tag);
				// Only this box's bit changes: with FValue 8, checking the box with Tag 1 gives 8
				// | 1 = 9, and unchecking it again gives 9 & ~1 = 8.
				if (checkBox.Checked)
					FValue = FValue | (TBooleanStyles)tagValue;
				else
					FValue = FValue & (TBooleanStyles)~tagValue;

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
			// Set while the boxes are updated in code, so any click handler this triggers leaves
			// FValue alone; the finally clears it even if a setter throws.
			FLoadingControls = true;
			try
			{
				SetCheckBox(IgnoreCaseCheckBox);
				SetCheckBox(MatchFirstCharOnlyCheckBox);
				SetCheckBox(IgnoreTrailingCharsCheckBox);
				SetCheckBox(FalseIfNotMatchTrueCheckBox);
			}
			finally
			{
				FLoadingControls = false;
			}
		}

		internal string GetAsString()
		{
			return FValue.ToString();
		}

		[Browsable(false)]
		public string AsString  {
			get { return GetAsString(); }
		}

		public void SetAsString(string asStringValue, TBooleanStyles fallBack, TBooleanStyles @default)
		{
			// Blank or whitespace-only text yields @default, and text that Enum.Parse rejects
			// yields fallBack; asStringValue must not be null because Trim is called on it.
			if ((asStringValue.Trim() == ("")))
				FValue = @default;
			else
			{
				try
				{
					FValue = (TBooleanStyles)Enum.Parse(typeof(TBooleanStyles), asStringValue, true);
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
	#endregion BooleanStylesForm Unit
}
