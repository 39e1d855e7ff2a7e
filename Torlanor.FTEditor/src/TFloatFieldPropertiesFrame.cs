/*
 * Specializes the number-field frame for floating-point constants by routing the inherited
 * ConstantValueEdit through the binder's double routines. The constructor tags the edit with the
 * float value property. Refresh makes the edit writable and loads it only for a constant, non-null
 * field, and otherwise clears it.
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

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.FloatFieldPropertiesFrame")]
    public partial class TFloatFieldPropertiesFrame : TNumberFieldPropertiesFrame
    {
        static TFloatFieldPropertiesFrame()
        {
            #pragma warning disable 162
            // Runs the static constructor of the unit class FloatFieldPropertiesFrame before this
            // frame type is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Torlanor.FTEditor.Units.FloatFieldPropertiesFrame).TypeHandle);
            #pragma warning restore 162
        }

        public void ConstantValueEditExit(object Sender)
        {
            // Leaving the edit hands its text to the binder's double handler for this field.
            FBinder.HandleDoubleEditExit((TEdit)Sender, FFieldIndex);
        }

        public void ConstantValueEditKeyPress(object Sender, ref char Key)
        {
            FBinder.HandleDoubleEditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public TFloatFieldPropertiesFrame(Component AOwner) : base (AOwner)
        {
            // Overrides the inherited edit's tag so the binder reads and writes the float value
            // property.
            ConstantValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piFloatValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            bool AutoEnable = ((ConstantCheckBox.Checked)) && (!NullConstantCheckBox.Checked);
            // Read-only unless the field is constant and its constant is not null.
            ConstantValueEdit.ReadOnly = !AutoEnable;
            if (AutoEnable)
            {
                FBinder.LoadDoubleEdit(ConstantValueEdit, FFieldIndex);
            }
            else
            {
                // Clearing keeps a stale value from showing when no constant applies.
                FBinder.ClearEdit(ConstantValueEdit);
            }
        }
    }  // class Torlanor.FTEditor.TFloatFieldPropertiesFrame - END
}  // namespace Torlanor.FTEditor - END
