/*
 * Nested class am is the descriptor for TFieldedTextSequenceRedirect_ExactDecimal and derives
 * directly from an, with no abstract middle level. Its static constructor keeps one am in am.cz.
 * Each am records the ExactDecimal type's handle with an.da as its parent. Its overrides return
 * that type's TypeMetaXmlValue and build the redirect for an owner item.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //---------------------------------------------
    // TFieldedTextSequenceRedirect_ExactDecimal 
    //---------------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_ExactDecimal : TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class am : an
        {
            static am()
            {
                am.cz = new TFieldedTextSequenceRedirect_ExactDecimal.am();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_ExactDecimal).TypeHandle);
            }

            public am()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_ExactDecimal).TypeHandle;
                // Unlike the date and string redirects, the chain goes straight from am to an.da.
                FClassParent = an.da;
            }

            public override string GetTypeMetaXmlValue()
            {
                // Returns the static TypeMetaXmlValue declared on the ExactDecimal redirect type.
                string result = TFieldedTextSequenceRedirect_ExactDecimal.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_ExactDecimal(myOwner);
                return result;
            }
        }
    }
}
