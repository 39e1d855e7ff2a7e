/*
 * Nested class r is the descriptor for TFieldedTextField_String. Its static constructor keeps one
 * r in r.ce and then runs TFieldedTextField_String's static initialization. Each r records that
 * type's handle and names l.bx as its parent. Its parameterless overload returns a new
 * TFieldedTextField_String as object.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_String 
    //----------------------------
    public partial class TFieldedTextField_String : TFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class r : l
        {
            static r()
            {
                r.ce = new TFieldedTextField_String.r();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_String).TypeHandle);
            }

            public r()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_String).TypeHandle;
                FClassParent = l.bx;
            }

            /// <summary>
            /// Unlike the Number branch, this descriptor has no default format or style methods.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_String();
                return result;
            }
        }
    }
}
