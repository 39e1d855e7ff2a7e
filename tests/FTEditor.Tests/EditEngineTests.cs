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

			engine.SetPropertyValue("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta, ';', out modified);
			Assert.False(modified);
		}
	}
}
