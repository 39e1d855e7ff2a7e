using System;
using System.IO;
using System.Windows.Forms;
using Borland.Vcl;
using Torlanor.FTEditor;
using Xunit;

// Every editor test replaces the one configuration instance, so the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FTEditor.Tests
{
	/// <summary>
	/// What the editor tests share: a private application data folder, a fresh configuration, an engine
	/// and binder with the main form's subscriptions (TMainForm.FormCreate), a temp folder for the
	/// test's files, and a hook that works a modal dialog once it shows.
	/// </summary>
	public abstract class EditorFixture : IDisposable
	{
		private string FFolder;

		static EditorFixture()
		{
			// TCommon reads the application data folder (configuration, colour schemas) once.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "FTEditorTests." + Guid.NewGuid().ToString("N")));
		}

		protected static void NewConfiguration()
		{
			Torlanor.FTEditor.Units.Configuration.Self = new TConfiguration();
			Torlanor.FTEditor.Units.Configuration.Self.Initialise();
		}

		protected static TEditEngine NewEngine()
		{
			NewConfiguration();
			TEditEngine engine = new TEditEngine();
			engine.TextModifiedChangeEvent += () => { };
			engine.MetaModifiedChangeEvent += () => { };
			engine.SynchronisedChangeEvent += () => { };
			engine.MetaChangeEvent += () => { };
			engine.SequencesChangeEvent += () => { };
			engine.FieldedTextFilePathSetEvent += () => { };
			engine.NewOpenTextEvent += () => { };
			engine.MouseOverChangedEvent += () => { };
			engine.ParseEvent += () => { };
			return engine;
		}

		protected static TBinder NewBinder(TEditEngine engine)
		{
			TBinder binder = new TBinder(engine);
			binder.ErrorCountChangeEvent += () => { };
			return binder;
		}

		/// <summary>This test's own folder, deleted by Dispose.</summary>
		protected string Folder
		{
			get
			{
				if (FFolder == null)
					FFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "FTEditorTests" + Guid.NewGuid().ToString("N"))).FullName;
				return FFolder;
			}
		}

		protected string WriteFile(string name, string contents)
		{
			string path = Path.Combine(Folder, name);
			File.WriteAllText(path, contents);
			return path;
		}

		public virtual void Dispose()
		{
			if (FFolder != null)
				Directory.Delete(FFolder, true);
		}

		/// <summary>Types text into an edit and leaves it, as the user does: its OnExit handler runs.</summary>
		protected static void Enter(Control edit, string text, Action<object> exit)
		{
			edit.Text = text;
			exit(edit);
		}

		/// <summary>The index of the first entry of the combo that matches, -1 if none.</summary>
		protected static int IndexOf(TComboBoxEx combo, Predicate<TComboExItem> match)
		{
			for (int i = 0; i < combo.ItemsEx.Count; i++)
				if (match(combo.ItemsEx.get_Items(i)))
					return i;
			return -1;
		}

		/// <summary>Runs act on the first visible form of type T once the modal loop about to start shows it.</summary>
		protected static void WhenShown<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form is T && form.Visible)
					{
						timer.Stop();
						timer.Dispose();
						act((T)form);
						return;
					}
			};
			timer.Start();
		}
	}
}
