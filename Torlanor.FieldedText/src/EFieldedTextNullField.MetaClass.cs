/*
 * Nested class q is the descriptor for EFieldedTextNullField and is set up like o. It keeps one q
 * in q.cd, records this type's handle and names m.bz as its parent. It adds one overload that
 * builds the exception from a field alone.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.BaseField'

namespace Torlanor.FieldedText
{
    //----------------------------
    // EFieldedTextNullField 
    //----------------------------
    public partial class EFieldedTextNullField : EFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class q : m
        {
            static q()
            {
                q.cd = new EFieldedTextNullField.q();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFieldedTextNullField).TypeHandle);
            }

            public q()
            {
                FInstanceTypeHandle = typeof(EFieldedTextNullField).TypeHandle;
                FClassParent = m.bz;
            }

            /// <summary>
            /// Every other overload comes from m unchanged and returns an EFieldedTextField; only
            /// this one yields an EFieldedTextNullField.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(TFieldedTextField myfield)
            {
                object result = new EFieldedTextNullField(myfield);
                return result;
            }
        }
    }
}
