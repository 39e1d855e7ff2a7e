/*
 * Specializes the number-field frame for decimal constants. The constructor retags the inherited
 * ConstantValueEdit with the decimal value property. Its exit and key-press handlers go to the
 * binder's decimal routines. Refresh either loads the decimal constant or clears the edit,
 * depending on the constant and null check boxes.
 */
namespace Torlanor.FTEditor
{
    using Borland.Delphi;
    using Torlanor.FieldedText;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Borland.Vcl;
    using Torlanor.FieldedText.Units;


    using Torlanor.FTEditor.Units;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.DecimalFieldPropertiesFrame")]
    public partial class TDecimalFieldPropertiesFrame : TNumberFieldPropertiesFrame
    {
        static TDecimalFieldPropertiesFrame()
        {
            #pragma warning disable 162
            // Runs the static constructor of the unit class DecimalFieldPropertiesFrame before
            // this frame type is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Torlanor.FTEditor.Units.DecimalFieldPropertiesFrame).TypeHandle);
            #pragma warning restore 162
        }

        public void ConstantValueEditExit(object Sender)
        {
            // Leaving the edit hands its text to the binder's decimal handler for this field.
            FBinder.HandleDecimalEditExit((TEdit)Sender, FFieldIndex);
        }

        public void ConstantValueEditKeyPress(object Sender, ref char Key)
        {
            FBinder.HandleDecimalEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public TDecimalFieldPropertiesFrame(Component AOwner) : base (AOwner)
        {
            // Overrides the inherited edit's tag so the binder treats it as the decimal value
            // property.
            ConstantValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piDecimalValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            bool AutoEnable = ((ConstantCheckBox.Checked)) && (!NullConstantCheckBox.Checked);
            // The edit is made read-only rather than disabled, and it is writable only for a
            // constant, non-null field.
            ConstantValueEdit.ReadOnly = !AutoEnable;
            if (AutoEnable)
            {
                FBinder.LoadDecimalEdit(ConstantValueEdit, FFieldIndex);
            }
            else
            {
                // Clearing keeps a stale number from showing when no constant applies.
                FBinder.ClearEdit(ConstantValueEdit);
            }
        }
    }  // class Torlanor.FTEditor.TDecimalFieldPropertiesFrame - END
}  // namespace Torlanor.FTEditor - END
