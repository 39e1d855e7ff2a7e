/*
 * Builds one engine with a two-field meta (one heading line, a Name and an integer Count) and
 * joins text, grid and errors frames to it on a shown host form. The tests then check how parsing,
 * generating, auto-parse and cursor movement pass between the frames through the engine. They type
 * into the text view and click its buttons through their handlers, so the engine's notifications
 * reach every prepared frame.
 */
using System.IO;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>
	/// Text view, grid view and errors frame joined to one TEditEngine as the main form joins them
	/// (TMainForm.HandleAddFrameEvent: Prepare, then the frame's own configuration).
	/// </summary>
	public class ParseViewTests : EditorFixture
	{
		private readonly TForm FHost;
		private readonly TEditEngine FEngine;
		private readonly TTextViewFrame FText;
		private readonly TGridViewFrame FGrid;
		private readonly TErrorsFrame FErrors;

		public ParseViewTests()
		{
			FEngine = NewEngine();
			FEngine.OpenMeta(WriteFile("m.ftm", "<FieldedText HeadingLineCount=\"1\"><Field Name=\"Name\"/><Field Name=\"Count\" DataType=\"Integer\"/></FieldedText>"));

			FHost = new TForm(null);
			FText = new TTextViewFrame(FHost);
			FGrid = new TGridViewFrame(FHost);
			FErrors = new TErrorsFrame(FHost);
			foreach (TEditorFrame frame in new TEditorFrame[] { FText, FGrid, FErrors })
			{
				frame.Parent = FHost;
				// Each frame is parented to the host before Prepare joins it to the engine; no
				// binder is given.
				frame.Prepare(FEngine, null);
			}
			// the main form decides the active source; here the tests set it
			FText.RequestActiveSourceEvent += sender => { };
			FGrid.RequestActiveSourceEvent += sender => { };
			FHost.Show();
		}

		public override void Dispose()
		{
			// The host owns the frames, so disposing it disposes them too, before the fixture's
			// own cleanup.
			FHost.Dispose();
			base.Dispose();
		}

		/// <summary>Types text into the active text view and clicks Parse.</summary>
		private void Parse(string text)
		{
			// The text edit is read-only unless the view is the active source, as the auto-parse
			// test checks, so the view is made active before typing.
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = text;
			FText.ParseButtonClick(FText.ParseButton);
		}

		[Fact]
		public void ParseButtonFillsGridAndClearsErrors()
		{
			Parse("Name,Count\r\nAnn,3\r\nBob,42");

			Assert.True(FEngine.Synchronised);
			// The three rows are the heading line and two records. Cells are addressed column
			// first, with row 0 as the heading line.
			Assert.Equal(3, FGrid.Grid.RowCount);
			Assert.Equal(3, FGrid.Grid.ColCount);
			Assert.Equal("Count", FEngine.get_Cells(1, 0).ValueAsString);
			Assert.Equal("Bob", FEngine.get_Cells(0, 2).ValueAsString);
			Assert.Equal(42L, FEngine.get_Cells(1, 2).Value);
			// An empty line edit shows the errors frame has no error to report after a clean
			// parse.
			Assert.Equal("", FErrors.LineEdit.Text);
		}

		[Fact]
		public void ParseErrorReachesErrorsFrameAndColoursErrorCell()
		{
			Parse("Name,Count\r\nAnn,x");

			Assert.Contains("Code: ", FErrors.ErrorsMemo.Text);
			Assert.Equal("1", FErrors.LineEdit.Text);
			Assert.Equal("Count", FErrors.FieldEdit.Text);
			Assert.True(FEngine.get_Cells(1, 1).Error);
		}

		[Fact]
		public void GenerateButtonWritesTextViewAndGenerateAsWritesFile()
		{
			Parse("Name,Count\r\nAnn,3\r\nBob,42");
			FText.TextEdit.Text = "";
			FGrid.GenerateButtonClick(FGrid.GenerateButton);

			// Headings are written quoted and values plain; TrimEnd drops any trailing line break
			// after the last record.
			Assert.Equal("\"Name\",\"Count\"\r\nAnn,3\r\nBob,42", FText.TextEdit.Text.TrimEnd());
			FEngine.GenerateAsToFile(Path.Combine(Folder, "out.txt"));
			Assert.Equal(FEngine.Text, File.ReadAllText(Path.Combine(Folder, "out.txt")));
		}

		[Fact]
		public void AutoParseRunsOnEditOfActiveTextOnly()
		{
			Torlanor.FTEditor.Units.Configuration.Self.AutoParse = true;
			FText.SourceState = TSourceState.ssSelectable;
			Assert.True(FText.TextEdit.ReadOnly);
			FText.SourceState = TSourceState.ssActive;
			Assert.False(FText.TextEdit.ReadOnly);
			// With auto-parse on and the view active, setting the text alone must parse, with no
			// button click.
			FText.TextEdit.Text = "Name,Count\r\nAnn,3";

			Assert.True(FEngine.Synchronised);
			Assert.Equal("3", FEngine.get_Cells(1, 1).ValueAsString);
		}

		[Fact]
		public void GridCursorFillsTextViewInfoAndMovesCaret()
		{
			Parse("Name,Count\r\nAnn,3\r\nBob,42");
			FEngine.SetCursorCell(FGrid, 1, 2);

			Assert.Equal("2", FText.LineNrEdit.Text);
			// 23 is the offset of "42" when each line break counts as two characters (12 + 7 + 4).
			// The caret at 21 counts each break as one character (11 + 6 + 4).
			Assert.Equal("23", FText.FilePosEdit.Text);
			Assert.Equal("Count", FText.FieldNameEdit.Text);
			Assert.Equal("42", FGrid.FieldValueEdit.Text);
			Assert.Equal(21, FText.TextEdit.SelStart);

			// A mouse-over that moves elsewhere leaves the cursor cell highlighted in the text view.
			Torlanor.FTEditor.Units.Configuration.Self.TextTrackMouse = true;
			FEngine.SetMouseOverCell(FGrid, 0, 1);
			FText.TextEdit.Select(21, 2);
			int focusedFont = Borland.Vcl.Units.Graphics.ColorToRGB(Torlanor.FTEditor.Units.Configuration.Self.Colors[(int)TResolvedColorId.rcGridFocusedCell].Font);
			// ColorToRGB turns the configured colour into an RGB value and FromWin32 reads it back
			// as a colour, so the selected "42" is compared with the focused-cell font colour.
			Assert.Equal(System.Drawing.ColorTranslator.FromWin32(focusedFont).ToArgb(), FText.TextEdit.SelectionColor.ToArgb());
		}

		[Fact]
		public void EmptyFieldParsesAsNullAndGeneratesBackEmpty()
		{
			Parse("Name,Count\r\nAnn,\r\nBob,42");
			Assert.Null(FEngine.get_Cells(1, 1).Value);
			// A null value is shown as the configured grid null text.
			Assert.Equal(Torlanor.FTEditor.Units.Configuration.Self.GridNullText, FEngine.get_Cells(1, 1).ValueAsString);

			FGrid.GenerateButtonClick(FGrid.GenerateButton);
			Assert.Equal("Ann,", FEngine.Text.Split('\n')[1].TrimEnd('\r'));
		}

		[Fact]
		public void ParseWithoutErrorsFrameRaisesNothing()
		{
			FErrors.Unprepare();
			// With the errors frame unprepared, a parse error followed by a clean parse must raise
			// nothing.
			Parse("Name,Count\r\nAnn,x");
			Parse("Name,Count\r\nAnn,3");

			Assert.True(FEngine.Synchronised);
		}

		[Fact]
		public void OpenTextWithLineLimitKeepsFirstLinesOnly()
		{
			Torlanor.FTEditor.Units.Configuration.Self.MaxOpenTextLines = 2;
			Assert.True(FEngine.OpenText(WriteFile("t.txt", "Name,Count\nAnn,3\nBob,42\n"), out string error));

			// Only two lines are kept, joined by CRLF though the file used LF, with no line break
			// after the last.
			Assert.Equal("Name,Count\r\nAnn,3", FEngine.Text);
		}
	}
}
