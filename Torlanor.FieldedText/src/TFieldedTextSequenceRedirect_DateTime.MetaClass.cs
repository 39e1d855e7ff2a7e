/*
 * Nested class ak is the descriptor for the abstract TFieldedTextSequenceRedirect_DateTime and the
 * parent of al and aj. Its static constructor keeps one ak in ak.cx, and each ak records this
 * type's handle and names an.da as its parent. It overrides only the factory, which returns null.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //---------------------------------------
    // TFieldedTextSequenceRedirect_DateTime
    //---------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public abstract partial class TFieldedTextSequenceRedirect_DateTime : TFieldedTextSequenceRedirect
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class ak : an
        {
            static ak()
            {
                ak.cx = new TFieldedTextSequenceRedirect_DateTime.ak();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_DateTime).TypeHandle);
            }

            public ak()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_DateTime).TypeHandle;
                FClassParent = an.da;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                // The DateTime redirect type is abstract, so null is returned and only subclasses
                // such as al and aj build objects.
                object result = default;
                return result;
            }
        }
    }
}
