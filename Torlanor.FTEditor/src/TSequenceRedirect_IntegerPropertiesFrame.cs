/*
 * Edits an exact-integer sequence redirect. The base class manages the target sequence combo box,
 * and this frame adds one text edit. Key presses and focus loss on that edit go, with the
 * redirect, to the binder routines named for Int64. Refresh loads the base controls first and then
 * the edit, both inside raised loading counts.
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
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_IntegerPropertiesFrame")]
	public class TSequenceRedirect_IntegerPropertiesFrame : TSequenceRedirect_BasePropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        public TLabel ValueLabel;

        public TEdit ValueEdit;

        internal TFieldedTextSequenceRedirect_ExactInteger FRedirect;

        public void ValueEditExit(System.Object Sender)
        {
            TEdit Edit = (TEdit)Sender;
            // Commits on focus loss. The redirect comes through the base property, which returns
            // FRedirect.
            FBinder.HandleRedirectInt64EditExit(Edit, Redirect);
        }

        /// <summary>
        /// The binder may change or drop the key through the ref parameter.
        /// </summary>
        public void ValueEditKeyPress(System.Object Sender, ref Char Key)
        {
            TEdit Edit = (TEdit)Sender;
            FBinder.HandleRedirectInt64EditKeyPress(Edit, Redirect, ref Key);
        }

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        /// <summary>
        /// Only an exact-integer redirect is accepted; a cast fails on any other type.
        /// </summary>
        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // Null passes the cast and leaves the frame without a redirect, so one must be set
            // before Refresh.
            FRedirect = (TFieldedTextSequenceRedirect_ExactInteger)value;
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_IntegerPropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                return new TSequenceRedirect_IntegerPropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_IntegerPropertiesFrame(Component AOwner) : base(AOwner)
        {
            // The value tag lets the binder identify this edit; the base constructor has already
            // tagged the sequence combo box.
            ValueEdit.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    // Redirect resolves to FRedirect through this class's GetRedirect override.
                    FBinder.LoadRedirectInt64Edit(ValueEdit, Redirect);
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_IntegerPropertiesFrame()
        {
            // Forces the unit class's static initializer to run before this type is used.
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_IntegerPropertiesFrame).TypeHandle);
        }
	}
}
