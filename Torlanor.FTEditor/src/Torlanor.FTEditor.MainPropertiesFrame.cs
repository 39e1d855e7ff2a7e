/*
 * Keeps the main properties frame of the fielded-text editor in step with the edit engine. Most
 * controls carry a Tag that names a property, and their events are handed to the binder, which
 * reads and writes that property. The substitutions tab is run by hand: the engine holds the list,
 * a button group mirrors it, and FActiveSubstitutionIdx ties the selected button to the engine
 * entry being edited. While controls are being loaded, FLoadingControlsCount is above zero, and
 * click handlers then skip their writes so that loaded values are not written back. Prepare hooks
 * the engine's refresh and parse events and Unprepare unhooks them, so both calls must come in
 * pairs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Globalization;

using Borland.Delphi;
using Borland.Vcl;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[TUnitNameAttribute("Torlanor.FTEditor.MainPropertiesFrame")]
	public partial class TMainPropertiesFrame : TEditorFrame
	{
		/// <summary>
		/// Default passed to every boolean-styles load, save and dialog call in this frame, so the
		/// edit, its key handler and its button all fall back to the same value.
		/// </summary>
		private const TBooleanStyles DefaultBooleanStyles = (TBooleanStyles) 3;
		
		/// <summary>
		/// Controls of the frame. The constructor tags the editable ones with property ids for the
		/// binder, and the substitution controls are driven directly by the methods below.
		/// </summary>
		public Borland.Vcl.TPageControl PageControl;
		public Borland.Vcl.TTabSheet MainTabSheet;
		public Borland.Vcl.TLabel CultureEditLabel;
		public Borland.Vcl.TEdit CultureEdit;
		public Borland.Vcl.TLabel EncodingLabel;
		public Borland.Vcl.TEdit EncodingEdit;
		public Borland.Vcl.TTabSheet HeadingTabSheet;
		public Borland.Vcl.TTabSheet DesignTabSheet;
		public Borland.Vcl.TTabSheet SubstitutionsTabSheet;
		public Borland.Vcl.TTabSheet FileTabSheet;
		public Borland.Vcl.TLabel DelimiterCharLabel;
		public Borland.Vcl.TEdit DelimiterCharEdit;
		public Borland.Vcl.TLabel QuoteCharLabel;
		public Borland.Vcl.TEdit QuoteCharEdit;
		public Borland.Vcl.TLabel CommentCharLabel;
		public Borland.Vcl.TEdit CommentCharEdit;
		public Borland.Vcl.TCheckBox IgnoreBlankLinesCheckBox;
		public Borland.Vcl.TCheckBox AllowInQuotesCheckBox;
		public Borland.Vcl.TCheckBox IgnoreExtraFieldsCheckBox;
		public Borland.Vcl.TLabel EndOfLineTypeLabel;
		public Borland.Vcl.TComboBoxEx EndOfLineTypeComboBox;
		public Borland.Vcl.TLabel EndOfLineCharLabel;
		public Borland.Vcl.TEdit EndOfLineCharEdit;
		public Borland.Vcl.TLabel EndOfLineAutoWriteLabel;
		public Borland.Vcl.TComboBoxEx EndOfLineAutoWriteComboBox;
		public Borland.Vcl.TBevel EndOfLineBevel;
		public Borland.Vcl.TLabel HeadingConstraintLabel;
		public Borland.Vcl.TComboBoxEx HeadingConstraintComboBox;
		public Borland.Vcl.TComboBoxEx HeadingQuotedTypeComboBox;
		public Borland.Vcl.TComboBoxEx HeadingPadAlignmentComboBox;
		public Borland.Vcl.TComboBoxEx HeadingPadCharTypeComboBox;
		public Borland.Vcl.TEdit HeadingPadEoFCharEdit;
		public Borland.Vcl.TComboBoxEx HeadingTruncateTypeComboBox;
		public Borland.Vcl.TEdit HeadingLineCountEdit;
		public Borland.Vcl.TEdit HeadingMainLineIndexEdit;
		public Borland.Vcl.TLabel HeadingLineCountLabel;
		public Borland.Vcl.TLabel HeadingMainLineIndexLabel;
		public Borland.Vcl.TBevel HeadingDelimitedBevel;
		public Borland.Vcl.TLabel HeadingDelimitedLabel;
		public Borland.Vcl.TLabel HeadingQuotedTypeLabel;
		public Borland.Vcl.TCheckBox StuffedEmbeddedQuotesCheckBox;
		public Borland.Vcl.TLabel HeadingFixedWidthLabel;
		public Borland.Vcl.TLabel HeadingPadAlignmentLabel;
		public Borland.Vcl.TLabel HeadingPadCharTypeLabel;
		public Borland.Vcl.TValueListEditor FileParametersValueListEditor;
		public Borland.Vcl.TPanel FilePanel;
		public Borland.Vcl.TCheckBox DeclaredCheckBox;
		public Borland.Vcl.TLabel MetaReferenceTypeLabel;
		public Borland.Vcl.TComboBoxEx MetaReferenceTypeComboBox;
		public Borland.Vcl.TEdit MetaReferenceEdit;
		public Borland.Vcl.TLabel MetaReferenceLabel;
		public Borland.Vcl.TLabel DeclarationLabel;
		public Borland.Vcl.TLabel FileParametersLabel;
		public Borland.Vcl.TBevel HeadingFixedWidthBevel;
		public Borland.Vcl.TLabel HeadingPadCharLabel;
		public Borland.Vcl.TLabel HeadingPadEoFCharLabel;
		public Borland.Vcl.TEdit HeadingPadCharEdit;
		public Borland.Vcl.TBevel HeadingTruncateBevel;
		public Borland.Vcl.TLabel HeadingTruncateTypeLabel;
		public Borland.Vcl.TLabel HeadingTruncateCharLabel;
		public Borland.Vcl.TEdit HeadingTruncateCharEdit;
		public Borland.Vcl.TPanel SubstitutionsTopPanel;
		public Borland.Vcl.TLabel SubstitutionCharLabel;
		public Borland.Vcl.TEdit SubstitutionCharEdit;
		public Borland.Vcl.TCheckBox SubstitutionsEnabledCheckBox;
		public Borland.Vcl.TCheckBox SaveDesignOnlyMetaCheckBox;
		public Borland.Vcl.TBevel DesignNewFieldFormatsBevel;
		public Borland.Vcl.TLabel DesignNewFieldFormatsLabel;
		public Borland.Vcl.TEdit DesignNewFieldFormatIntegerEdit;
		public Borland.Vcl.TLabel DesignNewFieldFormatIntegerLabel;
		public Borland.Vcl.TEdit DesignNewFieldFormatFloatEdit;
		public Borland.Vcl.TLabel DesignNewFieldFormatFloatLabel;
		public Borland.Vcl.TEdit DesignNewFieldFormatDecimalEdit;
		public Borland.Vcl.TLabel DesignNewFieldFormatDecimalLabel;
		public Borland.Vcl.TEdit DesignNewFieldFormatDateTimeEdit;
		public Borland.Vcl.TLabel DesignNewFieldFormatDateTimeLabel;
		public Borland.Vcl.TBevel DesignNewFieldStylesBevel;
		public Borland.Vcl.TLabel DesignNewFieldStylesLabel;
		public Borland.Vcl.TEdit DesignNewFieldStylesIntegerEdit;
		public Borland.Vcl.TLabel DesignNewFieldStylesIntegerLabel;
		public Borland.Vcl.TEdit DesignNewFieldStylesFloatEdit;
		public Borland.Vcl.TLabel DesignNewFieldStylesFloatLabel;
		public Borland.Vcl.TEdit DesignNewFieldStylesDecimalEdit;
		public Borland.Vcl.TLabel DesignNewFieldStylesDecimalLabel;
		public Borland.Vcl.TEdit DesignNewFieldStylesDateTimeEdit;
		public Borland.Vcl.TLabel DesignNewFieldStylesDateTimeLabel;
		public Borland.Vcl.TLabel FileNoteLabel;
		public Borland.Vcl.TPanel SubstitutionPropertiesPanel;
		public Borland.Vcl.TPanel SubstitutionsListPanel;
		public Borland.Vcl.TLabel SubstitutionsLabel;
		public Borland.Vcl.TSplitter SubstitutionsSplitter;
		public Borland.Vcl.TButtonGroup SubstitutionsButtonGroup;
		public Borland.Vcl.TRadioButton SubstitutionTypeStringRadioButton;
		public Borland.Vcl.TEdit SubstitutionStringValueEdit;
		public Borland.Vcl.TRadioButton SubstitutionTypeCharRadioButton;
		public Borland.Vcl.TEdit SubstitutionCharValueEdit;
		public Borland.Vcl.TRadioButton SubstitutionTypeAutoEndOfLineRadioButton;
		public Borland.Vcl.TRadioButton SubstitutionTypeXmlCharLessThanRadioButton;
		public Borland.Vcl.TLabel SubstitutionTokenLabel;
		public Borland.Vcl.TEdit SubstitutionTokenEdit;
		public Borland.Vcl.TBevel SubstitutionValueBevel;
		public Borland.Vcl.TLabel SubstitutionValueLabel;
		public Borland.Vcl.TRadioButton SubstitutionTypeXmlCharGreaterThanRadioButton;
		public Borland.Vcl.TRadioButton SubstitutionTypeXmlCharAmpersandRadioButton;
		public Borland.Vcl.TRadioButton SubstitutionTypeXmlCharApostropheRadioButton;
		public Borland.Vcl.TRadioButton SubstitutionTypeXmlCharQuotationMarkRadioButton;
		public Borland.Vcl.TButton SubstitutionsAddButton;
		public Borland.Vcl.TPanel SubstitutionAddRemovePanel;
		public Borland.Vcl.TButton SubstitutionsRemoveButton;
		public Borland.Vcl.TButton DesignNewFieldStylesIntegerButton;
		public Borland.Vcl.TButton DesignNewFieldStylesFloatButton;
		public Borland.Vcl.TButton DesignNewFieldStylesDecimalButton;
		public Borland.Vcl.TButton DesignNewFieldStylesDateTimeButton;
		public Borland.Vcl.TLabel DesignNewFieldStylesBooleanLabel;
		public Borland.Vcl.TEdit DesignNewFieldStylesBooleanEdit;
		public Borland.Vcl.TButton DesignNewFieldStylesBooleanButton;
		public Borland.Vcl.TLabel DesignNewFieldTrueTextLabel;
		public Borland.Vcl.TLabel DesignNewFieldFalseTextLabel;
		public Borland.Vcl.TEdit DesignNewFieldTrueTextEdit;
		public Borland.Vcl.TEdit DesignNewFieldFalseTextEdit;
		public Borland.Vcl.TCheckBox HeadingWritePrefixSpaceCheckBox;
		public Borland.Vcl.TCheckBox HeadingAlwaysWriteOptionalQuoteCheckBox;
		/// <summary>
		/// Nesting depth of control loading. It is a counter rather than a flag because Refresh
		/// reaches RefreshActiveSubstitution through RefreshSubstitutions, and each raises and
		/// lowers it in its own try/finally. Loading only ends when the outer call has finished.
		/// </summary>
		internal int FLoadingControlsCount;
		/// <summary>
		/// Index into the engine's substitution list and the button group items. It is -1 when
		/// nothing is selected, and it is set to -1 in the constructor and when the last
		/// substitution is removed.
		/// </summary>
		internal int FActiveSubstitutionIdx;
		
		/// <summary>
		/// Shared handler for the plain char edits. The binder finds the property through the
		/// edit's Tag, and 0 is passed where the substitution methods pass an item index.
		/// </summary>
		public void CharEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleCharEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, ref Key);
		}
		
		public void CharEditExit(System.Object Sender)
		{
			FBinder.HandleCharEditExit(((Borland.Vcl.TEdit) (Sender)), 0);
		}
		
		/// <summary>
		/// Saves the culture only when the edit is left or Enter is pressed, not on every
		/// keystroke.
		/// </summary>
		public void CultureEditExit(System.Object Sender)
		{
			FBinder.SaveCultureEdit(CultureEdit, 0);
		}
		
		public void CultureEditKeyPress(System.Object Sender, ref char Key)
		{
			// Enter commits the value. Setting Key to '\0' swallows the keystroke so the edit does
			// not handle it as well.
			if ((int) Key == (int) '\r')
			{
				FBinder.SaveCultureEdit(CultureEdit, 0);
				Key = '\0';
			}
		}
		
		public void EncodingEditExit(System.Object Sender)
		{
			(Binder).SaveCharEncodingEdit(EncodingEdit, 0);
		}
		
		public void EncodingEditKeyPress(System.Object Sender, ref char Key)
		{
			if ((int) Key == (int) '\r')
			{
				(Binder).SaveCharEncodingEdit(EncodingEdit, 0);
				Key = '\0';
			}
		}
		
		/// <summary>
		/// AddSubstitution returns the new entry's index. A blank button item is appended for it,
		/// and SelectSubstitution then fills in its caption, because RefreshActiveSubstitution
		/// rewrites the caption of the active item.
		/// </summary>
		public void SubstitutionsAddButtonClick(System.Object Sender)
		{
			FActiveSubstitutionIdx = FEditEngine.AddSubstitution();
			(SubstitutionsButtonGroup.Items).Add();
			SelectSubstitution(FActiveSubstitutionIdx);
		}
		
		public void SubstitutionsRemoveButtonClick(System.Object Sender)
		{
			// Does nothing when no substitution is selected.
			if (FActiveSubstitutionIdx >= 0)
			{
				// The engine entry and its button item are deleted at the same index, so the two
				// lists stay aligned.
				FEditEngine.DeleteSubstitution(FActiveSubstitutionIdx);
				(SubstitutionsButtonGroup.Items).Delete(FActiveSubstitutionIdx);
				// Clamps the selection to the last remaining entry. For example, removing index 2
				// of 3 leaves a count of 2, so the index becomes 1. Removing the only entry leaves
				// a count of 0, so the index becomes -1.
				if (FActiveSubstitutionIdx >= FEditEngine.SubstitutionCount)
				{
					FActiveSubstitutionIdx = unchecked(FEditEngine.SubstitutionCount - 1);
				}
				
				// With the index clamped first, RefreshSubstitutions reads the token of the item
				// now at that position and reselects it by token.
				RefreshSubstitutions();
			}
			
		}
		
		public void SubstitutionsButtonGroupClick(System.Object Sender)
		{
			SelectSubstitution(SubstitutionsButtonGroup.ItemIndex);
		}
		
		public void SubstitutionTokenEditExit(System.Object Sender)
		{
			SaveSubstitutionTokenEdit();
		}
		
		public void SubstitutionTokenEditKeyPress(System.Object Sender, ref char Key)
		{
			if ((int) Key == (int) '\r')
			{
				SaveSubstitutionTokenEdit();
				Key = '\0';
			}
			
		}
		
		public void SubstitutionCharValueEditExit(System.Object Sender)
		{
			SaveSubstitutionCharValueEdit();
		}
		
		public void SubstitutionCharValueEditKeyPress(System.Object Sender, ref char Key)
		{
			if ((int) Key == (int) '\r')
			{
				SaveSubstitutionCharValueEdit();
				Key = '\0';
			}
			
		}
		
		public void SubstitutionCharValueEditEnter(System.Object Sender)
		{
			// In VCL, checking a radio button from code runs its click handler. Entering the char
			// edit therefore switches the substitution to the char view, which cuts the value down
			// to one character.
			SubstitutionTypeCharRadioButton.Checked = true;
		}
		
		public void SubstitutionStringValueEditEnter(System.Object Sender)
		{
			SubstitutionTypeStringRadioButton.Checked = true;
		}
		
		public void SubstitutionTypeCharRadioButtonClick(System.Object Sender)
		{
			// Skipped while controls are loading, because RefreshActiveSubstitution checks this
			// button from code and would otherwise rewrite the value.
			if (!LoadingControls)
			{
				//local variables
				string SubstitutionValue = FEditEngine.get_SubstitutionValue(FActiveSubstitutionIdx);
				bool ValueChanged;
				// A value that is not exactly one character is cut down to fit the char view. For
				// example, "abc" becomes "a", and a null or empty value becomes "?". A
				// one-character value is left unchanged.
				if (SubstitutionValue.Length != 1)
				{
					ValueChanged = true;
					if (string.IsNullOrEmpty(SubstitutionValue))
					{
						SubstitutionValue = "?";
					}
					else
					{
						SubstitutionValue = ((System.Char) (SubstitutionValue [1 - 1])).ToString();
					}
					
					FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionValue, FActiveSubstitutionIdx, SubstitutionValue, out ValueChanged);
				}
				else
				{
					ValueChanged = false;
				}
				
				bool TypeChanged;
				// The type is always set to ftsbString, because the Char and String radio buttons
				// are two views of one substitution type. RefreshActiveSubstitution picks the Char
				// button again whenever the value is exactly one character long.
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbString, out TypeChanged);
				// A refresh is needed only when the engine changed. It then rechecks the Char
				// button, because the value now has length 1.
				if (ValueChanged || TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
				SubstitutionCharValueEdit.SetFocus();
			}
			
		}
		
		public void SubstitutionTypeStringRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				// No refresh happens when the type was already ftsbString, which is the case when
				// switching from the Char view. The clicked String button stays checked anyway.
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbString, out TypeChanged);
				if (TypeChanged)
				{
					// Forced so that a one-character value stays in the String view instead of
					// flipping back to Char.
					RefreshActiveSubstitution(true);
				}
				
				// Moves focus to the edit that matches the view the user just chose.
				SubstitutionStringValueEdit.SetFocus();
			}
			
		}
		
		public void SubstitutionTypeAutoEndOfLineRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				// The remaining radio buttons each set a fixed substitution type that carries no
				// value of its own. The value edits are cleared on refresh when the type actually
				// changes.
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbAutoEndOfLine, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionTypeXmlCharLessThanRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbXmlCharLessThan, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionTypeXmlCharGreaterThanRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbXmlCharGreaterThan, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionTypeXmlCharAmpersandRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbXmlCharAmpersand, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionTypeXmlCharApostropheRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbXmlCharApostrophe, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionTypeXmlCharQuotationMarkRadioButtonClick(System.Object Sender)
		{
			if (!LoadingControls)
			{
				//local variables
				bool TypeChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionType, FActiveSubstitutionIdx, (object) TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark, out TypeChanged);
				if (TypeChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		public void SubstitutionStringValueEditExit(System.Object Sender)
		{
			SaveSubstitutionStringValueEdit();
		}
		
		public void SubstitutionStringValueEditKeyPress(System.Object Sender, ref char Key)
		{
			if ((int) Key == (int) '\r')
			{
				SaveSubstitutionStringValueEdit();
				Key = '\0';
			}
			
		}
		
		public void CheckBoxClick(System.Object Sender)
		{
			// The guard matters because loading a check box sets Checked from code, which fires
			// this click handler in VCL.
			if (!LoadingControls)
			{
				FBinder.HandleCheckBoxClick(((Borland.Vcl.TCheckBox) (Sender)), 0);
			}
			
		}
		
		public void IntegerEditExit(System.Object Sender)
		{
			FBinder.HandleIntegerEditExit(((Borland.Vcl.TEdit) (Sender)), 0);
		}
		
		public void IntegerEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleIntegerEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, ref Key);
		}
		
		public void StringEditExit(System.Object Sender)
		{
			FBinder.HandleStringEditExit(((Borland.Vcl.TEdit) (Sender)), 0);
		}
		
		public void StringEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleStringEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, ref Key);
		}
		
		public void DesignNewFieldStylesDateTimeEditKeyPress(System.Object Sender, ref char Key)
		{
			// The styles edits pass the default styles of their own type to the binder. Decimal
			// fields use NumberStyles.Currency, Float uses NumberStyles.Float and Integer uses
			// NumberStyles.Integer.
			FBinder.HandleDateTimeStylesEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, DateTimeStyles.None, ref Key);
		}
		
		public void DesignNewFieldStylesDateTimeEditExit(System.Object Sender)
		{
			FBinder.SaveDateTimeStylesEdit(((Borland.Vcl.TEdit) (Sender)), 0, DateTimeStyles.None);
		}
		
		public void DesignNewFieldStylesIntegerEditExit(System.Object Sender)
		{
			FBinder.SaveNumberStylesEdit(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Integer);
		}
		
		public void DesignNewFieldStylesIntegerEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleNumberStylesEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Integer, ref Key);
		}
		
		public void DesignNewFieldStylesFloatEditExit(System.Object Sender)
		{
			FBinder.SaveNumberStylesEdit(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Float);
		}
		
		public void DesignNewFieldStylesFloatEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleNumberStylesEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Float, ref Key);
		}
		
		public void DesignNewFieldStylesDecimalEditExit(System.Object Sender)
		{
			FBinder.SaveNumberStylesEdit(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Currency);
		}
		
		public void DesignNewFieldStylesDecimalEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleNumberStylesEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, NumberStyles.Currency, ref Key);
		}
		
		/// <summary>
		/// Combo changes go straight to the binder. The boxes were bound to their properties in the
		/// constructor through the Prepare*ComboBox calls.
		/// </summary>
		public void ComboBoxChange(System.Object Sender)
		{
			FBinder.HandleComboBoxChange(((Borland.Vcl.TComboBoxEx) (Sender)), 0);
		}
		
		public void DesignNewFieldStylesIntegerButtonClick(System.Object Sender)
		{
			//local variables
			Borland.Vcl.TEdit Ed = DesignNewFieldStylesIntegerEdit;
			NumberStyles DefaultStyles = NumberStyles.Integer;
			string NewTextValue;
			// EditNumberStyles is given the edit's text, the property's current value and the
			// type's default. When it returns true, its text is put into the edit and saved along
			// the same path as leaving the edit, so both routes store the value the same way.
			if (FBinder.EditNumberStyles(this, Ed.Text, (NumberStyles) FBinder.GetPropertyValue(Ed, 0), DefaultStyles, out NewTextValue))
			{
				Ed.Text = NewTextValue;
				FBinder.SaveNumberStylesEdit(Ed, 0, DefaultStyles);
			}
			
		}
		
		public void DesignNewFieldStylesFloatButtonClick(System.Object Sender)
		{
			//local variables
			Borland.Vcl.TEdit Ed = DesignNewFieldStylesFloatEdit;
			NumberStyles DefaultStyles = NumberStyles.Float;
			string NewTextValue;
			if (FBinder.EditNumberStyles(this, Ed.Text, (NumberStyles) FBinder.GetPropertyValue(Ed, 0), DefaultStyles, out NewTextValue))
			{
				Ed.Text = NewTextValue;
				FBinder.SaveNumberStylesEdit(Ed, 0, DefaultStyles);
			}
			
		}
		
		public void DesignNewFieldStylesDecimalButtonClick(System.Object Sender)
		{
			//local variables
			Borland.Vcl.TEdit Ed = DesignNewFieldStylesDecimalEdit;
			NumberStyles DefaultStyles = NumberStyles.Currency;
			string NewTextValue;
			if (FBinder.EditNumberStyles(this, Ed.Text, (NumberStyles) FBinder.GetPropertyValue(Ed, 0), DefaultStyles, out NewTextValue))
			{
				Ed.Text = NewTextValue;
				FBinder.SaveNumberStylesEdit(Ed, 0, DefaultStyles);
			}
			
		}
		
		public void DesignNewFieldStylesDateTimeButtonClick(System.Object Sender)
		{
			//local variables
			Borland.Vcl.TEdit Ed = DesignNewFieldStylesDateTimeEdit;
			DateTimeStyles DefaultStyles = DateTimeStyles.None;
			string NewTextValue;
			// Same flow as the number-style buttons, but it uses the date-time styles binder calls
			// with DateTimeStyles.None as the default.
			if (FBinder.EditDateTimeStyles(this, Ed.Text, (DateTimeStyles) FBinder.GetPropertyValue(Ed, 0), DefaultStyles, out NewTextValue))
			{
				Ed.Text = NewTextValue;
				FBinder.SaveDateTimeStylesEdit(Ed, 0, DefaultStyles);
			}
			
		}
		
		public void DesignNewFieldStylesBooleanEditExit(System.Object Sender)
		{
			FBinder.SaveBooleanStylesEdit(((Borland.Vcl.TEdit) (Sender)), 0, DefaultBooleanStyles);
		}
		
		public void DesignNewFieldStylesBooleanEditKeyPress(System.Object Sender, ref char Key)
		{
			FBinder.HandleBooleanStylesEditKeyPress(((Borland.Vcl.TEdit) (Sender)), 0, DefaultBooleanStyles, ref Key);
		}
		
		public void DesignNewFieldStylesBooleanButtonClick(System.Object Sender)
		{
			//local variables
			Borland.Vcl.TEdit Ed = DesignNewFieldStylesBooleanEdit;
			TBooleanStyles DefaultStyles = DefaultBooleanStyles;
			string NewTextValue;
			// Uses DefaultBooleanStyles, so the dialog, the key handler and the exit handler all
			// share one fallback.
			if (FBinder.EditBooleanStyles(this, Ed.Text, (TBooleanStyles) FBinder.GetPropertyValue(Ed, 0), DefaultStyles, out NewTextValue))
			{
				Ed.Text = NewTextValue;
				FBinder.SaveBooleanStylesEdit(Ed, 0, DefaultStyles);
			}
			
		}
		
		/// <summary>
		/// Called by the engine's refresh-main-controls event once Prepare has hooked it.
		/// </summary>
		internal void HandleRefreshMainEvent()
		{
			Refresh();
		}
		
		/// <summary>
		/// After a parse, only the encoding edit and the declaration controls are reloaded, not the
		/// whole frame. Note that this path does not raise FLoadingControlsCount.
		/// </summary>
		internal void HandleParseEvent()
		{
			(Binder).LoadCharEncodingEdit(EncodingEdit, 0);
			RefreshDeclaration();
		}
		
		/// <summary>
		/// Builds the caption of a button item as the token, then " : ", then a value marker. For
		/// example, token '$' with the string value abc gives $ : "abc", and an auto end-of-line
		/// substitution gives $ : EoL. RefreshSubstitutions relies on the token being the caption's
		/// first character.
		/// </summary>
		internal string CalculateSubstitutionCaption(int idx)
		{
			string Result;
			string NewSubValue;
			Result = FEditEngine.get_SubstitutionToken(idx).ToString() + " : ";
			switch (FEditEngine.get_SubstitutionType(idx))
			{
				case TFieldedTextSubstitutionType.ftsbString:
					// Only string substitutions show their stored value. The other types show a
					// fixed symbol.
					NewSubValue = "\"" + FEditEngine.get_SubstitutionValue(idx) + "\"";
					break;
				
				case TFieldedTextSubstitutionType.ftsbAutoEndOfLine:
					NewSubValue = "EoL";
					break;
				
				case TFieldedTextSubstitutionType.ftsbXmlCharLessThan:
					NewSubValue = "<";
					break;
				
				case TFieldedTextSubstitutionType.ftsbXmlCharGreaterThan:
					NewSubValue = ">";
					break;
				
				case TFieldedTextSubstitutionType.ftsbXmlCharAmpersand:
					// The ampersand is doubled because VCL captions treat a single '&' as an
					// accelerator marker. The doubled form displays as one ampersand.
					NewSubValue = "&&";
					break;
				
				case TFieldedTextSubstitutionType.ftsbXmlCharApostrophe:
					NewSubValue = "'";
					break;
				
				case TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark:
					NewSubValue = "\"";
					break;
				
				default:
					// An unknown type trips the debug assert but still gets a "?" marker, so
					// release builds keep running.
					NewSubValue = "?";
					System.Diagnostics.Debug.Assert(false);
					break;
			}
			
			Result = Result + NewSubValue;
			return Result;
		}
		
		internal void Refresh()
		{
			// Raises the loading count so that check box and radio clicks fired by the loads below
			// do not write back to the engine.
			FLoadingControlsCount++;
			try
			{
				(Binder).LoadCultureEdit(CultureEdit, 0);
				(Binder).LoadCharEncodingEdit(EncodingEdit, 0);
				(Binder).LoadCharEdit(DelimiterCharEdit, 0);
				(Binder).LoadCharEdit(QuoteCharEdit, 0);
				(Binder).LoadCharEdit(CommentCharEdit, 0);
				(Binder).LoadCharEdit(EndOfLineCharEdit, 0);
				(Binder).LoadCharEdit(SubstitutionCharEdit, 0);
				(Binder).LoadCharEdit(HeadingPadCharEdit, 0);
				(Binder).LoadCharEdit(HeadingPadEoFCharEdit, 0);
				(Binder).LoadCharEdit(HeadingTruncateCharEdit, 0);
				(Binder).LoadCheckBox(IgnoreBlankLinesCheckBox, 0);
				(Binder).LoadCheckBox(AllowInQuotesCheckBox, 0);
				(Binder).LoadCheckBox(StuffedEmbeddedQuotesCheckBox, 0);
				(Binder).LoadCheckBox(IgnoreExtraFieldsCheckBox, 0);
				(Binder).LoadCheckBox(HeadingAlwaysWriteOptionalQuoteCheckBox, 0);
				(Binder).LoadCheckBox(HeadingWritePrefixSpaceCheckBox, 0);
				(Binder).LoadCheckBox(SubstitutionsEnabledCheckBox, 0);
				(Binder).LoadIntegerEdit(HeadingLineCountEdit, 0);
				(Binder).LoadIntegerEdit(HeadingMainLineIndexEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldFalseTextEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldTrueTextEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldFormatIntegerEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldFormatFloatEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldFormatDecimalEdit, 0);
				(Binder).LoadStringEdit(DesignNewFieldFormatDateTimeEdit, 0);
				(Binder).LoadBooleanStylesEdit(DesignNewFieldStylesBooleanEdit, 0);
				(Binder).LoadNumberStylesEdit(DesignNewFieldStylesIntegerEdit, 0);
				(Binder).LoadNumberStylesEdit(DesignNewFieldStylesFloatEdit, 0);
				(Binder).LoadNumberStylesEdit(DesignNewFieldStylesDecimalEdit, 0);
				(Binder).LoadDateTimeStylesEdit(DesignNewFieldStylesDateTimeEdit, 0);
				(Binder).LoadComboBox(EndOfLineTypeComboBox, 0);
				(Binder).LoadComboBox(EndOfLineAutoWriteComboBox, 0);
				(Binder).LoadComboBox(HeadingConstraintComboBox, 0);
				(Binder).LoadComboBox(HeadingQuotedTypeComboBox, 0);
				(Binder).LoadComboBox(HeadingPadAlignmentComboBox, 0);
				(Binder).LoadComboBox(HeadingPadCharTypeComboBox, 0);
				(Binder).LoadComboBox(HeadingTruncateTypeComboBox, 0);
				// These run inside the loading window as well, so the declaration check box and
				// the substitution radio buttons are loaded without side effects.
				RefreshDeclaration();
				RefreshSubstitutions();
			}
			finally
			{
				// The finally block lowers the count even if a load throws, so handlers are not
				// left disabled for good.
				FLoadingControlsCount--;
			}
			
		}
		
		/// <summary>
		/// The declared flag, the meta reference type and the meta reference text are loaded
		/// together. They are also reloaded alone after a parse.
		/// </summary>
		internal void RefreshDeclaration()
		{
			(Binder).LoadCheckBox(DeclaredCheckBox, 0);
			(Binder).LoadComboBox(MetaReferenceTypeComboBox, 0);
			(Binder).LoadStringEdit(MetaReferenceEdit, 0);
		}
		
		internal void RefreshSubstitutions()
		{
			//local variables
			int i;
			int stop;
			Borland.Vcl.TGrpButtonItem gi;
			// The selection is remembered by token rather than by index, because a refresh can
			// remove or reorder entries, or follow a meta that has replaced them all. The token is
			// read from the active button item's caption, which starts with it, before the button
			// items are rebuilt.
			char ActiveToken;
			if (FActiveSubstitutionIdx < 0)
			{
				ActiveToken = '\0';
			}
			else
			{
				// A nonempty caption is assumed here, because its first character is indexed
				// directly.
				ActiveToken = (SubstitutionsButtonGroup.Items)[FActiveSubstitutionIdx].Caption[1 - 1];
			}
			
			// Rebuilds the button items in place. Existing items are reused, missing ones are
			// appended, and extra ones are deleted from the end. For example, with 3 items and 2
			// engine entries, items 0 and 1 get new captions and item 2 is deleted.
			unchecked
			{
				stop = FEditEngine.SubstitutionCount - 1;
				for (i = 0; i <= stop; i ++)
				{
					if (i < (SubstitutionsButtonGroup.Items).Count)
					{
						gi = (SubstitutionsButtonGroup.Items)[i];
					}
					else
					{
						gi = (SubstitutionsButtonGroup.Items).Add();
					}
					
					gi.Caption = CalculateSubstitutionCaption(i);
				}
				
				stop = FEditEngine.SubstitutionCount;
				// Deletes backwards so that the indexes still to be visited do not shift.
				for (i = (SubstitutionsButtonGroup.Items).Count - 1; i >= stop; i --)
				{
					(SubstitutionsButtonGroup.Items).Delete(i);
				}
				
			}
			
			if (FActiveSubstitutionIdx < 0)
			{
				SelectSubstitution(-1);
			}
			else
			{
				// If no entry still has the remembered token, SelectSubstitution(char) gets -1 and
				// the selection is cleared. If several entries share the token, the first one is
				// chosen.
				SelectSubstitution(ActiveToken);
			}
			
		}
		
		internal void RefreshActiveSubstitution(bool forceStringOverChar = false)
		{
			//local variables
			bool ActiveSub = FActiveSubstitutionIdx >= 0;
			// Enabling is done outside the loading window because it does not fire click handlers.
			// Every substitution input is disabled while nothing is selected.
			SubstitutionTokenEdit.Enabled = ActiveSub;
			SubstitutionCharValueEdit.Enabled = ActiveSub;
			SubstitutionStringValueEdit.Enabled = ActiveSub;
			SubstitutionTypeCharRadioButton.Enabled = ActiveSub;
			SubstitutionTypeStringRadioButton.Enabled = ActiveSub;
			SubstitutionTypeAutoEndOfLineRadioButton.Enabled = ActiveSub;
			SubstitutionTypeXmlCharLessThanRadioButton.Enabled = ActiveSub;
			SubstitutionTypeXmlCharGreaterThanRadioButton.Enabled = ActiveSub;
			SubstitutionTypeXmlCharAmpersandRadioButton.Enabled = ActiveSub;
			SubstitutionTypeXmlCharApostropheRadioButton.Enabled = ActiveSub;
			SubstitutionTypeXmlCharQuotationMarkRadioButton.Enabled = ActiveSub;
			// Loading guard for the Checked assignments below, which would otherwise run the radio
			// click handlers and write to the engine.
			FLoadingControlsCount++;
			try
			{
				if (!ActiveSub)
				{
					// With nothing selected, the button group highlight, both value edits, the
					// token and every radio button are cleared.
					SubstitutionsButtonGroup.ItemIndex = -1;
					FBinder.ClearEdit(SubstitutionTokenEdit);
					FBinder.ClearEdit(SubstitutionCharValueEdit);
					SubstitutionStringValueEdit.Text = "";
					SubstitutionTypeCharRadioButton.Checked = false;
					SubstitutionTypeStringRadioButton.Checked = false;
					SubstitutionTypeAutoEndOfLineRadioButton.Checked = false;
					SubstitutionTypeXmlCharLessThanRadioButton.Checked = false;
					SubstitutionTypeXmlCharGreaterThanRadioButton.Checked = false;
					SubstitutionTypeXmlCharAmpersandRadioButton.Checked = false;
					SubstitutionTypeXmlCharApostropheRadioButton.Checked = false;
					SubstitutionTypeXmlCharQuotationMarkRadioButton.Checked = false;
				}
				else
				{
					//local variables
					TFieldedTextSubstitutionType ActiveSubType = FEditEngine.get_SubstitutionType(FActiveSubstitutionIdx);
					string ActiveSubValue = FEditEngine.get_SubstitutionValue(FActiveSubstitutionIdx);
					FBinder.LoadCharEdit(SubstitutionTokenEdit, 0, FEditEngine.get_SubstitutionToken(FActiveSubstitutionIdx));
					switch (ActiveSubType)
					{
						case TFieldedTextSubstitutionType.ftsbString:
							// A string substitution is shown in the Char view exactly when its
							// value is one character long, unless the caller forces the String
							// view. For example, "x" goes to Char and "xy" goes to String.
							if (ActiveSubValue != null && ActiveSubValue.Length == 1 && !forceStringOverChar)
							{
								SubstitutionTypeCharRadioButton.Checked = true;
							}
							else
							{
								SubstitutionTypeStringRadioButton.Checked = true;
							}
							
							break;
						
						case TFieldedTextSubstitutionType.ftsbAutoEndOfLine:
							SubstitutionTypeAutoEndOfLineRadioButton.Checked = true;
							break;
						
						case TFieldedTextSubstitutionType.ftsbXmlCharLessThan:
							SubstitutionTypeXmlCharLessThanRadioButton.Checked = true;
							break;
						
						case TFieldedTextSubstitutionType.ftsbXmlCharGreaterThan:
							SubstitutionTypeXmlCharGreaterThanRadioButton.Checked = true;
							break;
						
						case TFieldedTextSubstitutionType.ftsbXmlCharAmpersand:
							SubstitutionTypeXmlCharAmpersandRadioButton.Checked = true;
							break;
						
						case TFieldedTextSubstitutionType.ftsbXmlCharApostrophe:
							SubstitutionTypeXmlCharApostropheRadioButton.Checked = true;
							break;
						
						case TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark:
							SubstitutionTypeXmlCharQuotationMarkRadioButton.Checked = true;
							break;
						
						default:
							System.Diagnostics.Debug.Assert(false);
							break;
					}
					
					// Value edits are filled only for string substitutions. The char edit shows
					// the first character, or is cleared when the value is empty.
					if (ActiveSubType != TFieldedTextSubstitutionType.ftsbString)
					{
						SubstitutionStringValueEdit.Text = "";
						FBinder.ClearEdit(SubstitutionCharValueEdit);
					}
					else
					{
						SubstitutionStringValueEdit.Text = ActiveSubValue;
						if (string.IsNullOrEmpty(ActiveSubValue))
						{
							FBinder.ClearEdit(SubstitutionCharValueEdit);
						}
						else
						{
							FBinder.LoadCharEdit(SubstitutionCharValueEdit, 0, ActiveSubValue [1 - 1]);
						}
						
					}
					
					((TGrpButtonItem) ((SubstitutionsButtonGroup.Items)[FActiveSubstitutionIdx])).Caption = CalculateSubstitutionCaption(FActiveSubstitutionIdx);
				}
				
			}
			finally
			{
				FLoadingControlsCount--;
			}
			
		}
		
		internal void SelectSubstitution(int idx)
		{
			// Sets the button highlight and the active index before refreshing, because
			// RefreshActiveSubstitution reads FActiveSubstitutionIdx. Passing -1 clears the
			// editor.
			SubstitutionsButtonGroup.ItemIndex = idx;
			FActiveSubstitutionIdx = idx;
			RefreshActiveSubstitution();
		}
		
		/// <summary>
		/// Linear search by token. The first match wins, and no match selects -1.
		/// </summary>
		internal void SelectSubstitution(char token)
		{
			//local variables
			int i;
			int stop;
			int idx = -1;
			unchecked
			{
				stop = FEditEngine.SubstitutionCount - 1;
				for (i = 0; i <= stop; i ++)
				{
					if (FEditEngine.get_SubstitutionToken(i) == token)
					{
						idx = i;
						break;
					}
					
				}
				
			}
			
			SelectSubstitution(idx);
		}
		
		internal void SaveSubstitutionTokenEdit()
		{
			char NewCharValue;
			// Continues only when the binder accepts the edit's text as a char and hands back the
			// new value.
			if (FBinder.SaveCharEdit(SubstitutionTokenEdit, out NewCharValue))
			{
				bool TokenChanged;
				// The token is written to the active entry. A refresh follows only on change, and
				// it also updates the caption, which begins with the token.
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionToken, FActiveSubstitutionIdx, (object) NewCharValue, out TokenChanged);
				if (TokenChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		internal void SaveSubstitutionStringValueEdit()
		{
			bool ValueChanged;
			// The whole text is stored, including one-character and empty strings.
			FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionValue, FActiveSubstitutionIdx, SubstitutionStringValueEdit.Text, out ValueChanged);
			if (ValueChanged)
			{
				// Forced so that typing a single character in the string edit keeps the String
				// view selected.
				RefreshActiveSubstitution(true);
			}
			
		}
		
		internal void SaveSubstitutionCharValueEdit()
		{
			char NewCharValue;
			// The char edit stores its value as a one-character string. The unforced refresh that
			// follows leaves the Char view selected.
			if (FBinder.SaveCharEdit(SubstitutionCharValueEdit, out NewCharValue))
			{
				string NewStringValue = NewCharValue.ToString();
				bool ValueChanged;
				FBinder.SetPropertyValue(TBinder.TPropertyId.piSubstitutionValue, FActiveSubstitutionIdx, NewStringValue, out ValueChanged);
				if (ValueChanged)
				{
					RefreshActiveSubstitution();
				}
				
			}
			
		}
		
		
		internal bool GetLoadingControls()
		{
			// True while any Refresh or RefreshActiveSubstitution call is running. Nested calls
			// keep it true until the outermost one ends.
			return FLoadingControlsCount != 0;
		}
		
		internal bool LoadingControls
		{
			get
			{
				return GetLoadingControls();
			}
			
		}
		
		protected internal override int GetInitialHeight()
		{
			// The height runs from the bottom of the first tab to the bottom of the boolean-styles
			// edit, plus a small constant, so the layout is sized to that edit.
			return unchecked(PageControl.TabRect(0).Bottom + DesignNewFieldStylesBooleanEdit.Top + DesignNewFieldStylesBooleanEdit.Height + 6);
		}
		
		protected internal override int GetInitialWidth()
		{
			// The width runs to the right edge of the file note label, plus a small constant.
			return unchecked(FileNoteLabel.Left + FileNoteLabel.Width + 9);
		}
		
		public override void Prepare(TEditEngine myEditEngine, TBinder myBinder)
		{
			// FEditEngine is used only after base.Prepare has run with the engine passed in.
			base.Prepare(myEditEngine, myBinder);
			FEditEngine.RefreshMainControlsEvent += new TMetaRefreshControlsEvent(HandleRefreshMainEvent);
			FEditEngine.ParseEvent += new TParseEvent(HandleParseEvent);
		}
		
		public override void Unprepare()
		{
			// The handlers are removed with new delegates, which works because delegates compare
			// equal by target and method. They are removed before base.Unprepare runs.
			FEditEngine.RefreshMainControlsEvent -= new TMetaRefreshControlsEvent(HandleRefreshMainEvent);
			FEditEngine.ParseEvent -= new TParseEvent(HandleParseEvent);
			base.Unprepare();
		}
		
		public TMainPropertiesFrame(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			// Opens on the main tab. Each Tag pairs a control with the property id that the
			// binder's generic load and save handlers look up, because those handlers are given
			// only the control.
			PageControl.ActivePage = MainTabSheet;
			CultureEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piCultureName);
			EncodingEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piCharEncodingName);
			DelimiterCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDelimiterChar);
			QuoteCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piQuoteChar);
			CommentCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piLineCommentChar);
			EndOfLineCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piEndOfLineChar);
			SubstitutionCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSubstitutionChar);
			HeadingPadCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingPadChar);
			HeadingPadEoFCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingEndOfValueChar);
			HeadingTruncateCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingTruncateChar);
			IgnoreBlankLinesCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piIgnoreBlankLines);
			AllowInQuotesCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piAllowEndOfLineInQuotes);
			StuffedEmbeddedQuotesCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piStuffedEmbeddedQuotes);
			IgnoreExtraFieldsCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piIgnoreExtraChars);
			HeadingWritePrefixSpaceCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingWritePrefixSpace);
			HeadingAlwaysWriteOptionalQuoteCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingAlwaysWriteOptionalQuote);
			SubstitutionsEnabledCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSubstitutionsEnabled);
			DeclaredCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDeclared);
			HeadingLineCountEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piHeadingLineCount);
			HeadingMainLineIndexEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piMainHeadingLineIndex);
			SubstitutionCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSubstitutionChar);
			SubstitutionTokenEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSubstitutionToken);
			SubstitutionCharValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piSubstitutionValue);
			DesignNewFieldFalseTextEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewBooleanFieldFalseText);
			DesignNewFieldTrueTextEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewBooleanFieldTrueText);
			DesignNewFieldFormatIntegerEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewIntegerFieldFormat);
			DesignNewFieldFormatFloatEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewFloatFieldFormat);
			DesignNewFieldFormatDecimalEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewDecimalFieldFormat);
			DesignNewFieldFormatDateTimeEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewDateTimeFieldFormat);
			DesignNewFieldStylesBooleanEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewBooleanFieldStyles);
			DesignNewFieldStylesIntegerEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewIntegerFieldStyles);
			DesignNewFieldStylesFloatEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewFloatFieldStyles);
			DesignNewFieldStylesDecimalEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewDecimalFieldStyles);
			DesignNewFieldStylesDateTimeEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNewDateTimeFieldStyles);
			// Combo boxes are bound through the binder's Prepare calls rather than by a Tag
			// assignment here.
			TBinder.PrepareEndOfLineTypeComboBox(TBinder.u.fs, EndOfLineTypeComboBox, TBinder.TPropertyId.piEndOfLineType);
			TBinder.PrepareEndOfLineAutoWriteTypeComboBox(TBinder.u.fs, EndOfLineAutoWriteComboBox, TBinder.TPropertyId.piEndOfLineAutoWriteType);
			TBinder.PrepareHeadingConstraintComboBox(TBinder.u.fs, HeadingConstraintComboBox, TBinder.TPropertyId.piHeadingConstraint);
			TBinder.PrepareQuotedTypeComboBox(TBinder.u.fs, HeadingQuotedTypeComboBox, TBinder.TPropertyId.piHeadingQuotedType);
			TBinder.PreparePadAlignmentComboBox(TBinder.u.fs, HeadingPadAlignmentComboBox, TBinder.TPropertyId.piHeadingPadAlignment);
			TBinder.PreparePadCharTypeComboBox(TBinder.u.fs, HeadingPadCharTypeComboBox, TBinder.TPropertyId.piHeadingPadCharType);
			TBinder.PrepareTruncateTypeComboBox(TBinder.u.fs, HeadingTruncateTypeComboBox, TBinder.TPropertyId.piHeadingTruncateType);
			TBinder.PrepareMetaReferenceTypeComboBox(TBinder.u.fs, MetaReferenceTypeComboBox, TBinder.TPropertyId.piMetaReferenceType);
			MetaReferenceEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piMetaReference);
			// Starts with no substitution selected, so RefreshSubstitutions clears the editor on
			// the first Refresh.
			FActiveSubstitutionIdx = -1;
		}
	}
}
