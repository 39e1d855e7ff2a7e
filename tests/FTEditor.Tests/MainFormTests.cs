using System;
using System.IO;
using System.Windows.Forms;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>The main window's jobs, run on the real TMainForm (its .dfm, FormCreate/FormShow) and its TEditEngine.</summary>
	public class MainFormTests : IDisposable
	{
		private const string Meta = "<FieldedText HeadingLineCount=\"1\"><Field Name=\"Name\"/><Field Name=\"Age\" DataType=\"Integer\"/></FieldedText>";
		private const string Text = "Name,Age\r\nAnn,31\r\n";
		private readonly string FFolder;

		static MainFormTests()
		{
			// The configuration is saved under the application data folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "FTEditorMainFormTests." + Guid.NewGuid().ToString("N")));
		}

		public MainFormTests()
		{
			FFolder = Path.Combine(Path.GetTempPath(), "H7MainForm" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(FFolder);
			// each test starts from the default configuration
			File.Delete(Path.Combine(TCommon.ApplicationDataFolder, "FTEditorConfig.xml"));
		}

		public void Dispose()
		{
			Directory.Delete(FFolder, true);
		}

		private string WriteFile(string AName, string AContents)
		{
			string path = Path.Combine(FFolder, AName);
			File.WriteAllText(path, AContents);
			return path;
		}

		private static TMainForm ShowMainForm()
		{
			TMainForm form = new TMainForm(null);
			// FormShow takes the test host's own command line for a text file and fails to open it
			// after the layout is built; the exception goes where the application would show it.
			System.Collections.Generic.List<Exception> errors = new System.Collections.Generic.List<Exception>();
			System.Threading.ThreadExceptionEventHandler handler = delegate (object sender, System.Threading.ThreadExceptionEventArgs e) { errors.Add(e.Exception); };
			System.Windows.Forms.Application.ThreadException += handler;
			try
			{
				form.Show();
				// OnShow (FormShow) runs when the window's show message is handled.
				for (int i = 0; i < 100 && LayoutFrame(form) == null; i++)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}
			finally
			{
				System.Windows.Forms.Application.ThreadException -= handler;
			}
			Assert.All(errors, delegate (Exception e) { Assert.IsAssignableFrom<IOException>(e); });
			return form;
		}

		private static TLayoutFrame LayoutFrame(TMainForm AForm)
		{
			foreach (Control control in AForm.Controls)
				if (control is TLayoutFrame)
					return (TLayoutFrame)control;
			return null;
		}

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
			try
			{
				TComboExItems items = form.LayoutConfigurationsComboBox.ItemsEx;
				Assert.Equal(new[] { "<Default>", "<Compact>", "<Sequences>" }, new[] { items[0].Caption, items[1].Caption, items[2].Caption });
				Assert.Equal("<Default>", form.LayoutConfigurationsComboBox.Text);
				Assert.Equal(5, LayoutFrame(form).LayoutableFrameCount);
				Assert.NotNull(Frame<TTextViewFrame>(form));
				Assert.Equal(6, form.StatusBar.Panels.Count);
				Assert.Equal("Text", form.StatusBar.Panels[4].Text);
				// status bar lowest, the mouse-over panel above it
				Assert.True(form.StatusBar.Top > form.MouseOverPanel.Top);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void TextJobsOpenSaveSaveAsAndNew()
		{
			string path = WriteFile("a.csv", Text);
			TMainForm form = ShowMainForm();
			try
			{
				TTextViewFrame view = Frame<TTextViewFrame>(form);
				form.OpenTextAction.Dialog.FileName = path;
				form.OpenTextActionAccept(form.OpenTextAction);
				Assert.Equal(Text, view.TextEdit.Text);
				Assert.Equal("a.csv", form.StatusBar.Panels[5].Text);

				view.TextEdit.SelectionStart = view.TextEdit.TextLength;
				view.TextEdit.SelectedText = "Bob,45";
				Assert.Equal("TMod", form.StatusBar.Panels[1].Text);
				form.SaveTextAction.Execute();
				Assert.Equal("", form.StatusBar.Panels[1].Text);
				Assert.EndsWith("Ann,31\r\nBob,45", File.ReadAllText(path));

				string other = Path.Combine(FFolder, "b.csv");
				form.SaveTextAsAction.Dialog.FileName = other;
				form.SaveTextAsActionAccept(form.SaveTextAsAction);
				Assert.Equal(File.ReadAllText(path), File.ReadAllText(other));
				Assert.Equal("b.csv", form.StatusBar.Panels[5].Text);

				form.NewTextAction.Execute();
				Assert.Equal("", view.TextEdit.Text);
				Assert.Equal("", form.StatusBar.Panels[5].Text);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void MetaJobsOpenSaveAsAndReset()
		{
			string path = WriteFile("m.ftm", Meta);
			TMainForm form = ShowMainForm();
			try
			{
				form.OpenMetaAction.Dialog.FileName = path;
				form.OpenMetaActionAccept(form.OpenMetaAction);
				Assert.Equal("", form.StatusBar.Panels[2].Text);
				Assert.Equal(2, Frame<TFieldsFrame>(form).FieldsButtonGroup.Items.Count);

				string saved = Path.Combine(FFolder, "saved.ftm");
				form.SaveMetaAsAction.Dialog.FileName = saved;
				form.SaveMetaAsActionAccept(form.SaveMetaAsAction);
				Torlanor.FieldedText.TFieldedText loaded = new Torlanor.FieldedText.TFieldedText();
				Assert.True(loaded.LoadMeta(saved));
				Assert.Equal(2, loaded.FieldCount);

				form.ResetMetaAction.Execute();
				Assert.Equal("MMod", form.StatusBar.Panels[2].Text);
				Assert.Equal(0, Frame<TFieldsFrame>(form).FieldsButtonGroup.Items.Count);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void SaveMetaToReferenceWritesTheFileTheTextDeclares()
		{
			string metaPath = WriteFile("ref.ftm", Meta);
			string path = WriteFile("d.csv", "|>Fielded Text<| Version=\"0.9\" MetaFile=\"" + metaPath + "\"\r\n" + Text);
			TMainForm form = ShowMainForm();
			try
			{
				form.SaveMetaToReferenceAction.Update();
				Assert.False(form.SaveMetaToReferenceAction.Enabled);
				form.OpenTextAction.Dialog.FileName = path;
				form.OpenTextActionAccept(form.OpenTextAction);
				Frame<TTextViewFrame>(form).ParseButtonClick(null);
				form.SaveMetaToReferenceAction.Update();
				Assert.True(form.SaveMetaToReferenceAction.Enabled);
				File.Delete(metaPath);
				form.SaveMetaToReferenceAction.Execute();
				Assert.True(new Torlanor.FieldedText.TFieldedText().LoadMeta(metaPath));
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void EditActionsWorkOnTheFocusedEdit()
		{
			string path = WriteFile("a.csv", Text);
			TMainForm form = ShowMainForm();
			try
			{
				form.OpenTextAction.Dialog.FileName = path;
				form.OpenTextActionAccept(form.OpenTextAction);
				TRichEdit edit = Frame<TTextViewFrame>(form).TextEdit;
				edit.Focus();
				System.Windows.Forms.Application.DoEvents();
				form.EditSelectAll1.Execute();
				Assert.Equal(edit.TextLength, edit.SelectionLength);
				form.CutAction.Execute();
				Assert.Equal("", edit.Text);
				Assert.Equal("TMod", form.StatusBar.Panels[1].Text);
				form.EditPaste1.Execute();
				Assert.Equal(Text, edit.Text);
			}
			finally
			{
				form.Dispose();
			}
		}

		[Fact]
		public void ConfigurationIsSavedOnExitAndReadBackOnStart()
		{
			TMainForm form = ShowMainForm();
			form.SetBounds(30, 20, 900, 700);
			form.LayoutConfigurationsComboBox.ItemIndex = 1;
			form.LayoutConfigurationsComboBoxChange(form.LayoutConfigurationsComboBox);
			form.AutoParseCheckBox.Checked = true;
			form.MouseOverPanelVisibleAction.Execute();
			Assert.False(form.MouseOverPanel.Visible);
			form.Close();
			Assert.True(form.IsDisposed);

			form = ShowMainForm();
			try
			{
				Assert.Equal(new System.Drawing.Rectangle(30, 20, 900, 700), form.Bounds);
				Assert.Equal("<Compact>", form.LayoutConfigurationsComboBox.Text);
				Assert.True(form.AutoParseCheckBox.Checked);
				Assert.False(form.MouseOverPanel.Visible);
				form.MouseOverPanelVisibleAction.Execute();
			}
			finally
			{
				form.Close();
			}
		}
	}
}
