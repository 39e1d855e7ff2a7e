/*
 * Nested class ab is the descriptor for TFieldedTextSequence, a CollectionBase subclass. Its
 * static constructor stores one ab in ab.co before running TFieldedTextSequence's static
 * initialization. Each ab records that type's handle. Its parameterless overload returns a new
 * TFieldedTextSequence.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //--------------------
    // TFieldedTextSequence 
    //--------------------
    public partial class TFieldedTextSequence : CollectionBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ab : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static ab()
            {
                ab.co = new TFieldedTextSequence.ab();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequence).TypeHandle);
            }

            public ab()
            {
                // Like p, this descriptor derives directly from __na21253d601aa31a4612b438b and
                // assigns no FClassParent.
                FInstanceTypeHandle = typeof(TFieldedTextSequence).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextSequence();
                return result;
            }
        }
    }
}
