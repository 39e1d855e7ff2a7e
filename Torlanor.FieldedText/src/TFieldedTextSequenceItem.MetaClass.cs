/*
 * Nested class aa is the descriptor for TFieldedTextSequenceItem. Its static constructor keeps one
 * aa in aa.cn and then runs the item type's static initialization. Each aa records that handle.
 * Its one overload builds an item from an owning sequence and a field.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //--------------------------
    // TFieldedTextSequenceItem 
    //--------------------------
    public partial class TFieldedTextSequenceItem
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class aa : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static aa()
            {
                aa.cn = new TFieldedTextSequenceItem.aa();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceItem).TypeHandle);
            }

            public aa()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceItem).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307(TFieldedTextSequence myOwner, TFieldedTextField myField)
            {
                // Neither argument is checked here; owner and field go straight to the item
                // constructor.
                object result = new TFieldedTextSequenceItem(myOwner, myField);
                return result;
            }
        }
    }
}
