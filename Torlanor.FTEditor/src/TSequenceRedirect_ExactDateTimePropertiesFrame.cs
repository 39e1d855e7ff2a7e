/*
 * Supplies the exact date-time redirect type to the inherited date and time frame. This class only
 * stores the redirect in a typed field. The pickers, their change handlers and Refresh come from
 * the parent and read the redirect back through GetRedirect.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_ExactDateTimePropertiesFrame")]
	public class TSequenceRedirect_ExactDateTimePropertiesFrame : TSequenceRedirect_DateTimePropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        internal TFieldedTextSequenceRedirect_ExactDateTime FRedirect;

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // Any other redirect type throws here. The redirect must be set before Refresh, which
            // reads its sequence through the base.
            FRedirect = (TFieldedTextSequenceRedirect_ExactDateTime)value;
        }

        static TSequenceRedirect_ExactDateTimePropertiesFrame()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_ExactDateTimePropertiesFrame).TypeHandle);
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_ExactDateTimePropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            /// <summary>
            /// A single shared instance stands for the class, and Create makes a new frame on each
            /// call.
            /// </summary>
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                return new TSequenceRedirect_ExactDateTimePropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_ExactDateTimePropertiesFrame(Component AOwner) : base(AOwner)
        {
        }
	}
}
