/*
 * Binds the date/time field's format, styles and constant-value controls to the field at
 * FFieldIndex through the shared FBinder. The constructor tags each editor with the property it
 * edits. Refresh loads the controls from the field, and the click, exit, key-press and change
 * handlers write edits back. Both pickers carry the same property id and are always saved together
 * as one value. While Refresh fills the pickers it raises the loading counter, so their change
 * handlers skip saving.
 */
namespace Torlanor.FTEditor
{
    using Borland.Delphi;
    using Torlanor.FieldedText;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Globalization;
    using Borland.Vcl;
    using Torlanor.FieldedText.Units;


    using Torlanor.FTEditor.Units;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.DateTimeFieldPropertiesFrame")]
    public partial class TDateTimeFieldPropertiesFrame : TBaseFieldPropertiesFrame
    {
        static TDateTimeFieldPropertiesFrame()
        {
            #pragma warning disable 162
            // Runs the static constructor of the unit class DateTimeFieldPropertiesFrame before
            // this frame type is first used, so whatever that class initializes is ready.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Torlanor.FTEditor.Units.DateTimeFieldPropertiesFrame).TypeHandle);
            #pragma warning restore 162
        }

        public TLabel FormatLabel;

        public TEdit FormatEdit;

        public TDateTimePicker ConstantDatePicker;

        public TLabel ConstantDateLabel;

        public TDateTimePicker ConstantTimePicker;

        public TLabel ConstantTimeLabel;

        public TButton StylesButton;

        public TEdit StylesEdit;

        public TLabel StylesLabel;

        public void StylesButtonClick(object Sender)
        {
            var Result = default(bool);
            var StyleString = default(string);
            var RestrictedStyles = DateTimeStyles.None;
            // Opens the styles editor seeded with the edit's text and the field's current styles
            // value, passing None as the restricted set, the same value the exit and key-press
            // handlers pass; a false result leaves the edit and the field untouched.
            Result = FBinder.EditDateTimeStyles(this, StylesEdit.Text, ((DateTimeStyles)(FBinder.GetPropertyValue(StylesEdit, FFieldIndex))), RestrictedStyles, out StyleString);
            if (Result)
            {
                StylesEdit.Text = StyleString;
                // Stores the accepted text through the same call the exit handler uses, so both
                // paths write the field the same way.
                FBinder.SaveDateTimeStylesEdit(StylesEdit, FFieldIndex, RestrictedStyles);
            }
        }

        public void StylesEditExit(object Sender)
        {
            // Leaving the styles edit commits whatever text it holds to the field.
            FBinder.SaveDateTimeStylesEdit((TEdit)Sender, FFieldIndex, DateTimeStyles.None);
        }

        public void StylesEditKeyPress(object Sender, ref char Key)
        {
            // Key is passed by reference, so the binder may change the keystroke before the edit
            // receives it.
            FBinder.HandleDateTimeStylesEditKeyPress((TEdit)Sender, FFieldIndex, DateTimeStyles.None, ref Key);
        }

        public void ConstantDatePickerChange(object Sender)
        {
            // Skipped while Refresh is loading the pickers; otherwise each programmatic assignment
            // there would write straight back to the field.
            if (!LoadingControls)
                FBinder.SaveDateTimePickers(ConstantDatePicker, ConstantTimePicker, FFieldIndex);
        }

        public void ConstantTimePickerChange(object Sender)
        {
            if (!LoadingControls)
                FBinder.SaveDateTimePickers(ConstantDatePicker, ConstantTimePicker, FFieldIndex);
        }

        public TDateTimeFieldPropertiesFrame(Component AOwner) : base (AOwner)
        {
            // Each tag links a control to the field property it edits; both pickers get
            // piDateTimeValue because together they show the date part and the time part of one
            // value.
            FormatEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDateTimeFormat);
            StylesEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDateTimeStyles);
            ConstantDatePicker.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDateTimeValue);
            ConstantTimePicker.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDateTimeValue);
        }

        public override void Refresh()
        {
            var AutoEnable = default(bool);
            base.Refresh();
            FBinder.LoadStringEdit(FormatEdit, FFieldIndex);
            FBinder.LoadDateTimeStylesEdit(StylesEdit, FFieldIndex);
            // The pickers are usable only when the field is constant and that constant is not
            // null; for example, Constant checked with Null also checked gives false.
            AutoEnable = ((ConstantCheckBox.Checked)) && (!NullConstantCheckBox.Checked);
            ConstantDatePicker.Enabled = AutoEnable;
            ConstantTimePicker.Enabled = AutoEnable;
            // Raised around the picker writes and lowered in finally, so an exception still leaves
            // the count balanced; using a counter rather than a flag keeps nested loads correct.
            FLoadingControlsCount = checked((FLoadingControlsCount + 1));
            try
            {
                if (AutoEnable)
                {
                    FBinder.LoadDateTimePickers(ConstantDatePicker, ConstantTimePicker, FFieldIndex);
                }
                else
                {
                    // Disabled pickers show a fixed placeholder of 1 January 2000 and time zero
                    // instead of the field's value.
                    ConstantDatePicker.Date = ((TDateTime)(new DateTime(2000, 1, 1)));
                    ConstantTimePicker.Time = (TDateTime)(0d);
                }
            }
            finally
            {
                FLoadingControlsCount = checked((FLoadingControlsCount - 1));
            }
        }
    }  // class Torlanor.FTEditor.TDateTimeFieldPropertiesFrame - END
}  // namespace Torlanor.FTEditor - END
