/*
 * Drives the options form through its real handlers and checks what reaches the shared
 * configuration. Accepted edits must survive a save and reload, a cancel must leave options and
 * colours as loaded, invalid entries must block OK, and a saved colour scheme must load back the
 * same colours. Each test loads a fresh configuration, builds the form, and queues its user
 * actions with WhenShown so they run while ShowModal waits. ShowModal's result then shows which
 * button closed the form.
 */
using System;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;
using Config = Torlanor.FTEditor.Units.Configuration;

namespace FTEditor.Tests
{
	public class OptionsTests : EditorFixture
	{
		/// <summary>
		/// Loads the configuration into the shared instance before building the form, so the form
		/// starts from stored settings and not from whatever an earlier test left.
		/// </summary>
		private static TOptionsForm CreateOptionsForm()
		{
			Config.Self = TConfiguration.Load();
			return new TOptionsForm(null);
		}

		private static void SelectColorItem(TOptionsForm AForm, TColorItemId AId)
		{
			// The click handler is called as well as setting ItemIndex, so the colour boxes show
			// that item as they would after a user click.
			AForm.ColoursButtonGroup.ItemIndex = (int)AId;
			AForm.ColoursButtonGroupButtonClicked(AForm.ColoursButtonGroup, (int)AId);
		}

		[Fact]
		public void AcceptedOptionIsInSavedConfiguration()
		{
			TOptionsForm form = CreateOptionsForm();
			// Uses the opposite of the stored value, so the assertion fails if the change is lost,
			// whatever was stored before.
			bool wrap = !Config.Self.WrapText;
			WhenShown<TOptionsForm>(delegate (TOptionsForm f)
			{
				f.WrapTextCheckBox.Checked = wrap;
				// Enter types the text and runs the exit handler, where integer input is checked.
				Enter(f.MetaIndentationEdit, "5", f.IntegerEditExit);
				f.GridNullTextEdit.Text = "(none)";
				f.OkButton.PerformClick();
			});

			Assert.Equal((int)TModalResult.mrOk, form.ShowModal());
			form.Release();
			// Saving and then loading a separate instance shows the values reached storage and not
			// only the in-memory object.
			Config.Self.Save();

			TConfiguration loaded = TConfiguration.Load();
			Assert.Equal(wrap, loaded.WrapText);
			Assert.Equal(5, loaded.MetaTextIndentation);
			Assert.Equal("(none)", loaded.GridNullText);
		}

		[Fact]
		public void CancelLeavesOptionsAndColoursUnchanged()
		{
			TOptionsForm form = CreateOptionsForm();
			// Captured before the dialog, so both the item value and its resolved colour can be
			// compared after the cancel.
			TColor background = Config.Self.ColorItems.get_Backgrounds(TColorItemId.ciTextView);
			int indentation = Config.Self.MetaTextIndentation;
			WhenShown<TOptionsForm>(delegate (TOptionsForm f)
			{
				SelectColorItem(f, TColorItemId.ciTextView);
				f.BackgroundColorBox.Selected = Borland.Vcl.Units.Graphics.StringToColor("clRed");
				f.ColorBoxChange(f.BackgroundColorBox);
				// The text changes without the exit handler running; the cancel must discard it
				// all the same.
				f.MetaIndentationEdit.Text = (indentation + 1).ToString();
				f.CancelButton.PerformClick();
			});

			Assert.Equal((int)TModalResult.mrCancel, form.ShowModal());
			form.Release();
			Assert.Equal(background, Config.Self.ColorItems.get_Backgrounds(TColorItemId.ciTextView));
			// The resolved colour table is checked too, so a cancel that restored the item but not
			// its resolved colour would fail.
			Assert.Equal(background, Config.Self.Colors[(int)TResolvedColorId.rcTextView].Background);
			Assert.Equal(indentation, Config.Self.MetaTextIndentation);
		}

		[Fact]
		public void InvalidEntriesAreMarkedAndDisableOk()
		{
			TOptionsForm form = CreateOptionsForm();
			// The marking colour is the resolved control-error background, read from the same
			// configuration the form uses.
			TColor error = Config.Self.Colors[(int)TResolvedColorId.rcControlError].Background;

			// Each edit gets text its exit handler rejects: a non-integer, an unknown culture name
			// and an unknown encoding name. The form is never shown, so the handlers are called
			// directly.
			Enter(form.MetaIndentationEdit, "2x", form.IntegerEditExit);
			Enter(form.NamedDisplayCultureEdit, "no-such-culture-x", form.NamedDisplayCultureEditExit);
			Enter(form.NamedDisplayEncodingEdit, "no-such-encoding", form.NamedDisplayEncodingEditExit);
			form.OkActionUpdate(form.OkAction);

			Assert.Equal(error, form.MetaIndentationEdit.Color);
			Assert.Equal(error, form.NamedDisplayCultureEdit.Color);
			Assert.Equal(error, form.NamedDisplayEncodingEdit.Color);
			Assert.False(form.OkAction.Enabled);

			// Each edit counts once however often it is rejected, and OK returns with the last fix.
			form.IntegerEditExit(form.MetaIndentationEdit);
			Enter(form.MetaIndentationEdit, "3", form.IntegerEditExit);
			Enter(form.NamedDisplayCultureEdit, "en-GB", form.NamedDisplayCultureEditExit);
			form.OkActionUpdate(form.OkAction);
			// OK is still disabled: the indentation and culture are fixed, but the encoding edit
			// is still rejected.
			Assert.False(form.OkAction.Enabled);
			Enter(form.NamedDisplayEncodingEdit, "utf-16", form.NamedDisplayEncodingEditExit);
			form.OkActionUpdate(form.OkAction);
			Assert.True(form.OkAction.Enabled);
			form.Release();
		}

		[Fact]
		public void SavedSchemeLoadsBackSameColours()
		{
			// The colon, space and dollar sign check that a scheme name with punctuation is saved
			// and then found again by its caption.
			const string name = "Mine: 1$";
			TOptionsForm form = CreateOptionsForm();
			TColor skyBlue = Borland.Vcl.Units.Graphics.StringToColor("clSkyBlue");
			TColor green = Borland.Vcl.Units.Graphics.StringToColor("clGreen");
			TColorItems expected = new TColorItems();
			// Copies the current values, so the expected set differs from them only in the three
			// text-view settings set below.
			expected.Values = Config.Self.ColorItems.Values;
			expected.set_Backgrounds(TColorItemId.ciTextView, skyBlue);
			expected.set_Fonts(TColorItemId.ciTextView, green);
			// A font style set holding only bold, built as the bit for fsBold.
			expected.set_FontStyles(TColorItemId.ciTextView, (TFontStyles)(1 << (int)TFontStyle.fsBold));
			TColor afterDefault = TColor.clNone;

			// Queues the scheme dialog's actions, then clicks the options form's save or load
			// button, which opens that dialog. The button whose caption matches the name is
			// clicked; for a save, the name is also typed before the dialog's button is pressed.
			Action<TOptionsForm, string, bool> loadSave = delegate (TOptionsForm f, string AName, bool ASave)
			{
				WhenShown<TColorSchemaForm>(delegate (TColorSchemaForm s)
				{
					for (int i = 0; i < s.SchemaButtonGroup.Items.Count; i++)
						if (s.SchemaButtonGroup.Items[i].Caption == AName)
							s.SchemaButtonGroupButtonClicked(s.SchemaButtonGroup, i);
					if (ASave)
						s.SelectedEdit.Text = AName;
					s.LoadSaveButton.PerformClick();
				});
				if (ASave)
					f.ColoursSaveSchemeButtonClick(f.ColoursSaveSchemeButton);
				else
					f.ColoursLoadSchemeButtonClick(f.ColoursLoadSchemeButton);
			};
			WhenShown<TOptionsForm>(delegate (TOptionsForm f)
			{
				SelectColorItem(f, TColorItemId.ciTextView);
				f.BackgroundColorBox.Selected = skyBlue;
				f.ColorBoxChange(f.BackgroundColorBox);
				f.FontColorBox.Selected = green;
				f.ColorBoxChange(f.FontColorBox);
				f.ColourBoldFontStyleCheckBox.Checked = true;
				loadSave(f, name, true);
				// Loading the default scheme between the save and the load shows the final load
				// really restores the saved colours. The text-view background after it is kept for
				// the check below.
				loadSave(f, "<Default>", false);
				afterDefault = f.BackgroundColorBox.Selected;
				loadSave(f, name, false);
				f.OkButton.PerformClick();
			});

			Assert.Equal((int)TModalResult.mrOk, form.ShowModal());
			form.Release();
			// The default scheme's text-view background is expected to be white.
			Assert.Equal(Borland.Vcl.Units.Graphics.StringToColor("clWhite"), afterDefault);
			TColorItemValue[] loaded = Config.Self.ColorItems.Values;
			TColorItemValue[] saved = expected.Values;
			for (int i = 0; i < saved.Length; i++)
			{
				Assert.Equal(saved[i].Background, loaded[i].Background);
				Assert.Equal(saved[i].Font, loaded[i].Font);
				Assert.Equal(saved[i].FontStyles, loaded[i].FontStyles);
			}
		}
	}
}
