/*
 * Edits an exact-decimal sequence redirect. The base class handles the target sequence combo box,
 * and this frame adds one text edit for the value. Key presses and focus loss on the edit go to
 * the binder's decimal handlers along with the redirect. Refresh loads the combo box through the
 * base before loading the edit, both inside raised loading counts.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_DecimalPropertiesFrame")]
	public class TSequenceRedirect_DecimalPropertiesFrame : TSequenceRedirect_BasePropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        public TLabel ValueLabel;

        public TEdit ValueEdit;

        internal TFieldedTextSequenceRedirect_ExactDecimal FRedirect;

        public void ValueEditExit(System.Object Sender)
        {
            // The cast ties the handler to TEdit senders. The redirect is read through the base
            // property, which returns FRedirect.
            TEdit Edit = (TEdit)Sender;
            // The value is committed when the edit loses focus, with no loading check made in this
            // frame.
            FBinder.HandleRedirectDecimalEditExit(Edit, Redirect);
        }

        /// <summary>
        /// The binder may change or drop the key through the ref parameter.
        /// </summary>
        public void ValueEditKeyPress(System.Object Sender, ref Char Key)
        {
            TEdit Edit = (TEdit)Sender;
            FBinder.HandleRedirectDecimalEditKeyPress(Edit, Redirect, ref Key);
        }

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        /// <summary>
        /// Only an exact-decimal redirect is accepted; a cast fails on any other type.
        /// </summary>
        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            FRedirect = (TFieldedTextSequenceRedirect_ExactDecimal)value;
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_DecimalPropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                return new TSequenceRedirect_DecimalPropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_DecimalPropertiesFrame(Component AOwner) : base(AOwner)
        {
            // The tag marks the edit as the redirect value for the binder; the base constructor
            // has already tagged the sequence combo box.
            ValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectValue);
        }

        public override void Refresh()
        {
            // The base load runs first, so the sequence selection is set before the value edit is
            // filled.
            base.Refresh();
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    FBinder.LoadRedirectDecimalEdit(ValueEdit, Redirect);
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_DecimalPropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DecimalPropertiesFrame).TypeHandle);
        }
	}
}
