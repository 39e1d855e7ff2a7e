namespace Torlanor.FTEditor
{
    using System.ComponentModel;
    using Borland.Delphi;
    using Torlanor.FieldedText;
    using Borland.Delphi.System;
    using Borland.Vcl;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.NumberFieldPropertiesFrame")]
    public class TNumberFieldPropertiesFrame: TBaseFieldPropertiesFrame
    {
        public TLabel Label6;
        public TEdit FormatEdit;
        public TLabel Label8;
        public TEdit ConstantValueEdit;
        public TLabel Label27;
        public TEdit StylesEdit;
        public TButton StyleButton;

        public TNumberFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            FormatEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNumberFormat);
            StylesEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piNumberStyles);
        }

        public override void Refresh()
        {
            base.Refresh();
            FBinder.LoadStringEdit(FormatEdit, FFieldIndex);
            FBinder.LoadNumberStylesEdit(StylesEdit, FFieldIndex);
        }

        static TNumberFieldPropertiesFrame()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.NumberFieldPropertiesFrame).TypeHandle);
        }

    }

}
