/*
 * Nested class s is the descriptor for the abstract TFieldedTextField_Number and the base of u, v
 * and x, the Integer, Float and Decimal descriptors. It keeps one s in s.cf, names l.bx as its
 * parent and declares GetDefaultFormat and GetDefaultStyles as virtual, and all three subclasses
 * override both. Its own versions call __na9e2653a6652c9751c5e0669 before returning. Its factory
 * returns null.
 */
using System;
using System.Globalization;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_Number 
    //----------------------------
    public abstract partial class TFieldedTextField_Number : TFieldedTextField
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class s : l
        {
            static s()
            {
                s.cf = new TFieldedTextField_Number.s();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_Number).TypeHandle);
            }

            public s()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_Number).TypeHandle;
                FClassParent = l.bx;
            }

            public virtual string GetDefaultFormat()
            {
                string result = "G";
                // This version runs only on a descriptor that does not override it; u, v and x
                // each override it and return "G" directly.
                Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Torlanor\\FieldedText\\Component\\trunk\\Torlanor.FieldedText.StandardFields.pas", 1993);
                return result;
            }

            public virtual NumberStyles GetDefaultStyles()
            {
                // NumberStyles.None permits no white space, sign, decimal point or separator, so
                // only plain digits would be accepted under this value.
                NumberStyles result = NumberStyles.None;
                Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Torlanor\\FieldedText\\Component\\trunk\\Torlanor.FieldedText.StandardFields.pas", 1999);
                return result;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                // TFieldedTextField_Number is abstract and cannot be instantiated, so this returns
                // null instead of an object.
                object result = default;
                return result;
            }
        }
    }
}
