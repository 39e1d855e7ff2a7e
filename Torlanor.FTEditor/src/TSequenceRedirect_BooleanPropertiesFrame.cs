/*
 * Edits a boolean sequence redirect. The redirect is kept in a typed field, the base class shows
 * and changes the target sequence, and one check box is bound to the redirect's value. Refresh
 * loads the sequence list first and then the check box, each inside a raised loading count, so
 * user clicks reach the binder only outside those loads.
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
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_BooleanPropertiesFrame")]
	public class TSequenceRedirect_BooleanPropertiesFrame : TSequenceRedirect_BasePropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        public TCheckBox ValueCheckBox;

        internal TFieldedTextSequenceRedirect_Boolean FRedirect;

        /// <summary>
        /// Ignored during loading so filling the box does not write the value back to the redirect.
        /// </summary>
        public void CheckBoxClick(System.Object Sender)
        {
            // Sender is cast, so wiring this handler to anything other than a check box throws; it
            // saves whichever box raised the click.
            TCheckBox CheckBox = (TCheckBox)Sender;
            if (!LoadingControls)
                FBinder.HandleRedirectCheckBoxClick(CheckBox, FRedirect);
        }

        /// <summary>
        /// The typed field is the only store; the base Redirect property reads it from here.
        /// </summary>
        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // A redirect of any other type throws here. Null passes the cast and leaves the frame
            // without a redirect, and Refresh needs one because the base reads its sequence index.
            FRedirect = (TFieldedTextSequenceRedirect_Boolean)value;
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_BooleanPropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            /// <summary>
            /// One shared instance stands for the class, but each Create call still builds a new
            /// frame.
            /// </summary>
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                return new TSequenceRedirect_BooleanPropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_BooleanPropertiesFrame(Component AOwner) : base(AOwner)
        {
            ValueCheckBox.Tag = TBinder.CreateControlTag(TBinder.u.fs, TBinder.TPropertyId.piRedirectValue);
        }

        public override void Refresh()
        {
            base.Refresh();
            checked
            {
                FLoadingControlsCount++;
                try
                {
                    // Passes the typed field directly; it is the same object the base reads
                    // through Redirect.
                    FBinder.LoadRedirectCheckBox(ValueCheckBox,FRedirect);
                }
                finally
                {
                    FLoadingControlsCount--;
                }
            }
        }

        static TSequenceRedirect_BooleanPropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_BooleanPropertiesFrame).TypeHandle);
        }
	}
}
