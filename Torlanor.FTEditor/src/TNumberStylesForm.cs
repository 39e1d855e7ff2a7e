/*
 * Edits a System.Globalization.NumberStyles value with two kinds of controls that share FValue:
 * radio buttons whose Tag holds a whole preset combination, and check boxes whose Tag holds one
 * bit. A preset click replaces FValue, and a box click sets or clears its bit. Both then call
 * LoadControls, which re-derives every control from FValue so presets and boxes stay consistent.
 * SetAsString loads FValue from text, AsString reads it back, and FormClose maps the OK flag to
 * the modal result.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Torlanor.FTEditor
{
	#region NumberStylesForm Unit
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.NumberStylesForm")]
	public partial class TNumberStylesForm : TForm
	{
		public TCheckBox AllowCurrencySymbolCheckBox;
		public TCheckBox AllowThousandsCheckBox;
		public TCheckBox AllowTrailingSignCheckBox;
		public TRadioButton AnyRadioButton;
		public TRadioButton CurrencyRadioButton;
		public TRadioButton FloatRadioButton;
		public TCheckBox AllowDecimalPointCheckBox;
		public TCheckBox AllowExponentCheckBox;
		public TCheckBox AllowHexSpecifierCheckBox;
		public TCheckBox AllowLeadingSignCheckBox;
		public TCheckBox AllowParenthesesCheckBox;
		public TRadioButton HexNumberRadioButton;
		public TRadioButton IntegerRadioButton;
		public TRadioButton NumberRadioButton;
		public TRadioButton NoneRadioButton;
		public TLabel PresetsLabel;
		public TButton OkButton;
		public TButton CancelButton;

		#region Form Fields

		internal NumberStyles FValue;
		internal bool FLoadingControls;
		internal bool FOk;

		#endregion Form Fields

		public TNumberStylesForm(Component AOwner) : base(AOwner)
		{
		}

		#region Events
		public void CompositeClick(object Sender)
		{
			if (!FLoadingControls)
			{
				int tagValue = Convert.ToInt32(((TRadioButton)Sender).Tag);
				// A preset overwrites every bit rather than merging, so earlier box choices are
				// discarded.
				FValue = (NumberStyles)tagValue;
				LoadControls();
			}
		}
		public void StyleClick(object Sender)
		{
			if (!FLoadingControls)
			{
				TCheckBox checkBox = (TCheckBox)Sender;
				int tagValue = Convert.ToInt32(checkBox.Tag);
				// Starting from the preset with Tag 7, unchecking the Tag 4 box gives 7 & ~4 = 3.
				// That matches no preset Tag, so LoadControls leaves every radio button unchecked.
				if (checkBox.Checked)
					FValue = (NumberStyles)((int)FValue | tagValue);
				else
					FValue = (NumberStyles)((int)FValue & ~tagValue);

				LoadControls();
			}
		}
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
			// Preset Tags are unions of the box bits plus bits 1 and 2, which no box controls. For
			// example 7 = 1|2|4, so choosing that preset checks only the Tag 4 box, and Tag 0
			// unchecks all boxes.
			AnyRadioButton.Tag = 511;
			CurrencyRadioButton.Tag = 383;
			FloatRadioButton.Tag = 167;
			HexNumberRadioButton.Tag = 515;
			IntegerRadioButton.Tag = 7;
			NoneRadioButton.Tag = 0;
			NumberRadioButton.Tag = 111;
			// Box Tags are distinct single bits from 4 to 512, so SetCheckBox tests exactly one
			// bit per box.
			AllowCurrencySymbolCheckBox.Tag = 256;
			AllowDecimalPointCheckBox.Tag = 32;
			AllowExponentCheckBox.Tag = 128;
			AllowHexSpecifierCheckBox.Tag = 512;
			AllowLeadingSignCheckBox.Tag = 4;
			AllowParenthesesCheckBox.Tag = 16;
			AllowThousandsCheckBox.Tag = 64;
			AllowTrailingSignCheckBox.Tag = 8;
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

		/// <summary>
		/// Checks the button exactly when FValue equals the composite style in its Tag.
		/// </summary>
		internal void SetRadioButton(TRadioButton radioButton)
		{
			int tagValue = Convert.ToInt32(radioButton.Tag);
			radioButton.Checked = (int)FValue == tagValue;
		}

		internal void LoadControls()
		{
			// Suppresses CompositeClick and StyleClick while Checked is assigned below, so a
			// refresh never rewrites FValue.
			FLoadingControls = true;
			try
			{
				// Each control is derived from FValue alone, so the order of these calls does not
				// matter. At most one preset is checked because all seven preset Tags differ.
				SetRadioButton(AnyRadioButton);
				SetRadioButton(CurrencyRadioButton);
				SetRadioButton(FloatRadioButton);
				SetRadioButton(HexNumberRadioButton);
				SetRadioButton(IntegerRadioButton);
				SetRadioButton(NoneRadioButton);
				SetRadioButton(NumberRadioButton);
				SetCheckBox(AllowCurrencySymbolCheckBox);
				SetCheckBox(AllowDecimalPointCheckBox);
				SetCheckBox(AllowExponentCheckBox);
				SetCheckBox(AllowHexSpecifierCheckBox);
				SetCheckBox(AllowLeadingSignCheckBox);
				SetCheckBox(AllowParenthesesCheckBox);
				SetCheckBox(AllowThousandsCheckBox);
				SetCheckBox(AllowTrailingSignCheckBox);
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

		public void SetAsString(string asStringValue, NumberStyles fallBack, NumberStyles @default)
		{
			// Whitespace-only text yields @default. Names that the case-insensitive Enum.Parse
			// rejects with ArgumentException yield fallBack. A comma-separated list of names
			// combines their bits.
			if ((asStringValue.Trim() == ("")))
				FValue = @default;
			else
			{
				try
				{
					FValue = (NumberStyles)Enum.Parse(typeof(NumberStyles), asStringValue, true);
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
	#endregion NumberStylesForm Unit
}
