/*
 * Gives the shared date and time frame a store typed for date redirects. The pickers, their change
 * handlers and Refresh are inherited, and they reach this redirect through GetRedirect. The
 * constructor tags no controls of its own.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_DatePropertiesFrame")]
	public class TSequenceRedirect_DatePropertiesFrame : TSequenceRedirect_DateTimePropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        internal TFieldedTextSequenceRedirect_Date FRedirect;

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // Any other redirect type throws here. Set the redirect before Refresh, which reads it
            // through the base.
            FRedirect = (TFieldedTextSequenceRedirect_Date)value;
        }

        static TSequenceRedirect_DatePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_DatePropertiesFrame).TypeHandle);
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_DatePropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                // Each call builds a new frame owned by AOwner.
                return new TSequenceRedirect_DatePropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_DatePropertiesFrame(Component AOwner) : base(AOwner)
        {
        }
	}
}
