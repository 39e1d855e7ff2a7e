/*
 * Dialog for editing one layout configuration: its name, how its two halves are placed, and for
 * each half the arrangement, tabbing and up to three frames with fill flags. Assigning
 * Configuration stores the object and runs LoadControls, which copies every value into the
 * controls while FLoadingControls keeps the handlers from reacting. Each later user change is
 * written straight into FConfiguration, after which LoadControls runs again. The host supplies
 * four single-handler events: Apply, the duplicate-name check, creating a new configuration and
 * deleting one. FOk, set by OK or Delete, decides in FormClose whether the dialog ends with mrOk.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Torlanor.FTEditor.Units;

namespace Torlanor.FTEditor {
    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfigurationForm")]
    public partial class TLayoutConfigurationForm : Borland.Vcl.TForm {
        /// <summary>
        /// The Halves controls choose which half sits left or top and which sits right or bottom,
        /// plus the split direction, tabbing and which side fills. The HalfA and HalfB controls set
        /// each half's own arrangement, tabbing and three frame slots.
        /// </summary>
        public Borland.Vcl.TCheckBox HalvesTabbedCheckBox;
        public Borland.Vcl.TGroupBox HalvesGroupBox;
        public Borland.Vcl.TGroupBox HalfAGroupBox;
        public Borland.Vcl.TCheckBox HalfATabbedCheckBox;
        public Borland.Vcl.TLabel HalvesLeftTopHalfLabel;
        public Borland.Vcl.TComboBoxEx HalvesLeftTopHalfComboBox;
        public Borland.Vcl.TComboBoxEx HalvesRightBottomHalfComboBox;
        public Borland.Vcl.TLabel HalvesRightBottomHalfLabel;
        public Borland.Vcl.TRadioButton HalfAHorizontalRadioButton;
        public Borland.Vcl.TRadioButton HalfAVerticalRadioButton;
        public Borland.Vcl.TLabel HalfALeftLabel;
        public Borland.Vcl.TComboBoxEx HalfALeftComboBox;
        public Borland.Vcl.TComboBoxEx HalfAMiddleComboBox;
        public Borland.Vcl.TLabel HalfAMiddleLabel;
        public Borland.Vcl.TRadioButton HalfA2Left1RightRadioButton;
        public Borland.Vcl.TEdit NameEdit;
        public Borland.Vcl.TLabel NameLabel;
        public Borland.Vcl.TButton NewButton;
        public Borland.Vcl.TButton OkButton;
        public Borland.Vcl.TButton DeleteButton;
        public Borland.Vcl.TButton CancelButton;
        public Borland.Vcl.TCheckBox HalfALeftFillCheckBox;
        public Borland.Vcl.TLabel HalfAArrangementLabel;
        public Borland.Vcl.TLabel HalfAFrameLabel;
        public Borland.Vcl.TLabel HalfARightLabel;
        public Borland.Vcl.TComboBoxEx HalfARightComboBox;
        public Borland.Vcl.TCheckBox HalfARightFillCheckBox;
        public Borland.Vcl.TCheckBox HalfAMiddleFillCheckBox;
        public Borland.Vcl.TGroupBox HalfBGroupBox;
        public Borland.Vcl.TLabel HalfBArrangementLabel;
        public Borland.Vcl.TLabel HalfBFrameLabel;
        public Borland.Vcl.TLabel HalfBLeftLabel;
        public Borland.Vcl.TLabel HalfBMiddleLabel;
        public Borland.Vcl.TLabel HalfBRightLabel;
        public Borland.Vcl.TCheckBox HalfBTabbedCheckBox;
        public Borland.Vcl.TRadioButton HalfBHorizontalRadioButton;
        public Borland.Vcl.TRadioButton HalfBVerticalRadioButton;
        public Borland.Vcl.TComboBoxEx HalfBLeftComboBox;
        public Borland.Vcl.TComboBoxEx HalfBMiddleComboBox;
        public Borland.Vcl.TRadioButton HalfB2Left1RightRadioButton;
        public Borland.Vcl.TCheckBox HalfBLeftFillCheckBox;
        public Borland.Vcl.TComboBoxEx HalfBRightComboBox;
        public Borland.Vcl.TCheckBox HalfBRightFillCheckBox;
        public Borland.Vcl.TCheckBox HalfBMiddleFillCheckBox;
        public Borland.Vcl.TRadioButton HalfA2Top1BottomRadioButton;
        public Borland.Vcl.TRadioButton HalfB2Top1BottomRadioButton;
        public Borland.Vcl.TGroupBox HalvesArrangementGroupBox;
        public Borland.Vcl.TRadioButton HalvesHorizontalRadioButton;
        public Borland.Vcl.TRadioButton HalvesVerticalRadioButton;
        public Borland.Vcl.TRadioButton HalvesLeftTopFillRadioButton;
        public Borland.Vcl.TRadioButton HalvesRightBottomFillRadioButton;
        public Borland.Vcl.TButton ApplyButton;
        /// <summary>
        /// Shown whenever NameEditChange rejects the name, and hidden again once the name is
        /// accepted.
        /// </summary>
        public Borland.Vcl.TLabel DuplicateOrBlankNameLabel;
        /// <summary>
        /// Read only in FormClose after an OK close. FormShow unticks it every time the dialog
        /// opens.
        /// </summary>
        public Borland.Vcl.TCheckBox ResetSizesCheckBox;

        /// <summary>
        /// ConfigurationChangeEvent must be assigned before Apply is clicked, or Invoke throws.
        /// </summary>
        public void ApplyButtonClick(object Sender) => FConfigurationChangeEvent.Invoke();

        /// <summary>
        /// Every click and change handler follows one pattern. While LoadControls runs, it does
        /// nothing. Otherwise it writes its control's value into FConfiguration and reloads all
        /// controls, so linked controls such as the fill pair show the new state.
        /// </summary>
        public void HalvesHorizontalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                // This replaces any three-panel arrangement stored in the outer setting with the
                // plain two-way value.
                FConfiguration.Arrangement = TLayoutConfiguration.TArrangement.la2Horizontal;
                LoadControls();
            }
        }

        public void HalvesVerticalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.Arrangement = TLayoutConfiguration.TArrangement.la2Vertical;
                LoadControls();
            }
        }

        public void HalvesTabbedCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                // Checked has already toggled by the time Click fires, so it holds the new state.
                FConfiguration.Tabbed = HalvesTabbedCheckBox.Checked;
                LoadControls();
            }
        }

        /// <summary>
        /// Name validation decides ApplyEnabled, which also drives OkButton. A blank name is always
        /// rejected. The name the configuration had when it was loaded (FConfigurationOrigName) is
        /// always accepted, so an unchanged name is not reported as a duplicate of itself. Any
        /// other name is rejected if the host's duplicate-check callback reports that it exists.
        /// </summary>
        public void NameEditChange(object Sender) {
            // Configuration is only read on this line, through its getter, so the name is written
            // into FConfiguration without running SetConfiguration.
            Configuration.Name = NameEdit.Text;
            if (string.IsNullOrEmpty(Configuration.Name)) ApplyEnabled = false;
            else if (string.CompareOrdinal(Configuration.Name, FConfigurationOrigName ?? "") == 0) ApplyEnabled = true;
            else if (get_CheckDuplicateConfigurationNameExistsEvent().Invoke(NameEdit.Text)) ApplyEnabled = false;
            else ApplyEnabled = true;
            DuplicateOrBlankNameLabel.Visible = !ApplyEnabled;
        }

        /// <summary>
        /// The combos are filled once, at creation. LoadControls and the change handlers look up
        /// and cast item Data, so they rely on these items being present.
        /// </summary>
        public void FormCreate(object Sender) {
            InitialiseHalfSelectComboBoxes();
            InitialiseFrameSelectComboBoxes();
        }

        /// <summary>
        /// FOk stays false on this path, so FormClose keeps the result at mrCancel.
        /// </summary>
        public void CancelButtonClick(object Sender) => ModalResult = TModalResult.mrCancel;

        public void HalvesLeftTopHalfComboBoxChange(object Sender) {
            // Index is read before the loading check but is used only after it.
            int Index = HalvesLeftTopHalfComboBox.ItemIndex;
            if (FLoadingControls) return;
            // The item's Data holds the THalfId stored by InitialiseHalfSelectComboBoxes, so the
            // chosen half is read straight from the selected item.
            Configuration.LeftHalfId = (TLayoutConfiguration.THalfId)(HalvesLeftTopHalfComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalvesRightBottomHalfComboBoxChange(object Sender) {
            int Index = HalvesRightBottomHalfComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.RightHalfId = (TLayoutConfiguration.THalfId)(HalvesRightBottomHalfComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        /// <summary>
        /// Both fill radio buttons write the single LeftHalfFill flag. This one sets it to true and
        /// the right or bottom button sets it to false.
        /// </summary>
        public void HalvesLeftTopFillRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                Configuration.LeftHalfFill = true;
                LoadControls();
            }
        }

        public void HalvesRightBottomFillRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                Configuration.LeftHalfFill = false;
                LoadControls();
            }
        }

        /// <summary>
        /// The per-half horizontal and vertical buttons store the three-panel values. LoadControls
        /// maps the two-panel values to the same buttons.
        /// </summary>
        public void HalfAHorizontalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la3Horizontal;
                LoadControls();
            }
        }

        public void HalfAVerticalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la3Vertical;
                LoadControls();
            }
        }

        /// <summary>
        /// The two mixed layouts store their own enum values, and LoadControls gives each one back
        /// its own button.
        /// </summary>
        public void HalfA2Left1RightRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la2Left1Right;
                LoadControls();
            }
        }

        public void HalfA2Top1BottomRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.Arrangement = TLayoutConfiguration.TArrangement.la2Top1Bottom;
                LoadControls();
            }
        }

        public void HalfBHorizontalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la3Horizontal;
                LoadControls();
            }
        }

        public void HalfBVerticalRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la3Vertical;
                LoadControls();
            }
        }

        public void HalfB2Left1RightRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la2Left1Right;
                LoadControls();
            }
        }

        public void HalfB2Top1BottomRadioButtonClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.Arrangement = TLayoutConfiguration.TArrangement.la2Top1Bottom;
                LoadControls();
            }
        }

        public void HalfATabbedCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.Tabbed = HalfATabbedCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfBTabbedCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.Tabbed = HalfBTabbedCheckBox.Checked;
                LoadControls();
            }
        }

        /// <summary>
        /// Each half keeps a separate fill flag for every frame slot, unlike the outer halves,
        /// which share the one LeftHalfFill flag.
        /// </summary>
        public void HalfALeftFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.LeftFrameFill = HalfALeftFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfAMiddleFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.MiddleFrameFill = HalfAMiddleFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfARightFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfA.RightFrameFill = HalfARightFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfBLeftFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.LeftFrameFill = HalfBLeftFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfBMiddleFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.MiddleFrameFill = HalfBMiddleFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfBRightFillCheckBoxClick(object Sender) {
            if (!FLoadingControls) {
                FConfiguration.HalfB.RightFrameFill = HalfBRightFillCheckBox.Checked;
                LoadControls();
            }
        }

        public void HalfALeftComboBoxChange(object Sender) {
            int Index = HalfALeftComboBox.ItemIndex;
            if (FLoadingControls) return;
            // The item's Data holds the TTypeId stored by InitialiseFrameSelectComboBoxes. The
            // cast relies on every item having been added there.
            Configuration.HalfA.LeftFrameTypeId = (TLayoutableFrame.TTypeId)(HalfALeftComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalfAMiddleComboBoxChange(object Sender) {
            int Index = HalfAMiddleComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.HalfA.MiddleFrameTypeId = (TLayoutableFrame.TTypeId)(HalfAMiddleComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalfARightComboBoxChange(object Sender) {
            int Index = HalfARightComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.HalfA.RightFrameTypeId = (TLayoutableFrame.TTypeId)(HalfARightComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalfBLeftComboBoxChange(object Sender) {
            int Index = HalfBLeftComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.HalfB.LeftFrameTypeId = (TLayoutableFrame.TTypeId)(HalfBLeftComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalfBMiddleComboBoxChange(object Sender) {
            int Index = HalfBMiddleComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.HalfB.MiddleFrameTypeId = (TLayoutableFrame.TTypeId)(HalfBMiddleComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void HalfBRightComboBoxChange(object Sender) {
            int Index = HalfBRightComboBox.ItemIndex;
            if (FLoadingControls) return;
            Configuration.HalfB.RightFrameTypeId = (TLayoutableFrame.TTypeId)(HalfBRightComboBox.ItemsEx.get_Items(Index).Data);
            LoadControls();
        }

        public void OkButtonClick(object Sender) {
            // FormClose reads FOk to decide the final result, so OK must set it alongside mrOk.
            FOk = true;
            ModalResult = TModalResult.mrOk;
        }

        /// <summary>
        /// Only a close that went through OkButtonClick counts as OK. Closing by any other path,
        /// such as the window close box, is forced to mrCancel. Explicit sizes are reset here, on
        /// close, so a cancelled dialog never touches them. ExplicitSizesReset tells the caller
        /// whether that happened.
        /// </summary>
        public void FormClose(object Sender, ref TCloseAction Action) {
            if (!FOk) ModalResult = TModalResult.mrCancel;
            else {
                ModalResult = TModalResult.mrOk;
                // After a Delete, FConfiguration is null while FOk is true, so this null check
                // skips the size reset in that case.
                if (ResetSizesCheckBox.Checked && FConfiguration != null) {
                    FConfiguration.ResetExplicitSizes();
                    FExplicitSizesReset = true;
                }
            }
        }

        /// <summary>
        /// Replaces the edited configuration with the one returned by the host, whose name
        /// becomes the original name.
        /// </summary>
        public void NewButtonClick(object Sender) => Configuration = FRequestNewEvent.Invoke();

        /// <summary>
        /// The configuration is handed to the host to delete, then dropped, and the dialog closes
        /// with mrOk. Callers must handle Configuration being null after this.
        /// </summary>
        public void DeleteButtonClick(object Sender) {
            // The host receives the configuration before the field is cleared.
            FRequestDeleteEvent.Invoke(FConfiguration);
            // The field is cleared directly, not through Configuration, because SetConfiguration
            // would read Name from a null value.
            FConfiguration = null;
            FOk = true;
            ModalResult = TModalResult.mrOk;
        }

        /// <summary>
        /// The reset option and an earlier OK never carry over between showings of the dialog.
        /// </summary>
        public void FormShow(object Sender) {
            ResetSizesCheckBox.Checked = false;
            FOk = false;
        }

        /// <summary>
        /// Apply's enabled state stands for both buttons, since SetApplyEnabled always sets them
        /// together.
        /// </summary>
        internal bool GetApplyEnabled() => ApplyButton.Enabled;

        /// <summary>
        /// Apply and OK are enabled together, so an invalid name blocks both.
        /// </summary>
        internal void SetApplyEnabled([System.Runtime.InteropServices.In] bool Value) {
            ApplyButton.Enabled = Value;
            OkButton.Enabled = Value;
        }

        /// <summary>
        /// The loop walks the enum from lhNone to lhB inclusive and breaks at the last member, so
        /// both combos hold one item per HalfSelections entry, in the same order.
        /// </summary>
        internal void InitialiseHalfSelectComboBoxes() {
            // The loop has no exit condition. The break after lhB ends it, so HalfSelections needs
            // an entry at every index up to (int)lhB.
            for (TLayoutConfiguration.THalfId i = TLayoutConfiguration.THalfId.lhNone;; ++i) {
                HalvesLeftTopHalfComboBox.ItemsEx.AddItem(HalfSelections[(int)i].Caption, -1, -1, -1, 0, HalfSelections[(int)i].HalfId);
                HalvesRightBottomHalfComboBox.ItemsEx.AddItem(HalfSelections[(int)i].Caption, -1, -1, -1, 0, HalfSelections[(int)i].HalfId);
                if (i == TLayoutConfiguration.THalfId.lhB) break;
            }
        }

        internal void InitialiseFrameSelectComboBoxes() {
            // This walks ftNone to ftErrors inclusive. All six frame combos get identical items,
            // so an index found in one combo is valid in all of them.
            for (TLayoutableFrame.TTypeId i = TLayoutableFrame.TTypeId.ftNone;; ++i) {
                string caption;
                TLayoutableFrame.TTypeId frameTypeId;
                // A null slot becomes the "<None>" item, so FrameSelections[0] needs no metaclass.
                if (FrameSelections[(int)i] == null) {
                    caption = "<None>";
                    frameTypeId = TLayoutableFrame.TTypeId.ftNone;
                } else {
                    caption = FrameSelections[(int)i].GetTypeCaption();
                    frameTypeId = FrameSelections[(int)i].GetTypeId();
                }
                HalfALeftComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                HalfAMiddleComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                HalfARightComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                HalfBLeftComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                HalfBMiddleComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                HalfBRightComboBox.ItemsEx.AddItem(caption, -1, -1, -1, 0, frameTypeId);
                // Like the half loop, this runs until the break at ftErrors, so FrameSelections
                // needs an entry at every index up to (int)ftErrors.
                if (i == TLayoutableFrame.TTypeId.ftErrors) break;
            }
        }

        /// <summary>
        /// Linear search by Data. The first match wins, and -1 means not found.
        /// </summary>
        internal int ComboBoxIndexOfHalfId(Borland.Vcl.TComboBoxEx comboBox, TLayoutConfiguration.THalfId value) {
            int result = -1;
            for (int Index = 0, _for1back = comboBox.ItemsEx.Count - 1; Index <= _for1back; ++Index) {
                // Each item's Data is cast back to THalfId. This assumes every item was added by
                // InitialiseHalfSelectComboBoxes.
                if ((TLayoutConfiguration.THalfId)(comboBox.ItemsEx.get_Items(Index).Data) == value) {
                    result = Index;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Same search as ComboBoxIndexOfHalfId, comparing Data as TTypeId. It returns -1 when no
        /// item carries the id.
        /// </summary>
        internal int ComboBoxIndexOfFrameTypeId(Borland.Vcl.TComboBoxEx comboBox, TLayoutableFrame.TTypeId value) {
            int result = -1;
            for (int Index = 0, _for2back = comboBox.ItemsEx.Count - 1; Index <= _for2back; ++Index) {
                if ((TLayoutableFrame.TTypeId)(comboBox.ItemsEx.get_Items(Index).Data) == value) {
                    result = Index;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies FConfiguration into every control. Setting Checked on a radio button or check box
        /// fires its Click handler. FLoadingControls is raised for the whole pass so those handlers
        /// skip their write-back and do not call LoadControls again. The finally block lowers the
        /// flag even if a lookup throws, so later user clicks are not ignored.
        /// </summary>
        internal void LoadControls() {
            // FConfiguration must be non-null here, since every assignment below reads from it.
            // That is not the case after DeleteButtonClick.
            FLoadingControls = true;
            try {
                // Assigning NameEdit.Text fires NameEditChange. That handler does not check
                // FLoadingControls, so every reload writes the name back into Configuration and
                // re-runs the blank and duplicate check.
                NameEdit.Text = FConfiguration.Name;
                // Only the two-way orientation of the outer arrangement is shown here. Three-panel
                // arrangements map to whichever half-split direction they share. Any unlisted
                // value falls back to horizontal.
                switch (FConfiguration.Arrangement) {
                    case TLayoutConfiguration.TArrangement.la2Vertical:
                    case TLayoutConfiguration.TArrangement.la3Vertical:
                    case TLayoutConfiguration.TArrangement.la2Left1Right: {
                        HalvesVerticalRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Horizontal:
                    case TLayoutConfiguration.TArrangement.la3Horizontal:
                    case TLayoutConfiguration.TArrangement.la2Top1Bottom: {
                        HalvesHorizontalRadioButton.Checked = true;
                        break;
                    }
                    default: {
                        HalvesHorizontalRadioButton.Checked = true;
                        break;
                    }
                }
                HalvesTabbedCheckBox.Checked = FConfiguration.Tabbed;
                // ComboBoxIndexOfHalfId returns -1 when no item carries the id, which leaves the
                // combo with no selection.
                HalvesLeftTopHalfComboBox.ItemIndex = ComboBoxIndexOfHalfId(HalvesLeftTopHalfComboBox, FConfiguration.LeftHalfId);
                // Each outer fill button shows the one LeftHalfFill flag: this one directly, the
                // next one negated.
                HalvesLeftTopFillRadioButton.Checked = FConfiguration.LeftHalfFill;
                HalvesRightBottomHalfComboBox.ItemIndex = ComboBoxIndexOfHalfId(HalvesRightBottomHalfComboBox, FConfiguration.RightHalfId);
                // The two fill radio buttons are driven by the single LeftHalfFill flag, so
                // exactly one of them shows as checked.
                HalvesRightBottomFillRadioButton.Checked = !FConfiguration.LeftHalfFill;
                // Values outside the four per-half choices, including the three-panel Left1Right
                // and Top1Bottom variants, fall back to the vertical button.
                switch (FConfiguration.HalfA.Arrangement) {
                    case TLayoutConfiguration.TArrangement.la2Left1Right: {
                        HalfA2Left1RightRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Top1Bottom: {
                        HalfA2Top1BottomRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Vertical:
                    case TLayoutConfiguration.TArrangement.la3Vertical: {
                        HalfAVerticalRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Horizontal:
                    case TLayoutConfiguration.TArrangement.la3Horizontal: {
                        HalfAHorizontalRadioButton.Checked = true;
                        break;
                    }
                    default: {
                        HalfAVerticalRadioButton.Checked = true;
                        break;
                    }
                }
                HalfATabbedCheckBox.Checked = FConfiguration.HalfA.Tabbed;
                // Each frame slot shows its combo selection followed by its own fill flag. The
                // same order repeats for the middle and right slots.
                HalfALeftComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfALeftComboBox, FConfiguration.HalfA.LeftFrameTypeId);
                HalfALeftFillCheckBox.Checked = FConfiguration.HalfA.LeftFrameFill;
                HalfAMiddleComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfAMiddleComboBox, FConfiguration.HalfA.MiddleFrameTypeId);
                HalfAMiddleFillCheckBox.Checked = FConfiguration.HalfA.MiddleFrameFill;
                HalfARightComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfARightComboBox, FConfiguration.HalfA.RightFrameTypeId);
                HalfARightFillCheckBox.Checked = FConfiguration.HalfA.RightFrameFill;
                // HalfB uses exactly the same mapping as HalfA, including the vertical fallback
                // for unlisted values.
                switch (FConfiguration.HalfB.Arrangement) {
                    case TLayoutConfiguration.TArrangement.la2Left1Right: {
                        HalfB2Left1RightRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Top1Bottom: {
                        HalfB2Top1BottomRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Vertical:
                    case TLayoutConfiguration.TArrangement.la3Vertical: {
                        HalfBVerticalRadioButton.Checked = true;
                        break;
                    }
                    case TLayoutConfiguration.TArrangement.la2Horizontal:
                    case TLayoutConfiguration.TArrangement.la3Horizontal: {
                        HalfBHorizontalRadioButton.Checked = true;
                        break;
                    }
                    default: {
                        HalfBVerticalRadioButton.Checked = true;
                        break;
                    }
                }
                HalfBTabbedCheckBox.Checked = FConfiguration.HalfB.Tabbed;
                HalfBLeftComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfBLeftComboBox, FConfiguration.HalfB.LeftFrameTypeId);
                HalfBLeftFillCheckBox.Checked = FConfiguration.HalfB.LeftFrameFill;
                HalfBMiddleComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfBMiddleComboBox, FConfiguration.HalfB.MiddleFrameTypeId);
                HalfBMiddleFillCheckBox.Checked = FConfiguration.HalfB.MiddleFrameFill;
                HalfBRightComboBox.ItemIndex = ComboBoxIndexOfFrameTypeId(HalfBRightComboBox, FConfiguration.HalfB.RightFrameTypeId);
                HalfBRightFillCheckBox.Checked = FConfiguration.HalfB.RightFrameFill;
            } finally {
                FLoadingControls = false;
            }
        }

        /// <summary>
        /// Has no backing field. It reads and writes ApplyButton.Enabled, so its value is whatever
        /// the button currently shows.
        /// </summary>
        internal bool ApplyEnabled {
            get => GetApplyEnabled();
            [param: System.Runtime.InteropServices.In]
            set => SetApplyEnabled(value);
        }

        /// <summary>
        /// Records the incoming name as the original, so keeping it is never flagged as a
        /// duplicate. This must run before LoadControls, because reloading fires NameEditChange.
        /// </summary>
        public void SetConfiguration([System.Runtime.InteropServices.In] TLayoutConfiguration Value) {
            // Value must be non-null, as its Name is read straight away.
            FConfiguration = Value;
            FConfigurationOrigName = FConfiguration.Name;
            LoadControls();
        }

        [System.ComponentModel.Browsable(false)]
        public TLayoutConfiguration Configuration {
            get => FConfiguration;
            [param: System.Runtime.InteropServices.In]
            set => SetConfiguration(value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool ExplicitSizesReset {
            // Set to true only in FormClose. No code in this form sets it back to false.
            get => FExplicitSizesReset;
        }

        /// <summary>
        /// The handlers change this object in place, and Cancel does not undo those changes.
        /// </summary>
        internal TLayoutConfiguration FConfiguration;
        /// <summary>
        /// The name as it was when SetConfiguration ran. NameEditChange accepts it without asking
        /// the duplicate check.
        /// </summary>
        internal string FConfigurationOrigName;
        internal bool FExplicitSizesReset;

        /// <summary>
        /// True only while LoadControls runs. Handlers test it to tell changes made by code from
        /// changes made by the user.
        /// </summary>
        internal bool FLoadingControls;

        /// <summary>
        /// Set by OK and Delete, cleared by FormShow and read by FormClose.
        /// </summary>
        internal bool FOk;

        /// <summary>
        /// MethodImplOptions.Synchronized takes a lock on the form for each accessor call, so reads
        /// and writes of the handler field do not interleave across threads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TNotifyConfigurationChange get_ConfigurationChangeEvent() => FConfigurationChangeEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_ConfigurationChangeEvent(TNotifyConfigurationChange Value) => FConfigurationChangeEvent = Value;

        [System.ComponentModel.Browsable(false)]
        public event TNotifyConfigurationChange ConfigurationChangeEvent {
            // Each of these events holds a single handler. Adding a handler replaces the previous
            // one, and removing clears the event only when the given handler is the one currently
            // stored.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add => set_ConfigurationChangeEvent(value);
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (FConfigurationChangeEvent == value) set_ConfigurationChangeEvent(null); }
        }

        /// <summary>
        /// ApplyButtonClick invokes this with no arguments. It must be assigned before Apply is
        /// clicked, or Invoke throws.
        /// </summary>
        internal TNotifyConfigurationChange FConfigurationChangeEvent;

        /// <summary>
        /// NameEditChange calls this for every non-blank name other than the original. It must be
        /// assigned by then, or Invoke throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TCheckDuplicateConfigurationNameExistsEvent get_CheckDuplicateConfigurationNameExistsEvent() => FCheckDuplicateConfigurationNameExistsEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_CheckDuplicateConfigurationNameExistsEvent(TCheckDuplicateConfigurationNameExistsEvent Value) => FCheckDuplicateConfigurationNameExistsEvent = Value;

        [System.ComponentModel.Browsable(false)]
        public event TCheckDuplicateConfigurationNameExistsEvent CheckDuplicateConfigurationNameExistsEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add => set_CheckDuplicateConfigurationNameExistsEvent(value);
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (FCheckDuplicateConfigurationNameExistsEvent == value) set_CheckDuplicateConfigurationNameExistsEvent(null); }
        }

        internal TCheckDuplicateConfigurationNameExistsEvent FCheckDuplicateConfigurationNameExistsEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TRequestNewEvent get_RequestNewEvent() => FRequestNewEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_RequestNewEvent(TRequestNewEvent Value) => FRequestNewEvent = Value;

        [System.ComponentModel.Browsable(false)]
        public event TRequestNewEvent RequestNewEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add => set_RequestNewEvent(value);
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (FRequestNewEvent == value) set_RequestNewEvent(null); }
        }

        /// <summary>
        /// NewButtonClick passes the returned value straight to SetConfiguration, which reads its
        /// Name, so the handler must return a non-null configuration.
        /// </summary>
        internal TRequestNewEvent FRequestNewEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TRequestDeleteEvent get_RequestDeleteEvent() => FRequestDeleteEvent;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_RequestDeleteEvent(TRequestDeleteEvent Value) => FRequestDeleteEvent = Value;

        [System.ComponentModel.Browsable(false)]
        public event TRequestDeleteEvent RequestDeleteEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add => set_RequestDeleteEvent(value);
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { if (FRequestDeleteEvent == value) set_RequestDeleteEvent(null); }
        }

        /// <summary>
        /// Receives the configuration just before the form drops it and closes with mrOk.
        /// </summary>
        internal TRequestDeleteEvent FRequestDeleteEvent;

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal struct THalfSelection {
            public string Caption;
            public TLayoutConfiguration.THalfId HalfId;
        }

        internal static readonly THalfSelection[] HalfSelections;
        /// <summary>
        /// Each non-null entry supplies the caption and type id for one frame combo item.
        /// </summary>
        internal static readonly TLayoutableFrame.TMetaClass[] FrameSelections;

        /// <summary>
        /// Static constructor. HalfSelections is indexed by (int)THalfId, so its order must match
        /// that enum from lhNone to lhB. FrameSelections is indexed by (int)TTypeId, so its order
        /// must match ftNone to ftErrors. Inserting or reordering an enum member without updating
        /// these arrays puts the wrong caption and Data on the combo items.
        /// </summary>
        static TLayoutConfigurationForm() {
            // Makes sure the unit's class constructor has run before these arrays are built.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.LayoutConfigurationForm).TypeHandle);
            HalfSelections = new THalfSelection[]{new THalfSelection{Caption="<None>", HalfId=TLayoutConfiguration.THalfId.lhNone}, new THalfSelection{Caption="Half A", HalfId=TLayoutConfiguration.THalfId.lhA}, new THalfSelection{Caption="Half B", HalfId=TLayoutConfiguration.THalfId.lhB}};
            // Slot 0 is null on purpose. InitialiseFrameSelectComboBoxes turns a null entry into
            // the "<None>" item with ftNone as its data.
            FrameSelections = new TLayoutableFrame.TMetaClass[]{null, TMainPropertiesFrame.TMetaClass.Instance, TFieldsFrame.TMetaClass.Instance, TSequencesFrame.TMetaClass.Instance, TTextViewFrame.TMetaClass.Instance, TGridViewFrame.TMetaClass.Instance, TErrorsFrame.TMetaClass.Instance};
        }

        /// <summary>
        /// Both constructors only pass their arguments to the base form. The combos are filled
        /// later, in FormCreate.
        /// </summary>
        public TLayoutConfigurationForm(System.ComponentModel.Component AOwner) : base(AOwner) {
        }

        [Borland.Delphi.TIdentifierAttribute("CreateNew")]
        public TLayoutConfigurationForm(System.ComponentModel.Component AOwner, [System.Runtime.InteropServices.DefaultParameterValue(0)] int Dummy, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.DefaultParameterValue(default(Borland.Vcl.TCustomForm.__n0be0df517a220723ab663310))] Borland.Vcl.TCustomForm.__n0be0df517a220723ab663310 CreateMode) : base(AOwner, Dummy, CreateMode) {
        }
    }
}
