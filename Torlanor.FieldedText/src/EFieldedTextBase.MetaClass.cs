/*
 * Nested class n gives EFieldedTextBase one shared descriptor object. Its static constructor
 * builds a single n, stores it in n.ca and then forces EFieldedTextBase's own static
 * initialization. Each n records EFieldedTextBase's type handle. The overloads of
 * __n44d8890f883820620ec58307 each build an EFieldedTextBase through the constructor with matching
 * parameters and return it as object. Descriptors that derive from n, such as m and ad, override
 * these overloads, so a caller holding an n reference gets the exception type of whichever
 * descriptor it actually holds.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.BaseField'

namespace Torlanor.FieldedText
{
    //--------------------
    // EFieldedTextBase 
    //--------------------
    public partial class EFieldedTextBase : System.Exception
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class n : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static n()
            {
                // n.ca is assigned before EFieldedTextBase is initialized, so any code that
                // initialization runs already finds it set.
                n.ca = new EFieldedTextBase.n();
                // RunClassConstructor runs EFieldedTextBase's static initialization if it has not
                // run yet, and does nothing if it has.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFieldedTextBase).TypeHandle);
            }

            public n()
            {
                // Constructors of descriptors that derive from n run after this one and overwrite
                // the handle with their own type's.
                FInstanceTypeHandle = typeof(EFieldedTextBase).TypeHandle;
            }

            /// <summary>
            /// All three arguments go to the constructor unchanged, and a null inner exception is
            /// passed as is.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode, System.Exception innerException)
            {
                object result = new EFieldedTextBase(myMessage, myErrorCode, innerException);
                return result;
            }

            public virtual object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode)
            {
                object result = new EFieldedTextBase(myMessage, myErrorCode);
                return result;
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                object result = new EFieldedTextBase();
                return result;
            }

            public virtual object __n44d8890f883820620ec58307(string message)
            {
                object result = new EFieldedTextBase(message);
                return result;
            }

            public virtual object __n44d8890f883820620ec58307(string message, System.Exception innerException)
            {
                object result = new EFieldedTextBase(message, innerException);
                return result;
            }
        }
    }
}
