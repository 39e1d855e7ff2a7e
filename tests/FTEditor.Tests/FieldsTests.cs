/*
 * Drives the fields frame as a user would, calling its event handlers directly on controls of a
 * form that is never shown. The result is checked in the engine's fields, in the frames' controls
 * and in the meta saved to an .ftm file. Each test builds a fresh engine and frame through
 * CreateFrame, adds fields through the add combo and reads the saved Field elements back with
 * SavedFields. Dialogs are answered by callbacks registered with WhenShown before the button that
 * opens them is clicked.
 */
using System;
using System.IO;
using System.Xml;
using Borland.Vcl;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	/// <summary>The fields frame, its field property frames and the headings dialog, joined to an engine and binder as the main form joins them.</summary>
	public class FieldsTests : EditorFixture
	{
		private static TFieldsFrame CreateFrame(out TEditEngine engine)
		{
			engine = NewEngine();
			// The form is never shown: the frames must load their controls all the same.
			TForm form = new TForm(null, 0, default(TCustomForm.TCreateNewKind));
			TFieldsFrame frame = new TFieldsFrame(form);
			// The frame is parented to the form before Prepare joins it to the engine and to a
			// binder on that engine.
			frame.Parent = form;
			frame.Prepare(engine, NewBinder(engine));
			return frame;
		}

		/// <summary>Picks the type in the add combo as the user does; answers the property frame shown.</summary>
		private static TBaseFieldPropertiesFrame Add(TFieldsFrame frame, string dataTypeCaption)
		{
			// The change handler is called explicitly after ItemIndex is set, standing in for the
			// user's pick.
			frame.AddFieldComboBox.ItemIndex = IndexOf(frame.AddFieldComboBox, item => item.Caption == dataTypeCaption);
			frame.AddFieldComboBoxChange(frame.AddFieldComboBox);
			return Shown(frame);
		}

		private static TBaseFieldPropertiesFrame Shown(TFieldsFrame frame)
		{
			// Relies on the panel holding exactly one property frame, at index 0, which is the
			// frame for the field last added or clicked.
			return (TBaseFieldPropertiesFrame)frame.PropertiesPanel.Controls[0];
		}

		private XmlElement[] SavedFields(TEditEngine engine)
		{
			// Every call overwrites the same m.ftm in the test folder. Field elements come back in
			// document order, which is field order.
			string path = Path.Combine(Folder, "m.ftm");
			engine.SaveMetaAs(path);
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			XmlNodeList nodes = doc.DocumentElement.SelectNodes("Field");
			XmlElement[] Result = new XmlElement[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
				Result[i] = (XmlElement)nodes[i];
			return Result;
		}

		[Fact]
		public void AddReorderRemoveFieldsChangeSavedMeta()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			string[] captions = { "String", "Boolean", "Integer", "Float", "DateTime", "Decimal" };
			foreach (string caption in captions)
			{
				TBaseFieldPropertiesFrame shown = Add(frame, caption);
				// The engine's newest field must have the data type that the shown frame's class
				// stands for.
				Assert.Equal(engine.get_Fields(engine.FieldCount - 1).DataType, TBaseFieldPropertiesFrame.GetDataType(shown.GetType()));
			}
			// After each add, the combo goes back to its first item.
			Assert.Equal(0, frame.AddFieldComboBox.ItemIndex);

			// Moving button 0 to index 2 gives the order Field2, Field3, Field1, Field4, Field5,
			// Field6. The caption reads index, short type name, then field name.
			frame.FieldsButtonGroupReorderButton(frame.FieldsButtonGroup, 0, 2);
			Assert.Equal("2.Str: Field1", frame.FieldsButtonGroup.Items.get_Items(2).Caption);
			frame.FieldsButtonGroupButtonClicked(frame.FieldsButtonGroup, 0);
			Assert.IsType<TBooleanFieldPropertiesFrame>(Shown(frame));
			// Removes the selected field, Field2, which is the Boolean field just clicked.
			frame.RemoveButtonClick(frame.RemoveButton);

			XmlElement[] fields = SavedFields(engine);
			Assert.Equal(new[] { "Field3", "Field1", "Field4", "Field5", "Field6" }, Array.ConvertAll(fields, f => f.GetAttribute("Name")));
			// The String field has no DataType attribute, and GetAttribute gives "" for a missing
			// attribute.
			Assert.Equal(new[] { "Integer", "", "Float", "DateTime", "Decimal" }, Array.ConvertAll(fields, f => f.GetAttribute("DataType")));
			Assert.Equal(5, frame.FieldsButtonGroup.Items.Count);
			// With the selected field gone, nothing is selected, so Remove is disabled.
			Assert.False(frame.RemoveButton.Enabled);
		}

		[Fact]
		public void EditedPropertiesReachSavedMetaAndLoadBack()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			TIntegerFieldPropertiesFrame p = (TIntegerFieldPropertiesFrame)Add(frame, "Integer");
			Enter(p.NameEdit, "Amount", p.StringEditExit);
			p.FixedWidthRadioButton.Checked = true;
			Enter(p.WidthEdit, "12", p.IntegerEditExit);
			Enter(p.ValuePadCharEdit, "*", p.CharEditExit);
			p.ConstantCheckBox.Checked = true;
			// Null is cleared before the value is entered. This way the constant ends up holding
			// 42 rather than staying null.
			p.NullConstantCheckBox.Checked = false;
			Enter(p.ConstantValueEdit, "42", p.ConstantValueEditExit);
			Enter(p.FormatEdit, "000", p.StringEditExit);
			// The name's exit handler also renames the field's button.
			Assert.Equal("0.Int: Amount", frame.FieldsButtonGroup.Items.get_Items(0).Caption);

			// Another type's frame replaces this one; coming back loads every value from the field.
			Add(frame, "String");
			frame.FieldsButtonGroupButtonClicked(frame.FieldsButtonGroup, 0);
			p = (TIntegerFieldPropertiesFrame)Shown(frame);
			Assert.Equal(new[] { "Amount", "12", "*", "42", "000" }, new[] { p.NameEdit.Text, p.WidthEdit.Text, p.ValuePadCharEdit.Text, p.ConstantValueEdit.Text, p.FormatEdit.Text });
			Assert.True(p.FixedWidthRadioButton.Checked && p.ConstantCheckBox.Checked);

			XmlElement field = SavedFields(engine)[0];
			Assert.Equal(new[] { "Amount", "True", "12", "*", "True", "42", "000" }, Array.ConvertAll(new[] { "Name", "FixedWidth", "Width", "ValuePadChar", "Constant", "Value", "Format" }, field.GetAttribute));
			// The constant is not null, so no Null attribute is written.
			Assert.Equal("", field.GetAttribute("Null"));
		}

		[Fact]
		public void RejectedValueShowsErrorAndIsNotWritten()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			TIntegerFieldPropertiesFrame p = (TIntegerFieldPropertiesFrame)Add(frame, "Integer");
			Enter(p.IdEdit, "7", p.IntegerEditExit);
			// The colour of an accepted entry, kept for comparison after the error is cleared.
			System.Drawing.Color normal = p.IdEdit.BackColor;

			Enter(p.IdEdit, "7x", p.IntegerEditExit);
			Enter(p.StylesEdit, "NoSuchStyle", p.StylesEditExit);

			// Both rejected entries turn the configuration's Colors[5] background, while the
			// engine keeps the Id 7 and the default "Integer" style.
			Assert.Equal(Torlanor.FTEditor.Units.Configuration.Self.Colors[5].Background, p.IdEdit.BackColor);
			Assert.Equal(Torlanor.FTEditor.Units.Configuration.Self.Colors[5].Background, p.StylesEdit.BackColor);
			Assert.Equal(7, engine.get_Fields(0).Id);
			Assert.Equal("Integer", engine.get_Properties("Styles", 0, TEditEngine.TPropertyCategory.pcField).ToString());

			Enter(p.IdEdit, "8", p.IntegerEditExit);
			// Compared through ToArgb because Color equality also compares how the colour was
			// made, not only its value.
			Assert.Equal(normal.ToArgb(), p.IdEdit.BackColor.ToArgb());
			Assert.Equal("8", SavedFields(engine)[0].GetAttribute("Id"));
		}

		[Fact]
		public void HeadingsDialogOkWritesClearEmptiesCancelLeaves()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			// Two heading lines give each field two headings, "Qty,Unit" below, and enable the
			// headings button.
			engine.SetPropertyValue("HeadingLineCount", 0, TEditEngine.TPropertyCategory.pcMainMeta, 2, out bool modified);
			TBaseFieldPropertiesFrame p = Add(frame, "String");
			Enter(p.HeadingsEdit, "Qty,Unit", p.CommaTextEditExit);
			TFieldedTextField field = engine.get_Fields(0);
			Assert.True(p.HeadingsButton.Enabled);

			// Cell column 1, row 2 is the second heading, so OK turns "Qty,Unit" into "Qty,Each".
			WhenShown<TFieldHeadingsForm>(form => { form.Grid.set_Cells(1, 2, "Each"); form.OkButton.PerformClick(); });
			p.HeadingsButtonClick(p.HeadingsButton);
			Assert.Equal("Qty,Each", field.HeadingsAsCommaText);

			// Cancel drops the edit to the first heading.
			WhenShown<TFieldHeadingsForm>(form => { form.Grid.set_Cells(1, 1, "Other"); form.CancelButton.PerformClick(); });
			p.HeadingsButtonClick(p.HeadingsButton);
			Assert.Equal("Qty,Each", field.HeadingsAsCommaText);

			WhenShown<TFieldHeadingsForm>(form => { form.ClearButton.PerformClick(); form.OkButton.PerformClick(); });
			p.HeadingsButtonClick(p.HeadingsButton);
			// Clear then OK leaves two empty headings, written as a single comma both in the field
			// and in the edit.
			Assert.Equal(",", field.HeadingsAsCommaText);
			Assert.Equal(",", p.HeadingsEdit.Text);
		}

		[Fact]
		public void StylesButtonsWriteTheDialogsResult()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			TNumberFieldPropertiesFrame number = (TNumberFieldPropertiesFrame)Add(frame, "Float");
			// Fields are added in the order Float, Boolean, DateTime, so they sit at indexes 0, 1
			// and 2 in the saved meta.
			WhenShown<TNumberStylesForm>(form => { form.HexNumberRadioButton.Checked = true; form.OkButton.PerformClick(); });
			number.StyleButtonClick(number.StyleButton);
			TBooleanFieldPropertiesFrame boolean = (TBooleanFieldPropertiesFrame)Add(frame, "Boolean");
			WhenShown<TBooleanStylesForm>(form => { form.IgnoreTrailingCharsCheckBox.Checked = true; form.OkButton.PerformClick(); });
			boolean.StylesButtonClick(boolean.StylesButton);
			TDateTimeFieldPropertiesFrame dateTime = (TDateTimeFieldPropertiesFrame)Add(frame, "DateTime");
			WhenShown<TDateTimeStylesForm>(form => { form.AllowInnerWhiteCheckBox.Checked = true; form.CancelButton.PerformClick(); });
			dateTime.StylesButtonClick(dateTime.StylesButton);

			XmlElement[] fields = SavedFields(engine);
			Assert.Equal("HexNumber", fields[0].GetAttribute("Styles"));
			// The Boolean dialog keeps the field's existing IgnoreCase and MatchFirstCharOnly
			// styles and adds the checked one.
			Assert.Equal("IgnoreCase, MatchFirstCharOnly, IgnoreTrailingChars", fields[1].GetAttribute("Styles"));
			Assert.Equal("", fields[2].GetAttribute("Styles"));
			// The cancelled DateTime dialog writes nothing: the saved attribute is missing and the
			// edit shows "None".
			Assert.Equal("None", dateTime.StylesEdit.Text);
		}

		[Fact]
		public void DateTimeConstantLoadsWithoutWritingBack()
		{
			TFieldsFrame frame = CreateFrame(out TEditEngine engine);
			TDateTimeFieldPropertiesFrame p = (TDateTimeFieldPropertiesFrame)Add(frame, "DateTime");
			TFieldedTextField_DateTime field = (TFieldedTextField_DateTime)engine.get_Fields(0);

			// A new constant is null; made not null it holds DateTime.MinValue, before the pickers' range.
			// The refresh shows it and leaves it.
			p.ConstantCheckBox.Checked = true;
			Assert.False(p.ConstantDatePicker.Enabled);
			p.NullConstantCheckBox.Checked = false;
			Assert.True(p.ConstantDatePicker.Enabled);
			Assert.Equal(DateTime.MinValue, field.Value);

			// The picker's Date goes through the stub's DateTime-to-TDateTime conversion and must
			// reach the field unchanged.
			p.ConstantDatePicker.Date = (TDateTime)new DateTime(2021, 3, 4);
			Assert.Equal(new DateTime(2021, 3, 4), field.Value);
		}
	}
}
