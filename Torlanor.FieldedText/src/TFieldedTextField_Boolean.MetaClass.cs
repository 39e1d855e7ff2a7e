/*
 * Nested class t is the descriptor for TFieldedTextField_Boolean. Its static constructor keeps one
 * t in t.cg and then runs TFieldedTextField_Boolean's static initialization. Each t records that
 * type's handle with l.bx as its parent. Its parameterless overload returns a new
 * TFieldedTextField_Boolean as object.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_Boolean 
    //----------------------------
    public partial class TFieldedTextField_Boolean : TFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class t : l
        {
            static t()
            {
                t.cg = new TFieldedTextField_Boolean.t();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_Boolean).TypeHandle);
            }

            public t()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_Boolean).TypeHandle;
                // The descriptors t, w, s and r all set l.bx as their parent.
                FClassParent = l.bx;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_Boolean();
                return result;
            }
        }
    }
}
