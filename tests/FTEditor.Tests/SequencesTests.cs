/*
 * Builds an engine with two fields (string, integer) and a binder, joins a fields frame and a
 * sequences frame to them on a tall shown host, and finds the sequence list inside the sequences
 * frame. The tests act as a user would: they pick entries from the add combo, select buttons, type
 * into property frames and drag with simulated mouse events. They then check both the engine's
 * sequences and the captions of the list's categories for sequences, items and redirects. The
 * property frame in the list's panel follows the selected button.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Borland.Vcl;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>
	/// The sequences frame joined to one TEditEngine and TBinder as the main form joins it
	/// (TMainForm.HandleAddFrameEvent: TEditorFrame.Prepare), with a fields frame beside it as the
	/// source of dragged fields.
	/// </summary>
	public class SequencesTests : EditorFixture
	{
		private readonly TForm FHost;
		private readonly TEditEngine FEngine;
		private readonly TSequenceListFrame FList;
		private readonly TFieldsFrame FFields;

		public SequencesTests()
		{
			FEngine = NewEngine();
			TBinder binder = NewBinder(FEngine);
			FHost = new TForm(null);
			FHost.Width = 400;
			FHost.Height = 700;
			FFields = new TFieldsFrame(FHost);
			FFields.Parent = FHost;
			FFields.Align = TAlign.alTop;
			FFields.Prepare(FEngine, binder);
			TSequencesFrame frame = new TSequencesFrame(FHost);
			frame.Parent = FHost;
			frame.Align = TAlign.alClient;
			frame.Prepare(FEngine, binder);
			// The list is found among the frame's child controls by its type; if none were found,
			// FList would stay null.
			foreach (Control control in frame.Controls)
				if (control is TSequenceListFrame)
					FList = (TSequenceListFrame)control;
			FHost.Show();
			FEngine.AddField(TFieldedTextFieldDataType.ftdtString);
			FEngine.AddField(TFieldedTextFieldDataType.ftdtInteger);
			// Fields are added after the frames are shown, then the controls are refreshed so the
			// frames list them.
			FEngine.RefreshControls();
		}

		public override void Dispose()
		{
			FHost.Dispose();
			base.Dispose();
		}

		private TButtonCollection Category(int index)
		{
			// As the tests use them, category 0 holds sequences, 1 the items of the selected
			// sequence, and 2 the redirects of the selected item.
			return FList.Buttons.Categories.get_Items(index).Items;
		}

		private Control PropertiesFrame
		{
			// Null when no property frame is shown, which is how the tests see that a removal
			// cleared the selection.
			get { return FList.PropertiesPanel.Controls.Count == 0 ? null : FList.PropertiesPanel.Controls[0]; }
		}

		/// <summary>Drops the add combo down and picks the entry with this caption.</summary>
		private void Add(string caption)
		{
			// The drop-down handler fills the combo first, so the entry can be found by caption
			// only after it has run.
			FList.AddItemComboBoxDropDown(FList.AddItemComboBox);
			FList.AddItemComboBox.ItemIndex = IndexOf(FList.AddItemComboBox, item => item.Caption == caption);
			FList.AddItemComboBoxChange(FList.AddItemComboBox);
		}

		/// <summary>Clicks a button as the user does: the selected item changes.</summary>
		private void Select(int category, int index)
		{
			// Setting SelectedItem changes the selection as a click does, so the property frame
			// and the next category follow it.
			FList.Buttons.SelectedItem = Category(category).get_Items(index);
		}

		private void SetSequenceName(string name)
		{
			TSequencePropertiesFrame frame = (TSequencePropertiesFrame)PropertiesFrame;
			// The name is written through the exit handler, as when the user leaves the edit.
			Enter(frame.NameEdit, name, frame.NameEditExit);
		}

		[Fact]
		public void SequenceWithItemAndRedirectBuiltInFramesParsesRedirectedRecords()
		{
			Add("Sequence");
			// Main is added first, so it is sequence 0, the root.
			SetSequenceName("Main");
			Add("Sequence Item");
			Add("Sequence");
			SetSequenceName("Ages");
			Add("Sequence Item");
			TSequenceItemPropertiesFrame itemFrame = (TSequenceItemPropertiesFrame)PropertiesFrame;
			itemFrame.FieldComboBoxDropDown(itemFrame.FieldComboBox);
			// Main's item keeps the default first field; the Ages item gets the second field,
			// picked by its combo entry's data.
			itemFrame.FieldComboBox.ItemIndex = IndexOf(itemFrame.FieldComboBox, item => item.Data == FEngine.get_Fields(1));
			itemFrame.FieldComboBoxChange(itemFrame.FieldComboBox);
			// Selecting Main and then its item makes the next redirect belong to that item.
			Select(0, 0);
			Select(1, 0);
			Add("Redirect: String");
			TSequenceRedirect_ExactStringPropertiesFrame redirectFrame = (TSequenceRedirect_ExactStringPropertiesFrame)PropertiesFrame;
			redirectFrame.SequenceComboBoxDropDown(redirectFrame.SequenceComboBox);
			redirectFrame.SequenceComboBox.ItemIndex = IndexOf(redirectFrame.SequenceComboBox, item => item.Data == FEngine.get_Sequences(1));
			redirectFrame.SequenceComboBoxChange(redirectFrame.SequenceComboBox);
			// The redirect sends records whose first field is "A" on to Ages.
			Enter(redirectFrame.ValueEdit, "A", redirectFrame.ValueEditExit);

			Assert.Equal(new[] { "Main", "Ages" }, new[] { Category(0).get_Items(0).Caption, Category(0).get_Items(1).Caption });
			Assert.Equal("0.ExStr: A", Category(2).get_Items(0).Caption);
			Assert.True(FEngine.get_Sequences(0).IsRoot);
			// "A,30" matches the redirect, so after the first field it continues with Ages and
			// reads 30 into the integer field. "B" has no match and ends after one field.
			FEngine.Parse(null, "A,30\r\nB\r\n");
			Assert.Equal("A", FEngine.get_Cells(0, 0).Value);
			Assert.Equal(30L, FEngine.get_Cells(1, 0).Value);
			Assert.Equal("B", FEngine.get_Cells(0, 1).Value);
		}

		private static void Mouse(Control control, string method, MouseButtons button, Point client)
		{
			Cursor.Position = control.PointToScreen(client);
			// OnMouseDown and the other handlers are protected members of Control, so they are
			// invoked through reflection. The cursor is moved first so the screen position agrees
			// with the event.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(button, 1, client.X, client.Y, 0) });
		}

		/// <summary>
		/// Drags with the left button from a point of source to a point of target as the pointer
		/// does: press, a short move within the pressed button, a move over the target, release.
		/// </summary>
		private static void Drag(Control source, Point from, Control target, Point to)
		{
			Mouse(source, "OnMouseDown", MouseButtons.Left, from);
			Mouse(source, "OnMouseMove", MouseButtons.Left, new Point(from.X + 8, from.Y));
			// Every event goes to source, as with a captured pointer, so the target point is
			// turned into source client coordinates.
			Mouse(source, "OnMouseMove", MouseButtons.Left, source.PointToClient(target.PointToScreen(to)));
			Mouse(source, "OnMouseUp", MouseButtons.Left, source.PointToClient(target.PointToScreen(to)));
		}

		/// <summary>A point inside the button at row (0 = first category header) of the list.</summary>
		private static Point Row(int row)
		{
			// Rows are 24 pixels high and the point sits mid-row, so Row(5) is (40, 132) and
			// Row(4) is (40, 108).
			return new Point(40, row * 24 + 12);
		}

		[Fact]
		public void RemoveButtonRemovesRedirectItemAndSequence()
		{
			Add("Sequence");
			Add("Sequence Item");
			Add("Redirect: Integer");
			TFieldedTextSequence sequence = FEngine.get_Sequences(0);
			// Cleared so the assertion below shows that the removal set it.
			FEngine.MetaModified = false;

			// The redirect is still selected after being added, so the first removal takes it. The
			// selection is then empty and Remove is disabled.
			FList.RemoveButtonClick(FList.RemoveButton);
			Assert.Equal(0, sequence[0].RedirectCount);
			Assert.Equal(0, Category(2).Count);
			Assert.Null(PropertiesFrame);
			Assert.False(FList.RemoveButton.Enabled);
			Assert.True(FEngine.MetaModified);

			// Each further removal needs a selection: first the item, then the sequence.
			Select(1, 0);
			FList.RemoveButtonClick(FList.RemoveButton);
			Assert.Equal(0, sequence.Count);
			Assert.Equal(0, Category(1).Count);

			Select(0, 0);
			FList.RemoveButtonClick(FList.RemoveButton);
			Assert.Equal(0, FEngine.SequenceCount);
			Assert.Equal(0, Category(0).Count);
		}

		[Fact]
		public void DraggingButtonOntoAnotherOfItsCategoryMovesItAndTheHighlightFollowsTheSelection()
		{
			Add("Sequence");
			SetSequenceName("A");
			Add("Sequence Item");
			Add("Sequence Item");
			Add("Sequence");
			SetSequenceName("B");
			Select(0, 0);
			Select(1, 1);

			// rows: 0 Sequences, 1 A, 2 B, 3 Items, 4 item 0, 5 item 1; the selected item 1 is dragged onto item 0
			TFieldedTextSequenceItem second = FEngine.get_Sequences(0)[1];
			// After the move, the dragged item is first with its caption renumbered from 0, and
			// the selection stays on it, so Remove takes the moved item.
			Drag(FList.Buttons, Row(5), FList.Buttons, Row(4));
			Assert.Same(second, FEngine.get_Sequences(0)[0]);
			Assert.StartsWith("0.", Category(1).get_Items(0).Caption);
			Assert.True(FEngine.MetaModified);
			Assert.Same(second, FList.Buttons.SelectedItem.Data);
			FList.RemoveButtonClick(FList.RemoveButton);
			Assert.Equal(1, FEngine.get_Sequences(0).Count);
			Assert.NotSame(second, FEngine.get_Sequences(0)[0]);

			// B is dragged onto the selected A
			Select(0, 0);
			// Row 2 is B and row 1 is A. B moves to the front and becomes sequence 0, while the
			// selection stays on A, which Remove then takes.
			Drag(FList.Buttons, Row(2), FList.Buttons, Row(1));
			Assert.Equal("B", FEngine.get_Sequences(0).Name);
			Assert.Equal(new[] { "B", "A" }, new[] { Category(0).get_Items(0).Caption, Category(0).get_Items(1).Caption });
			Assert.Equal("A", FList.Buttons.SelectedItem.Caption);
			FList.RemoveButtonClick(FList.RemoveButton);
			Assert.Equal(1, FEngine.SequenceCount);
			Assert.Equal("B", FEngine.get_Sequences(0).Name);
		}

		[Fact]
		public void DroppingFieldAddsItemToSequenceOrSetsItemFieldThroughBinder()
		{
			Add("Sequence");
			TButtonGroup fields = FFields.FieldsButtonGroup;
			// Half a button height falls inside the first field's button; ButtonHeight + 4 falls
			// inside the second.
			int fieldsRow = fields.ButtonHeight / 2;

			// the second field dropped on the sequence button appends an item with that field
			Drag(fields, new Point(20, fields.ButtonHeight + 4), FList.Buttons, Row(1));
			// The new item gets the dropped field and is selected, so its property frame is shown.
			Assert.Same(FEngine.get_Fields(1), FEngine.get_Sequences(0)[0].Field);
			Assert.IsType<TSequenceItemPropertiesFrame>(PropertiesFrame);

			// the first field dropped on that item's button replaces its field, as an edit
			FEngine.MetaModified = false;
			// Row 3 is the new item's button below the Items header; dropping on an item replaces
			// its field instead of adding one.
			Drag(fields, new Point(20, fieldsRow), FList.Buttons, Row(3));
			Assert.Same(FEngine.get_Fields(0), FEngine.get_Sequences(0)[0].Field);
			Assert.True(FEngine.MetaModified);
			Assert.EndsWith(": " + FEngine.get_Fields(0).Name, Category(1).get_Items(0).Caption);
			// The shown item frame's combo selection moves to the new field as well.
			Assert.Same(FEngine.get_Fields(0), ((TSequenceItemPropertiesFrame)PropertiesFrame).FieldComboBox.ItemsEx.get_Items(((TSequenceItemPropertiesFrame)PropertiesFrame).FieldComboBox.ItemIndex).Data);
		}

		[Fact]
		public void PropertyFramesLoadSelectionAndWriteEditsThroughBinder()
		{
			Add("Sequence");
			Add("Sequence");
			TSequencePropertiesFrame sequenceFrame = (TSequencePropertiesFrame)PropertiesFrame;
			Assert.Equal(FEngine.get_Sequences(1).Name, sequenceFrame.NameEdit.Text);
			Assert.False(sequenceFrame.IsRootCheckBox.Checked);
			sequenceFrame.IsRootCheckBox.Checked = true;
			// Making one sequence the root clears the flag on the other.
			Assert.True(FEngine.get_Sequences(1).IsRoot);
			Assert.False(FEngine.get_Sequences(0).IsRoot);

			Add("Sequence Item");
			TSequenceItemPropertiesFrame itemFrame = (TSequenceItemPropertiesFrame)PropertiesFrame;
			// A new item starts with the first field.
			Assert.Same(FEngine.get_Fields(0), itemFrame.FieldComboBox.ItemsEx.get_Items(itemFrame.FieldComboBox.ItemIndex).Data);
			itemFrame.SortCheckBox.Checked = true;
			// The sort choice is kept on the list, so item frames shown later start with it.
			Assert.True(FList.SequenceItemFieldSelectorSorted);

			Add("Redirect: DateTime");
			// Redirect 0 of item 0 of sequence 1.
			TFieldedTextSequenceRedirect_ExactDateTime redirect = (TFieldedTextSequenceRedirect_ExactDateTime)FEngine.get_Sequences(1)[0][0];
			FEngine.MetaModified = false;
			Select(1, 0);
			// Selecting the item and then the redirect shows a fresh redirect frame that loads the
			// stored value into its pickers.
			Select(2, 0);
			TSequenceRedirect_ExactDateTimePropertiesFrame redirectFrame = (TSequenceRedirect_ExactDateTimePropertiesFrame)PropertiesFrame;
			// loading the pickers writes nothing back
			Assert.Equal(DateTime.MinValue, redirect.Value);
			Assert.False(FEngine.MetaModified);
			Assert.Equal(0, redirectFrame.SequenceComboBox.ItemIndex);

			redirectFrame.DatePicker.Value = new DateTime(2020, 5, 6);
			redirectFrame.TimePicker.Value = new DateTime(1901, 1, 1, 13, 45, 0);
			// The date comes from the date picker and the time of day from the time picker; the
			// time picker's date is ignored.
			Assert.Equal(new DateTime(2020, 5, 6, 13, 45, 0), redirect.Value);
			Assert.True(FEngine.MetaModified);
			// The caption ends with the value in the current culture's default format.
			Assert.Equal("0.ExDtm: " + redirect.Value.ToString(), Category(2).get_Items(0).Caption);
		}
	}
}
