/*
 * Nested class p is the descriptor for TFieldedTextFields, a CollectionBase subclass. Its static
 * constructor keeps one p in p.cc and then runs TFieldedTextFields' static initialization. Each p
 * records that type's handle. Its parameterless overload returns a new TFieldedTextFields as
 * object.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.BaseField'

namespace Torlanor.FieldedText
{
    //-----------------------
    // TFieldedTextFields 
    //-----------------------
    public partial class TFieldedTextFields : CollectionBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class p : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static p()
            {
                p.cc = new TFieldedTextFields.p();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextFields).TypeHandle);
            }

            public p()
            {
                // No FClassParent is set, so this descriptor starts a chain of its own.
                FInstanceTypeHandle = typeof(TFieldedTextFields).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextFields();
                return result;
            }
        }
    }
}
