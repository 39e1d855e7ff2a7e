/*
 * Nested class ag is the descriptor for TFieldedTextSequenceRedirect_Boolean. Its static
 * constructor keeps one ag in ag.ct, and each ag records that type's handle and names an.da as its
 * parent. It overrides an's two virtual methods: one returns the type's TypeMetaXmlValue, and the
 * other builds a redirect for a given sequence item.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //--------------------------------------
    // TFieldedTextSequenceRedirect_Boolean 
    //--------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_Boolean : TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ag : an
        {
            static ag()
            {
                ag.ct = new TFieldedTextSequenceRedirect_Boolean.ag();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_Boolean).TypeHandle);
            }

            public ag()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_Boolean).TypeHandle;
                FClassParent = an.da;
            }

            public override string GetTypeMetaXmlValue()
            {
                // This reads the static TypeMetaXmlValue declared on
                // TFieldedTextSequenceRedirect_Boolean, so a caller holding only an an reference
                // gets this type's value rather than the null that an returns.
                string result = TFieldedTextSequenceRedirect_Boolean.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                // The owner item is passed to the constructor unchanged.
                object result = new TFieldedTextSequenceRedirect_Boolean(myOwner);
                return result;
            }
        }
    }
}
