/*
 * Nested class ah is the descriptor for TFieldedTextSequenceRedirect_ExactInteger and derives
 * directly from an. Its static constructor keeps one ah in ah.cu before running that type's static
 * initialization. Each ah records the type's handle with an.da as its parent. Its overrides return
 * the type's TypeMetaXmlValue and build the redirect for an owner item.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //---------------------------------------------
    // TFieldedTextSequenceRedirect_ExactInteger 
    //---------------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_ExactInteger : TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ah : an
        {
            static ah()
            {
                ah.cu = new TFieldedTextSequenceRedirect_ExactInteger.ah();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_ExactInteger).TypeHandle);
            }

            public ah()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_ExactInteger).TypeHandle;
                // With an.da as its parent, this descriptor sits alongside ag, am and ai in the
                // parent chain.
                FClassParent = an.da;
            }

            public override string GetTypeMetaXmlValue()
            {
                // Returns the static TypeMetaXmlValue of
                // TFieldedTextSequenceRedirect_ExactInteger.
                string result = TFieldedTextSequenceRedirect_ExactInteger.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_ExactInteger(myOwner);
                return result;
            }
        }
    }
}
