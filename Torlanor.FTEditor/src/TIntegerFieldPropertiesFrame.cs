/*
 * Edits the constant value of an integer field, on top of the number field properties frame. The
 * constructor tags ConstantValueEdit with the integer value property id for the binder. The exit
 * and key-press handlers pass the edit and FFieldIndex to FBinder for Int64 handling. Refresh lets
 * the base frame load first, then loads or clears the value.
 */
namespace Torlanor.FTEditor
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Torlanor.FieldedText;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.IntegerFieldPropertiesFrame")]
    public partial class TIntegerFieldPropertiesFrame: TNumberFieldPropertiesFrame
    {
        public void ConstantValueEditExit(System.Object Sender)
        {
            // The cast assumes these handlers are attached only to a TEdit. Any other sender
            // throws InvalidCastException.
            FBinder.HandleInt64EditExit((TEdit)Sender, FFieldIndex);
        }

        public void ConstantValueEditKeyPress(
            System.Object Sender, ref char Key
        )
        {
            // Key is passed by reference, so the binder can change or suppress the typed
            // character.
            FBinder.HandleInt64EditKeyPress((TEdit)Sender, FFieldIndex, ref Key);
        }

        public TIntegerFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            ConstantValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piIntegerValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            // The base Refresh has already loaded the format and styles. The constant value is
            // then shown only for a constant, non-null field, and otherwise it is read-only and
            // cleared.
            bool AutoEnable = ConstantCheckBox.Checked && !NullConstantCheckBox.Checked;
            ConstantValueEdit.ReadOnly = !AutoEnable;
            if (AutoEnable)
                FBinder.LoadInt64Edit(ConstantValueEdit, FFieldIndex);
            else
                FBinder.ClearEdit(ConstantValueEdit);
        }

        static TIntegerFieldPropertiesFrame()
        {
            // Makes sure the unit's class constructor has run before this type is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.IntegerFieldPropertiesFrame).TypeHandle);
        }

    }

}
