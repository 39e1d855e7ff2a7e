/*
 * Nested class ad is the descriptor for EFieldedTextSequence and sits beside m under n. Its static
 * constructor keeps one ad in ad.cq, and each ad records EFieldedTextSequence's handle and names
 * n.ca as its parent. It overrides all five of n's overloads, so each one builds an
 * EFieldedTextSequence. Unlike m, it adds no overloads that take a field.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //------------------------ 
    // EFieldedTextSequence 
    //------------------------
    public partial class EFieldedTextSequence : EFieldedTextBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class ad : n
        {
            static ad()
            {
                ad.cq = new EFieldedTextSequence.ad();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFieldedTextSequence).TypeHandle);
            }

            public ad()
            {
                FInstanceTypeHandle = typeof(EFieldedTextSequence).TypeHandle;
                // The parent is n.ca itself rather than m.bz, so this chain does not pass through
                // the field exception descriptor.
                FClassParent = n.ca;
            }

            /// <summary>
            /// Called through an n reference that holds ad.cq, this returns an EFieldedTextSequence
            /// carrying the message, error code and inner exception.
            /// </summary>
            public override object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode, System.Exception innerException)
            {
                object result = new EFieldedTextSequence(myMessage, myErrorCode, innerException);
                return result;
            }

            public override object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode)
            {
                object result = new EFieldedTextSequence(myMessage, myErrorCode);
                return result;
            }

            /// <summary>
            /// Overriding the parameterless overload means that code creating an exception from
            /// n.ca or ad.cq gets a different concrete type for the same call.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                object result = new EFieldedTextSequence();
                return result;
            }

            public override object __n44d8890f883820620ec58307(string message)
            {
                object result = new EFieldedTextSequence(message);
                return result;
            }

            public override object __n44d8890f883820620ec58307(string message, System.Exception innerException)
            {
                object result = new EFieldedTextSequence(message, innerException);
                return result;
            }
        }
    }
}
