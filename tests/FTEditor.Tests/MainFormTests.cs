/*
 * Drives the real main form end to end. ShowMainForm shows a new TMainForm and pumps window
 * messages until FormShow has built the layout frame. Tests then find frames by scanning the
 * layout's slots and call actions and handlers the way the UI would. Results are read from the
 * editors, the status bar panels and files on disk. The constructor deletes the saved
 * configuration file so every test starts from defaults, and what a form writes on closing is what
 * a later ShowMainForm in the same test reads back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>The main window's jobs, run on the real TMainForm (its .dfm, FormCreate/FormShow) and its TEditEngine.</summary>
	public class MainFormTests : EditorFixture
	{
		/// <summary>
		/// One heading line and two fields; Text below matches it with a heading row and one
		/// record.
		/// </summary>
		private const string Meta = "<FieldedText HeadingLineCount=\"1\"><Field Name=\"Name\"/><Field Name=\"Age\" DataType=\"Integer\"/></FieldedText>";
		private const string Text = "Name,Age\r\nAnn,31\r\n";
		/// <summary>
		/// Holds only the latest form; tests that show a second form close the first one before the
		/// call.
		/// </summary>
		private TMainForm FForm;

		public MainFormTests()
		{
			// each test starts from the default configuration
			File.Delete(Path.Combine(TCommon.ApplicationDataFolder, "FTEditorConfig.xml"));
		}

		public override void Dispose()
		{
			// Null when a test never showed a form.
			FForm?.Dispose();
			base.Dispose();
		}

		/// <summary>Shows a new main form, disposed with the test.</summary>
		private TMainForm ShowMainForm()
		{
			TMainForm form = FForm = new TMainForm(null);
			// FormShow takes the test host's own command line for a text file and fails to open it
			// after the layout is built; the exception goes where the application would show it.
			System.Collections.Generic.List<Exception> errors = new System.Collections.Generic.List<Exception>();
			// Collects exceptions delivered to Application.ThreadException while the form is
			// shown. The handler is removed in finally so it cannot catch exceptions from later
			// code.
			System.Threading.ThreadExceptionEventHandler handler = delegate (object sender, System.Threading.ThreadExceptionEventArgs e) { errors.Add(e.Exception); };
			System.Windows.Forms.Application.ThreadException += handler;
			try
			{
				form.Show();
				// OnShow (FormShow) runs when the window's show message is handled.
				for (int i = 0; i < 100 && LayoutFrame(form) == null; i++)
				{
					// Waits at most 100 rounds of 20 ms, about two seconds, and stops as soon as
					// LayoutFrame finds the frame.
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}
			finally
			{
				System.Windows.Forms.Application.ThreadException -= handler;
			}
			// Any exception other than an IOException fails the test here.
			Assert.All(errors, delegate (Exception e) { Assert.IsAssignableFrom<IOException>(e); });
			return form;
		}

		/// <summary>
		/// Searches only the form's direct child controls. It returns null until FormShow has
		/// created the layout frame.
		/// </summary>
		private static TLayoutFrame LayoutFrame(TMainForm AForm)
		{
			foreach (Control control in AForm.Controls)
				if (control is TLayoutFrame)
					return (TLayoutFrame)control;
			return null;
		}

		/// <summary>
		/// Returns the first frame of type T in slot order, or null when the current layout has
		/// none. The layout frame must already exist, because that lookup is not checked for null.
		/// </summary>
		private static T Frame<T>(TMainForm AForm) where T : TLayoutableFrame
		{
			TLayoutFrame layout = LayoutFrame(AForm);
			for (int i = 0; i < layout.LayoutableFrameCount; i++)
				if (layout[i] is T)
					return (T)layout[i];
			return null;
		}

		[Fact]
		public void StartShowsDefaultLayoutItsFramesAndTheStatusBar()
		{
			TMainForm form = ShowMainForm();
			TComboExItems items = form.LayoutConfigurationsComboBox.ItemsEx;
			Assert.Equal(new[] { "<Default>", "<Compact>", "<Sequences>" }, new[] { items[0].Caption, items[1].Caption, items[2].Caption });
			Assert.Equal("<Default>", form.LayoutConfigurationsComboBox.Text);
			Assert.Equal(5, LayoutFrame(form).LayoutableFrameCount);
			Assert.NotNull(Frame<TTextViewFrame>(form));
			// Panel indexes used below: 0 shows "Sync" after a parse, 1 shows "TMod" after a text
			// edit, 2 shows "MMod" after a meta change, 5 shows the text file's name, and 4
			// changes from "None" to "Text" once a text is opened or made.
			Assert.Equal(6, form.StatusBar.Panels.Count);
			Assert.Equal("None", form.StatusBar.Panels[4].Text);
			// status bar lowest, the mouse-over panel above it
			Assert.True(form.StatusBar.Top > form.MouseOverPanel.Top);
		}

		[Fact]
		public void TextJobsOpenSaveSaveAsAndNew()
		{
			string path = WriteFile("a.csv", Text);
			TMainForm form = ShowMainForm();
			TTextViewFrame view = Frame<TTextViewFrame>(form);
			form.OpenTextAction.Dialog.FileName = path;
			// FileName is set and then the Accept handler is called directly, so no file dialog
			// opens.
			form.OpenTextActionAccept(form.OpenTextAction);
			Assert.Equal(Text, view.TextEdit.Text);
			Assert.Equal("a.csv", form.StatusBar.Panels[5].Text);
			Assert.Equal("Text", form.StatusBar.Panels[4].Text);

			view.TextEdit.SelectionStart = view.TextEdit.TextLength;
			view.TextEdit.SelectedText = "Bob,45";
			// Typing at the end marks the text as modified. Saving clears the mark and writes the
			// edit back to the same path.
			Assert.Equal("TMod", form.StatusBar.Panels[1].Text);
			form.SaveTextAction.Execute();
			Assert.Equal("", form.StatusBar.Panels[1].Text);
			// EndsWith is used because the appended record has no line break after it.
			Assert.EndsWith("Ann,31\r\nBob,45", File.ReadAllText(path));

			string other = Path.Combine(Folder, "b.csv");
			form.SaveTextAsAction.Dialog.FileName = other;
			form.SaveTextAsActionAccept(form.SaveTextAsAction);
			Assert.Equal(File.ReadAllText(path), File.ReadAllText(other));
			Assert.Equal("b.csv", form.StatusBar.Panels[5].Text);

			// A new text empties the editor and the file name panel, while panel 4 still reads
			// Text.
			form.NewTextAction.Execute();
			Assert.Equal("", view.TextEdit.Text);
			Assert.Equal("", form.StatusBar.Panels[5].Text);
			Assert.Equal("Text", form.StatusBar.Panels[4].Text);
		}

		[Fact]
		public void MetaJobsOpenSaveAsAndReset()
		{
			string path = WriteFile("m.ftm", Meta);
			TMainForm form = ShowMainForm();
			form.OpenMetaAction.Dialog.FileName = path;
			form.OpenMetaActionAccept(form.OpenMetaAction);
			// Panel 2 stays empty after an open. ResetMeta later sets it to MMod and removes both
			// fields.
			Assert.Equal("", form.StatusBar.Panels[2].Text);
			Assert.Equal(2, Frame<TFieldsFrame>(form).FieldsButtonGroup.Items.Count);

			string saved = Path.Combine(Folder, "saved.ftm");
			form.SaveMetaAsAction.Dialog.FileName = saved;
			form.SaveMetaAsActionAccept(form.SaveMetaAsAction);
			// The saved file is read with a separate TFieldedText to show that it holds both
			// fields.
			Torlanor.FieldedText.TFieldedText loaded = new Torlanor.FieldedText.TFieldedText();
			Assert.True(loaded.LoadMeta(saved));
			Assert.Equal(2, loaded.FieldCount);

			form.ResetMetaAction.Execute();
			Assert.Equal("MMod", form.StatusBar.Panels[2].Text);
			Assert.Equal(0, Frame<TFieldsFrame>(form).FieldsButtonGroup.Items.Count);
		}

		[Fact]
		public void MetaFileDeclaredByTheTextFillsTheFramesAndIsSavedBesideIt()
		{
			string metaPath = WriteFile("ref.ftm", Meta);
			// The text's first line declares a meta file by a path relative to the text. Parsing
			// loads that meta, which is why the fields frame fills although no meta was opened.
			string path = WriteFile("d.csv", "|>Fielded Text<| Version=\"0.9\" MetaFile=\"ref.ftm\"\r\n" + Text);
			TMainForm form = ShowMainForm();
			// Update refreshes Enabled; the action stays off until a text with a meta reference
			// has been parsed.
			form.SaveMetaToReferenceAction.Update();
			Assert.False(form.SaveMetaToReferenceAction.Enabled);
			form.OpenTextAction.Dialog.FileName = path;
			form.OpenTextActionAccept(form.OpenTextAction);
			Frame<TTextViewFrame>(form).ParseButtonClick(null);
			Assert.Equal(2, Frame<TFieldsFrame>(form).FieldsButtonGroup.Items.Count);
			form.SaveMetaToReferenceAction.Update();
			Assert.True(form.SaveMetaToReferenceAction.Enabled);
			// The meta file is deleted first, so the last load proves that Execute wrote it again
			// at the declared path.
			File.Delete(metaPath);
			form.SaveMetaToReferenceAction.Execute();
			Assert.True(new Torlanor.FieldedText.TFieldedText().LoadMeta(metaPath));
		}

		[Fact]
		public void AnotherOpenedTextIsOutOfSyncUntilParsedAndDropsTheOldCells()
		{
			string metaPath = WriteFile("m.ftm", Meta);
			TMainForm form = ShowMainForm();
			form.OpenMetaAction.Dialog.FileName = metaPath;
			form.OpenMetaActionAccept(form.OpenMetaAction);
			form.OpenTextAction.Dialog.FileName = WriteFile("a.csv", Text);
			form.OpenTextActionAccept(form.OpenTextAction);
			TTextViewFrame view = Frame<TTextViewFrame>(form);
			view.ParseButtonClick(null);
			// Cursor and mouse-over are both set to column 0 of row 1, the first record after the
			// heading, so both value edits show "Ann".
			view.EditEngine.SetCursorCell(view, 0, 1);
			view.EditEngine.SetMouseOverCell(view, 0, 1);
			Assert.Equal("Ann", view.FieldValueEdit.Text);
			Assert.Equal("Ann", form.MouseOverFieldValueEdit.Text);

			form.OpenTextAction.Dialog.FileName = WriteFile("b.csv", Text + "Bob,45\r\n");
			// Another text drops the sync state and clears both value edits. After the new text is
			// parsed the cursor value stays empty, and RecordsEdit counts two records.
			form.OpenTextActionAccept(form.OpenTextAction);
			Assert.Equal("", form.StatusBar.Panels[0].Text);
			Assert.Equal("", form.MouseOverFieldValueEdit.Text);
			Assert.Equal("", view.FieldValueEdit.Text);
			view.ParseButtonClick(null);
			Assert.Equal("Sync", form.StatusBar.Panels[0].Text);
			Assert.Equal("2", view.RecordsEdit.Text);
			Assert.Equal("", view.FieldValueEdit.Text);
		}

		[Fact]
		public void MetaEditInALayoutWithoutTextAndGridViews()
		{
			TMainForm form = ShowMainForm();
			WhenShown<TLayoutConfigurationForm>(delegate (TLayoutConfigurationForm dialog)
			{
				// Setting the right or bottom half to none gives a layout without the text view.
				// The meta can still be reset there and is marked as modified.
				dialog.HalvesRightBottomHalfComboBox.ItemIndex = IndexOf(dialog.HalvesRightBottomHalfComboBox, item => item.Data.Equals(TLayoutConfiguration.THalfId.lhNone));
				dialog.HalvesRightBottomHalfComboBoxChange(null);
				dialog.OkButton.PerformClick();
			});
			// WhenShown is set up before the click so that its handler runs once the modal dialog
			// appears.
			form.ConfigureLayoutButtonClick(form.ConfigureLayoutButton);
			Assert.Null(Frame<TTextViewFrame>(form));

			form.ResetMetaAction.Execute();
			Assert.Equal("MMod", form.StatusBar.Panels[2].Text);
		}

		[Fact]
		public void EditActionsWorkOnTheFocusedEdit()
		{
			string path = WriteFile("a.csv", Text);
			TMainForm form = ShowMainForm();
			form.OpenTextAction.Dialog.FileName = path;
			form.OpenTextActionAccept(form.OpenTextAction);
			TRichEdit edit = Frame<TTextViewFrame>(form).TextEdit;
			edit.Focus();
			// DoEvents lets the focus change be processed, so the edit actions act on the rich
			// edit.
			System.Windows.Forms.Application.DoEvents();
			form.SelectAllAction.Execute();
			Assert.Equal(edit.TextLength, edit.SelectionLength);
			// Cut empties the edit and marks the text as modified, and Paste brings the cut text
			// back through the clipboard.
			form.CutAction.Execute();
			Assert.Equal("", edit.Text);
			Assert.Equal("TMod", form.StatusBar.Panels[1].Text);
			form.PasteAction.Execute();
			Assert.Equal(Text, edit.Text);
		}

		[Fact]
		public void CancelledLayoutDialogLeavesTheLayoutsAsTheyWere()
		{
			TMainForm form = ShowMainForm();
			WhenShown<TLayoutConfigurationForm>(delegate (TLayoutConfigurationForm dialog)
			{
				dialog.NameEdit.Text = "Changed";
				dialog.CancelButton.PerformClick();
			});
			// The name change is cancelled. After a close and reopen the default layout is still
			// selected, so nothing from the dialog was kept.
			form.ConfigureLayoutButtonClick(form.ConfigureLayoutButton);
			Assert.Equal("<Default>", form.LayoutConfigurationsComboBox.Text);
			form.Close();

			form = ShowMainForm();
			Assert.Equal("<Default>", form.LayoutConfigurationsComboBox.Text);
		}

		[Fact]
		public void ConfigurationIsSavedOnExitAndReadBackOnStart()
		{
			TMainForm form = ShowMainForm();
			form.SetBounds(30, 20, 900, 700);
			form.LayoutConfigurationsComboBox.ItemIndex = 1;
			// Calling the Change handler applies the selection the way a user's pick would.
			form.LayoutConfigurationsComboBoxChange(form.LayoutConfigurationsComboBox);
			form.AutoParseCheckBox.Checked = true;
			form.MouseOverPanelVisibleAction.Execute();
			Assert.False(form.MouseOverPanel.Visible);
			// Close disposes the form, so the next ShowMainForm reads the settings written on
			// exit.
			form.Close();
			Assert.True(form.IsDisposed);

			form = ShowMainForm();
			Assert.Equal(new System.Drawing.Rectangle(30, 20, 900, 700), form.Bounds);
			Assert.Equal("<Compact>", form.LayoutConfigurationsComboBox.Text);
			Assert.True(form.AutoParseCheckBox.Checked);
			Assert.False(form.MouseOverPanel.Visible);
		}
	}
}
