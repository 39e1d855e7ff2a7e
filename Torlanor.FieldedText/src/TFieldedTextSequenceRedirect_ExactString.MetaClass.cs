/*
 * Nested class y is the descriptor for TFieldedTextSequenceRedirect_ExactString and extends z, the
 * abstract String redirect descriptor. It keeps one y in y.cl, records this type's handle with
 * z.cm as its parent, and overrides both of an's virtual methods to return this type's
 * TypeMetaXmlValue and a new redirect.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //-------------------------------------------
    // TFieldedTextSequenceRedirect_ExactString 
    //-------------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_ExactString : TFieldedTextSequenceRedirect_String
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class y : z
        {
            static y()
            {
                y.cl = new TFieldedTextSequenceRedirect_ExactString.y();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_ExactString).TypeHandle);
            }

            public y()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_ExactString).TypeHandle;
                // This shares z.cm as its parent with af, the CaseInsensitiveString descriptor.
                FClassParent = z.cm;
            }

            public override string GetTypeMetaXmlValue()
            {
                // z inherits an's version of this method, so this override is needed for a
                // non-null result on y.cl.
                string result = TFieldedTextSequenceRedirect_ExactString.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_ExactString(myOwner);
                return result;
            }
        }
    }
}
