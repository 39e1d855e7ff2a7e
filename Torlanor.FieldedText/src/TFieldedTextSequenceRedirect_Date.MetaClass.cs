/*
 * Nested class al is the descriptor for TFieldedTextSequenceRedirect_Date and extends ak, the
 * abstract DateTime redirect descriptor. Its static constructor keeps one al in al.cy. Each al
 * records the Date type's handle with ak.cx as its parent. It returns that type's TypeMetaXmlValue
 * and builds the redirect for an owner item.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //----------------------------------------- 
    // TFieldedTextSequenceRedirect_Date
    //----------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public partial class TFieldedTextSequenceRedirect_Date : TFieldedTextSequenceRedirect_DateTime
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class al : ak
        {
            static al()
            {
                al.cy = new TFieldedTextSequenceRedirect_Date.al();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_Date).TypeHandle);
            }

            public al()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_Date).TypeHandle;
                // The parent is ak.cx, so the chain runs al to ak and then to an.da.
                FClassParent = ak.cx;
            }

            public override string GetTypeMetaXmlValue()
            {
                // ak has no override of this method, so this override is what keeps a call on
                // al.cy from ending in an's version.
                string result = TFieldedTextSequenceRedirect_Date.TypeMetaXmlValue;
                return result;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                object result = new TFieldedTextSequenceRedirect_Date(myOwner);
                return result;
            }
        }
    }
}
