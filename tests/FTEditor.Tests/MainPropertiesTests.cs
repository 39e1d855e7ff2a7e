/*
 * Tests the file-wide meta frame. CreateFrame joins a new TMainPropertiesFrame to a fresh engine
 * and binder and calls RefreshControls, so the controls show the engine's current meta. Tests type
 * into controls, fire their handlers by hand and read the result back with get_Properties.
 * Counting the binder's ErrorCountChangeEvent shows how often entries are refused or corrected.
 * Round trips save with SaveMetaAs and reopen in a second engine and frame.
 */
using System.Globalization;
using System.IO;
using Borland.Vcl;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>
	/// The file-wide meta frame joined to a TEditEngine and TBinder as MainForm.HandleAddFrameEvent
	/// does (Prepare), then filled by the engine's RefreshControls.
	/// </summary>
	public class MainPropertiesTests : EditorFixture
	{
		/// <summary>
		/// Shared by every frame a test creates, because each CreateFrame joins its binder to this
		/// counter.
		/// </summary>
		private int FErrorCountChanges;

		private TMainPropertiesFrame CreateFrame(out TEditEngine engine)
		{
			engine = NewEngine();
			TBinder binder = NewBinder(engine);
			binder.ErrorCountChangeEvent += () => FErrorCountChanges++;
			TMainPropertiesFrame frame = new TMainPropertiesFrame(null);
			frame.Prepare(engine, binder);
			engine.RefreshControls();
			return frame;
		}

		/// <summary>
		/// Reads one property of the main-meta category, passing 0 as the index.
		/// </summary>
		private static object Meta(TEditEngine engine, string name)
		{
			return engine.get_Properties(name, 0, TEditEngine.TPropertyCategory.pcMainMeta);
		}

		[Fact]
		public void EditedMetaIsSavedReloadedAndUsedByTheNextParse()
		{
			TMainPropertiesFrame frame = CreateFrame(out TEditEngine engine);
			engine.AddField(TFieldedTextFieldDataType.ftdtString);
			engine.AddField(TFieldedTextFieldDataType.ftdtString);
			frame.DelimiterCharEdit.Text = ";";
			// '\r' acts as the Enter key. The handler applies the char and sets key to '\0', which
			// the test asserts below.
			char key = '\r';
			frame.CharEditKeyPress(frame.DelimiterCharEdit, ref key);
			frame.IgnoreBlankLinesCheckBox.Checked = !frame.IgnoreBlankLinesCheckBox.Checked;
			frame.HeadingQuotedTypeComboBox.ItemIndex = 1;
			frame.ComboBoxChange(frame.HeadingQuotedTypeComboBox);
			Enter(frame.HeadingLineCountEdit, "1", frame.IntegerEditExit);

			Assert.Equal('\0', key);
			Assert.True(engine.MetaModified);
			Assert.Equal(';', Meta(engine, "DelimiterChar"));
			Assert.Equal(TFieldedTextFieldQuotedType.ftqtAlways, Meta(engine, "HeadingQuotedType"));
			string path = Path.Combine(Folder, "m.ftm");
			engine.SaveMetaAs(path);
			TMainPropertiesFrame reloaded = CreateFrame(out TEditEngine engine2);
			// Captured before the meta is opened, so the reloaded checkbox can be compared with
			// the flipped default.
			bool blankLinesDefault = reloaded.IgnoreBlankLinesCheckBox.Checked;
			engine2.OpenMeta(path);

			Assert.False(engine2.MetaModified);
			Assert.Equal(";", reloaded.DelimiterCharEdit.Text);
			Assert.Equal(!blankLinesDefault, reloaded.IgnoreBlankLinesCheckBox.Checked);
			Assert.Equal(1, reloaded.HeadingQuotedTypeComboBox.ItemIndex);
			Assert.Equal("1", reloaded.HeadingLineCountEdit.Text);

			// With ';' as delimiter, the comma in "b,c" is plain text and stays in the second
			// field. The heading line count of 1 makes "H1;H2" the heading, so row 1 is the first
			// record.
			engine2.Parse(null, "H1;H2\r\na;b,c\r\n");
			Assert.Equal("a", engine2.get_Cells(0, 1).ValueAsString);
			Assert.Equal("b,c", engine2.get_Cells(1, 1).ValueAsString);
		}

		[Fact]
		public void RejectedValuesShowAsErrorsAndLeaveTheMetaUnchanged()
		{
			TMainPropertiesFrame frame = CreateFrame(out TEditEngine engine);
			object culture = Meta(engine, "CultureName");
			System.Drawing.Color normal = frame.DelimiterCharEdit.BackColor;

			// Four entries are refused: an empty char, a non-number count, an unknown culture and
			// an unknown style name. Each one leaves the meta unmodified and raises one
			// error-count change. The edit keeps the typed text and gets a different background.
			Enter(frame.DelimiterCharEdit, "", frame.CharEditExit);
			Enter(frame.HeadingLineCountEdit, "x", frame.IntegerEditExit);
			Enter(frame.CultureEdit, "xx-no-such-culture", frame.CultureEditExit);
			Enter(frame.DesignNewFieldStylesBooleanEdit, "NoSuchStyle", frame.DesignNewFieldStylesBooleanEditExit);

			Assert.False(engine.MetaModified);
			Assert.Equal(',', Meta(engine, "DelimiterChar"));
			Assert.Equal(0, Meta(engine, "HeadingLineCount"));
			Assert.Equal(culture, Meta(engine, "CultureName"));
			Assert.Equal(4, FErrorCountChanges);
			Assert.NotEqual(normal, frame.DelimiterCharEdit.BackColor);
			Assert.Equal("x", frame.HeadingLineCountEdit.Text);

			// A non-viewable char typed in prefixed form is accepted and clears the error.
			Enter(frame.DelimiterCharEdit, "#9", frame.CharEditExit);
			Assert.Equal('\t', Meta(engine, "DelimiterChar"));
			// The accepted entry clears the error, which is the fifth change, and the edit keeps
			// the prefixed form.
			Assert.Equal(5, FErrorCountChanges);
			Assert.Equal("#9", frame.DelimiterCharEdit.Text);
			// A char of two bytes shown in hex is read back in the same byte order.
			Enter(frame.DelimiterCharEdit, "0xC285", frame.CharEditExit);
			Assert.Equal('\u0085', Meta(engine, "DelimiterChar"));
			Assert.Equal("0xC285", frame.DelimiterCharEdit.Text);
		}

		[Fact]
		public void SubstitutionsAreAddedEditedAndRemoved()
		{
			TMainPropertiesFrame frame = CreateFrame(out TEditEngine engine);
			// Two substitutions are added. The first gets token n and value NL through its edits,
			// and the second is switched to auto end-of-line.
			frame.SubstitutionsAddButtonClick(frame.SubstitutionsAddButton);
			Enter(frame.SubstitutionTokenEdit, "n", frame.SubstitutionTokenEditExit);
			Enter(frame.SubstitutionStringValueEdit, "NL", frame.SubstitutionStringValueEditExit);
			frame.SubstitutionsAddButtonClick(frame.SubstitutionsAddButton);
			frame.SubstitutionTypeAutoEndOfLineRadioButton.Checked = true;

			Assert.True(engine.MetaModified);
			Assert.Equal(2, engine.SubstitutionCount);
			Assert.Equal('n', engine.get_SubstitutionToken(0));
			Assert.Equal("NL", engine.get_SubstitutionValue(0));
			Assert.Equal(TFieldedTextSubstitutionType.ftsbAutoEndOfLine, engine.get_SubstitutionType(1));
			Assert.Equal("n : \"NL\"", frame.SubstitutionsButtonGroup.Items[0].Caption);

			// Choosing Char keeps only the first character of a longer string value.
			frame.SubstitutionsButtonGroup.ItemIndex = 0;
			frame.SubstitutionsButtonGroupClick(frame.SubstitutionsButtonGroup);
			frame.SubstitutionTypeCharRadioButton.Checked = true;
			Assert.Equal("N", engine.get_SubstitutionValue(0));
			Assert.Equal("N", frame.SubstitutionCharValueEdit.Text);

			// Removing the selected first item leaves the auto end-of-line substitution, which is
			// now at index 0 and selected.
			frame.SubstitutionsRemoveButtonClick(frame.SubstitutionsRemoveButton);
			Assert.Equal(1, engine.SubstitutionCount);
			Assert.Equal(1, frame.SubstitutionsButtonGroup.Items.Count);
			Assert.Equal(TFieldedTextSubstitutionType.ftsbAutoEndOfLine, engine.get_SubstitutionType(0));
			Assert.Equal(0, frame.SubstitutionsButtonGroup.ItemIndex);

			// A meta load keeps the selection on its token where the new meta has it, else selects nothing.
			frame.SubstitutionsAddButtonClick(frame.SubstitutionsAddButton);
			string path = Path.Combine(Folder, "s.ftm");
			engine.SaveMetaAs(path);
			frame.SubstitutionsButtonGroup.ItemIndex = 0;
			frame.SubstitutionsButtonGroupClick(frame.SubstitutionsButtonGroup);
			frame.SubstitutionsRemoveButtonClick(frame.SubstitutionsRemoveButton);
			// The saved meta has two substitutions. The selected token "b" is found again at index
			// 1 in the reloaded meta, while ResetMeta leaves nothing to select.
			engine.OpenMeta(path);
			Assert.Equal(2, frame.SubstitutionsButtonGroup.Items.Count);
			Assert.Equal(1, frame.SubstitutionsButtonGroup.ItemIndex);
			Assert.Equal("b", frame.SubstitutionTokenEdit.Text);
			engine.ResetMeta();
			Assert.Equal(0, frame.SubstitutionsButtonGroup.Items.Count);
			Assert.Equal(-1, frame.SubstitutionsButtonGroup.ItemIndex);
		}

		[Fact]
		public void StylesDialogsReturnTheChosenStylesToTheEditAndMeta()
		{
			TMainPropertiesFrame frame = CreateFrame(out TEditEngine engine);
			// The starting boolean styles are read so that the expected value is that set plus one
			// flag.
			TBooleanStyles booleanStyles = (TBooleanStyles) Meta(engine, "NewBooleanFieldStyles");

			// Each handler sets one option and closes its dialog, and it must be queued before the
			// click that shows that dialog.
			WhenShown<TBooleanStylesForm>(form => { form.IgnoreTrailingCharsCheckBox.Checked = true; form.OkButton.PerformClick(); });
			frame.DesignNewFieldStylesBooleanButtonClick(frame.DesignNewFieldStylesBooleanButton);
			WhenShown<TNumberStylesForm>(form => { form.HexNumberRadioButton.Checked = true; form.OkButton.PerformClick(); });
			frame.DesignNewFieldStylesIntegerButtonClick(frame.DesignNewFieldStylesIntegerButton);
			WhenShown<TDateTimeStylesForm>(form => { form.AllowInnerWhiteCheckBox.Checked = true; form.OkButton.PerformClick(); });
			frame.DesignNewFieldStylesDateTimeButtonClick(frame.DesignNewFieldStylesDateTimeButton);
			// The float dialog is cancelled, so the Any choice is dropped and NewFloatFieldStyles
			// stays NumberStyles.Float.
			WhenShown<TNumberStylesForm>(form => { form.AnyRadioButton.Checked = true; form.CancelButton.PerformClick(); });
			frame.DesignNewFieldStylesFloatButtonClick(frame.DesignNewFieldStylesFloatButton);

			Assert.Equal(booleanStyles | TBooleanStyles.IgnoreTrailingChars, Meta(engine, "NewBooleanFieldStyles"));
			// The edit shows the flags value's ToString text.
			Assert.Equal((booleanStyles | TBooleanStyles.IgnoreTrailingChars).ToString(), frame.DesignNewFieldStylesBooleanEdit.Text);
			Assert.Equal(NumberStyles.HexNumber, Meta(engine, "NewIntegerFieldStyles"));
			Assert.Equal("HexNumber", frame.DesignNewFieldStylesIntegerEdit.Text);
			Assert.Equal(DateTimeStyles.AllowInnerWhite, Meta(engine, "NewDateTimeFieldStyles"));
			Assert.Equal(NumberStyles.Float, Meta(engine, "NewFloatFieldStyles"));
			Assert.True(engine.MetaModified);
		}
	}
}
