/*
 * Shows and edits the properties of one field of a fielded-text layout through a Delphi VCL frame,
 * passing every read and write to a TBinder and querying a TEditEngine. Prepare must supply the
 * engine, binder and field index before any handler or Refresh runs, because both are used without
 * null checks. Refresh copies property values into the controls. The input handlers send edits
 * back to the binder with the stored field index. A loading counter stops checkbox and radio
 * button clicks that Refresh itself triggers from being saved back as user edits.
 */
namespace Torlanor.FTEditor
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Torlanor.FieldedText;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.BaseFieldPropertiesFrame")]
    public partial class TBaseFieldPropertiesFrame: TFrame
    {
        public TPanel TopPanel;
        public TLabel NameLabel;
        public TEdit NameEdit;
        public TEdit IdEdit;
        public TLabel HeadingConstraintLabel;
        public TComboBoxEx HeadingConstraintComboBox;
        public TLabel IdLabel;
        public TPanel FixedWidthPanel;
        public TPageControl FixedWidthPageControl;
        public TTabSheet ValueTabSheet;
        public TTabSheet HeadingTabSheet;
        public TPanel FixedWidthTopPanel;
        public TLabel WidthLabel;
        public TEdit WidthEdit;
        public TLabel ValuePadAlignmentLabel;
        public TLabel ValuePadCharTypeLabel;
        public TBevel ValueTruncateBevel;
        public TLabel ValuePadCharLabel;
        public TLabel ValuePadEoFCharLabel;
        public TLabel ValueTruncateTypeLabel;
        public TBevel ValueNullCharBevel;
        public TLabel ValueTruncateCharLabel;
        public TLabel ValueNullCharLabel;
        public TLabel ValueNullCharNoteLabel;
        public TComboBoxEx ValuePadAlignmentComboBox;
        public TComboBoxEx ValuePadCharTypeComboBox;
        public TEdit ValuePadEoFCharEdit;
        public TComboBoxEx ValueTruncateTypeComboBox;
        public TEdit ValuePadCharEdit;
        public TEdit ValueTruncateCharEdit;
        public TEdit ValueNullCharEdit;
        public TLabel HeadingPadAlignmentLabel;
        public TLabel HeadingPadCharTypeLabel;
        public TLabel HeadingPadCharLabel;
        public TBevel HeadingTruncationBevel;
        public TLabel HeadingPadEoFCharLabel;
        public TLabel HeadingTruncateTypeLabel;
        public TLabel HeadingTruncateCharLabel;
        public TBevel HeadingNoteBevel;
        public TLabel HeadingPaddingLabel;
        public TLabel HeadingTruncationLabel;
        public TLabel HeadingNoteLabel;
        public TComboBoxEx HeadingPadAlignmentComboBox;
        public TComboBoxEx HeadingPadCharTypeComboBox;
        public TEdit HeadingPadEoFCharEdit;
        public TComboBoxEx HeadingTruncateTypeComboBox;
        public TEdit HeadingPadCharEdit;
        public TEdit HeadingTruncateCharEdit;
        public TCheckBox NullConstantCheckBox;
        public TCheckBox ConstantCheckBox;
        public TLabel DataTypeLabel;
        public TPanel DelimitedPanel;
        public TLabel ValueQuotedLabel;
        public TComboBoxEx ValueQuotedComboBox;
        public TLabel HeadingQuotedLabel;
        public TComboBoxEx HeadingQuotedComboBox;
        public TCheckBox ValueWritePrefixSpaceCheckBox;
        public TCheckBox ValueAlwaysWriteOptionalQuoteCheckBox;
        public TCheckBox HeadingWritePrefixSpaceCheckBox;
        public TCheckBox HeadingAlwaysWriteOptionalQuoteCheckBox;
        public TRadioButton DelimitedRadioButton;
        public TRadioButton FixedWidthRadioButton;
        public TBevel DelimitedValueBevel;
        public TLabel DelimitedValueLabel;
        public TLabel DelimitedHeadingLabel;
        public TBevel DelimitedHeadingBevel;
        public TEdit HeadingsEdit;
        public TLabel HeadingsLabel;
        public TButton HeadingsButton;

        /// <summary>
        /// Set by Prepare; Refresh, RefreshName and HeadingsButtonClick read the heading line count
        /// and name duplication from it.
        /// </summary>
        protected TEditEngine FEditEngine;
        /// <summary>
        /// Set by Prepare; every load, save and input handler goes through it, so handlers fail
        /// until Prepare has run.
        /// </summary>
        protected TBinder FBinder;
        /// <summary>
        /// Nesting depth of control loading: Refresh and RefreshName each add one and remove it in
        /// a finally block, and any value above zero counts as loading.
        /// </summary>
        protected int FLoadingControlsCount;
        /// <summary>
        /// Index of the field whose properties the frame shows; it is passed with every binder call
        /// so one frame class can serve any field.
        /// </summary>
        protected int FFieldIndex;

        public void CharEditExit(System.Object Sender)
        {
            // Only the control and the field index reach the binder; the property being edited is
            // identified by the Tag set on the control in the constructor.
            FBinder.HandleCharEditExit((TEdit)Sender, FFieldIndex);
        }

        public void CharEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            FBinder.HandleCharEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public void StringEditExit(System.Object Sender)
        {
            FBinder.HandleStringEditExit((TEdit)Sender, FFieldIndex);
        }

        public void StringEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            FBinder.HandleStringEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public void CheckBoxClick(System.Object Sender)
        {
            // Refresh sets Checked on checkboxes while loading, which raises this click; without
            // the guard those loaded values would be saved straight back as edits.
            if (!LoadingControls)
            {
                FBinder.HandleCheckBoxClick((TCheckBox)Sender, FFieldIndex);
            }
        }

        public void IntegerEditExit(System.Object Sender)
        {
            FBinder.HandleIntegerEditExit((TEdit)Sender, FFieldIndex);
        }

        public void IntegerEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            FBinder.HandleIntegerEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public void ComboBoxChange(System.Object Sender)
        {
            FBinder.HandleComboBoxChange((TComboBoxEx)Sender, FFieldIndex);
        }

        /// <summary>
        /// Handles clicks on the fixed-width button, skipping them while Refresh sets the buttons.
        /// </summary>
        public void FixedWidthRadioButtonClick(System.Object Sender)
        {
            if (!LoadingControls)
            {
                FBinder.HandleRadioButtonClick((TRadioButton)Sender, FFieldIndex);
            }
        }

        public void DelimitedRadioButtonClick(System.Object Sender)
        {
            if (!LoadingControls)
            {
                // DelimitedRadioButton gets no Tag in the constructor, while FixedWidthRadioButton
                // carries the piFixedWidth tag, so the tagged button is passed whichever button
                // was clicked.
                FBinder.HandleRadioButtonClick(FixedWidthRadioButton, FFieldIndex);
            }
        }

        /// <summary>
        /// Opens the headings dialog owned by this frame and, only when it reports Ok, writes the
        /// edited comma text into HeadingsEdit and saves it for the current field.
        /// </summary>
        public void HeadingsButtonClick(System.Object Sender)
        {
            var headingsForm = new TFieldHeadingsForm(this);
            try
            {
                // The line count must be set before CommaText, because SetCommaText fills only the
                // grid rows that already exist; in the other order the headings would be cut off
                // or lost.
                headingsForm.HeadingLineCount = FEditEngine.HeadingLineCount;
                headingsForm.CommaText = HeadingsEdit.Text;
                headingsForm.ShowModal();
                if (headingsForm.Ok)
                {
                    HeadingsEdit.Text = headingsForm.CommaText;
                    FBinder.SaveCommaTextEdit(HeadingsEdit, FFieldIndex);
                }
            }
            finally
            {
                // Released in finally so the dialog is freed even when loading or saving throws.
                headingsForm.Release();
            }
        }

        public void CommaTextEditExit(System.Object Sender)
        {
            FBinder.HandleCommaTextEditExit((TEdit)Sender, FFieldIndex);
        }

        public void CommaTextEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            FBinder.HandleCommaTextEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        /// <summary>
        /// Width the frame needs to show its widest fixed-width row: the right edge of
        /// ValuePadEoFCharEdit plus a 6-pixel margin, so Left 200 and Width 40 give 246. Subclasses
        /// can override it when their layout reaches further.
        /// </summary>
        protected virtual int GetImplicitWidth()
        {
            return checked((ValuePadEoFCharEdit.Left + ValuePadEoFCharEdit.Width) + 6);
        }

        /// <summary>
        /// True while any Refresh or RefreshName call is in progress, including when one is nested
        /// inside the other.
        /// </summary>
        protected bool GetLoadingControls()
        {
            return FLoadingControlsCount != 0;
        }

        protected bool LoadingControls
        {
            get
            {
                return GetLoadingControls();
            }

        }

        /// <summary>
        /// Stamps each bound control with a tag made from its TPropertyId, and lets TBinder set up
        /// the combo boxes with their property ids. The frame's handlers rely on these tags, so a
        /// new bound control needs its tag or Prepare call added here.
        /// </summary>
        public TBaseFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            NameEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piName);
            IdEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piId);
            HeadingsEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadings);
            TBinder.PrepareHeadingConstraintComboBox(TBinder.u.fs, HeadingConstraintComboBox, TBinder.TPropertyId.piFieldHeadingConstraint);
            ConstantCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piConstant);
            NullConstantCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNull);
            FixedWidthRadioButton.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFixedWidth);
            TBinder.PrepareQuotedTypeComboBox(TBinder.u.fs, ValueQuotedComboBox, TBinder.TPropertyId.piValueQuotedType);
            ValueAlwaysWriteOptionalQuoteCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValueAlwaysWriteOptionalQuote);
            ValueWritePrefixSpaceCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValueWritePrefixSpace);
            TBinder.PrepareQuotedTypeComboBox(TBinder.u.fs, HeadingQuotedComboBox, TBinder.TPropertyId.piFieldHeadingQuotedType);
            HeadingAlwaysWriteOptionalQuoteCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadingAlwaysWriteOptionalQuote);
            HeadingWritePrefixSpaceCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadingWritePrefixSpace);
            WidthEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piWidth);
            TBinder.PreparePadCharTypeComboBox(TBinder.u.fs, ValuePadCharTypeComboBox, TBinder.TPropertyId.piValuePadCharType);
            TBinder.PreparePadAlignmentComboBox(TBinder.u.fs, ValuePadAlignmentComboBox, TBinder.TPropertyId.piValuePadAlignment);
            ValuePadCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValuePadChar);
            ValuePadEoFCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValueEndOfValueChar);
            TBinder.PrepareTruncateTypeComboBox(TBinder.u.fs, ValueTruncateTypeComboBox, TBinder.TPropertyId.piValueTruncateType);
            ValueTruncateCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValueTruncateChar);
            ValueNullCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piValueNullChar);
            TBinder.PreparePadCharTypeComboBox(TBinder.u.fs, HeadingPadCharTypeComboBox, TBinder.TPropertyId.piFieldHeadingPadCharType);
            TBinder.PreparePadAlignmentComboBox(TBinder.u.fs, HeadingPadAlignmentComboBox, TBinder.TPropertyId.piFieldHeadingPadAlignment);
            HeadingPadCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadingPadChar);
            HeadingPadEoFCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadingEndOfValueChar);
            TBinder.PrepareTruncateTypeComboBox(TBinder.u.fs, HeadingTruncateTypeComboBox, TBinder.TPropertyId.piFieldHeadingTruncateType);
            HeadingTruncateCharEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFieldHeadingTruncateChar);

        }

        [Browsable(false)]
        public int ImplicitWidth
        {
            get
            {
                return GetImplicitWidth();
            }

        }

        /// <summary>
        /// Binds the frame to an engine, a binder and a field index. If the frame was already
        /// bound, Unprepare runs first so subclasses can let go of the old binding before it is
        /// overwritten. It does not load the controls; call Refresh afterwards.
        /// </summary>
        public virtual void Prepare(
            [In] TEditEngine myEditEngine, 
            TBinder myBinder, 
            int myFieldIndex
        )
        {
            if ((FEditEngine != null) || (FBinder != null))
                Unprepare();
            FEditEngine = myEditEngine;
            FBinder = myBinder;
            FFieldIndex = myFieldIndex;
        }

        /// <summary>
        /// Hook for subclasses that is called from Prepare when rebinding; the base frame has
        /// nothing to release.
        /// </summary>
        public virtual void Unprepare()
        {
        }

        [Browsable(false)]
        public int FieldIndex
        {
            get
            {
                return FFieldIndex;
            }

            // Changing the index does not reload the controls; Refresh must be called to show the
            // new field.
            set
            {
                FFieldIndex = value;
            }

        }

       /// <summary>
       /// Loads every control for the current field. The counter is raised so that clicks set off
       /// by the loading are not saved. RefreshName raises it again, so in that call it goes from 1
       /// to 2 and back to 1, and the frame stays in loading state until this finally block runs.
       /// </summary>
       public virtual void Refresh()
        {
            FLoadingControlsCount = 
                checked((FLoadingControlsCount + 1));
            try
            {
                RefreshName();
                FBinder.LoadIntegerEdit(IdEdit, FFieldIndex);
                FBinder.LoadStringEdit(HeadingsEdit, FFieldIndex);
                // Headings can only be edited in the dialog when the engine has at least one
                // heading line.
                HeadingsButton.Enabled = FEditEngine.HeadingLineCount > 0;
                FBinder.LoadComboBox(HeadingConstraintComboBox, FFieldIndex);
                FBinder.LoadCheckBox(ConstantCheckBox, FFieldIndex);
                // Null-constant only applies to a constant field, so it is disabled and cleared
                // otherwise instead of being loaded.
                NullConstantCheckBox.Enabled = ConstantCheckBox.Checked;
                if (ConstantCheckBox.Checked)
                    FBinder.LoadCheckBox(NullConstantCheckBox, FFieldIndex);
                else
                    NullConstantCheckBox.Checked = false;
                FBinder.LoadRadioButton(FixedWidthRadioButton, FFieldIndex);
                // Only the fixed-width choice is stored, so an unchecked fixed-width button means
                // delimited. Forcing DelimitedRadioButton on makes exactly one of the two panels
                // visible below.
                if (!FixedWidthRadioButton.Checked)
                    DelimitedRadioButton.Checked = true;
                FixedWidthPanel.Visible = FixedWidthRadioButton.Checked;
                DelimitedPanel.Visible = DelimitedRadioButton.Checked;
                // Only the visible panel's controls are loaded, so controls on the hidden panel
                // keep whatever values they last held.
                if (DelimitedPanel.Visible)
                {
                    FBinder.LoadComboBox(ValueQuotedComboBox, FFieldIndex);
                    FBinder.LoadCheckBox(ValueAlwaysWriteOptionalQuoteCheckBox, FFieldIndex);
                    FBinder.LoadCheckBox(ValueWritePrefixSpaceCheckBox, FFieldIndex);
                    FBinder.LoadComboBox(HeadingQuotedComboBox, FFieldIndex);
                    FBinder.LoadCheckBox(HeadingAlwaysWriteOptionalQuoteCheckBox, FFieldIndex);
                    FBinder.LoadCheckBox(HeadingWritePrefixSpaceCheckBox, FFieldIndex);
                }
                if (FixedWidthPanel.Visible)
                {
                    FBinder.LoadIntegerEdit(WidthEdit, FFieldIndex);
                    FBinder.LoadComboBox(ValuePadCharTypeComboBox, FFieldIndex);
                    FBinder.LoadComboBox(ValuePadAlignmentComboBox, FFieldIndex);
                    FBinder.LoadCharEdit(ValuePadCharEdit, FFieldIndex);
                    FBinder.LoadCharEdit(ValuePadEoFCharEdit, FFieldIndex);
                    FBinder.LoadComboBox(ValueTruncateTypeComboBox, FFieldIndex);
                    FBinder.LoadCharEdit(ValueTruncateCharEdit, FFieldIndex);
                    FBinder.LoadCharEdit(ValueNullCharEdit, FFieldIndex);
                    FBinder.LoadComboBox(HeadingPadCharTypeComboBox, FFieldIndex);
                    FBinder.LoadComboBox(HeadingPadAlignmentComboBox, FFieldIndex);
                    FBinder.LoadCharEdit(HeadingPadCharEdit, FFieldIndex);
                    FBinder.LoadCharEdit(HeadingPadEoFCharEdit, FFieldIndex);
                    FBinder.LoadComboBox(HeadingTruncateTypeComboBox, FFieldIndex);
                    FBinder.LoadCharEdit(HeadingTruncateCharEdit, FFieldIndex);
                }
            }
            finally
            {
                FLoadingControlsCount = 
                    checked((FLoadingControlsCount - 1));
            }
        }

        /// <summary>
        /// Loads the field name and flags NameEdit with a warning when the engine reports that name
        /// as duplicated, or clears the warning otherwise. It raises the loading counter itself, so
        /// it can also be called outside Refresh.
        /// </summary>
        public void RefreshName()
        {
            FLoadingControlsCount = 
                checked((FLoadingControlsCount + 1));
            try
            {
                FBinder.LoadStringEdit(this.NameEdit, FFieldIndex);
                if (FEditEngine.IsFieldNameDuplicated(NameEdit.Text))
                    FBinder.SetEditWarning(this.NameEdit);
                else
                    FBinder.ClearEditWarning(this.NameEdit);
            }
            finally
            {
                FLoadingControlsCount = 
                    checked((FLoadingControlsCount - 1));
            }
        }

        static TBaseFieldPropertiesFrame()
        {
            // Forces the static initializer of the matching unit type to run before this frame
            // class is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.BaseFieldPropertiesFrame).TypeHandle);
        }
    }

}
