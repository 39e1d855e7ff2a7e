using System;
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
	public class ParseViewTests : IDisposable
	{
		private const string Meta = "<FieldedText HeadingLineCount=\"1\"><Field Name=\"Name\"/><Field Name=\"Count\" DataType=\"Integer\"/></FieldedText>";
		private readonly string FFolder;
		private readonly TForm FHost;
		private readonly TEditEngine FEngine;
		private readonly TTextViewFrame FText;
		private readonly TGridViewFrame FGrid;
		private readonly TErrorsFrame FErrors;

		public ParseViewTests()
		{
			FFolder = Path.Combine(Path.GetTempPath(), "H8ParseView" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(FFolder);
			Torlanor.FTEditor.Units.Configuration.Self = new TConfiguration();
			Torlanor.FTEditor.Units.Configuration.Self.Initialise();
			FEngine = new TEditEngine();
			// the main form's own subscriptions
			FEngine.TextModifiedChangeEvent += () => { };
			FEngine.MetaModifiedChangeEvent += () => { };
			FEngine.SynchronisedChangeEvent += () => { };
			FEngine.SequencesChangeEvent += () => { };
			FEngine.FieldedTextFilePathSetEvent += () => { };
			FEngine.MouseOverChangedEvent += () => { };
			File.WriteAllText(Path.Combine(FFolder, "m.ftm"), Meta);
			FEngine.OpenMeta(Path.Combine(FFolder, "m.ftm"));

			FHost = new TForm(null);
			FText = new TTextViewFrame(FHost);
			FGrid = new TGridViewFrame(FHost);
			FErrors = new TErrorsFrame(FHost);
			foreach (TEditorFrame frame in new TEditorFrame[] { FText, FGrid, FErrors })
			{
				frame.Parent = FHost;
				frame.Prepare(FEngine, null);
			}
			// the main form decides the active source; here the tests set it
			FText.RequestActiveSourceEvent += sender => { };
			FGrid.RequestActiveSourceEvent += sender => { };
			FHost.Show();
		}

		public void Dispose()
		{
			FHost.Dispose();
			Directory.Delete(FFolder, true);
		}

		[Fact]
		public void ParseButtonFillsGridAndClearsErrors()
		{
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,3\r\nBob,42";
			FText.ParseButtonClick(FText.ParseButton);

			Assert.True(FEngine.Synchronised);
			Assert.Equal(3, FGrid.Grid.RowCount);
			Assert.Equal(3, FGrid.Grid.ColCount);
			Assert.Equal("Count", FEngine.get_Cells(1, 0).ValueAsString);
			Assert.Equal("Bob", FEngine.get_Cells(0, 2).ValueAsString);
			Assert.Equal(42L, FEngine.get_Cells(1, 2).Value);
			Assert.Equal("", FErrors.LineEdit.Text);
		}

		[Fact]
		public void ParseErrorReachesErrorsFrameAndColoursErrorCell()
		{
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,x";
			FText.ParseButtonClick(FText.ParseButton);

			Assert.Contains("Code: ", FErrors.ErrorsMemo.Text);
			Assert.Equal("1", FErrors.LineEdit.Text);
			Assert.Equal("Count", FErrors.FieldEdit.Text);
			Assert.True(FEngine.get_Cells(1, 1).Error);
		}

		[Fact]
		public void GenerateButtonWritesTextViewAndGenerateAsWritesFile()
		{
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,3\r\nBob,42";
			FText.ParseButtonClick(FText.ParseButton);
			FText.TextEdit.Text = "";
			FGrid.GenerateButtonClick(FGrid.GenerateButton);

			Assert.Equal("\"Name\",\"Count\"\r\nAnn,3\r\nBob,42", FText.TextEdit.Text.TrimEnd());
			FEngine.GenerateAsToFile(Path.Combine(FFolder, "out.txt"));
			Assert.Equal(FEngine.Text, File.ReadAllText(Path.Combine(FFolder, "out.txt")));
		}

		[Fact]
		public void AutoParseRunsOnEditOfActiveTextOnly()
		{
			Torlanor.FTEditor.Units.Configuration.Self.AutoParse = true;
			FText.SourceState = TSourceState.ssSelectable;
			Assert.True(FText.TextEdit.ReadOnly);
			FText.SourceState = TSourceState.ssActive;
			Assert.False(FText.TextEdit.ReadOnly);
			FText.TextEdit.Text = "Name,Count\r\nAnn,3";

			Assert.True(FEngine.Synchronised);
			Assert.Equal("3", FEngine.get_Cells(1, 1).ValueAsString);
		}

		[Fact]
		public void GridCursorFillsTextViewInfoAndMovesCaret()
		{
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,3\r\nBob,42";
			FText.ParseButtonClick(FText.ParseButton);
			FEngine.SetCursorCell(FGrid, 1, 2);

			Assert.Equal("2", FText.LineNrEdit.Text);
			Assert.Equal("23", FText.FilePosEdit.Text);
			Assert.Equal("Count", FText.FieldNameEdit.Text);
			Assert.Equal("42", FGrid.FieldValueEdit.Text);
			Assert.Equal(21, FText.TextEdit.SelStart);
		}

		[Fact]
		public void EmptyFieldParsesAsNullAndGeneratesBackEmpty()
		{
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,\r\nBob,42";
			FText.ParseButtonClick(FText.ParseButton);
			Assert.Null(FEngine.get_Cells(1, 1).Value);
			Assert.Equal(Torlanor.FTEditor.Units.Configuration.Self.GridNullText, FEngine.get_Cells(1, 1).ValueAsString);

			FGrid.GenerateButtonClick(FGrid.GenerateButton);
			Assert.Equal("Ann,", FEngine.Text.Split('\n')[1].TrimEnd('\r'));
		}

		[Fact]
		public void ParseWithoutErrorsFrameRaisesNothing()
		{
			FErrors.Unprepare();
			FText.SourceState = TSourceState.ssActive;
			FText.TextEdit.Text = "Name,Count\r\nAnn,x";
			FText.ParseButtonClick(FText.ParseButton);
			FText.TextEdit.Text = "Name,Count\r\nAnn,3";
			FText.ParseButtonClick(FText.ParseButton);

			Assert.True(FEngine.Synchronised);
		}

		[Fact]
		public void OpenTextWithLineLimitKeepsFirstLinesOnly()
		{
			Torlanor.FTEditor.Units.Configuration.Self.MaxOpenTextLines = 2;
			File.WriteAllText(Path.Combine(FFolder, "t.txt"), "Name,Count\nAnn,3\nBob,42\n");
			Assert.True(FEngine.OpenText(Path.Combine(FFolder, "t.txt"), out string error));

			Assert.Equal("Name,Count\r\nAnn,3", FEngine.Text);
		}
	}
}
