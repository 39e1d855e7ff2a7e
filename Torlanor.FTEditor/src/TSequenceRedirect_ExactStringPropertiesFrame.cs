/*
 * Binds the inherited string redirect frame to exact string redirects by keeping the redirect in a
 * field of that type. The rest of the behaviour is inherited and reaches the redirect through
 * GetRedirect. The nested TMetaClass lets callers that hold the base class reference construct
 * this frame.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_ExactStringPropertiesFrame")]
	public class TSequenceRedirect_ExactStringPropertiesFrame : TSequenceRedirect_StringPropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        internal TFieldedTextSequenceRedirect_ExactString FRedirect;

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // Any other redirect type throws on this cast.
            FRedirect = (TFieldedTextSequenceRedirect_ExactString)value;
        }

        static TSequenceRedirect_ExactStringPropertiesFrame()
        {
            // Forces the unit class's static initializer to run before this type is used.
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_ExactStringPropertiesFrame).TypeHandle);
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_ExactStringPropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                // Each call returns a new frame owned by AOwner, while Instance itself is created
                // once.
                return new TSequenceRedirect_ExactStringPropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_ExactStringPropertiesFrame(Component AOwner) : base(AOwner)
        {
        }
	}
}
