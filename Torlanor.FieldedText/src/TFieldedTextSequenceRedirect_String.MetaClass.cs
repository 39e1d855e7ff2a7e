/*
 * Nested class z is the descriptor for the abstract TFieldedTextSequenceRedirect_String and the
 * parent of y and af. Its static constructor keeps one z in z.cm. Each z records this type's
 * handle with an.da as its parent. It overrides only the factory, which returns null.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //-------------------------------------
    // TFieldedTextSequenceRedirect_String 
    //-------------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public abstract partial class TFieldedTextSequenceRedirect_String : TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class z : an
        {
            static z()
            {
                z.cm = new TFieldedTextSequenceRedirect_String.z();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect_String).TypeHandle);
            }

            public z()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect_String).TypeHandle;
                FClassParent = an.da;
            }

            public override object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                // The String redirect type is abstract, so nothing is built here; y and af supply
                // concrete objects.
                object result = default;
                return result;
            }
        }
    }
}
