/*
 * Extends the base field frame with the boolean-specific properties: true and false texts, boolean
 * styles and a constant value. Refresh runs the base load first, because whether the constant
 * value checkbox is enabled depends on the constant and null-constant checkboxes that the base
 * load fills. Styles can be typed straight into StylesEdit or chosen in a styles editor, and both
 * paths save through the binder with the same StylesMask.
 */
namespace Torlanor.FTEditor
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;
    using Torlanor.FieldedText;
    using Borland.Delphi.System;
    using Borland.Vcl;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.BooleanFieldPropertiesFrame")]
    public partial class TBooleanFieldPropertiesFrame: TBaseFieldPropertiesFrame
    {
        /// <summary>
        /// Value 3 (IgnoreCase, MatchFirstCharOnly: the field's default styles) is passed as the
        /// default to the styles editor and to every save, which give it to an empty entry.
        /// </summary>
        private const TBooleanStyles StylesMask = (TBooleanStyles)3;

        public TLabel TrueTextLabel;
        public TEdit TrueTextEdit;
        public TLabel FalseTextLabel;
        public TEdit FalseTextEdit;
        public TLabel StylesLabel;
        public TEdit StylesEdit;
        public TButton StylesButton;
        public TCheckBox ConstantValueCheckBox;

        /// <summary>
        /// Reads the stored styles from the binder and passes them with the edit's current text to
        /// the styles editor. Only when the editor returns true does it put the returned text into
        /// StylesEdit and save it.
        /// </summary>
        public void StylesButtonClick(System.Object Sender)
        {
            TBooleanStyles oldValue;
            string s;
            TBooleanStyles maskValue;
            oldValue = (TBooleanStyles)FBinder.GetPropertyValue(StylesEdit, FFieldIndex);
            maskValue = StylesMask;
            if (FBinder.EditBooleanStyles(this, StylesEdit.Text, oldValue, maskValue, out s))
            {
                StylesEdit.Text = s;
                FBinder.SaveBooleanStylesEdit(StylesEdit, FFieldIndex, maskValue);
            }
        }

        public void StylesEditExit(System.Object Sender)
        {
            // Saves whatever was typed when focus leaves the edit, using the same mask as the
            // editor path so both behave the same way.
            FBinder.SaveBooleanStylesEdit((TEdit)Sender, FFieldIndex, StylesMask);
        }

        public void StylesEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            FBinder.HandleBooleanStylesEditKeyPress((TEdit)Sender, FFieldIndex, StylesMask, ref Key);
        }

        /// <summary>
        /// Tags the four boolean controls with their property ids so the shared binder handlers can
        /// tell which property each one edits.
        /// </summary>
        public TBooleanFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            FalseTextEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFalseText);
            TrueTextEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piTrueText);
            StylesEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piBooleanStyles);
            ConstantValueCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piBooleanValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            FLoadingControlsCount = 
                checked((FLoadingControlsCount + 1));
            try
            {
                FBinder.LoadStringEdit(FalseTextEdit, FFieldIndex);
                FBinder.LoadStringEdit(TrueTextEdit, FFieldIndex);
                FBinder.LoadBooleanStylesEdit(StylesEdit, FFieldIndex);
                // A constant value only applies to a field that is constant and not null-constant.
                // Otherwise the box is disabled and unchecked instead of loaded, just as the base
                // frame does for NullConstantCheckBox.
                bool AutoEnable = ConstantCheckBox.Checked && !NullConstantCheckBox.Checked;
                ConstantValueCheckBox.Enabled = AutoEnable;
                if (AutoEnable)
                    FBinder.LoadCheckBox(ConstantValueCheckBox, FFieldIndex);
                else
                    ConstantValueCheckBox.Checked = false;
            }
            finally
            {
                FLoadingControlsCount = 
                    checked((FLoadingControlsCount - 1));
            }
        }

        static TBooleanFieldPropertiesFrame()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.BooleanFieldPropertiesFrame).TypeHandle);
        }

    }

}
