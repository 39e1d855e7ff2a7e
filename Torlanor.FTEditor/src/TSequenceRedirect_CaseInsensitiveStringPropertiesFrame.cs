/*
 * Specializes the string redirect frame for case-insensitive string redirects by giving it a typed
 * store for the redirect. The controls and their loading come from the inherited frames, which
 * read the redirect back through GetRedirect. The nested TMetaClass lets code that holds only the
 * base class reference create this frame.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Classes;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	[Borland.Delphi.TUnitName("Torlanor.FTEditor.SequenceRedirect_CaseInsensitiveStringPropertiesFrame")]
	public class TSequenceRedirect_CaseInsensitiveStringPropertiesFrame : TSequenceRedirect_StringPropertiesFrame
	{
        public TLabel RedirectTypeLabel;

        internal TFieldedTextSequenceRedirect_CaseInsensitiveString FRedirect;

        protected internal override TFieldedTextSequenceRedirect GetRedirect()
        {
            return FRedirect;
        }

        protected internal override void SetRedirect(TFieldedTextSequenceRedirect value)
        {
            // The cast rejects any other redirect type, so this frame can hold only a
            // case-insensitive string redirect.
            FRedirect = (TFieldedTextSequenceRedirect_CaseInsensitiveString)value;
        }

        static TSequenceRedirect_CaseInsensitiveStringPropertiesFrame()
        {
            // Forces the unit class's static initializer to run before this type's members are
            // used.
            RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.SequenceRedirect_CaseInsensitiveStringPropertiesFrame).TypeHandle);
        }

        /// <summary>
        /// Class reference of TSequenceRedirect_CaseInsensitiveStringPropertiesFrame.
        /// </summary>
        public new class TMetaClass : TSequenceRedirect_BasePropertiesFrame.TMetaClass
        {
            public static readonly TMetaClass Instance = new TMetaClass();

            public override TSequenceRedirect_BasePropertiesFrame Create(Component AOwner)
            {
                return new TSequenceRedirect_CaseInsensitiveStringPropertiesFrame(AOwner);
            }
        }

        public TSequenceRedirect_CaseInsensitiveStringPropertiesFrame(Component AOwner) : base(AOwner)
        {
        }
	}
}
