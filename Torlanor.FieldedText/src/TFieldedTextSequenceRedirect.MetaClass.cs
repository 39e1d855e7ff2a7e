/*
 * Nested class an is the root descriptor for the abstract TFieldedTextSequenceRedirect, and every
 * redirect descriptor here links back to an.da, either directly or through ak or z. It declares
 * the owner-taking factory and GetTypeMetaXmlValue as virtual, and both base versions return null.
 * Concrete descriptors override both methods, while the abstract DateTime and String descriptors
 * override only the factory.
 */
using System;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.Sequence'

namespace Torlanor.FieldedText
{
    //---------------------------------
    // TFieldedTextSequenceRedirect 
    //---------------------------------
    [TUnitName("Torlanor.FieldedText.Sequence")]
    public abstract partial class TFieldedTextSequenceRedirect
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class an : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            static an()
            {
                an.da = new TFieldedTextSequenceRedirect.an();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextSequenceRedirect).TypeHandle);
            }

            public an()
            {
                FInstanceTypeHandle = typeof(TFieldedTextSequenceRedirect).TypeHandle;
            }

            public virtual object __n44d8890f883820620ec58307(TFieldedTextSequenceItem myOwner)
            {
                // The redirect type is abstract, so no instance is built and null is returned.
                object result = default;
                return result;
            }

            public virtual string GetTypeMetaXmlValue()
            {
                // Descriptors that do not override this method, namely ak and z, also reach this
                // call and return null.
                Borland.Delphi.Units.System.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Torlanor\\FieldedText\\Component\\trunk\\Torlanor.FieldedText.Sequence.pas", 1453);
                string result = default;
                return result;
            }
        }
    }
}
