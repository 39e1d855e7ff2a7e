/*
 * Nested class af is the descriptor for TFieldedTextSequenceRedirect_CaseInsensitiveString. It
 * derives from z, the abstract String redirect descriptor, rather than directly from an. It keeps
 * one af in af.cs, records its type's handle with z.cm as its parent, and overrides the factory
 * and GetTypeMetaXmlValue.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //---------------------------------------------------
    // TFieldedTextSequenceRedirect_CaseInsensitiveString 
    //---------------------------------------------------
    public partial class TFieldedTextSequenceRedirect_CaseInsensitiveString : TFieldedTextSequenceRedirect_String
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class af : z
        {
            static af()
            {
                af.cs = new TFieldedTextSequenceRedirect_CaseInsensitiveString.af();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_CaseInsensitiveString).TypeHandle);
            }

            public af()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_CaseInsensitiveString).TypeHandle;
                // The chain runs af to z.cm and then to an.da, matching the class hierarchy of the
                // redirect types.
                FClassParent = z.cm;
            }

            public override string GetTypeMetaXmlValue()
            {
                // z does not override this method, so without this override a call on af.cs would
                // fall through to an's version and return null.
                string result = TFieldedTextSequenceRedirect_CaseInsensitiveString.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_CaseInsensitiveString(myOwner);
                // This supplies the concrete object that z's factory, which returns null, cannot
                // build.
                return result;
            }
        }
    }
}
