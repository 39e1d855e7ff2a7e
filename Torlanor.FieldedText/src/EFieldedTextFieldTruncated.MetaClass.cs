/*
 * Nested class o is the descriptor for EFieldedTextFieldTruncated. Its static constructor keeps
 * one o in o.cb, and each o records that type's handle and names m.bz as its parent. Its one new
 * overload builds the exception from a message, a field and an inner exception.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.BaseField'

namespace Torlanor.FieldedText
{
    //-----------------------------
    // EFieldedTextFieldTruncated 
    //-----------------------------
    public partial class EFieldedTextFieldTruncated : EFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class o : m
        {
            static o()
            {
                o.cb = new EFieldedTextFieldTruncated.o();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFieldedTextFieldTruncated).TypeHandle);
            }

            public o()
            {
                FInstanceTypeHandle = typeof(EFieldedTextFieldTruncated).TypeHandle;
                // o overrides none of m's overloads, so calling those on o.cb still yields
                // EFieldedTextField objects.
                FClassParent = m.bz;
            }

            public virtual object __n44d8890f883820620ec58307(string myMessage, TFieldedTextField myfield, System.Exception innerException)
            {
                object result = new EFieldedTextFieldTruncated(myMessage, myfield, innerException);
                return result;
            }
        }
    }
}
