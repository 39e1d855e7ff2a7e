/*
 * Edits a redirect whose value is a date and time, split across a date picker and a time picker.
 * Both pickers are tagged with the same redirect-value property, and a change in either one sends
 * both to the binder. Refresh first updates the sequence combo through the base class. It then has
 * the binder load both pickers while the loading counter is raised, so the change handlers skip
 * the updates this causes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_DateTimePropertiesFrame")]
	public abstract class TSequenceRedirect_DateTimePropertiesFrame : TSequenceRedirect_BasePropertiesFrame
	{
        public TDateTimePicker DatePicker;

        public TDateTimePicker TimePicker;

        public TLabel ValueLabel;

        /// <summary>
        /// Both pickers are saved on every change the user makes (not while Refresh loads them), so
        /// each change writes a full value made of date and time.
        /// </summary>
        public void DatePickerChange(System.Object Sender)
        {
            if (!LoadingControls)
                FBinder.SaveRedirectDateTimePickers(DatePicker, TimePicker, Redirect);
        }

        public void TimePickerChange(System.Object Sender)
        {
            if (!LoadingControls)
                FBinder.SaveRedirectDateTimePickers(DatePicker, TimePicker, Redirect);
        }

        public TSequenceRedirect_DateTimePropertiesFrame(Component AOwner) : base(AOwner)
        {
            DatePicker.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectValue);
            // Both pickers share one property id because together they make up a single value.
            TimePicker.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectValue);
        }

        public override void Refresh()
        {
            // base.Refresh lowers the counter again before it returns, so this method raises it
            // once more for the picker load.
            base.Refresh();
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    FBinder.LoadRedirectDateTimePickers(DatePicker, TimePicker, Redirect);
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_DateTimePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DateTimePropertiesFrame).TypeHandle);
        }
	}
}
