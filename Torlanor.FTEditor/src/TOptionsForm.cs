/*
 * Shows the editor's settings in a modal dialog and writes them back only when the user confirms.
 * On creation, Initialise fills the combo boxes and the colour-item buttons, and then Load copies
 * the values of Configuration.Self into the controls and into working fields: the fonts, the
 * colour items, the resolved colours and the source choice for new or opened text. While the
 * dialog is open, handlers check integer, culture and encoding edits, paint failures in the error
 * colour, and count them in FErrorCount; a non-zero count disables OkAction. Colour edits pass
 * through SaveColor into FColorItems and come back through LoadColor, so the example memo shows
 * the resolved result. FLoadingControlsCount stops change handlers from reacting while code is
 * setting controls. FormClose calls Save only after OkActionExecute has set FOk.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using System.Xml;
using Torlanor.FTEditor.Units;

namespace Torlanor.FTEditor
{
    [TUnitName("Torlanor.FTEditor.OptionsForm")]
    public class TOptionsForm : TForm 
    {
		#region Controls

		public TPanel BottomPanel;
		public TPageControl PageControl;
		public TTabSheet MetaTabSheet;
		public TLabel MetaIndentationLabel;
		public TLabel MetaIndentCharLabel;
		public TLabel EmbeddedMetaMarginLabel;
		public TCheckBox IgnoreDeclaredMetaCheckBox;
		public TCheckBox IndentMetaXmlCheckBox;
		public TEdit MetaIndentationEdit;
		public TEdit EmbeddedMetaMarginEdit;
		public TButton OkButton;
		public TButton CancelButton;
		public TTabSheet ControlsTabSheet;
		public TComboBoxEx DefaultNonViewableCharacterFormatComboBox;
		public TLabel DefaultNonViewableCharacterFormatLabel;
		public TLabel DisplayCultureLabel;
		public TComboBoxEx DisplayCultureComboBox;
		public TEdit NamedDisplayCultureEdit;
		public TLabel DisplayEncodingLabel;
		public TComboBoxEx DisplayEncodingComboBox;
		public TEdit NamedDisplayEncodingEdit;
		public TCheckBox SaveDesignOnlyMetaCheckBox;
		public TCheckBox SaveMetaWithExplicitIndicesCheckBox;
		public TCheckBox ResetMetaForNewOpenTextCheckBox;
		public TActionList ActionList;
		public TAction OkAction;
		public TComboBoxEx MetaIndentCharComboBox;
		public TTabSheet TextTabSheet;
		public TTabSheet GridTabSheet;
		public TTabSheet ColoursTabSheet;
		public TButtonGroup ColoursButtonGroup;
		public TPanel ColoursPropertyPanel;
		public TLabel ColourItemLabel;
		public TLabel ColourBackgroundLabel;
		public TLabel ColourFontLabel;
		public TColorBox BackgroundColorBox;
		public TColorBox FontColorBox;
		public TLabel ColourFontStyleLabel;
		public TButton GridFontSelectButton;
		public TFontDialog FontDialog;
		public TCheckBox ColourBoldFontStyleCheckBox;
		public TCheckBox ColourItalicFontStyleCheckBox;
		public TCheckBox ColourUnderlineFontStyleCheckBox;
		public TCheckBox ColourStrikeOutFontStyleCheckBox;
		public TMemo ColourExampleMemo;
		public TPanel ColoursLeftPanel;
		public TPanel ColoursLeftBottomPanel;
		public TButton ColoursLoadSchemeButton;
		public TButton ColoursSaveSchemeButton;
		public TEdit GridFontExampleEdit;
		public TButton GridFontResetButton;
		public TGroupBox FontGroupBox;
		public TGroupBox TextFontGroupBox;
		public TButton TextFontSelectButton;
		public TButton TextFontResetButton;
		public TMemo TextFontExampleMemo;
		public TCheckBox GridHorizontalLinesVisibleCheckBox;
		public TCheckBox GridVerticalLinesVisibleCheckBox;
		public TCheckBox GridShowFieldNamesIfNoFixedHeadingRowsCheckBox;
		public TCheckBox FixedHeadingRowsCheckBox;
		public TGroupBox GridRowHeightGroupBox;
		public TRadioButton GridRowHeightAutoRadioButton;
		public TRadioButton GridRowHeightManualRadioButton;
		public TEdit GridRowHeightEdit;
		public TCheckBox GridTrackMouseCheckBox;
		public TCheckBox GridTrackCursorCheckBox;
		public TCheckBox TextTrackCursorCheckBox;
		public TCheckBox TextTrackMouseCheckBox;
		public TCheckBox ColorTextCheckBox;
		public TTabSheet OtherTabSheet;
		public TCheckBox NumberFromZeroCheckBox;
		public TGroupBox SourceOnNewOpenTextGroupBox;
		public TRadioButton CurrentSourceRadioButton;
		public TRadioButton AllReadOnlySourceRadioButton;
		public TRadioButton TextSourceRadioButton;
		public TCheckBox TextSourceLatchedCheckBox;
		public TRadioButton GridSourceRadioButton;
		public TCheckBox GridSourceLatchedCheckBox;
		public TCheckBox WrapTextCheckBox;
		public TLabel GridNullTextLabel;
		public TEdit GridNullTextEdit;
		public TLabel GridRowHeightPixelsLabel;
		public TLabel SourceOnNewOpenTextNoteLabel;

		#endregion

		#region Private Fields

		/// <summary>
		/// Set to true only by OkActionExecute. FormClose reads it to decide whether Save runs, so
		/// any other way of closing leaves the configuration unchanged.
		/// </summary>
		internal bool FOk;

		/// <summary>
		/// Number of controls now painted in the error colour. SetControlError raises it,
		/// ClearControlError lowers it, and ClearErrors sets it to zero. OkActionUpdate enables OK
		/// only while it is zero.
		/// </summary>
		internal int FErrorCount;

		/// <summary>
		/// Working text font, created in Initialise and filled by Assign in Load. The example
		/// memo's Font is pointed at this object, and Save hands it to the configuration.
		/// </summary>
		internal TFont FTextFont;

		/// <summary>
		/// Working grid font, handled the same way as FTextFont. CalculateGridRowHeight also uses
		/// it to work out the automatic row height.
		/// </summary>
		internal TFont FGridFont;

		/// <summary>
		/// Working colour items, replaced by a new instance in each Load. LoadColor reads from it,
		/// SaveColor writes to it, and the scheme buttons load it or save from it.
		/// </summary>
		internal TColorItems FColorItems;

		/// <summary>
		/// Current source choice. The radio and latch handlers change it first and then call
		/// LoadSourceOnNewOpenText, which makes the controls match it; Save writes it to the
		/// configuration.
		/// </summary>
		internal TSourceOnNewOpenText FSourceOnNewOpenText;

		/// <summary>
		/// The colour item whose values the colour controls show now. SaveColor writes the controls
		/// back to this id, so LoadColor must have set it before SaveColor runs.
		/// </summary>
		internal TColorItemId FLoadedColorItemId;

		/// <summary>
		/// Nesting counter for code-driven control updates. While it is above zero, LoadingControls
		/// is true and the guarded handlers do nothing. Every increment is paired with a decrement
		/// in a finally block, so nested sections (Load calling LoadColor) still end at zero.
		/// </summary>
		internal int FLoadingControlsCount;

		#endregion

		#region Internal Fields

		/// <summary>
		/// Resolved colours, refreshed by copying all 39 entries of FColorItems.Resolve() after
		/// each colour change. LoadColor indexes it by an item's example resolved colour id to
		/// paint the example memo and the colour boxes' default colours.
		/// </summary>
		internal TResolvedColor[] FResolvedColors = new TResolvedColor[39];

		#endregion
		#region Public Methods
		#region Constructors

		public TOptionsForm(System.ComponentModel.Component AOwner)
			: 
			base(AOwner)
		{
		}


		[TIdentifier("CreateNew")]
		public TOptionsForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)]int Dummy, [In, DefaultParameterValue(default(TCustomForm.__n0be0df517a220723ab663310))] TCustomForm.__n0be0df517a220723ab663310 c)
			: 
			base(AOwner, Dummy, c)
		{
			// Gives this constructor path the 39-entry array that Load, SaveColor and the scheme
			// loader copy into.
			FResolvedColors = new TResolvedColor[39];
		}


		#endregion

		/// <summary>
		/// The data object is what FindComboBoxItem and GetComboBoxItemData later compare and
		/// return; the caption is for display only.
		/// </summary>
		private static void  AddComboBoxItem(TComboBoxEx comboBox, String caption, Object data)
		{
			comboBox.ItemsEx.AddItem(caption, -1, -1, -1, -1, data);
		}

		/// <summary>
		/// Does a linear search that compares each item's data with Equals, so boxed enum and char
		/// values match by value, and a match also needs the same type. It returns the first
		/// matching index, or -1 when the list is empty or nothing matches. Example: dcFile in
		/// DisplayCultureComboBox returns 1, because it was added second in Initialise.
		/// </summary>
		private static int  FindComboBoxItem(TComboBoxEx comboBox, Object data)
		{
			int result = 0;
			int index = 0, count = 0;

			result = -1;
			// count starts as the last index and is raised to the item count, so the do-while
			// stops after the last item. With an empty list count is -1, and the guard skips the
			// loop.
			count = ((comboBox.ItemsEx.Count) - (1));
			index = 0;
			if (count >= index)
			{
				count ++;
				do 
				{
					if (comboBox.ItemsEx.get_Items(index).Data.Equals(data))
					{
						result = index;
						break;
					}
					index ++;
				} while(index != count);
			}

			return result;
		}

		/// <summary>
		/// Returns the data of the selected item, or null when ItemIndex is negative because
		/// nothing is selected.
		/// </summary>
		private static Object  GetComboBoxItemData(TComboBoxEx comboBox)
		{
			Object result = null;
			int index = 0;

			index = comboBox.ItemIndex;
			if (index < 0)
				result = null;
			else
				result = comboBox.ItemsEx.get_Items(index).Data;

			return result;
		}

		/// <summary>
		/// Checks an integer edit when focus leaves it, using Sender as the edit, so one handler
		/// can serve several edits.
		/// </summary>
		public void  IntegerEditExit(Object Sender)
		{
			TEdit integerEdit = (TEdit)Sender;

			CheckIntegerEdit(integerEdit);
		}

		/// <summary>
		/// Pressing Enter checks the edit at once. Setting Key to '\0' swallows the carriage return
		/// so the edit does no default handling of it.
		/// </summary>
		public void  IntegerEditKeyPress(Object Sender, ref char Key)
		{
			TEdit integerEdit = (TEdit)Sender;

			if (Key == '\r')
			{
				CheckIntegerEdit(integerEdit);
				Key = '\0';
			}
		}

		/// <summary>
		/// FOk is set before ModalResult closes the form, so FormClose sees it and saves.
		/// </summary>
		public void  OkActionExecute(Object Sender)
		{
			FOk = true;
			ModalResult = TModalResult.mrOk;
		}

		/// <summary>
		/// Runs on each action update cycle, so OK becomes enabled again as soon as the last error
		/// clears.
		/// </summary>
		public void  OkActionUpdate(Object Sender)
		{
			OkAction.Enabled = FErrorCount == 0;
		}

		public void  FormClose(Object Sender, ref TCloseAction Action)
		{
			if (FOk)
				Save();
		}

		/// <summary>
		/// Initialise must run first, because Load looks up the combo items and colour buttons it
		/// adds and assigns into the fonts it creates.
		/// </summary>
		public void  FormCreate(Object Sender)
		{
			Initialise();
			Load();
		}

		public void  NamedDisplayCultureEditExit(Object Sender)
		{
			CheckCultureEdit((TEdit)Sender);
		}

		public void  NamedDisplayCultureEditKeyPress(Object Sender, ref char Key)
		{
			if (Key == '\r')
			{
				CheckCultureEdit((TEdit)Sender);
				Key = '\0';
			}
		}

		public void NamedDisplayEncodingEditExit(Object Sender)
		{
			CheckEncodingEdit((TEdit)Sender);
		}

		public void NamedDisplayEncodingEditKeyPress(Object Sender, ref char Key)
		{
			if (Key == '\r')
			{
				CheckEncodingEdit((TEdit)Sender);
				Key = '\0';
			}
		}

		/// <summary>
		/// Ignored while LoadColor is filling the controls. Otherwise it writes the controls into
		/// FColorItems, re-resolves the colours, and reloads the same item so the example memo and
		/// default colours show the change.
		/// </summary>
		public void ColorBoxChange(Object Sender)
		{
			if (!LoadingControls)
			{
				SaveColor();
				LoadColor();
			}
		}

		public void  ColoursButtonGroupButtonClicked(Object Sender, int Index)
		{
			// SaveColor must come before LoadColor: it writes to FLoadedColorItemId, which
			// LoadColor then moves to the clicked item.
			SaveColor();
			LoadColor((TColorItemId) ColoursButtonGroup.Items.get_Items(Index).Data);
		}

		/// <summary>
		/// If the default scheme is chosen, the items are reset; otherwise the named scheme is
		/// read, and a null result shows an error dialog and leaves the items as they were. Both
		/// success paths re-resolve and show the current item again. Release in finally disposes of
		/// the chooser even if loading throws.
		/// </summary>
		public void  ColoursLoadSchemeButtonClick(Object Sender)
		{
			TColorSchemaForm form = new TColorSchemaForm(this);
			try
			{
				form.Mode = TLoadSaveMode.lsLoad;
				if (form.ShowModal() == (int) TModalResult.mrOk)
					if (form.SelectedDefault)
					{
						FColorItems.Reset();
						System.Array.Copy(FColorItems.Resolve(), FResolvedColors, 39);
						LoadColor();
					}
					else
					{
						TColorScheme schema = TColorScheme.CreateFromFile(TColorScheme.TMetaClass.Instance, form.SelectedSchemeName);
						if (schema == null)
							Borland.Vcl.Units.Dialogs.MessageDlg("Could not load Color Scheme: \"" + form.SelectedSchemeName + '\"', TMsgDlgType.mtError, (TMsgDlgButtons) (1 << (int) TMsgDlgBtn.mbOK), 0);
						else
						{
							FColorItems.LoadFromScheme(schema);
							System.Array.Copy(FColorItems.Resolve(), FResolvedColors, 39);
							LoadColor();
						}
					}
			}
			finally
			{
				form.Release();
			}
		}

		/// <summary>
		/// Choosing the default entry saves nothing. The scheme is built from the working values,
		/// which already hold edits pushed by ColorBoxChange and ColorFontStyleCheckBoxClick.
		/// </summary>
		public void  ColoursSaveSchemeButtonClick(Object Sender)
		{
			TColorSchemaForm form = new TColorSchemaForm(this);
			try
			{
				form.Mode = TLoadSaveMode.lsSave;
				if ((form.ShowModal() == (int) TModalResult.mrOk) && (!form.SelectedDefault))
				{
					TColorScheme schema = new TColorScheme(form.SelectedSchemeName, FColorItems.Values);
					schema.SaveToFile();
				}
			}
			finally
			{
				form.Release();
			}
		}

		/// <summary>
		/// Moving through the buttons with the keyboard can change ItemIndex without a
		/// ButtonClicked, so the item is reloaded when the selection differs from the one shown. No
		/// SaveColor is needed, because colour edits are saved as they happen.
		/// </summary>
		public void  ColoursButtonGroupKeyDown(Object Sender, ref ushort Key, TShiftState Shift)
		{
			int index = 0;

			index = ColoursButtonGroup.ItemIndex;
			if ((TColorItemId)ColoursButtonGroup.Items.get_Items(index).Data != FLoadedColorItemId)
				LoadColor();
		}

		public void  TextFontSelectButtonClick(Object Sender)
		{
			SelectFont(ref FTextFont, TextFontExampleMemo);
		}

		public void GridFontSelectButtonClick(Object Sender)
		{
			SelectFont(ref FGridFont, GridFontExampleEdit);
		}

		/// <summary>
		/// Assign copies the default into the existing working font object, so Save still passes
		/// the same instance. The example control's Font is set again so it shows the reset.
		/// </summary>
		public void TextFontResetButtonClick(Object Sender)
		{
			FTextFont.Assign(TConfiguration.CreateDefaultTextFont());
			TextFontExampleMemo.Font = FTextFont;
		}

		public void GridFontResetButtonClick(Object Sender)
		{
			FGridFont.Assign(TConfiguration.CreateDefaultGridFont());
			GridFontExampleEdit.Font = FGridFont;
		}

		public void ColorFontStyleCheckBoxClick(Object Sender)
		{
			if (!LoadingControls)
			{
				SaveColor();
				LoadColor();
			}
		}

		/// <summary>
		/// Each source handler changes the state and then calls LoadSourceOnNewOpenText to set
		/// every radio and latch box to match it. The LoadingControls guard keeps those code-driven
		/// Checked changes from re-entering these handlers.
		/// </summary>
		public void CurrentSourceRadioButtonClick(Object Sender)
		{
			if (!LoadingControls)
			{
				FSourceOnNewOpenText = TSourceOnNewOpenText.soCurrent;
				LoadSourceOnNewOpenText();
			}
		}

		public void AllReadOnlySourceRadioButtonClick(Object Sender)
		{
			if (!LoadingControls)
			{
				FSourceOnNewOpenText = TSourceOnNewOpenText.soReadOnly;
				LoadSourceOnNewOpenText();
			}
		}

		public void TextSourceRadioButtonClick(Object Sender)
		{
			if (!LoadingControls)
			{
				// Keeps soTextLocked if text is already the source, so clicking Text again does
				// not drop the latch. Any other state becomes soText; for example, soGridLocked
				// becomes soText and both latch boxes end up unchecked.
				switch (FSourceOnNewOpenText)
				{
					case TSourceOnNewOpenText.soText:
					case TSourceOnNewOpenText.soTextLocked:
						break;
					default:
						FSourceOnNewOpenText = TSourceOnNewOpenText.soText;
						break;
				}
				LoadSourceOnNewOpenText();
			}
		}

		public void GridSourceRadioButtonClick(Object Sender)
		{
			if (!LoadingControls)
			{
				switch (FSourceOnNewOpenText)
				{
					case TSourceOnNewOpenText.soGrid:
					case TSourceOnNewOpenText.soGridLocked:
						break;
					default:
						FSourceOnNewOpenText = TSourceOnNewOpenText.soGrid;
						break;
				}
				LoadSourceOnNewOpenText();
			}
		}

		public void TextSourceLatchedCheckBoxClick(Object Sender)
		{
			if (!LoadingControls)
			{
				// Checking the latch forces soTextLocked from any state, which also moves the
				// radio to Text; for example, soCurrent becomes soTextLocked. Unchecking lowers
				// the state only from soTextLocked to soText.
				if (TextSourceLatchedCheckBox.Checked)
					FSourceOnNewOpenText = TSourceOnNewOpenText.soTextLocked;
				else
					if (FSourceOnNewOpenText == TSourceOnNewOpenText.soTextLocked)
					FSourceOnNewOpenText = TSourceOnNewOpenText.soText;
				LoadSourceOnNewOpenText();
			}
		}

		public void GridSourceLatchedCheckBoxClick(Object Sender)
		{
			if (!LoadingControls)
			{
				// Same rule as the text latch: checking forces soGridLocked, and unchecking lowers
				// only soGridLocked to soGrid.
				if (GridSourceLatchedCheckBox.Checked)
					FSourceOnNewOpenText = TSourceOnNewOpenText.soGridLocked;
				else
					if (FSourceOnNewOpenText == TSourceOnNewOpenText.soGridLocked)
					FSourceOnNewOpenText = TSourceOnNewOpenText.soGrid;
				LoadSourceOnNewOpenText();
			}
		}

		/// <summary>
		/// Enter re-checks the height and resizes the example edit, then swallows the keystroke.
		/// </summary>
		public void  GridRowHeightEditKeyPress(Object Sender, ref char Key)
		{
			if (Key == '\r')
			{
				CalculateGridRowHeight();
				Key = '\0';
			}
		}

		public void GridRowHeightAutoRadioButtonClick(Object Sender)
		{
			bool auto = false;
			int manualRowHeight = 0;
			int actualRowHeight = 0;
			if (!LoadingControls)
				if (CalculateGridRowHeight(out auto, out manualRowHeight, out actualRowHeight))
					if (auto)
						GridRowHeightEdit.Text = actualRowHeight.ToString();
		}

		public void GridRowHeightManualRadioButtonClick(Object Sender)
		{
			if (!LoadingControls)
			{
				// Uses the edit's value for the example height. The SetFocus that follows fires
				// GridRowHeightEditEnter, which checks the manual radio while handlers are
				// suppressed.
				CalculateGridRowHeight();
				GridRowHeightEdit.SetFocus();
			}
		}

		public void GridRowHeightEditExit(Object Sender)
		{
			if (!LoadingControls)
				CalculateGridRowHeight();
		}

		public void GridRowHeightEditEnter(Object Sender)
		{
			// Entering the edit selects manual mode. The counter is raised so that setting Checked
			// does not run GridRowHeightManualRadioButtonClick, which would set focus again.
			FLoadingControlsCount = (FLoadingControlsCount) + (1);
			try
			{
				GridRowHeightManualRadioButton.Checked = true;
			}
			finally
			{
				FLoadingControlsCount = (FLoadingControlsCount) - (1);
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Creates the working fonts and fills each combo box with items that carry enum or char
		/// data, which Load and Save match by value.
		/// </summary>
		internal void  Initialise()
		{
			FTextFont = new TFont();
			FGridFont = new TFont();

			AddComboBoxItem(MetaIndentCharComboBox, "<Space>", ' ');
			AddComboBoxItem(MetaIndentCharComboBox, "<Tab>", '\t');

			AddComboBoxItem(DefaultNonViewableCharacterFormatComboBox, "0x<Hex>", TNonViewableCharFormat.nv0xHex);
			AddComboBoxItem(DefaultNonViewableCharacterFormatComboBox, "#<Decimal>", TNonViewableCharFormat.nvHashDecimal);
			AddComboBoxItem(DefaultNonViewableCharacterFormatComboBox, "#$<Decimal>", TNonViewableCharFormat.nvHashDollarHex);
			AddComboBoxItem(DefaultNonViewableCharacterFormatComboBox, "$<Hex>", TNonViewableCharFormat.nvDollarHex);

			AddComboBoxItem(DisplayCultureComboBox, "Local", TDisplayCultureType.dcLocal);
			AddComboBoxItem(DisplayCultureComboBox, "File", TDisplayCultureType.dcFile);
			AddComboBoxItem(DisplayCultureComboBox, "Invariant", TDisplayCultureType.dcInvariant);
			AddComboBoxItem(DisplayCultureComboBox, "Named", TDisplayCultureType.dcNamed);

			AddComboBoxItem(DisplayEncodingComboBox, "UTF8", TDisplayCharEncodingType.deUtf8);
			AddComboBoxItem(DisplayEncodingComboBox, "ASCII", TDisplayCharEncodingType.deAscii);
			AddComboBoxItem(DisplayEncodingComboBox, "File", TDisplayCharEncodingType.deFile);
			AddComboBoxItem(DisplayEncodingComboBox, "Named", TDisplayCharEncodingType.deNamed);

			{
				// Adds one button per colour item id, starting at ciActiveFrameHeader and stepping
				// the id's byte value until it reaches 39. Each button's Data holds its id, which
				// ButtonClicked and LoadColor read back.
				TColorItemId id = TColorItemId.ciActiveFrameHeader;
				do 
				{
					TGrpButtonItem col = ColoursButtonGroup.Items.Add();
					col.Caption = TColorItems.get_Names(id);
					col.Data = (TColorItemId) id;
					id = (TColorItemId) ((byte) ((byte) id + 1));
				} while ((byte) id != 39);
			}

			// The dialog always opens on the Controls page.
			PageControl.ActivePage = ControlsTabSheet;
		}

		/// <summary>
		/// Clears the four validated edits, then sets the counter to zero outright.
		/// </summary>
		internal void  ClearErrors()
		{
			ClearControlError(MetaIndentationEdit);
			ClearControlError(EmbeddedMetaMarginEdit);
			ClearControlError(NamedDisplayCultureEdit);
			ClearControlError(NamedDisplayEncodingEdit);
			FErrorCount = 0;
		}

		internal void  ClearControlError(TWinControl control)
		{
			// The count goes down only if the control is showing the error colour, so clearing a
			// control that is already fine leaves the count unchanged. The colour itself is the
			// marker the count depends on.
			if (control.Color == Configuration.Self.Colors[(int) TResolvedColorId.rcControlError].Background)
				FErrorCount = (FErrorCount) - (1);
			control.Color = Configuration.Self.Colors[(int) TResolvedColorId.rcControlOk].Background;
		}

		internal void  SetControlError(TWinControl control)
		{
			// Counts a control once, however often it fails; for example, failing on Exit and then
			// on Enter leaves it counted as 1.
			if (control.Color != Configuration.Self.Colors[(int) TResolvedColorId.rcControlError].Background)
			{
				control.Color = Configuration.Self.Colors[(int) TResolvedColorId.rcControlError].Background;
				FErrorCount = (FErrorCount) + (1);
			}
		}

		/// <summary>
		/// int.Parse uses the current culture. Format and overflow failures return false with value
		/// 0: "12" gives 12 and true, while "3000000000" overflows and gives false.
		/// </summary>
		internal bool TryStrToInteger(String str, out int value)
		{
			bool result = false;
			value = 0;
			try
			{
				value = int.Parse(str);
				result = true;
			}
			catch (FormatException)
			{
				result = false;
			}
			catch (OverflowException)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns the parse result and paints the edit to match, so each check updates
		/// FErrorCount.
		/// </summary>
		internal bool  CheckIntegerEdit(TEdit edit, out int value)
		{
			bool result = false;

			result = TryStrToInteger(edit.Text, out value);
			if (result)
				ClearControlError(edit);
			else
				SetControlError(edit);
			return result;
		}

		internal void  CheckIntegerEdit(TEdit edit)
		{
			int value = 0;

			CheckIntegerEdit(edit, out value);
		}

		internal void  CheckCultureEdit(TEdit edit)
		{
			bool isError = false;
			try
			{
				// The culture is built only to test the name; an ArgumentException from the
				// constructor marks the edit as an error.
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(edit.Text);
				isError = false;
			}
			catch (ArgumentException)
			{
				isError = true;
			}

			if (isError)
				SetControlError(edit);
			else
				ClearControlError(edit);
		}

		internal void  CheckEncodingEdit(TEdit edit)
		{
			bool isError = false;
			try
			{
				// The name is tested by looking up the encoding; an ArgumentException from
				// GetEncoding marks the edit as an error.
				System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(edit.Text);
				isError = false;
			}
			catch (ArgumentException)
			{
				isError = true;
			}
			if (isError)
				SetControlError(edit);
			else
				ClearControlError(edit);
		}

		/// <summary>
		/// Calls the full version and throws away its outputs, for callers that need only the
		/// example height and the error marking.
		/// </summary>
		internal void  CalculateGridRowHeight()
		{
			bool auto = false;
			int manualRowHeight = 0;
			int actualRowHeight = 0;
			CalculateGridRowHeight(out auto, out manualRowHeight, out actualRowHeight);
		}

		/// <summary>
		/// Reads the mode from the auto radio. The edit is always checked, even in auto mode, so
		/// invalid text stays marked. In auto mode the height comes from FGridFont; with a valid
		/// manual 20 it is 20; with invalid manual text the example height is left alone. The
		/// result is the edit's validity, not whether a height was applied.
		/// </summary>
		internal bool  CalculateGridRowHeight(out bool auto, out int manualRowHeight, out int actualRowHeight)
		{
			bool result = false;

			actualRowHeight = 0;
			auto = GridRowHeightAutoRadioButton.Checked;
			result = CheckIntegerEdit(GridRowHeightEdit, out manualRowHeight);
			if (auto || result)
			{
				if (auto) 
					actualRowHeight = TGridViewFrame.CalculateGridAutoRowHeight(null, FGridFont);
                else 
					actualRowHeight = manualRowHeight;
				GridFontExampleEdit.Height = actualRowHeight;
			}
			return result;
		}

		/// <summary>
		/// Reloads whichever item is selected in the button group.
		/// </summary>
		internal void  LoadColor()
		{
			int index = 0;

			index = ColoursButtonGroup.ItemIndex;
			LoadColor((TColorItemId) ColoursButtonGroup.Items.get_Items(index).Data);
		}

		internal void  LoadColor(TColorItemId id)
		{
			// The counter keeps ColorBoxChange and ColorFontStyleCheckBoxClick from saving while
			// the controls are being filled.
			FLoadingControlsCount = (FLoadingControlsCount) + (1);
			try
			{
				ColourItemLabel.Caption = TColorItems.get_Names(id);
				// When the item's indexer is true, the background box is disabled and shows
				// clNone. SaveColor uses the same test to skip writing the background.
				if (FColorItems[id])
				{
					BackgroundColorBox.Enabled = false;
					BackgroundColorBox.Selected = TColor.clNone;
				}
				else
				{
					BackgroundColorBox.Enabled = true;
					BackgroundColorBox.Selected = FColorItems.get_Backgrounds(id);
				}
				TResolvedColorId exampleResolvedColor;
				if (FColorItems.get_IgnoreFonts(id))
				{
					FontColorBox.Enabled = false;
					FontColorBox.Selected = TColor.clNone;
                    ColourBoldFontStyleCheckBox.Enabled = false;
					ColourBoldFontStyleCheckBox.Checked = false;
					ColourUnderlineFontStyleCheckBox.Enabled = false;
					ColourUnderlineFontStyleCheckBox.Checked = false;
					ColourItalicFontStyleCheckBox.Enabled = false;
					ColourItalicFontStyleCheckBox.Checked = false;
					ColourStrikeOutFontStyleCheckBox.Enabled = false;
					ColourStrikeOutFontStyleCheckBox.Checked = false;

					ColourExampleMemo.Font.Color = TColor.clNone;
					ColourExampleMemo.Font.Style = new TFontStyles();
				}
				else
				{
					FontColorBox.Enabled = true;
					FontColorBox.Selected = (TColor) FColorItems.get_Fonts(id);
					TFontStyles fontStyles = FColorItems.get_FontStyles(id);
					ColourBoldFontStyleCheckBox.Enabled = true;
					// Each font style is tested as the bit at that style's ordinal in the set; for
					// example, a bold italic item checks only the Bold and Italic boxes.
					ColourBoldFontStyleCheckBox.Checked = ((int) fontStyles & (1 << (int) TFontStyle.fsBold)) != 0;
					ColourUnderlineFontStyleCheckBox.Enabled = true;
					ColourUnderlineFontStyleCheckBox.Checked = ((int) fontStyles & (1 << (int) TFontStyle.fsUnderline)) != 0;
					ColourItalicFontStyleCheckBox.Enabled = true;
					ColourItalicFontStyleCheckBox.Checked = ((int) fontStyles & (1 << (int) TFontStyle.fsItalic)) != 0;
					ColourStrikeOutFontStyleCheckBox.Enabled = true;
					ColourStrikeOutFontStyleCheckBox.Checked = ((int) fontStyles & (1 << (int) TFontStyle.fsStrikeOut)) != 0;
				}
				// The example memo and the default colours come from the resolved entry for the
				// item's example id. This replaces the clNone font colour set in the ignore-fonts
				// branch.
				exampleResolvedColor = FColorItems.get_ExampleResolvedColorIds(id);
				BackgroundColorBox.DefaultColorColor = (TColor) FResolvedColors[((int) exampleResolvedColor)].Background;
				FontColorBox.DefaultColorColor = (TColor) FResolvedColors[((int) exampleResolvedColor)].Font;

				ColourExampleMemo.Color = (TColor) FResolvedColors[((int) exampleResolvedColor)].Background;
				ColourExampleMemo.Font.Color = (TColor) FResolvedColors[((int) exampleResolvedColor)].Font;
				ColourExampleMemo.Font.Style = FResolvedColors[((int) exampleResolvedColor)].FontStyles;

				// Set last, so SaveColor writes back to the item whose values were just shown.
				FLoadedColorItemId = id;
			}
			finally{FLoadingControlsCount = (FLoadingControlsCount) - (1);}
		}

		/// <summary>
		/// Writes back only the parts LoadColor left editable, rebuilds the style set from the four
		/// checkboxes, and then re-resolves the whole array so dependent items pick up the change.
		/// </summary>
		internal void  SaveColor()
		{
			TColorItemId id = TColorItemId.ciActiveFrameHeader;
			
			id = FLoadedColorItemId;
			
			if (!FColorItems[id])
				FColorItems.set_Backgrounds(id, BackgroundColorBox.Selected);
			
			if (!FColorItems.get_IgnoreFonts(id))
			{
				FColorItems.set_Fonts(id, FontColorBox.Selected);
				TFontStyles fontStyles = new TFontStyles();
				
				if (ColourBoldFontStyleCheckBox.Checked)
					fontStyles |= (TFontStyles) (1 << (int) TFontStyle.fsBold);
				
				if (ColourUnderlineFontStyleCheckBox.Checked)
					fontStyles |= (TFontStyles) (1 << (int) TFontStyle.fsUnderline);
				
				if (ColourItalicFontStyleCheckBox.Checked)
					fontStyles |= (TFontStyles) (1 << (int) TFontStyle.fsItalic);
				
				if (ColourStrikeOutFontStyleCheckBox.Checked)
					fontStyles |= (TFontStyles) (1 << (int) TFontStyle.fsStrikeOut);
				
				FColorItems.set_FontStyles(id, fontStyles);
			}
			System.Array.Copy(FColorItems.Resolve(), FResolvedColors, 39);
		}

		/// <summary>
		/// The dialog opens on the target font. On OK, Assign copies the choice into the existing
		/// object, so every holder of that reference sees it. On cancel nothing changes.
		/// </summary>
		internal void  SelectFont(ref TFont targetFont, TCustomEdit exampleControl)
		{
			FontDialog.Font = targetFont;
			if (FontDialog.Execute())
			{
				targetFont.Assign(FontDialog.Font);
				exampleControl.Font = targetFont;
			}
		}

		internal void  LoadSourceOnNewOpenText()
		{
			FLoadingControlsCount = (FLoadingControlsCount) + (1);
			try
			{
				// The nested switches check exactly one radio for each known state. A value
				// outside the six handled states reaches the assertion-failure call.
				switch (FSourceOnNewOpenText)
				{
					case TSourceOnNewOpenText.soCurrent:
						CurrentSourceRadioButton.Checked = true;
						break;
					case TSourceOnNewOpenText.soReadOnly:
						AllReadOnlySourceRadioButton.Checked = true;
						break;
					default:
						switch (FSourceOnNewOpenText)
						{
							case TSourceOnNewOpenText.soText:
							case TSourceOnNewOpenText.soTextLocked:
								TextSourceRadioButton.Checked = true;
								break;
							default:
								switch (FSourceOnNewOpenText)
								{
									case TSourceOnNewOpenText.soGrid:
									case TSourceOnNewOpenText.soGridLocked:
										GridSourceRadioButton.Checked = true;
										break;
									default:
										Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.OptionsForm.pas", 638);
										break;
								}
								break;
						}
						break;
				}
				// The latch boxes show only the locked states, so both are unchecked for current,
				// read-only and the unlocked states.
				TextSourceLatchedCheckBox.Checked = FSourceOnNewOpenText == TSourceOnNewOpenText.soTextLocked;
				GridSourceLatchedCheckBox.Checked = FSourceOnNewOpenText == TSourceOnNewOpenText.soGridLocked;
			}
			finally
			{
				FLoadingControlsCount = (FLoadingControlsCount) - (1);
			}
		}

		internal void  Load()
		{
			// Clearing first removes error colouring and the count left over from an earlier load.
			// The rest runs with handlers suppressed, so setting controls does not change working
			// state.
			ClearErrors();
			FLoadingControlsCount = (FLoadingControlsCount) + (1);
			try
			{
				DefaultNonViewableCharacterFormatComboBox.ItemIndex = FindComboBoxItem(DefaultNonViewableCharacterFormatComboBox, Configuration.Self.DefaultNonViewableCharFormat);
				
				DisplayCultureComboBox.ItemIndex = FindComboBoxItem(DisplayCultureComboBox, Configuration.Self.DisplayCultureType);
				NamedDisplayCultureEdit.Text = Configuration.Self.NamedDisplayCultureName;
				
				DisplayEncodingComboBox.ItemIndex = FindComboBoxItem(DisplayEncodingComboBox, Configuration.Self.DisplayCharEncodingType);
				NamedDisplayEncodingEdit.Text = Configuration.Self.NamedDisplayCharEncodingName;
				
				FTextFont.Assign(Configuration.Self.TextFont);
				TextFontExampleMemo.Font = FTextFont;
				
				ColorTextCheckBox.Checked = Configuration.Self.ColorText;

				WrapTextCheckBox.Checked = Configuration.Self.WrapText;

				TextTrackMouseCheckBox.Checked = Configuration.Self.TextTrackMouse;

				TextTrackCursorCheckBox.Checked = Configuration.Self.TextTrackCursor;
				
				FGridFont.Assign(Configuration.Self.GridFont);
				GridFontExampleEdit.Font = FGridFont;
				
				GridHorizontalLinesVisibleCheckBox.Checked = Configuration.Self.GridHorizontalLinesVisible;
				
				GridVerticalLinesVisibleCheckBox.Checked = Configuration.Self.GridVerticalLinesVisible;
				
				GridShowFieldNamesIfNoFixedHeadingRowsCheckBox.Checked = Configuration.Self.GridShowFieldNamesIfNoFixedHeadingRows;
				
				FixedHeadingRowsCheckBox.Checked = Configuration.Self.GridFixedHeadingRows;
				
				GridTrackMouseCheckBox.Checked = Configuration.Self.GridTrackMouse;
				
				GridTrackCursorCheckBox.Checked = Configuration.Self.GridTrackCursor;
				
				// Both radios are set explicitly, so the mode matches the configuration whatever
				// the designer state was.
				GridRowHeightAutoRadioButton.Checked = Configuration.Self.GridRowHeightAuto;
				GridRowHeightManualRadioButton.Checked = !Configuration.Self.GridRowHeightAuto;
				GridRowHeightEdit.Text = Configuration.Self.GridManualRowHeight.ToString();
				GridNullTextEdit.Text = Configuration.Self.GridNullText;

				// FColorItems is a copy of the configuration's items, so Cancel leaves them alone.
				// Edits made in this form are applied to the configuration through SetColorItems in Save.
				FColorItems = new TColorItems();
				FColorItems.Values = Configuration.Self.ColorItems.Values;
				System.Array.Copy(FColorItems.Resolve(), FResolvedColors, 39);
				// LoadColor with no argument reads ItemIndex, so a button must be selected first.
				ColoursButtonGroup.ItemIndex = 0;
				LoadColor();

				ResetMetaForNewOpenTextCheckBox.Checked = Configuration.Self.ResetMetaForNewOpenText;
				
				IgnoreDeclaredMetaCheckBox.Checked = Configuration.Self.IgnoreDeclaredMeta;
				
				// The box is checked only for Formatting.Indented; any other formatting leaves it
				// unchecked.
				IndentMetaXmlCheckBox.Checked = Configuration.Self.MetaTextFormatting == Formatting.Indented;
				
				MetaIndentationEdit.Text = Configuration.Self.MetaTextIndentation.ToString();
				
				MetaIndentCharComboBox.ItemIndex = FindComboBoxItem(MetaIndentCharComboBox, Configuration.Self.MetaTextIndentChar);
				
				EmbeddedMetaMarginEdit.Text = Configuration.Self.EmbeddedMetaMargin.ToString();

				SaveDesignOnlyMetaCheckBox.Checked = Configuration.Self.SaveDesignOnlyMeta;

				SaveMetaWithExplicitIndicesCheckBox.Checked = Configuration.Self.SaveMetaWithExplicitIndices;
				
				FSourceOnNewOpenText = Configuration.Self.SourceOnNewOpenText;
				LoadSourceOnNewOpenText();

				NumberFromZeroCheckBox.Checked = Configuration.Self.NumberFromZero;

				// Done last, once FGridFont, the radios and the edit text are set, so the example
				// height and the row-height error marking reflect the loaded values.
				CalculateGridRowHeight();
			}
			finally
			{
				FLoadingControlsCount = (FLoadingControlsCount) - (1);
			}
		}

		internal void  Save()
		{
			// The combo data objects added in Initialise are unboxed straight back into their enum
			// types.
			Configuration.Self.DefaultNonViewableCharFormat = (TNonViewableCharFormat) GetComboBoxItemData(DefaultNonViewableCharacterFormatComboBox);
			
			Configuration.Self.DisplayCultureType = (TDisplayCultureType) GetComboBoxItemData(DisplayCultureComboBox);
			Configuration.Self.NamedDisplayCultureName = NamedDisplayCultureEdit.Text;

			Configuration.Self.DisplayCharEncodingType = (TDisplayCharEncodingType) GetComboBoxItemData(DisplayEncodingComboBox);
			Configuration.Self.NamedDisplayCharEncodingName = NamedDisplayEncodingEdit.Text;

			Configuration.Self.TextFont = FTextFont;
			Configuration.Self.ColorText = ColorTextCheckBox.Checked;
			Configuration.Self.WrapText = WrapTextCheckBox.Checked;
			Configuration.Self.TextTrackMouse = TextTrackMouseCheckBox.Checked;
			Configuration.Self.TextTrackCursor = TextTrackCursorCheckBox.Checked;
			Configuration.Self.GridFont = FGridFont;
			Configuration.Self.GridHorizontalLinesVisible = GridHorizontalLinesVisibleCheckBox.Checked;
			Configuration.Self.GridVerticalLinesVisible = GridVerticalLinesVisibleCheckBox.Checked;
			Configuration.Self.GridShowFieldNamesIfNoFixedHeadingRows = GridShowFieldNamesIfNoFixedHeadingRowsCheckBox.Checked;
			Configuration.Self.GridFixedHeadingRows = FixedHeadingRowsCheckBox.Checked;
			Configuration.Self.GridTrackMouse = GridTrackMouseCheckBox.Checked;
			Configuration.Self.GridTrackCursor = GridTrackCursorCheckBox.Checked;
			Configuration.Self.GridRowHeightAuto = GridRowHeightAutoRadioButton.Checked;
			{
				bool value = false;
				int manualRowHeight = 0;
				int actualRowHeight = 0;
				// The manual height is stored only when the edit holds a valid integer. The edit
				// is then rewritten from the configuration, so invalid text goes back to the
				// stored value.
				if (CalculateGridRowHeight(out value, out manualRowHeight, out actualRowHeight))
					Configuration.Self.GridManualRowHeight = manualRowHeight;
			}
			Configuration.Self.GridNullText = GridNullTextEdit.Text;
			GridRowHeightEdit.Text = Configuration.Self.GridManualRowHeight.ToString();

			// Captures the controls of the item being edited before the working items are applied
			// to the configuration.
			SaveColor();
			Configuration.Self.SetColorItems(FColorItems);
			Configuration.Self.ResetMetaForNewOpenText = ResetMetaForNewOpenTextCheckBox.Checked;
			Configuration.Self.IgnoreDeclaredMeta = IgnoreDeclaredMetaCheckBox.Checked;
			// Unchecked maps to Formatting.None, the counterpart of the Indented test in Load.
			if (IndentMetaXmlCheckBox.Checked)
				Configuration.Self.MetaTextFormatting = Formatting.Indented;
			else
				Configuration.Self.MetaTextFormatting = Formatting.None;
			Configuration.Self.MetaTextIndentation = int.Parse(MetaIndentationEdit.Text);
			{
				Object indentCharData = GetComboBoxItemData(MetaIndentCharComboBox);

				Configuration.Self.MetaTextIndentChar = (char) indentCharData;
			}
			Configuration.Self.EmbeddedMetaMargin = int.Parse(EmbeddedMetaMarginEdit.Text);
			Configuration.Self.SaveDesignOnlyMeta = SaveDesignOnlyMetaCheckBox.Checked;
			Configuration.Self.SaveMetaWithExplicitIndices = SaveMetaWithExplicitIndicesCheckBox.Checked;
			Configuration.Self.SourceOnNewOpenText = FSourceOnNewOpenText;
			Configuration.Self.NumberFromZero = NumberFromZeroCheckBox.Checked;
			// Fired after every value has been written, so listeners see the complete new
			// settings.
			Configuration.Self.TriggerUpdatedEvent();
		}

		/// <summary>
		/// True while any code-driven update section is running, including nested ones.
		/// </summary>
		internal bool  GetLoadingControls()
		{
			return FLoadingControlsCount > 0;
		}

		#endregion

		#region Properties

		internal bool LoadingControls
		{
			get { return GetLoadingControls(); }
		}

		#endregion
	}
}
