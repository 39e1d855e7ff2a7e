/*
 * Properties frame for string fields. It binds ConstantValueEdit to the field's string value and,
 * on Refresh, lets the edit be changed only when the base frame's check boxes mark the field as a
 * constant that is not null.
 */
namespace Torlanor.FTEditor
{
    using System.ComponentModel;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Torlanor.FieldedText;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.StringFieldPropertiesFrame")]
    public partial class TStringFieldPropertiesFrame: TBaseFieldPropertiesFrame
    {
        public TEdit ConstantValueEdit;
        public TLabel ConstantValueLabel;

        public TStringFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            // The tag names the string value property, so the binder's load call knows which
            // property to read into this edit.
            ConstantValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piStringValue);
        }

        public override void Refresh()
        {
            // The base refresh runs first, so the check boxes hold this field's state before they
            // are read below.
            base.Refresh();
            // The constant value can be edited only for a constant, non-null field. Otherwise it
            // is read-only and shown empty.
            bool AutoEnable = ConstantCheckBox.Checked && !NullConstantCheckBox.Checked;
            ConstantValueEdit.ReadOnly = !AutoEnable;
            if (AutoEnable)
                FBinder.LoadStringEdit(ConstantValueEdit, FFieldIndex);
            else
                FBinder.ClearEdit(ConstantValueEdit);
        }

        static TStringFieldPropertiesFrame()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.StringFieldPropertiesFrame).TypeHandle);
        }

    }

}
