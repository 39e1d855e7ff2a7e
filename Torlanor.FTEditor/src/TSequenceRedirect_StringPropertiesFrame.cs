/*
 * Edits a redirect whose value is text through one edit box. Exit and key presses on the edit go
 * to the binder together with the redirect. Refresh updates the sequence combo through the base
 * class, then loads the edit's text while the loading counter is raised.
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
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_StringPropertiesFrame")]
	public abstract class TSequenceRedirect_StringPropertiesFrame : TSequenceRedirect_BasePropertiesFrame
	{
        public TEdit ValueEdit;

        public TLabel ValueLabel;

        public void ValueEditExit(System.Object Sender)
        {
            // The handler uses the control that raised the event rather than the ValueEdit field;
            // a sender that is not a TEdit throws InvalidCastException.
            TEdit Edit = (TEdit)Sender;
            FBinder.HandleRedirectStringEditExit(Edit, Redirect);
        }

        public void ValueEditKeyPress(System.Object Sender, ref Char Key)
        {
            TEdit Edit = (TEdit)Sender;
            // Key is passed by ref, so the binder can replace the typed character.
            FBinder.HandleRedirectStringEditKeyPress(Edit, Redirect, ref Key);
        }

        internal TFieldedTextSequenceRedirect_String GetStringRedirect()
        {
            // This is a direct cast: it throws InvalidCastException when the redirect is not a
            // string redirect, and returns null when Redirect is null.
            return (TFieldedTextSequenceRedirect_String)Redirect;
        }

        protected internal TFieldedTextSequenceRedirect_String StringRedirect
        {
            get
            {
                return GetStringRedirect();
            }
        }

        public TSequenceRedirect_StringPropertiesFrame(Component AOwner) : base(AOwner)
        {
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
                    FBinder.LoadRedirectStringEdit(ValueEdit, Redirect);
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_StringPropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_StringPropertiesFrame).TypeHandle);
        }
	}
}
