/*
 * Nested class aj is the descriptor for TFieldedTextSequenceRedirect_ExactDateTime and, like al,
 * extends ak. It keeps one aj in aj.cw and records this type's handle with ak.cx as its parent.
 * Its two overrides return the type's TypeMetaXmlValue and build a new ExactDateTime redirect for
 * an owner item.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //-------------------------------------------
    // TFieldedTextSequenceRedirect_ExactDateTime 
    //-------------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_ExactDateTime : TFieldedTextSequenceRedirect_DateTime
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class aj : ak
        {
            static aj()
            {
                aj.cw = new TFieldedTextSequenceRedirect_ExactDateTime.aj();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_ExactDateTime).TypeHandle);
            }

            public aj()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_ExactDateTime).TypeHandle;
                // This shares ak.cx as its parent with al, the Date descriptor.
                FClassParent = ak.cx;
            }

            public override string GetTypeMetaXmlValue()
            {
                // The value comes from ExactDateTime's own static member, not from a value ak or
                // an supplies.
                string result = TFieldedTextSequenceRedirect_ExactDateTime.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_ExactDateTime(myOwner);
                return result;
            }
        }
    }
}
