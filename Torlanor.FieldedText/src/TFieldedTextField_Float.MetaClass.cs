/*
 * Nested class v is the descriptor for TFieldedTextField_Float and extends s. Its static
 * constructor keeps one v in v.ci, and each v records that type's handle with s.cf as its parent.
 * It overrides the factory and both defaults, reporting format "G" and NumberStyles.Float instead
 * of running s's versions.
 */
using System;
using System.Globalization;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_Float 
    //----------------------------
    public partial class TFieldedTextField_Float : TFieldedTextField_Number
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class v : s
        {
            static v()
            {
                v.ci = new TFieldedTextField_Float.v();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_Float).TypeHandle);
            }

            public v()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_Float).TypeHandle;
                FClassParent = s.cf;
            }

            public override object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_Float();
                return result;
            }

            /// <summary>
            /// Overriding this keeps calls on v.ci from reaching s's version, which calls
            /// __na9e2653a6652c9751c5e0669.
            /// </summary>
            public override string GetDefaultFormat()
            {
                string result = "G";
                return result;
            }

            public override NumberStyles GetDefaultStyles()
            {
                // Float allows leading and trailing white space, a leading sign, a decimal point
                // and an exponent, so " -1.5E3 " reads as -1500, while thousands separators and
                // currency symbols are rejected.
                NumberStyles result = NumberStyles.Float;
                return result;
            }
        }
    }
}
