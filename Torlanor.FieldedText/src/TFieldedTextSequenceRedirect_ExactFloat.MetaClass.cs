/*
 * Nested class ai is the descriptor for TFieldedTextSequenceRedirect_ExactFloat and derives
 * directly from an. It keeps one ai in ai.cv, records this type's handle and names an.da as its
 * parent. It overrides GetTypeMetaXmlValue to return the type's static value and overrides the
 * factory to build an ExactFloat redirect.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //-------------------------------------------
    // TFieldedTextSequenceRedirect_ExactFloat 
    //-------------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_ExactFloat : TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ai : an
        {
            static ai()
            {
                ai.cv = new TFieldedTextSequenceRedirect_ExactFloat.ai();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_ExactFloat).TypeHandle);
            }

            public ai()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_ExactFloat).TypeHandle;
                // The parent is an.da, the same direct link that the ExactDecimal and ExactInteger
                // descriptors use.
                FClassParent = an.da;
            }

            public override string GetTypeMetaXmlValue()
            {
                string result = TFieldedTextSequenceRedirect_ExactFloat.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                // Through an an reference holding ai.cv, this call yields a
                // TFieldedTextSequenceRedirect_ExactFloat rather than null.
                object result = new TFieldedTextSequenceRedirect_ExactFloat(myOwner);
                return result;
            }
        }
    }
}
