/*
 * Nested class ae is the descriptor for TFieldedTextSequences, a CollectionBase subclass. Its
 * static constructor keeps one ae in ae.cr and then runs TFieldedTextSequences' static
 * initialization. Each ae records that type's handle. Its parameterless overload returns a new
 * TFieldedTextSequences.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //--------------------------
    // TFieldedTextSequences 
    //--------------------------
    public partial class TFieldedTextSequences : CollectionBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ae : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static ae()
            {
                ae.cr = new TFieldedTextSequences.ae();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequences).TypeHandle);
            }

            public ae()
            {
                // No parent is assigned, so ae starts a descriptor chain of its own.
                FInstanceTypeHandle = typeof(TFieldedTextSequences).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextSequences();
                return result;
            }
        }
    }
}
