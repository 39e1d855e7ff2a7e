/*
 * Main window of a fielded-text editor. FormCreate parses the command line, loads
 * Configuration.Self and creates the edit engine and binder. The first FormShow restores the
 * window, loads or creates layout configurations, builds the layout frame and opens files named on
 * the command line. After each layout rebuild the source frames are gathered into FSourceFrames,
 * whose modes and states the handlers below coordinate and summarise on status panel 4.
 * SaveConfiguration writes window geometry and the active layout's frame state into
 * Configuration.Self and runs before layouts are switched, edited or the form is destroyed.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Borland.Delphi;
using Borland.Vcl;
using Torlanor.FieldedText;
using Torlanor.FTEditor.Units;
using static Borland.Vcl.Units.Dialogs;
using static Borland.Vcl.Units.SysUtils;

namespace Torlanor.FTEditor
{
	[TUnitName("Torlanor.FTEditor.MainForm")]
	public class TMainForm: TForm
	{
		/// <summary>
		/// Controls and actions read and written by the handlers below; the MouseOver* edits are
		/// filled or cleared only by HandleMouseOverChangedEvent.
		/// </summary>
		public TStatusBar StatusBar;
		public TActionManager ActionManager;
		public TAction NewTextAction;
		public TPanel MainMenuPanel;
		public TLabel LayoutConfigurationsLabel;
		public TComboBoxEx LayoutConfigurationsComboBox;
		public TButton ConfigureLayoutButton;
		public TFileOpen OpenTextAction;
		public TAction SaveTextAction;
		public TFileSaveAs SaveTextAsAction;
		public TAction ResetMetaAction;
		public TFileOpen OpenMetaAction;
		public TAction SaveMetaToReferenceAction;
		public TFileSaveAs SaveMetaAsAction;
		public TFileExit ExitAction;
		public TEditCut CutAction;
		public TEditCopy CopyAction;
		public TEditPaste PasteAction;
		public TEditSelectAll SelectAllAction;
		public TActionMainMenuBar ActionMainMenuBar;
		public TCustomizeActionBars CustomizeActionBarsAction;
		public TAction OptionsAction;
		public TAction AboutAction;
		public TAction OpenTextFromUrlAction;
		public TAction OpenMetaFromUrlAction;
		public TCheckBox AutoParseCheckBox;
		public TCheckBox AutoGenerateCheckBox;
		public TFlowPanel MouseOverPanel;
		public TPanel MouseOverLineNrPanel;
		public TLabel MouseOverLineNrLabel;
		public TEdit MouseOverLineNrEdit;
		public TPanel MouseOverLinePosPanel;
		public TLabel MouseOverLinePosLabel;
		public TEdit MouseOverLinePosEdit;
		public TPanel MouseOverFilePosPanel;
		public TLabel MouseOverFilePosLabel;
		public TEdit MouseOverFilePosEdit;
		public TPanel MouseOverFieldNamePanel;
		public TLabel MouseOverFieldNameLabel;
		public TEdit MouseOverFieldNameEdit;
		public TPanel MouseOverFieldIndexPanel;
		public TLabel MouseOverFieldIndexLabel;
		public TEdit MouseOverFieldIndexEdit;
		public TPanel MouseOverFieldValuePanel;
		public TLabel MouseOverFieldValueLabel;
		public TEdit MouseOverFieldValueEdit;
		public TPanel MouseOverFieldPosPanel;
		public TLabel MouseOverFieldPosLabel;
		public TEdit MouseOverFieldPosEdit;
		public TPanel MouseOverSeqNamePanel;
		public TLabel MouseOverSeqNameLabel;
		public TEdit MouseOverSeqNameEdit;
		public TPanel MouseOverItemIndexPanel;
		public TLabel MouseOverItemIndexLabel;
		public TEdit MouseOverItemIndexEdit;
		public TPanel MouseOverFieldTextPanel;
		public TLabel MouseOverFieldTextLabel;
		public TEdit MouseOverFieldTextEdit;
		public TAction MouseOverPanelVisibleAction;
		public TPanel MouseOverRecordNrPanel;
		public TLabel MouseOverRecordNrLabel;
		public TEdit MouseOverRecordNrEdit;
		public TPanel MouseOverTableNrPanel;
		public TLabel MouseOverTableNrLabel;
		public TEdit MouseOverTableNrEdit;
		public TSplitter MouseOverPanelSplitter;
		public TPanel MouseOverFieldHeadingPanel;
		public TLabel MouseOverFieldHeadingLabel;
		public TEdit MouseOverFieldHeadingEdit;
		public TAction GenerateAction;
		public TFileSaveAs GenerateAsAction;
		public TBrowseURL HelpAction;

		/// <summary>
		/// Compared with ShowModal's result; it matches the VCL modal result for OK, so only
		/// OK-closed dialogs apply their changes.
		/// </summary>
		const Int32 ModalResultOk = 1;

		public void FormCreate(Object? Sender)
		{
			// Parsed here but acted on only in the first FormShow, once the layout frame exists to
			// receive opened files.
			FCommandLineParser = new TCommandLineParser();
			FCommandLineParser.Parse();
			
			// Loaded before anything else because every later step reads Configuration.Self.
			Configuration.Self = TConfiguration.Load();
			
			FEditEngine = new TEditEngine();
			
			// Each engine event refreshes one status bar panel or the mouse-over panel; see the
			// handlers further down.
			FEditEngine.TextModifiedChangeEvent += HandleTextModifiedChangeEvent;
			FEditEngine.MetaModifiedChangeEvent += HandleMetaModifiedChangeEvent;
			FEditEngine.SynchronisedChangeEvent += HandleSynchronisedChangeEvent;
			FEditEngine.SequencesChangeEvent += HandleSequencesChangeEvent;
			FEditEngine.FieldedTextFilePathSetEvent += HandleFieldedTextFilePathSetEvent;
			FEditEngine.MouseOverChangedEvent += HandleMouseOverChangedEvent;
			
			// The binder wraps the engine; its ConfigurationChanged flag is raised around every
			// layout or option refresh.
			FBinder = new TBinder(FEditEngine);
			FBinder.ErrorCountChangeEvent += HandleErrorCountChangeEvent;
			
			Configuration.Self.TriggerUpdatedEvent();
			
			// Checkboxes are set from the stored values; their click handlers write back into
			// Configuration.Self.
			AutoParseCheckBox.Checked = Configuration.Self.AutoParse;
			AutoGenerateCheckBox.Checked = Configuration.Self.AutoGenerate;
			
			MouseOverPanel.Height = Configuration.Self.MouseOverPanelHeight;
			// Panel and splitter visibility always move together, here and in
			// MouseOverPanelVisibleActionExecute.
			MouseOverPanel.Visible = Configuration.Self.MouseOverPanelVisible;
			MouseOverPanelSplitter.Visible = Configuration.Self.MouseOverPanelVisible;
			
			// Dialog filters are description|pattern pairs, with several patterns in one pair
			// separated by semicolons; open and save dialogs share the same filter.
			var textFilter = "Text Files (*.ftx, *.txt, *.csv)|*.ftx;*.txt;*.csv|Fielded Text File (*.ftx)|*.ftx|All Files (*.*)|*.*";
			var metaFilter = "Fielded Text Meta File (*.ftm)|*.ftm|XML File (*.xml)|*.xml|All Files (*.*)|*.*";
			
			OpenTextAction.Dialog.Filter = textFilter;
			OpenTextAction.Dialog.DefaultExt = "ftx";
			
			SaveTextAsAction.Dialog.Filter = textFilter;
			SaveTextAsAction.Dialog.DefaultExt = "ftx";
			
			OpenMetaAction.Dialog.Filter = metaFilter;
			OpenMetaAction.Dialog.DefaultExt = "ftm";
			
			SaveMetaAsAction.Dialog.Filter = metaFilter;
			SaveMetaAsAction.Dialog.DefaultExt = "ftm";
		}
		/// <summary>
		/// The dialog edits FActiveLayoutConfiguration in place and calls back into this form to
		/// apply, create, delete and name-check layouts.
		/// </summary>
		public void ConfigureLayoutButtonClick(Object? Sender)
		{
			TLayoutConfigurationForm LFrm;
			
			// Created without an owner, so the Release in the finally block is what disposes of
			// it.
			LFrm = new TLayoutConfigurationForm((Component)null);
			try
			{
				LFrm.Configuration = FActiveLayoutConfiguration;
				LFrm.set_ConfigurationChangeEvent(HandleLayoutConfigurationChange);
				LFrm.set_CheckDuplicateConfigurationNameExistsEvent(CheckDuplicateConfigurationNameExists);
				LFrm.set_RequestNewEvent(HandleRequestNewConfigurationEvent);
				LFrm.set_RequestDeleteEvent(HandleRequestDeleteConfigurationEvent);
				// Snapshots the current frame state into the active layout and the stored
				// configuration before editing, which is what Cancel reloads.
				SaveConfiguration(true);
				if (LFrm.ShowModal() == ModalResultOk)
				{
					// When the dialog reset explicit sizes, the frame's current sizes are not
					// saved over the reset ones.
					SaveConfiguration(!LFrm.ExplicitSizesReset);
					ConfigureLayoutFrame();
					UpdateLayoutConfigurationsComboBox();
				}
				else
				{
					// The dialog edits the active layout in place, so Cancel reads the layouts back
					// as they were saved when it opened (or by its Apply and New).
					FLayoutConfigurations = new TLayoutConfigurations();
					// Reloads from the stored XML, dropping in-place edits made since the last
					// save; if the stored active name is not found, the combo box shows no
					// selection.
					FLayoutConfigurations.Load(Configuration.Self.LayoutConfigurations);
					FActiveLayoutConfiguration = FLayoutConfigurations.Get(Configuration.Self.ActiveLayoutConfigurationName);
					UpdateLayoutConfigurationsComboBox();
					ConfigureLayoutFrame();
				}
			}
			finally
			{
				// Callbacks are detached before Release so the dialog no longer calls back into
				// this form.
				LFrm.set_ConfigurationChangeEvent(null);
				LFrm.set_CheckDuplicateConfigurationNameExistsEvent(null);
				LFrm.set_RequestNewEvent(null);
				LFrm.set_RequestDeleteEvent(null);
				LFrm.Release();
				LFrm = default;
			}
		}
		public void LayoutConfigurationsComboBoxChange(Object? Sender)
		{
			// Saves the outgoing layout's frame state first, because
			// LoadComboBoxLayoutConfiguration replaces FActiveLayoutConfiguration with the newly
			// selected item.
			SaveConfiguration(true);
			LoadComboBoxLayoutConfiguration();
		}
		public void FormDestroy(Object? Sender)
		{
			// Persists window geometry and all layouts as the form is destroyed.
			SaveConfiguration(true);
		}
		public void OptionsActionExecute(Object? Sender)
		{
			TOptionsForm LFrm;
			Int32 X;
			
			LFrm = new TOptionsForm(this);
			try
			{
				if (LFrm.ShowModal() == ModalResultOk)
				{
					// Only an OK result saves and refreshes; Cancel leaves everything untouched.
					SaveConfiguration(true);
					
					// Flag is held for the whole refresh and cleared in finally even if a frame
					// throws.
					FBinder.ConfigurationChanged = true;
					try
					{
						FEditEngine.UpdateDisplayCulture();
						// Every layoutable frame, not just source frames, is told the
						// configuration changed, then the engine refreshes controls once.
						for (X = 0; X <= FLayoutFrame.LayoutableFrameCount - 1; X++)
						{
							(FLayoutFrame[X] as TEditorFrame).NotifyConfigurationChange();
						}
						FEditEngine.RefreshControls();
					}
					finally
					{
						FBinder.ConfigurationChanged = false;
					}
				}
			}
			finally
			{
				// Release rather than Free, as in the other dialogs created with this form as
				// owner.
				LFrm.Release();
				LFrm = default;
			}
		}
		public void ResetMetaActionExecute(Object? Sender)
		{
			FEditEngine.ResetMeta();
		}
		public void OpenMetaActionAccept(Object? Sender)
		{
			OpenMeta(OpenMetaAction.Dialog.FileName);
		}
		public void SaveMetaAsActionAccept(Object? Sender)
		{
			FEditEngine.SaveMetaAs(SaveMetaAsAction.Dialog.FileName);
		}
		public void SaveMetaToReferenceActionExecute(Object? Sender)
		{
			// Writes back to the meta reference the engine already holds; enabled only under the
			// condition in SaveMetaToReferenceActionUpdate.
			FEditEngine.SaveMetaAs(FEditEngine.MetaReference);
		}
		public void SaveMetaToReferenceActionUpdate(Object? Sender)
		{
			// Enabled only for a file-type meta reference with a non-empty path; every other
			// reference type disables it.
			SaveMetaToReferenceAction.Enabled = FEditEngine.MetaReferenceType switch
			{
				TFieldedTextMetaReferenceType.ftmrFile => !String.IsNullOrEmpty(FEditEngine.MetaReference),
				_ => false,
			};
		}
		public void OpenMetaFromUrlActionExecute(Object? Sender)
		{
			TUrlForm LFrm;
			
			LFrm = new TUrlForm(this);
			try
			{
				// Unlike opening text from a URL, opening meta does not re-run source selection.
				if (LFrm.ShowModal() == ModalResultOk)
				{
					FEditEngine.OpenMetaFromUrl(LFrm.Url);
				}
			}
			finally
			{
				LFrm.Free();
			}
		}
		public void NewTextActionExecute(Object? Sender)
		{
			FEditEngine.NewText();
			// A new document re-applies the configured source selection, as opening text does.
			ProcessSourceOnNewOpenText();
		}
		public void OpenTextActionAccept(Object? Sender)
		{
			OpenText(OpenTextAction.Dialog.FileName);
		}
		public void OpenTextFromUrlActionExecute(Object? Sender)
		{
			TUrlForm LFrm;
			
			LFrm = new TUrlForm(this);
			try
			{
				if (LFrm.ShowModal() == ModalResultOk)
				{
					FEditEngine.OpenTextFromUrl(LFrm.Url);
					ProcessSourceOnNewOpenText();
				}
			}
			finally
			{
				LFrm.Free();
			}
		}
		public void SaveTextActionExecute(Object? Sender)
		{
			FEditEngine.SaveText();
		}
		public void SaveTextAsActionAccept(Object? Sender)
		{
			FEditEngine.SaveTextAs(SaveTextAsAction.Dialog.FileName);
		}
		public void SaveTextActionUpdate(Object? Sender)
		{
			// Until the text has a file path, Save stays disabled and only Save As can write it.
			SaveTextAction.Enabled = !String.IsNullOrEmpty(FEditEngine.TextFilePath);
		}
		public void AutoParseCheckBoxClick(Object? Sender)
		{
			Int32 X;
			
			// Only turning the option on notifies frames; turning it off notifies none.
			Configuration.Self.AutoParse = AutoParseCheckBox.Checked;
			if (Configuration.Self.AutoParse)
			{
				// FSourceFrames is null before the first layout is built, so the length defaults
				// to 0 and the loop does nothing.
				for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
				{
					if (FSourceFrames[X].Active)
					{
						// Only the active source frame is told, so it can parse with the new
						// setting straight away.
						FSourceFrames[X].NotifyConfigurationChange();
					}
				}
			}
		}
		public void AutoGenerateCheckBoxClick(Object? Sender)
		{
			Int32 X;
			
			// Same pattern as AutoParseCheckBoxClick: only switching on, and only active source
			// frames, trigger a notification.
			Configuration.Self.AutoGenerate = AutoGenerateCheckBox.Checked;
			if (Configuration.Self.AutoGenerate)
			{
				for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
				{
					if (FSourceFrames[X].Active)
					{
						FSourceFrames[X].NotifyConfigurationChange();
					}
				}
			}
		}
		/// <summary>
		/// Only panel 4 is drawn here, with the active-source summary text; panels 0 to 3 and 5
		/// draw nothing, and any other index throws through Assert.
		/// </summary>
		public void StatusBarDrawPanel(TStatusBar StatusBar, TStatusPanel Panel, TRect Rect)
		{
			switch (Panel.Index)
			{
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					// Copied into a local because TextRect takes the text by reference.
					var x = GetActiveSourceSummaryAsString();
					StatusBar.Canvas.TextRect(ref Rect, ref x, default(TTextFormat));
					break;
				case 5:
					break;
				default:
					Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 1272);
					break;
			}
		}
		public void FormShow(Object? Sender)
		{
			// Runs its body once; later shows of the form skip it.
			if (!FDoneFirstFormShow)
			{
				// Position and size are restored only for a normal window, since SaveConfiguration
				// stores them only when not maximised.
				if (Configuration.Self.MainWindowMaximised)
				{
					WindowState = TWindowState.wsMaximized;
				}
				else
				{
					WindowState = TWindowState.wsNormal;
					Top = Configuration.Self.MainWindowTop;
					Left = Configuration.Self.MainWindowLeft;
					Height = Configuration.Self.MainWindowHeight;
					Width = Configuration.Self.MainWindowWidth;
				}
				
				FLayoutConfigurations = new TLayoutConfigurations();
				FLayoutConfigurations.Load(Configuration.Self.LayoutConfigurations);
				// An empty stored list gets the three built-in presets.
				if (FLayoutConfigurations.Count == 0)
				{
					CreateDefaultLayoutConfigurations();
				}
				
				FLayoutFrame = new TLayoutFrame(this);
				FLayoutFrame.Align = TAlign.alClient;
				FLayoutFrame.Parent = this;
				// Handlers are attached before ConfigureLayoutFrame, so every frame the layout
				// creates is prepared with the engine and binder.
				FLayoutFrame.AddFrameEvent += HandleAddFrameEvent;
				FLayoutFrame.RemoveFrameEvent += HandleRemoveFrameEvent;
				
				var LActiveLayoutConfigurationName = Configuration.Self.ActiveLayoutConfigurationName;
				FActiveLayoutConfiguration = FLayoutConfigurations.Get(LActiveLayoutConfigurationName);
				// The combo box is filled before the fallback; SetDefaultActiveLayoutConfiguration
				// refreshes it again with the fallback selected.
				UpdateLayoutConfigurationsComboBox();
				if (FActiveLayoutConfiguration == default)
				{
					SetDefaultActiveLayoutConfiguration();
				}
				
				ConfigureLayoutFrame();
				// A command-line error shows a warning and opens no files at all.
				if (!String.IsNullOrEmpty(FCommandLineParser.ErrorDescription))
				{
					// The buttons argument is a set holding only OK, built as a bit at the
					// position of mbOK's ordinal.
					MessageDlg("Invalid Command Line: " + FCommandLineParser.ErrorDescription, TMsgDlgType.mtWarning, (TMsgDlgButtons)(1 << (Int32)TMsgDlgBtn.mbOK), 0);
				}
				else
				{
					// When both are given, meta is opened before text, and OpenText then runs the
					// source selection.
					if (!String.IsNullOrEmpty(FCommandLineParser.MetaFilePath))
					{
						OpenMeta(FCommandLineParser.MetaFilePath);
					}
					if (!String.IsNullOrEmpty(FCommandLineParser.TextFilePath))
					{
						OpenText(FCommandLineParser.TextFilePath);
					}
				}
				
				FDoneFirstFormShow = true;
			}
		}
		public void StatusBarHint(Object Sender)
		{
			Beep();
		}
		public void MouseOverPanelVisibleActionExecute(Object? Sender)
		{
			MouseOverPanel.Visible = MouseOverPanelVisibleAction.Checked;
			MouseOverPanelSplitter.Visible = MouseOverPanel.Visible;
			
			// Clamps a panel dragged nearly shut; a stored height of 5 becomes 19 so the panel is
			// visible when shown. It runs when hiding too.
			if (MouseOverPanel.Height < 19)
			{
				MouseOverPanel.Height = 19;
			}
			
			Configuration.Self.MouseOverPanelVisible = MouseOverPanel.Visible;
			// Visibility is saved immediately rather than only when the form is destroyed.
			SaveConfiguration(true);
		}
		public void MouseOverPanelVisibleActionUpdate(Object? Sender)
		{
			// Keeps the action's check mark in step with the panel however its visibility changed.
			MouseOverPanelVisibleAction.Checked = MouseOverPanel.Visible;
		}
		public void MouseOverPanelSplitterMoved(Object? Sender)
		{
			// Every splitter move saves the whole configuration, not only the height.
			Configuration.Self.MouseOverPanelHeight = MouseOverPanel.Height;
			SaveConfiguration(true);
		}
		public void GenerateActionUpdate(Object? Sender)
		{
			// Uses the same condition as Save: generation needs a text file path.
			GenerateAction.Enabled = !String.IsNullOrEmpty(FEditEngine.TextFilePath);
		}
		public void GenerateActionExecute(Object? Sender)
		{
			FEditEngine.GenerateToFile();
		}
		public void GenerateAsActionAccept(Object? Sender)
		{
			FEditEngine.GenerateAsToFile(GenerateAsAction.Dialog.FileName);
		}
		public void AboutActionExecute(Object? Sender)
		{
			TAboutForm LFrm;
			
			LFrm = new TAboutForm(this);
			try
			{
				// The modal result is ignored; the dialog only displays.
				LFrm.ShowModal();
			}
			finally
			{
				LFrm.Release();
				LFrm = default;
			}
		}
		/// <summary>
		/// Summary of which kind of source frame is active, set by UpdateActiveSourceSummary and
		/// shown as text on status panel 4.
		/// </summary>
		public enum TActiveSourceSummary
		{
			asNone,
			asText,
			asGrid,
			asReadOnly,
		};
		
		TLayoutFrame FLayoutFrame;
		TEditEngine FEditEngine;
		TBinder FBinder;
		TLayoutConfigurations FLayoutConfigurations;
		/// <summary>
		/// Null until FormShow picks a layout, and again when a name lookup fails.
		/// </summary>
		TLayoutConfiguration? FActiveLayoutConfiguration;
		/// <summary>
		/// Rebuilt by PrepareSourceFrames after each layout change; null when the layout holds no
		/// source frames.
		/// </summary>
		TSourceFrame[] FSourceFrames;
		Boolean FDoneFirstFormShow;
		TCommandLineParser FCommandLineParser;
		/// <summary>
		/// Only written by UpdateActiveSourceSummary; read by GetActiveSourceSummaryAsString.
		/// </summary>
		TActiveSourceSummary FActiveSourceSummary;
		
		/// <summary>
		/// Nothing is set up here; FormCreate and FormShow do the setup.
		/// </summary>
		public TMainForm(Component AOwner) : base(AOwner)
		{
		}

		/// <summary>
		/// Class reference of TMainForm, handed to Application.CreateForm by Main.
		/// </summary>
		public class MetaClass : TForm.__ClassType
		{
			public static readonly MetaClass Instance = new MetaClass();

			public MetaClass() : base()
			{
				FInstanceTypeHandle = typeof(TMainForm).TypeHandle;
				FClassParent = TForm.__ClassType.__ClassPlaceholder;
			}

			/// <summary>
			/// Builds the form with the owner given to the class reference.
			/// </summary>
			public override TObject Create(TComponent AOwner)
			{
				return new TMainForm(AOwner);
			}
		}
		
		/// <summary>
		/// Called by the layout frame for each frame it adds: the frame gets the engine and binder,
		/// source frames get the two source handlers, and saved XML settings are applied last,
		/// after Prepare.
		/// </summary>
		void HandleAddFrameEvent(TLayoutFrame sender, TLayoutableFrame frame, XmlElement config)
		{
			(frame as TEditorFrame).Prepare(FEditEngine, FBinder);
			
			// FSourceFrames is not extended here; ConfigureLayoutFrame rebuilds it after the
			// layout is done.
			if (frame is TSourceFrame)
			{
				(frame as TSourceFrame).RequestActiveSourceEvent += HandleRequestActiveSourceEvent;
				(frame as TSourceFrame).SourceModeChangeEvent += HandleSourceModeChangeEvent;
			}
			
			if (config != default)
			{
				frame.LoadFromXml(config);
			}
		}
		
		/// <summary>
		/// Mirror of HandleAddFrameEvent: unprepares the frame and detaches the source handlers so
		/// a removed frame no longer calls back.
		/// </summary>
		void HandleRemoveFrameEvent(TLayoutFrame sender, TLayoutableFrame frame)
		{
			(frame as TEditorFrame).Unprepare();
			
			if (frame is TSourceFrame)
			{
				(frame as TSourceFrame).RequestActiveSourceEvent -= HandleRequestActiveSourceEvent;
				(frame as TSourceFrame).SourceModeChangeEvent -= HandleSourceModeChangeEvent;
			}
		}
		
		/// <summary>
		/// A frame asks to become the active source. If any other frame is latched the request is
		/// refused and states stay as they are; otherwise any other active frame drops to
		/// selectable and the sender becomes active. With text active and grid asking, text becomes
		/// selectable and grid active.
		/// </summary>
		void HandleRequestActiveSourceEvent(TSourceFrame sender)
		{
			Int32 X;
			Int32 Y;
			Boolean latchedFound;
			
			latchedFound = false;
			for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
			{
				if (!ReferenceEquals(FSourceFrames[X], sender))
				{
					if (FSourceFrames[X].SourceMode == TSourceMode.smLatched)
					{
						latchedFound = true;
						break;
					}
				}
			}
			
			if (!latchedFound)
			{
				for (Y = 0; Y <= (FSourceFrames?.Length ?? 0) - 1; Y++)
				{
					if (!ReferenceEquals(FSourceFrames[Y], sender))
					{
						if (FSourceFrames[Y].SourceState == TSourceState.ssActive)
						{
							FSourceFrames[Y].SourceState = TSourceState.ssSelectable;
						}
					}
				}
				sender.SourceState = TSourceState.ssActive;
			}
			// The summary is refreshed even when the request was refused.
			UpdateActiveSourceSummary();
		}
		
		/// <summary>
		/// Re-derives states after the sender's mode changed from oldMode; oldMode matters only
		/// when the new mode is selectable.
		/// </summary>
		void HandleSourceModeChangeEvent(TSourceFrame sender, TSourceMode oldMode)
		{
			Int32 X;
			Int32 Y;
			Boolean latchedFound;
			Boolean activeFound;
			
			switch (sender.SourceMode)
			{
				case TSourceMode.smSelectable:
					// Leaving a latch releases the others: selectable frames become selectable,
					// any other latched frame is unlatched, read-only frames stay read-only, and
					// the sender stays active.
					if (oldMode == TSourceMode.smLatched)
					{
						for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
						{
							if (!ReferenceEquals(FSourceFrames[X], sender))
							{
								switch (FSourceFrames[X].SourceMode)
								{
									case TSourceMode.smSelectable:
										FSourceFrames[X].SourceState = TSourceState.ssSelectable;
										break;
									case TSourceMode.smLatched:
										FSourceFrames[X].SourceState = TSourceState.ssSelectable;
										FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
										break;
									case TSourceMode.smReadOnly:
										FSourceFrames[X].SourceState = TSourceState.ssReadOnly;
										break;
									default:
										Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 752);
										break;
								}
							}
						}
						
						sender.SourceState = TSourceState.ssActive;
					}
					else
					{
						// Coming from read-only: another frame's latch keeps the sender read-only;
						// otherwise it becomes selectable, and active only if no other frame is
						// active.
						latchedFound = false;
						for (Y = 0; Y <= (FSourceFrames?.Length ?? 0) - 1; Y++)
						{
							if (!ReferenceEquals(FSourceFrames[Y], sender))
							{
								if (FSourceFrames[Y].SourceMode == TSourceMode.smLatched)
								{
									latchedFound = true;
									break;
								}
							}
						}
						
						if (latchedFound)
						{
							sender.SourceState = TSourceState.ssReadOnly;
						}
						else
						{
							sender.SourceState = TSourceState.ssSelectable;
							activeFound = false;
							for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
							{
								if (!ReferenceEquals(FSourceFrames[X], sender))
								{
									if (FSourceFrames[X].SourceState == TSourceState.ssActive)
									{
										activeFound = true;
										break;
									}
								}
							}
							
							if (!activeFound)
							{
								sender.SourceState = TSourceState.ssActive;
							}
						}
					}
					break;
				// Latching makes every other frame read-only and unlatches any other latched
				// frame, so the sender ends up as the only latched and active source.
				case TSourceMode.smLatched:
					for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
					{
						if (!ReferenceEquals(FSourceFrames[X], sender))
						{
							if (FSourceFrames[X].SourceMode == TSourceMode.smLatched)
							{
								FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
							}
							FSourceFrames[X].SourceState = TSourceState.ssReadOnly;
						}
					}
					
					sender.SourceState = TSourceState.ssActive;
					break;
				case TSourceMode.smReadOnly:
					// Only the sender changes; if it was the active one, no frame is active
					// afterwards and the summary shows None, or ReadOnly when all are read-only.
					sender.SourceState = TSourceState.ssReadOnly;
					break;
				default:
					Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 848);
					break;
			}
			
			UpdateActiveSourceSummary();
		}
		
		void HandleErrorCountChangeEvent()
		{
		}
		
		/// <summary>
		/// Status panel 1 shows TMod while the text has unsaved changes.
		/// </summary>
		void HandleTextModifiedChangeEvent()
		{
			if (FEditEngine.TextModified)
			{
				StatusBar.Panels[1].Text = "TMod";
			}
			else
			{
				StatusBar.Panels[1].Text = "";
			}
		}
		
		/// <summary>
		/// Status panel 2 shows MMod while the meta has unsaved changes.
		/// </summary>
		void HandleMetaModifiedChangeEvent()
		{
			if (FEditEngine.MetaModified)
			{
				StatusBar.Panels[2].Text = "MMod";
			}
			else
			{
				StatusBar.Panels[2].Text = "";
			}
		}
		
		/// <summary>
		/// Status panel 0 shows Sync while the engine reports Synchronised.
		/// </summary>
		void HandleSynchronisedChangeEvent()
		{
			if (FEditEngine.Synchronised)
			{
				StatusBar.Panels[0].Text = "Sync";
			}
			else
			{
				StatusBar.Panels[0].Text = "";
			}
		}
		
		/// <summary>
		/// Status panel 3 shows Seq when the meta has at least one sequence.
		/// </summary>
		void HandleSequencesChangeEvent()
		{
			if (FEditEngine.SequenceCount > 0)
			{
				StatusBar.Panels[3].Text = "Seq";
			}
			else
			{
				StatusBar.Panels[3].Text = "";
			}
		}
		
		void HandleFieldedTextFilePathSetEvent()
		{
			// Shows only the file name part, so a path ending in data.ftx shows data.ftx.
			StatusBar.Panels[5].Text = System.IO.Path.GetFileName(FEditEngine.TextFilePath);
		}
		
		/// <summary>
		/// Cell details are shown only while the engine is synchronised and a cell lies under the
		/// mouse; in every other case all thirteen edits are cleared.
		/// </summary>
		void HandleMouseOverChangedEvent()
		{
			void ClearAll()
			{
				MouseOverLineNrEdit.Text = "";
				MouseOverLinePosEdit.Text = "";
				MouseOverFilePosEdit.Text = "";
				MouseOverRecordNrEdit.Text = "";
				MouseOverFieldPosEdit.Text = "";
				MouseOverFieldNameEdit.Text = "";
				MouseOverFieldIndexEdit.Text = "";
				MouseOverFieldValueEdit.Text = "";
				MouseOverTableNrEdit.Text = "";
				MouseOverSeqNameEdit.Text = "";
				MouseOverItemIndexEdit.Text = "";
				MouseOverFieldTextEdit.Text = "";
				MouseOverFieldHeadingEdit.Text = "";
			}
			
			if (!FEditEngine.Synchronised)
			{
				ClearAll();
			}
			else
			{
				var cell = FEditEngine.MouseOverCell;
				if (cell == default)
				{
					ClearAll();
				}
				else
				{
					var filePos = cell.FilePos;
					
					MouseOverLineNrEdit.Text = cell.LineNumber.ToString();
					MouseOverLinePosEdit.Text = cell.LinePos.ToString();
					MouseOverFilePosEdit.Text = filePos.ToString();
					MouseOverFieldPosEdit.Text = cell.ActiveIndex.ToString();
					MouseOverFieldValueEdit.Text = cell.ValueAsString;
					// Shows the raw text of the cell: with FilePos 10 and TextLength 4 it takes
					// characters 10 to 13. The checked cast throws if FilePos exceeds the Int32
					// range.
					MouseOverFieldTextEdit.Text = FEditEngine.Text.Substring(checked((Int32)filePos), cell.TextLength);
					MouseOverFieldHeadingEdit.Text = FEditEngine.get_Heading(FEditEngine.MouseOverColIdx);
					// Heading rows get an H before the record number and no table number; for
					// heading row 1 the record edit shows H1.
					if (cell.Row.Heading)
					{
						MouseOverRecordNrEdit.Text = "H" + cell.Row.Number.ToString();
						MouseOverFieldNameEdit.Text = cell.SequenceItem.Field.Name;
						MouseOverFieldIndexEdit.Text = cell.SequenceItem.Field.Index.ToString();
						MouseOverTableNrEdit.Text = "";
						MouseOverSeqNameEdit.Text = cell.SequenceItem.Owner.Name;
						MouseOverItemIndexEdit.Text = cell.SequenceItem.Index.ToString();
					}
					else
					{
						MouseOverRecordNrEdit.Text = cell.Row.Number.ToString();
						MouseOverFieldNameEdit.Text = cell.SequenceItem.Field.Name;
						MouseOverFieldIndexEdit.Text = cell.SequenceItem.Field.Index.ToString();
						MouseOverTableNrEdit.Text = cell.Row.TableNr.ToString();
						MouseOverSeqNameEdit.Text = cell.SequenceItem.Owner.Name;
						MouseOverItemIndexEdit.Text = cell.SequenceItem.Index.ToString();
					}
				}
			}
		}
		
		void HandleLayoutConfigurationChange()
		{
			// Called by the layout dialog when it applies changes to the active layout, which it
			// edits in place; saves, then rebuilds the frames from it.
			SaveConfiguration(true);
			ConfigureLayoutFrame();
		}
		
		TLayoutConfiguration HandleRequestNewConfigurationEvent()
		{
			TLayoutConfiguration result;
			
			// Saves the current layout's frame state before the new one replaces it as active.
			SaveConfiguration(true);
			
			result = FLayoutConfigurations.New();
			
			FActiveLayoutConfiguration = result;
			// The rebuilt combo box selects the new layout, so LoadComboBoxLayoutConfiguration
			// loads the new layout into the frame.
			UpdateLayoutConfigurationsComboBox();
			LoadComboBoxLayoutConfiguration();
			
			return result;
		}
		
		void HandleRequestDeleteConfigurationEvent(TLayoutConfiguration configurationToDelete)
		{
			// Falls back to <Default>, recreating it if it was the one deleted. The removal is
			// stored on the next SaveConfiguration.
			FLayoutConfigurations.Remove(configurationToDelete);
			SetDefaultActiveLayoutConfiguration();
			ConfigureLayoutFrame();
		}
		
		void CreateDefaultLayoutConfigurations()
		{
			// The three presets, added in this order; used only when no layouts were stored.
			CreateDefaultLayoutConfiguration();
			CreateCompactConfiguration();
			CreateSequencesLayoutConfiguration();
		}
		
		void SetDefaultActiveLayoutConfiguration()
		{
			// Get yields no layout for a missing name, so the preset is created on demand and
			// added to the list.
			FActiveLayoutConfiguration = FLayoutConfigurations.Get("<Default>");
			if (FActiveLayoutConfiguration == default)
			{
				FActiveLayoutConfiguration = CreateDefaultLayoutConfiguration();
			}
			UpdateLayoutConfigurationsComboBox();
		}
		
		TLayoutConfiguration CreateDefaultLayoutConfiguration()
		{
			TLayoutConfiguration result;
			
			result = FLayoutConfigurations.New();
			result.Name = "<Default>";
			
			// Halves A and B sit side by side, A on the left.
			result.LeftHalfId = TLayoutConfiguration.THalfId.lhA;
			result.RightHalfId = TLayoutConfiguration.THalfId.lhB;
			result.Arrangement = TLayoutConfiguration.TArrangement.la2Horizontal;
			
			// Half A stacks main properties over fields, with fields taking the spare height; its
			// third slot is empty.
			result.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la2Vertical;
			result.HalfA.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftMainProperties;
			result.HalfA.LeftFrameFill = false;
			result.HalfA.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftFields;
			result.HalfA.MiddleFrameFill = true;
			result.HalfA.RightFrameTypeId = TLayoutableFrame.TTypeId.ftNone;
			result.HalfA.RightFrameFill = false;
			
			// Half B stacks text view, grid view and errors; text and grid share the spare height.
			result.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la3Vertical;
			result.HalfB.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftTextView;
			result.HalfB.LeftFrameFill = true;
			result.HalfB.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftGridView;
			result.HalfB.MiddleFrameFill = true;
			result.HalfB.RightFrameTypeId = TLayoutableFrame.TTypeId.ftErrors;
			result.HalfB.RightFrameFill = false;
			
			// Each preset is checked after its slots are filled, and each refreshes the combo box;
			// during CreateDefaultLayoutConfigurations no layout is active yet, so nothing is
			// selected.
			result.Check();
			
			UpdateLayoutConfigurationsComboBox();
			
			return result;
		}
		
		/// <summary>
		/// Same frames as &lt;Default&gt;, but both halves are tabbed and half B places two frames
		/// over one.
		/// </summary>
		TLayoutConfiguration CreateCompactConfiguration()
		{
			TLayoutConfiguration result;
			
			result = FLayoutConfigurations.New();
			result.Name = "<Compact>";
			
			result.LeftHalfId = TLayoutConfiguration.THalfId.lhA;
			result.RightHalfId = TLayoutConfiguration.THalfId.lhB;
			result.Arrangement = TLayoutConfiguration.TArrangement.la2Horizontal;
			
			result.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la2Vertical;
			result.HalfA.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftMainProperties;
			result.HalfA.LeftFrameFill = false;
			result.HalfA.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftFields;
			result.HalfA.MiddleFrameFill = true;
			result.HalfA.RightFrameTypeId = TLayoutableFrame.TTypeId.ftNone;
			result.HalfA.RightFrameFill = false;
			result.HalfA.Tabbed = true;
			
			result.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la2Top1Bottom;
			result.HalfB.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftTextView;
			result.HalfB.LeftFrameFill = true;
			result.HalfB.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftGridView;
			result.HalfB.MiddleFrameFill = true;
			result.HalfB.RightFrameTypeId = TLayoutableFrame.TTypeId.ftErrors;
			result.HalfB.RightFrameFill = false;
			result.HalfB.Tabbed = true;
			
			result.Check();
			UpdateLayoutConfigurationsComboBox();
			
			return result;
		}
		
		/// <summary>
		/// Like &lt;Default&gt;, with a sequences frame added as the third slot of half A.
		/// </summary>
		TLayoutConfiguration CreateSequencesLayoutConfiguration()
		{
			TLayoutConfiguration result;
			
			result = FLayoutConfigurations.New();
			result.Name = "<Sequences>";
			
			result.LeftHalfId = TLayoutConfiguration.THalfId.lhA;
			result.RightHalfId = TLayoutConfiguration.THalfId.lhB;
			result.Arrangement = TLayoutConfiguration.TArrangement.la2Horizontal;
			
			result.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la3Vertical;
			result.HalfA.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftMainProperties;
			result.HalfA.LeftFrameFill = false;
			result.HalfA.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftFields;
			result.HalfA.MiddleFrameFill = true;
			result.HalfA.RightFrameTypeId = TLayoutableFrame.TTypeId.ftSequences;
			result.HalfA.RightFrameFill = false;
			
			result.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la3Vertical;
			result.HalfB.LeftFrameTypeId = TLayoutableFrame.TTypeId.ftTextView;
			result.HalfB.LeftFrameFill = true;
			result.HalfB.MiddleFrameTypeId = TLayoutableFrame.TTypeId.ftGridView;
			result.HalfB.MiddleFrameFill = true;
			result.HalfB.RightFrameTypeId = TLayoutableFrame.TTypeId.ftErrors;
			result.HalfB.RightFrameFill = false;
			
			result.Check();
			UpdateLayoutConfigurationsComboBox();
			
			return result;
		}
		
		/// <summary>
		/// Case-insensitive comparison against every layout except the active one, which is the one
		/// being renamed. With &lt;Default&gt; stored, &lt;DEFAULT&gt; returns true; an empty list
		/// returns false.
		/// </summary>
		Boolean CheckDuplicateConfigurationNameExists(System.String aName)
		{
			Boolean result;
			Int32 X;
			
			result = false;
			for (X = 0; X <= FLayoutConfigurations.Count - 1; X++)
			{
				if (!ReferenceEquals(FLayoutConfigurations[X], FActiveLayoutConfiguration))
				{
					if (String.Compare(aName, FLayoutConfigurations[X].Name, true) == 0)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Each item carries its layout object as Data, which LoadComboBoxLayoutConfiguration reads
		/// back. The selection is matched by reference, and stays at -1 when the active layout is
		/// not in the list.
		/// </summary>
		void UpdateLayoutConfigurationsComboBox()
		{
			Int32 X;
			Int32 activeIdx;
			
			activeIdx = -1;
			
			LayoutConfigurationsComboBox.Items.Clear();
			
			for (X = 0; X <= FLayoutConfigurations.Count - 1; X++)
			{
				LayoutConfigurationsComboBox.ItemsEx.AddItem(FLayoutConfigurations[X].Name, -1, -1, -1, 0, FLayoutConfigurations[X]);
				if (ReferenceEquals(FLayoutConfigurations[X], FActiveLayoutConfiguration))
				{
					activeIdx = X;
				}
			}
			
			LayoutConfigurationsComboBox.ItemIndex = activeIdx;
		}
		
		/// <summary>
		/// Order matters: the layout frame adds and removes frames through the handlers above, then
		/// the source-frame list is rebuilt from the new frames, and only then can the summary and
		/// controls be refreshed.
		/// </summary>
		void ConfigureLayoutFrame()
		{
			FBinder.ConfigurationChanged = true;
			try
			{
				FLayoutFrame.ConfigureLayout(FActiveLayoutConfiguration);
				
				PrepareSourceFrames();
				
				UpdateActiveSourceSummary();
				FEditEngine.RefreshControls();
			}
			finally
			{
				FBinder.ConfigurationChanged = false;
			}
		}
		
		void LoadComboBoxLayoutConfiguration()
		{
			Int32 LLayoutConfigurationIdx;
			
			LLayoutConfigurationIdx = LayoutConfigurationsComboBox.ItemIndex;
			// Takes the layout object stored on the selected item rather than looking it up by
			// name.
			FActiveLayoutConfiguration = (TLayoutConfiguration)(LayoutConfigurationsComboBox.ItemsEx[LLayoutConfigurationIdx].Data);
			ConfigureLayoutFrame();
		}
		
		/// <summary>
		/// Window geometry is kept only when not maximised, so the last normal size survives. The
		/// active layout receives the frame's settings in six slot elements, plus its sizes when
		/// includeExplicitSizes is true, before every layout is written out again.
		/// </summary>
		void SaveConfiguration(Boolean includeExplicitSizes = true)
		{
			Boolean LMaximised;
			XmlElement LLayoutConfigurations;
			XmlElement[] LFrameConfigs;
			String LActiveLayoutConfigurationName;
			TLayoutConfiguration.TExplicitSizesRec LExplicitSizes;
			
			LFrameConfigs = new XmlElement[6];
			
			LMaximised = WindowState == TWindowState.wsMaximized;
			Configuration.Self.MainWindowMaximised = LMaximised;
			if (!LMaximised)
			{
				Configuration.Self.MainWindowTop = Top;
				Configuration.Self.MainWindowLeft = Left;
				Configuration.Self.MainWindowHeight = Height;
				Configuration.Self.MainWindowWidth = Width;
			}
			
			if (FActiveLayoutConfiguration == default)
			{
				LActiveLayoutConfigurationName = "";
			}
			else
			{
				LActiveLayoutConfigurationName = FActiveLayoutConfiguration.Name;
				// Fills the six slots with blank XML elements made from the configuration's
				// holder; Array.Copy throws if fewer than six come back.
				Array.Copy(TLayoutConfiguration.GenerateBlankFrameSlotConfigs(Configuration.Self.XmlElementHolder), LFrameConfigs, 6);
				
				FLayoutFrame.SaveFrameConfigurations(LFrameConfigs, out LExplicitSizes);
				
				FActiveLayoutConfiguration.AssignFrameSlotConfigs(LFrameConfigs);
				
				if (includeExplicitSizes)
				{
					FActiveLayoutConfiguration.AssignExplicitSizes(LExplicitSizes);
				}
			}
			
			Configuration.Self.ActiveLayoutConfigurationName = LActiveLayoutConfigurationName;
			
			LLayoutConfigurations = Configuration.Self.LayoutConfigurations;
			// The stored layout element loses all children and attributes before every layout in
			// FLayoutConfigurations is written into it afresh.
			LLayoutConfigurations.RemoveAll();
			FLayoutConfigurations.Save(LLayoutConfigurations);
			
			Configuration.Self.Save();
		}
		
		void OpenText(String filePath)
		{
			System.String LErrorMessage;
			
			// On failure the engine supplies a message, shown under the path, and source selection
			// is skipped.
			if (!FEditEngine.OpenText(filePath, out LErrorMessage))
			{
				MessageDlg("Error opening file \"" + filePath + "\"\r" + LErrorMessage, TMsgDlgType.mtError, (TMsgDlgButtons)(1 << (Int32)TMsgDlgBtn.mbOK), 0);
			}
			else
			{
				ProcessSourceOnNewOpenText();
			}
		}
		
		void OpenMeta(String filePath)
		{
			try
			{
				FEditEngine.OpenMeta(filePath);
			}
			catch (EFieldedText LException)
			{
				// Only meta-load errors are shown, with the engine's description rather than the
				// exception text; other fielded-text errors are rethrown with their stack intact,
				// and other exception types are not caught.
				if (LException.ErrorCode != TFieldedTextErrorCode.ftecMetaLoad)
				{
					throw;
				}
				else
				{
					MessageDlg("Error Loading Meta File \"" + filePath + "\"\r" + FEditEngine.MetaLoadErrorDescription, TMsgDlgType.mtError, (TMsgDlgButtons)(1 << (Int32)TMsgDlgBtn.mbOK), 0);
				}
			}
		}
		
		void PrepareSourceFrames()
		{
			Int32 X;
			
			// Rebuilt from scratch by growing one slot per source frame, in layout-frame order;
			// with no source frames it stays null.
			FSourceFrames = null;
			for (X = 0; X <= FLayoutFrame.LayoutableFrameCount - 1; X++)
			{
				if (FLayoutFrame[X] is TSourceFrame)
				{
					var NewSize = checked((FSourceFrames?.Length ?? 0) + 1);
					Array.Resize(ref FSourceFrames, NewSize);
					FSourceFrames[checked(NewSize - 1)] = (TSourceFrame)(FLayoutFrame[X]);
				}
			}
		}
		
		/// <summary>
		/// Derives the status summary from frame states. The first active frame decides Text or
		/// Grid and stops the scan. allReadOnly stays true only when every frame is ssReadOnly.
		/// With no frames at all, it stays true, so the summary becomes ReadOnly rather than None.
		/// </summary>
		void UpdateActiveSourceSummary()
		{
			Int32 X;
			Boolean allReadOnly;
			Boolean noneFound;
			
			noneFound = true;
			allReadOnly = true;
			
			// The loop stops at the first active frame. States ReadOnly then Selectable give
			// allReadOnly false and noneFound true, so None; two ReadOnly states give ReadOnly.
			for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1 && noneFound; X++)
			{
				switch (FSourceFrames[X].SourceState)
				{
					case TSourceState.ssActive:
						noneFound = false;
						allReadOnly = false;
						if (FSourceFrames[X].GetTypeId() == TLayoutableFrame.TTypeId.ftGridView)
						{
							FActiveSourceSummary = TActiveSourceSummary.asGrid;
						}
						else
						{
							FActiveSourceSummary = TActiveSourceSummary.asText;
						}
						break;
					case TSourceState.ssSelectable:
						allReadOnly = false;
						break;
					case TSourceState.ssReadOnly:
						break;
					default:
						Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 1324);
						break;
				}
			}
			
			if (allReadOnly)
			{
				FActiveSourceSummary = TActiveSourceSummary.asReadOnly;
			}
			else if (noneFound)
			{
				FActiveSourceSummary = TActiveSourceSummary.asNone;
			}
			// Panel 4's text is also drawn by StatusBarDrawPanel from the same summary.
			StatusBar.Panels[4].Text = GetActiveSourceSummaryAsString();
		}
		
		String GetActiveSourceSummaryAsString()
		{
			// Any value outside the four members throws through Assert.
			switch (FActiveSourceSummary)
			{
				case TActiveSourceSummary.asNone:
					return "None";
				case TActiveSourceSummary.asText:
					return "Text";
				case TActiveSourceSummary.asGrid:
					return "Grid";
				case TActiveSourceSummary.asReadOnly:
					return "ReadOnly";
			}
			Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 562);
			return "";
		}
		
		/// <summary>
		/// Runs after new or opened text: normalises every source frame, then applies the
		/// SourceOnNewOpenText option and refreshes the summary.
		/// </summary>
		void ProcessSourceOnNewOpenText()
		{
			// Normalises frames and returns the number left active. The first latched frame
			// becomes active and later ones are unlatched. Once a latch exists, every
			// selectable-mode frame turns read-only, and any of them that was active is uncounted.
			// A latched grid plus an active selectable text gives 2, then 1.
			Int32 CountSelectableSources()
			{
				Int32 count;
				Boolean latchedFound;
				Int32 X;
				
				count = 0;
				latchedFound = false;
				
				for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
				{
					switch (FSourceFrames[X].SourceMode)
					{
						case TSourceMode.smSelectable:
							if (FSourceFrames[X].SourceState == TSourceState.ssActive)
							{
								count = checked(count + 1);
							}
							else
							{
								FSourceFrames[X].SourceState = TSourceState.ssSelectable;
							}
							break;
						case TSourceMode.smLatched:
							if (latchedFound)
							{
								FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
								FSourceFrames[X].SourceState = TSourceState.ssSelectable;
							}
							else
							{
								FSourceFrames[X].SourceState = TSourceState.ssActive;
								count = checked(count + 1);
								latchedFound = true;
							}
							break;
						case TSourceMode.smReadOnly:
							FSourceFrames[X].SourceState = TSourceState.ssReadOnly;
							break;
						default:
							Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 1061);
							break;
					}
				}
				
				if (latchedFound)
				{
					for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
					{
						if (FSourceFrames[X].SourceMode == TSourceMode.smSelectable)
						{
							if (FSourceFrames[X].SourceState == TSourceState.ssActive)
							{
								count = checked(count - 1);
							}
							FSourceFrames[X].SourceState = TSourceState.ssReadOnly;
						}
					}
				}
				
				return count;
			}
			
			// Keeps the first already-active frame of the given type active, setting it latched or
			// selectable; every other active frame drops to selectable. Inactive frames keep their
			// state.
			void SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId typeId, Boolean latched)
			{
				Boolean found;
				Int32 X;
				
				found = false;
				
				for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
				{
					if (FSourceFrames[X].GetTypeId() != typeId)
					{
						if (FSourceFrames[X].SourceState == TSourceState.ssActive)
						{
							FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
							FSourceFrames[X].SourceState = TSourceState.ssSelectable;
						}
					}
					else
					{
						if (FSourceFrames[X].SourceState == TSourceState.ssActive)
						{
							if (found)
							{
								FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
								FSourceFrames[X].SourceState = TSourceState.ssSelectable;
							}
							else
							{
								found = true;
								if (latched)
								{
									FSourceFrames[X].SourceMode = TSourceMode.smLatched;
								}
								else
								{
									FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
								}
							}
						}
					}
				}
				
				// If no frame of that type was active, every frame of that type is made active
				// with the requested mode; with none of that type, no frame ends up active.
				if (!found)
				{
					for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
					{
						if (FSourceFrames[X].GetTypeId() == typeId)
						{
							if (latched)
							{
								FSourceFrames[X].SourceMode = TSourceMode.smLatched;
							}
							else
							{
								FSourceFrames[X].SourceMode = TSourceMode.smSelectable;
							}
							FSourceFrames[X].SourceState = TSourceState.ssActive;
						}
					}
				}
			}
			
			void SetAllSourcesReadOnly()
			{
				Int32 X;
				
				for (X = 0; X <= (FSourceFrames?.Length ?? 0) - 1; X++)
				{
					FSourceFrames[X].SourceMode = TSourceMode.smReadOnly;
					FSourceFrames[X].SourceState = TSourceState.ssReadOnly;
				}
			}
			
			Int32 numSelectableSources;
			
			numSelectableSources = CountSelectableSources();
			
			switch (Configuration.Self.SourceOnNewOpenText)
			{
				case TSourceOnNewOpenText.soCurrent:
					// The current source is kept only when exactly one is active; with none, as
					// after new text, or with several, the text view is chosen, unlatched.
					if (numSelectableSources != 1)
					{
						SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId.ftTextView, false);
					}
					break;
				case TSourceOnNewOpenText.soReadOnly:
					SetAllSourcesReadOnly();
					break;
				case TSourceOnNewOpenText.soText:
					SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId.ftTextView, false);
					break;
				case TSourceOnNewOpenText.soTextLocked:
					SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId.ftTextView, true);
					break;
				case TSourceOnNewOpenText.soGrid:
					SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId.ftGridView, false);
					break;
				case TSourceOnNewOpenText.soGridLocked:
					SelectSourceUsingLayoutableFrameTypeId(TLayoutableFrame.TTypeId.ftGridView, true);
					break;
				default:
					// An unknown option value throws through Assert.
					Assert("Assertion failure", "C:\\Torlanor\\FieldedText\\Editor\\trunk\\Torlanor.FTEditor.MainForm.pas", 1163);
					break;
			}
			
			UpdateActiveSourceSummary();
		}
		
		/// <summary>
		/// Always throws, with the text formatted as message (fileName, line lineNumber).
		/// </summary>
		static void Assert(String message, String fileName, Int32 lineNumber)
		{
			throw new EAssertionFailed(String.Format("{0} ({1}, line {2})", message, fileName, lineNumber));
		}
	}
}
