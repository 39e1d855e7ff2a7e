/*
 * Lets the user pick a color scheme name to load, to save under, or to delete. Setting Mode
 * changes the captions, binds LoadSaveButton to LoadAction or SaveAction, and refills
 * SchemaButtonGroup from the scheme files on disk. Clicking or pressing a key in the group copies
 * an item's caption into SelectedEdit. The action update handlers enable or disable buttons from
 * that text. Executing the load or save action sets FOk, and FormClose turns FOk into the final
 * ModalResult.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Borland.Vcl;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.ColorSchemaForm")]
	public class TColorSchemaForm : TForm
	{
		public TPanel BottomPanel;
		public TButton LoadSaveButton;
		public TPanel SelectedPanel;
		public TLabel LoadSaveAsLabel;
		public TEdit SelectedEdit;
		public TButton DeleteButton;
		public TButton CancelButton;
		public TButtonGroup SchemaButtonGroup;
		public TActionList ActionList;
		public TAction LoadAction;
		public TAction SaveAction;
		public TAction DeleteAction;

		/// <summary>
		/// Written only by SetMode. It decides whether LoadSchemeNames adds the "&lt;Default&gt;"
		/// entry.
		/// </summary>
		internal TLoadSaveMode FMode;
		/// <summary>
		/// Stays false unless LoadSaveActionExecute runs, so any other way of closing the form ends
		/// with mrCancel.
		/// </summary>
		internal bool FOk;

		public TColorSchemaForm(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		public void LoadSaveActionExecute(object Sender)
		{
			FOk = true;
			this.ModalResult = TModalResult.mrOk;
		}

		public void LoadActionUpdate(object Sender)
		{
			bool Enabled;
			
			string SelectedSchemeName = SelectedEdit.Text;

			// Empty text disables Load. A default name enables it without checking the disk. Any
			// other name enables it only if its scheme file exists, so a typed name with no file
			// keeps Load disabled.
			if (SelectedSchemeName == "")
				Enabled = false;
			else
				if (SelectedDefault)
					Enabled = true;
				else
				{
					string FilePath = TColorScheme.NameToFilePath(TColorScheme.TMetaClass.Instance, SelectedSchemeName);
					Enabled = File.Exists(FilePath);
				}
				
			LoadAction.Enabled = Enabled;
		}

		public void SchemaButtonGroupButtonClicked(object Sender, int Index)
		{
			SelectedEdit.Text = SchemaButtonGroup.Items[Index].Caption;
		}

		public void FormCreate(object Sender)
		{
			SelectedEdit.Text = "";
		}

		public void FormClose(object Sender, ref TCloseAction Action)
		{
			if (FOk) this.ModalResult = TModalResult.mrOk;
			else this.ModalResult = TModalResult.mrCancel;
		}

		public void SaveDeleteActionUpdate(object Sender)
		{
			string Text = SelectedEdit.Text;
			TAction Act = Sender as TAction;
			// Empty text or the literal "<Default>" disables the action that raised this update.
			Act.Enabled = ((Text == "") || (Text == "<Default>")) ? false : true;
		}

		public void DeleteActionExecute(object Sender)
		{
			string Path = TColorScheme.NameToFilePath(TColorScheme.TMetaClass.Instance, SelectedEdit.Text);			
			// The list is reloaded only when a file was actually deleted, but the edit is cleared
			// either way.
			if (File.Exists(Path))
			{
				File.Delete(Path);
				LoadSchemeNames();
			}
			SelectedEdit.Text = "";
		}

		public void SchemaButtonGroupKeyDown(
			object Sender,
			ref ushort Key,
			TShiftState Shift)
		{
			int Index = SchemaButtonGroup.ItemIndex;
			// ItemIndex is negative when no item is selected, and then the edit is left unchanged.
			if (Index >= 0)
				SelectedEdit.Text = SchemaButtonGroup.Items[Index].Caption;
		}

		internal void LoadSchemeNames()
		{
			// Clearing first keeps repeated calls from SetMode and DeleteActionExecute from adding
			// duplicate entries.
			SchemaButtonGroup.Items.Clear();

			if (FMode == TLoadSaveMode.lsLoad)
			{
				TGrpButtonItem GrpButtonItem = SchemaButtonGroup.Items.Add();
				GrpButtonItem.Caption = "<Default>";
				// The default entry has no file, so its Data is empty, while file entries store a
				// combined path.
				GrpButtonItem.Data = "";
			}

			if (Directory.Exists(TCommon.ColorSchemaFolder))
			{
				// Only files whose names start with '#' and end in ".ftecs" are listed.
				string[] Names = Directory.GetFiles(TCommon.ColorSchemaFolder, "#*.ftecs");
				// Room is reserved for every matched file, even though files rejected by
				// TryFileNameToName add no item.
				SchemaButtonGroup.Items.Capacity = SchemaButtonGroup.Items.Count + Names.Length;
				for (int i = 0, stop = Names.Length - 1; i <= stop; i++)
				{
					string SchemaName;
					if (TColorScheme.TryFileNameToName(TColorScheme.TMetaClass.Instance, Names[i], out SchemaName))
					{
						TGrpButtonItem GrpButtonItem = SchemaButtonGroup.Items.Add();
						GrpButtonItem.Caption = SchemaName;
						GrpButtonItem.Data = Path.Combine(TCommon.ColorSchemaFolder, Names[i]);
					}
				}
			}
		}

		internal void SetMode([In] TLoadSaveMode Value)
		{
			FMode = Value;
			switch (FMode)
			{
				case TLoadSaveMode.lsLoad:
					this.Caption = "Load Color Schema";
					LoadSaveAsLabel.Caption = "Lo&ad";
					LoadSaveButton.Action = LoadAction;
					break;

				case TLoadSaveMode.lsSave:
					this.Caption = "Save Color Schema";
					LoadSaveAsLabel.Caption = "Save &As";
					LoadSaveButton.Action = SaveAction;
					break;

				default:
					// Any value other than the two modes throws before the list is loaded.
					throw new EAssertionFailed("Assertion failure");
			}

			LoadSchemeNames();
		}

		internal string GetSelectedSchemeName()
		{
			return SelectedEdit.Text;
		}

		public bool GetSelectedDefault()
		{
			return TColorScheme.IsDefaultName(TColorScheme.TMetaClass.Instance, SelectedSchemeName);
		}


		[System.ComponentModel.Browsable(false)]
		public TLoadSaveMode Mode
		{
			get
			{
				return FMode;
			}
			[param: In]
			set
			{
				SetMode(value);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public string SelectedSchemeName
		{
			get
			{
				return GetSelectedSchemeName();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public bool SelectedDefault
		{
			get
			{
				return GetSelectedDefault();
			}
		}

	}
}
