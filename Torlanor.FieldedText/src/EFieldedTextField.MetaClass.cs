/*
 * Nested class m is the descriptor for EFieldedTextField and extends n, the EFieldedTextBase
 * descriptor. Its static constructor keeps one m in m.bz, and each m names n.ca as its parent
 * through FClassParent. It adds two factory overloads that also take a TFieldedTextField. It
 * overrides every overload inherited from n, so each one builds an EFieldedTextField rather than
 * an EFieldedTextBase.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.BaseField'

namespace Torlanor.FieldedText
{
    //--------------------
    // EFieldedTextField 
    //--------------------
    public partial class EFieldedTextField : EFieldedTextBase
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class m : n
        {
            static m()
            {
                // Creating this m runs n's constructor first and then m's, so the stored object
                // ends up with EFieldedTextField's handle.
                m.bz = new EFieldedTextField.m();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EFieldedTextField).TypeHandle);
            }

            public m()
            {
                FInstanceTypeHandle = typeof(EFieldedTextField).TypeHandle;
                // This links the descriptor to the single n held in n.ca, giving the parent chain
                // m to n.
                FClassParent = n.ca;
            }

            /// <summary>
            /// n has no overload with a field parameter, so this one can only be chosen through a
            /// reference typed as m or as a descriptor derived from m.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(string myMessage, TFieldedTextField myField, TFieldedTextErrorCode myErrorCode, System.Exception innerException)
            {
                object result = new EFieldedTextField(myMessage, myField, myErrorCode, innerException);
                return result;
            }

            public virtual object __n44d8890f883820620ec58307(string myMessage, TFieldedTextField myField, TFieldedTextErrorCode myErrorCode)
            {
                object result = new EFieldedTextField(myMessage, myField, myErrorCode);
                return result;
            }

            /// <summary>
            /// On m.bz reached through an n reference, this call returns an EFieldedTextField that
            /// carries the message, error code and inner exception.
            /// </summary>
            public override object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode, System.Exception innerException)
            {
                object result = new EFieldedTextField(myMessage, myErrorCode, innerException);
                return result;
            }

            public override object __n44d8890f883820620ec58307(string myMessage, TFieldedTextErrorCode myErrorCode)
            {
                object result = new EFieldedTextField(myMessage, myErrorCode);
                return result;
            }

            /// <summary>
            /// Because this overrides n's parameterless overload, calling it on m.bz returns an
            /// EFieldedTextField even when the caller's reference is typed as n.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                object result = new EFieldedTextField();
                return result;
            }

            public override object __n44d8890f883820620ec58307(string message)
            {
                object result = new EFieldedTextField(message);
                return result;
            }

            public override object __n44d8890f883820620ec58307(string message, System.Exception innerException)
            {
                object result = new EFieldedTextField(message, innerException);
                return result;
            }
        }
    }
}
