/*
 * Exercises the layout frame and the layouts dialog. CreateLayoutFrame calls NewConfiguration,
 * builds a 1000x700 TLayoutFrame and joins its add and remove events to a list, so the list always
 * mirrors the frames currently shown. Each test then drives ConfigureLayout with
 * TLayoutConfiguration objects and checks that list. Other tests join TLayoutConfigurationForm to
 * a TLayoutConfigurations list through the same delegates a host would set, then save that list to
 * XML and load it back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;
using TTypeId = Torlanor.FTEditor.TLayoutableFrame.TTypeId;
using TArrangement = Torlanor.FTEditor.TLayoutConfiguration.TArrangement;

namespace FTEditor.Tests
{
	public class LayoutTests : EditorFixture
	{
		/// <summary>
		/// The two handlers keep the caller's list in step with the frame: frames are appended in
		/// the order the layout creates them and removed when it discards them. This lets tests
		/// compare the list's order with the slot order.
		/// </summary>
		private static TLayoutFrame CreateLayoutFrame(List<TLayoutableFrame> frames)
		{
			NewConfiguration();
			TLayoutFrame layoutFrame = new TLayoutFrame(null);
			layoutFrame.Width = 1000;
			layoutFrame.Height = 700;
			// This handler ignores the config argument, so frames here never load saved slot
			// settings; a test that needs that joins a second handler of its own.
			layoutFrame.AddFrameEvent += (sender, frame, config) => frames.Add(frame);
			layoutFrame.RemoveFrameEvent += (sender, frame) => frames.Remove(frame);
			return layoutFrame;
		}

		/// <summary>Half A: Main and Fields tabbed; half B: Text and Grid tabbed above Errors.</summary>
		private static TLayoutConfiguration CreateTabbedConfiguration()
		{
			TLayoutConfiguration config = new TLayoutConfiguration();
			config.HalfA.LeftFrameTypeId = TTypeId.ftMainProperties;
			config.HalfA.MiddleFrameTypeId = TTypeId.ftFields;
			config.HalfA.Tabbed = true;
			config.HalfB.Arrangement = TArrangement.la2Top1Bottom;
			config.HalfB.LeftFrameTypeId = TTypeId.ftTextView;
			config.HalfB.MiddleFrameTypeId = TTypeId.ftGridView;
			config.HalfB.RightFrameTypeId = TTypeId.ftErrors;
			config.HalfB.Tabbed = true;
			config.Check();
			return config;
		}

		[Fact]
		public void TwoHalvesWithTabsBuildTheFramesTheyName()
		{
			List<TLayoutableFrame> frames = new List<TLayoutableFrame>();
			TLayoutFrame layoutFrame = CreateLayoutFrame(frames);

			layoutFrame.ConfigureLayout(CreateTabbedConfiguration());

			// The expected order is HalfA left, HalfA middle, then HalfB left, middle and right,
			// which shows the frames are created slot by slot.
			Assert.Equal(new[] { typeof(TMainPropertiesFrame), typeof(TFieldsFrame), typeof(TTextViewFrame), typeof(TGridViewFrame), typeof(TErrorsFrame) },
				frames.Select(f => f.GetType()).ToArray());
			Assert.Equal(5, layoutFrame.LayoutableFrameCount);
			// Only the four frames in the two tabbed top rows sit on TTabSheet parents. The Errors
			// frame, which is the bottom of the 2-top-1-bottom arrangement, is placed directly.
			Assert.Equal(new[] { "Main", "Fields", "Text View", "Grid View" },
				frames.Take(4).Select(f => ((TTabSheet)f.Parent).Caption).ToArray());
			Assert.IsNotType<TTabSheet>(frames[4].Parent);

			// Another layout replaces every frame.
			TLayoutConfiguration single = new TLayoutConfiguration();
			// With the right half set to lhNone only HalfA is built, and the asserts show a single
			// frame. All five earlier frames went through RemoveFrameEvent, so they left the list.
			single.RightHalfId = TLayoutConfiguration.THalfId.lhNone;
			single.HalfA.MiddleFrameTypeId = TTypeId.ftSequences;
			layoutFrame.ConfigureLayout(single);
			Assert.IsType<TSequencesFrame>(Assert.Single(frames));
			Assert.Equal(1, layoutFrame.LayoutableFrameCount);
		}

		[Fact]
		public void TwoPlusOneHalfWithAnEmptySlotBuildsTheFramesItHas()
		{
			List<TLayoutableFrame> frames = new List<TLayoutableFrame>();
			TLayoutFrame layoutFrame = CreateLayoutFrame(frames);
			TLayoutConfiguration config = CreateTabbedConfiguration();
			// Emptying HalfB's middle slot leaves one frame in that half's top row. The final
			// assert shows a lone frame is not put on a tab sheet, even though HalfB.Tabbed stays
			// true.
			config.HalfB.MiddleFrameTypeId = TTypeId.ftNone;

			layoutFrame.ConfigureLayout(config);

			Assert.Equal(new[] { typeof(TErrorsFrame), typeof(TFieldsFrame), typeof(TMainPropertiesFrame), typeof(TTextViewFrame) },
				frames.Select(f => f.GetType()).OrderBy(t => t.Name).ToArray());
			Assert.IsNotType<TTabSheet>(frames.OfType<TTextViewFrame>().Single().Parent);
		}

		[Fact]
		public void FrameSizesAndSettingsAreKeptWhenTheLayoutIsBuiltAgain()
		{
			List<TLayoutableFrame> frames = new List<TLayoutableFrame>();
			TLayoutFrame layoutFrame = CreateLayoutFrame(frames);
			TLayoutConfiguration config = CreateTabbedConfiguration();
			layoutFrame.ConfigureLayout(config);
			// A size and a frame setting are changed by hand so that the round trip below has to
			// carry them.
			frames.OfType<TErrorsFrame>().Single().Height = 123;
			frames.OfType<TGridViewFrame>().Single().SourceMode = TSourceMode.smReadOnly;

			XmlDocument doc = new XmlDocument();
			// SaveFrameConfigurations fills the blank slot elements and returns the sizes
			// separately. Both are copied into the configuration before rebuilding, so the new
			// frames start from the saved values.
			XmlElement[] slotConfigs = TLayoutConfiguration.GenerateBlankFrameSlotConfigs(doc);
			layoutFrame.SaveFrameConfigurations(slotConfigs, out TLayoutConfiguration.TExplicitSizesRec sizes);
			config.AssignFrameSlotConfigs(slotConfigs);
			config.AssignExplicitSizes(sizes);
			layoutFrame.ConfigureLayout(config);

			Assert.Equal(123, frames.OfType<TErrorsFrame>().Single().Height);
			// fsBMiddle is HalfB's middle slot, which holds the grid view in this configuration.
			Assert.Equal("ReadOnly", slotConfigs[(int)TLayoutConfiguration.TFrameSlot.fsBMiddle].GetAttribute("SourceMode"));
		}

		[Fact]
		public void SwitchWithAutoGenerateKeepsTheTextWhileTheTextViewIsTheSource()
		{
			List<TLayoutableFrame> frames = new List<TLayoutableFrame>();
			TLayoutFrame layoutFrame = CreateLayoutFrame(frames);
			TEditEngine engine = NewEngine();
			TBinder binder = NewBinder(engine);
			// Joined as TMainForm.HandleAddFrameEvent joins each new frame.
			layoutFrame.AddFrameEvent += (sender, frame, config) => { ((TEditorFrame)frame).Prepare(engine, binder); if (config != null) frame.LoadFromXml(config); };
			engine.OpenMeta(WriteFile("m.ftm", "<FieldedText HeadingLineCount=\"1\"><Field Name=\"Name\"/><Field Name=\"Qty\" DataType=\"Integer\"/></FieldedText>"));
			layoutFrame.ConfigureLayout(CreateTabbedConfiguration());
			engine.Parse(null, "Name,Qty\r\nApple,10\r\n");
			string edited = "Name,Qty\r\nApple,10EDITED\r\n";
			// The edit goes through the text view frame, so that frame becomes the text's source.
			// When the layout is rebuilt with AutoGenerate on, the edited text must survive.
			engine.SetText(frames.OfType<TTextViewFrame>().Single(), edited);
			Torlanor.FTEditor.Units.Configuration.Self.AutoGenerate = true;

			layoutFrame.ConfigureLayout(CreateTabbedConfiguration());
			Assert.Equal(5, layoutFrame.LayoutableFrameCount);
			Assert.Equal(edited, engine.Text);
			// Chosen as the source, the grid view generates again.
			TGridViewFrame grid = frames.OfType<TGridViewFrame>().Single();
			// Once the grid view is made the active source and notified, the text is generated
			// again and the edited suffix disappears.
			grid.SourceState = TSourceState.ssActive;
			grid.NotifyConfigurationChange();
			Assert.DoesNotContain("EDITED", engine.Text);
		}

		/// <summary>The layouts dialog on the layout at index of two (the second named &lt;Compact&gt;), joined to the list as the main form joins it.</summary>
		private static TLayoutConfigurationForm CreateDialog(int index, out TLayoutConfigurations list)
		{
			// Two layouts are made, and the second gets a name that the duplicate check can match
			// regardless of case.
			TLayoutConfigurations configs = list = new TLayoutConfigurations();
			configs.New();
			configs.New().Name = "<Compact>";
			TLayoutConfigurationForm form = new TLayoutConfigurationForm(null);
			// The duplicate check ignores case (string.Compare with ignoreCase true) and skips the
			// configuration the form is editing, so a layout may keep its own name.
			form.set_CheckDuplicateConfigurationNameExistsEvent(name => Enumerable.Range(0, configs.Count).Any(i => configs[i] != form.Configuration && string.Compare(configs[i].Name, name, true) == 0));
			form.set_RequestNewEvent(() => configs.New());
			form.set_RequestDeleteEvent(configs.Remove);
			// Configuration is set last, so the form fills its controls with every event already
			// joined.
			form.Configuration = configs[index];
			return form;
		}

		[Fact]
		public void RenamedAndNewLayoutsAreSavedAndLoadedBack()
		{
			TLayoutConfigurationForm form = CreateDialog(0, out TLayoutConfigurations configs);

			form.NameEdit.Text = "Mine";
			Assert.True(form.OkButton.Enabled);
			// NewButtonClick gets a new layout through RequestNewEvent and the form then edits it
			// under a generated name. The rename to Mine stays on the first layout.
			form.NewButtonClick(null);
			Assert.Equal("Layout1", form.NameEdit.Text);
			// Every frame type can be chosen for a slot.
			Assert.Equal(7, form.HalfBRightComboBox.ItemsEx.Count);
			// The item is found by its Data, not by its position, so the order of the combo list
			// does not matter.
			form.HalfBRightComboBox.ItemIndex = IndexOf(form.HalfBRightComboBox, item => item.Data.Equals(TTypeId.ftErrors));
			form.HalfBRightComboBoxChange(null);
			form.HalfB2Top1BottomRadioButton.Checked = true;

			XmlDocument doc = new XmlDocument();
			XmlElement element = doc.CreateElement("Layouts");
			doc.AppendChild(element);
			// The saved element is loaded into a fresh list. The name order checked below shows
			// that layouts keep the order in which they were added.
			configs.Save(element);
			TLayoutConfigurations loaded = new TLayoutConfigurations();
			loaded.Load(element);

			Assert.Equal(new[] { "Mine", "<Compact>", "Layout1" }, Enumerable.Range(0, loaded.Count).Select(i => loaded[i].Name).ToArray());
			Assert.Equal(TTypeId.ftErrors, loaded.Get("Layout1").HalfB.RightFrameTypeId);
			Assert.Equal(TArrangement.la2Top1Bottom, loaded.Get("Layout1").HalfB.Arrangement);
			Assert.Equal(-1, loaded.Get("Layout1").HalfA.ExplicitSize);
		}

		[Fact]
		public void BlankOrDuplicateNameIsRefused()
		{
			TLayoutConfigurationForm form = CreateDialog(0, out TLayoutConfigurations configs);

			// "<compact>" differs from the second layout's name only in case, so the check refuses
			// it and both Apply and OK are disabled.
			form.NameEdit.Text = "<compact>";
			Assert.False(form.ApplyButton.Enabled);
			Assert.False(form.OkButton.Enabled);
			form.NameEdit.Text = "";
			Assert.False(form.OkButton.Enabled);
			// This name is accepted because no other layout in the list holds it; the edited one
			// is excluded by the check.
			form.NameEdit.Text = "Layout1";
			Assert.True(form.OkButton.Enabled);
			// A new layout may not take the name of the one edited before it.
			form.NewButtonClick(null);
			form.NameEdit.Text = "Layout1";
			Assert.False(form.OkButton.Enabled);
		}

		[Fact]
		public void DeleteClosesTheDialogWithOk()
		{
			// Index 1 opens the second layout, so after the delete the first layout is still at
			// index 0 as the same object.
			TLayoutConfigurationForm form = CreateDialog(1, out TLayoutConfigurations configs);
			TLayoutConfiguration first = configs[0];
			form.ResetSizesCheckBox.Checked = true;
			// The click is queued on Shown so that it runs inside the modal loop started by
			// ShowModal.
			form.Shown += delegate { form.DeleteButton.PerformClick(); };

			// Delete ends the dialog with mrOk even though OK was never pressed.
			Assert.Equal((int)TModalResult.mrOk, form.ShowModal());
			Assert.Same(first, configs[0]);
			Assert.Single(configs);
			// Shown again and closed by its close box, it gives Cancel.
			WhenShown<TLayoutConfigurationForm>(shown => shown.Close());
			Assert.Equal((int)TModalResult.mrCancel, form.ShowModal());
		}
	}
}
