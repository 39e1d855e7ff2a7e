/*
 * Checks two things about the edit engine. Writing a main meta property through SetPropertyValue
 * reports a change only when the value differs. Parsed values are shown in the display culture
 * that the configuration names.
 */
using System;
using System.Globalization;
using Torlanor.FTEditor;
using Xunit;

namespace FTEditor.Tests
{
	public class EditEngineTests : EditorFixture
	{
		[Fact]
		public void SetPropertyValueWritesMetaPropertyAndMarksMetaModified()
		{
			int metaChanges = 0;
			TEditEngine engine = NewEngine();
			engine.MetaChangeEvent += () => metaChanges++;

			engine.SetPropertyValue("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta, ';', out bool modified);

			Assert.True(modified);
			Assert.True(engine.MetaModified);
			Assert.Equal(1, metaChanges);
			Assert.Equal(';', engine.get_Properties("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta));

			// Writing the same ';' a second time must report no change. The single MetaChangeEvent
			// was counted before this call.
			engine.SetPropertyValue("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta, ';', out modified);
			Assert.False(modified);
		}

		[Fact]
		public void ParseShowsValuesInTheChosenDisplayCulture()
		{
			TEditEngine engine = NewEngine();
			CultureInfo german = new CultureInfo("de-DE");
			// The culture is put into the shared configuration first, so that the
			// UpdateDisplayCulture call after it has a named culture to take up.
			Torlanor.FTEditor.Units.Configuration.Self.DisplayCultureType = TDisplayCultureType.dcNamed;
			Torlanor.FTEditor.Units.Configuration.Self.NamedDisplayCulture = german;
			engine.UpdateDisplayCulture();
			engine.OpenMeta(WriteFile("m.ftm", "<FieldedText><Field Name=\"Amount\" DataType=\"Decimal\"/><Field Name=\"When\" DataType=\"DateTime\" Format=\"yyyy-MM-dd\"/></FieldedText>"));

			// The input is in invariant form, with a '.' decimal point and the meta's yyyy-MM-dd
			// date format. The cells must still show German text, so 1.5 appears as "1,5".
			engine.Parse(null, "1.5,2020-04-03");

			Assert.Equal("1,5", engine.get_Cells(0, 0).ValueAsString);
			Assert.Equal(new DateTime(2020, 4, 3).ToString(german), engine.get_Cells(1, 0).ValueAsString);
		}
	}
}
