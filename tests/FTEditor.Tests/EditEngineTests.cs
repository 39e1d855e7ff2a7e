using System;
using Torlanor.FieldedText;
using Torlanor.FTEditor;
using Xunit;

// Every editor test replaces the one configuration instance, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTEditor.Tests
{
	public class EditEngineTests
	{
		private static TEditEngine CreateEngine(Action metaChanged)
		{
			Torlanor.FTEditor.Units.Configuration.Self = new TConfiguration();
			Torlanor.FTEditor.Units.Configuration.Self.Initialise();
			TEditEngine engine = new TEditEngine();
			engine.MetaModifiedChangeEvent += () => { };
			engine.SynchronisedChangeEvent += () => { };
			engine.MetaChangeEvent += () => metaChanged();
			return engine;
		}

		[Fact]
		public void SetPropertyValueWritesMetaPropertyAndMarksMetaModified()
		{
			int metaChanges = 0;
			TEditEngine engine = CreateEngine(() => metaChanges++);

			engine.SetPropertyValue("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta, ';', out bool modified);

			Assert.True(modified);
			Assert.True(engine.MetaModified);
			Assert.Equal(1, metaChanges);
			Assert.Equal(';', engine.get_Properties("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta));

			engine.SetPropertyValue("DelimiterChar", 0, TEditEngine.TPropertyCategory.pcMainMeta, ';', out modified);
			Assert.False(modified);
		}

		[Fact]
		public void ClassMethodsAnswerPerClass()
		{
			Assert.Equal(TFieldedTextFieldDataType.ftdtFloat, TBaseFieldPropertiesFrame.GetDataType(typeof(TFloatFieldPropertiesFrame)));
			Assert.Equal("Integer", TBaseFieldPropertiesFrame.GetAddCaption(typeof(TIntegerFieldPropertiesFrame)));
			Assert.Equal("Grid View", TLayoutableFrame.GetClassRef(typeof(TGridViewFrame)).GetTypeCaption());
			Assert.Equal(TLayoutableFrame.TTypeId.ftFields, TFieldsFrame.TMetaClass.Instance.GetTypeId());
		}
	}
}
