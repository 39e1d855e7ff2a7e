/*
 * Nested class w is the descriptor for TFieldedTextField_DateTime. Its static constructor stores
 * one w in w.cj before running that type's static initialization. Each w records
 * TFieldedTextField_DateTime's handle and names l.bx as its parent. Its parameterless overload
 * returns a new TFieldedTextField_DateTime as object.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //-------------------------------
    // TFieldedTextField_DateTime 
    //-------------------------------
    [TUnitName("Torlanor.FieldedText.StandardFields")]
    public partial class TFieldedTextField_DateTime : TFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class w : l
        {
            static w()
            {
                w.cj = new TFieldedTextField_DateTime.w();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_DateTime).TypeHandle);
            }

            public w()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_DateTime).TypeHandle;
                // This is the same parent that the Boolean, Number and String field descriptors
                // use.
                FClassParent = l.bx;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_DateTime();
                return result;
            }
        }
    }
}
