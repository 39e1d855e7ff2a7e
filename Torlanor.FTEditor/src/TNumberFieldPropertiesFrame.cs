/*
 * Properties frame for number fields. On top of the base frame's controls, it binds a format edit
 * and a styles edit to the field at FFieldIndex through FBinder. The constructor tags each edit
 * with its property id, and Refresh loads both edits from the field. The styles edit is saved on
 * exit, on key press and after the styles dialog returns. Blank styles text stands for the default
 * styles of the field's data type, which GetDefaultStyles works out afresh on every call.
 */
namespace Torlanor.FTEditor
{
    using System.ComponentModel;
    using Borland.Delphi;
    using Torlanor.FieldedText;
    using Borland.Delphi.System;
    using Borland.Vcl;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.NumberFieldPropertiesFrame")]
    public partial class TNumberFieldPropertiesFrame: TBaseFieldPropertiesFrame
    {
        public TLabel FormatLabel;
        public TEdit FormatEdit;
        public TLabel ConstantValueLabel;
        public TEdit ConstantValueEdit;
        public TLabel StylesLabel;
        public TEdit StylesEdit;
        public TButton StyleButton;

        /// <summary>
        /// Styles the field gets when the styles text is left blank: the default of its data type,
        /// the same defaults the main properties use for new fields.
        /// </summary>
        private System.Globalization.NumberStyles GetDefaultStyles()
        {
            // Float and decimal get their own defaults, and integer and any other data type fall
            // to Integer. These match the DefaultNew*FieldStyles constants of TFieldedText.
            switch (GetDataType(GetType()))
            {
                case TFieldedTextFieldDataType.ftdtFloat:
                    return System.Globalization.NumberStyles.Float;
                case TFieldedTextFieldDataType.ftdtDecimal:
                    return System.Globalization.NumberStyles.Currency;
                default:
                    return System.Globalization.NumberStyles.Integer;
            }
        }

        public void StyleButtonClick(System.Object Sender)
        {
            System.Globalization.NumberStyles DefaultStyles = GetDefaultStyles();
            string NewTextValue;
            // The dialog gets the edit's current text, the styles the binder holds for this field
            // and the defaults. Nothing is written unless it returns true.
            if (FBinder.EditNumberStyles(this, StylesEdit.Text, (System.Globalization.NumberStyles)FBinder.GetPropertyValue(StylesEdit, FFieldIndex), DefaultStyles, out NewTextValue))
            {
                // The edit takes the new text first, so the save that is handed the edit
                // afterwards works on the dialog's result.
                StylesEdit.Text = NewTextValue;
                FBinder.SaveNumberStylesEdit(StylesEdit, FFieldIndex, DefaultStyles);
            }
        }

        public void StylesEditExit(System.Object Sender)
        {
            FBinder.SaveNumberStylesEdit((TEdit)Sender, FFieldIndex, GetDefaultStyles());
        }

        public void StylesEditKeyPress(System.Object Sender, ref char Key)
        {
            FBinder.HandleNumberStylesEditKeyPress((TEdit)Sender, FFieldIndex, GetDefaultStyles(), ref Key);
        }

        public TNumberFieldPropertiesFrame(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            // The tags tie each edit to its property id, so the binder's load and save calls that
            // get only the edit and the field index know which property to use.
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
            // Runs the class constructor of the unit type, so that type's static state is set
            // before this frame is used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.NumberFieldPropertiesFrame).TypeHandle);
        }

    }

}
