/*
 * Nested class ac is the descriptor for TFieldedTextSequenceRedirects, a CollectionBase subclass.
 * Its static constructor stores one ac in ac.cp and then runs that type's static initialization.
 * Each ac records the handle. Its parameterless overload returns a new
 * TFieldedTextSequenceRedirects as object.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextSequenceRedirects 
    //----------------------------
    public partial class TFieldedTextSequenceRedirects : CollectionBase
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class ac : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static ac()
            {
                ac.cp = new TFieldedTextSequenceRedirects.ac();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirects).TypeHandle);
            }

            public ac()
            {
                // Only the handle is set; this descriptor assigns no FClassParent, like the other
                // collection descriptors p, ab and ae.
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirects).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextSequenceRedirects();
                return result;
            }
        }
    }
}
