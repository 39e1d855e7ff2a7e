/*
 * Nested class u is the descriptor for TFieldedTextField_Integer and extends s. It keeps one u in
 * u.ch, records TFieldedTextField_Integer's handle with s.cf as its parent, and overrides all
 * three of s's virtual methods. Its factory returns a new instance, and its defaults are "G" and
 * NumberStyles.Integer.
 */
using System;
using System.Globalization;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_Integer 
    //----------------------------
    public partial class TFieldedTextField_Integer : TFieldedTextField_Number
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class u : s
        {
            static u()
            {
                u.ch = new TFieldedTextField_Integer.u();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_Integer).TypeHandle);
            }

            public u()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_Integer).TypeHandle;
                FClassParent = s.cf;
            }

            public override object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_Integer();
                return result;
            }

            /// <summary>
            /// Like the Float and Decimal descriptors, this returns "G" without the extra call that
            /// s makes.
            /// </summary>
            public override string GetDefaultFormat()
            {
                string result = "G";
                return result;
            }

            public override NumberStyles GetDefaultStyles()
            {
                // Integer allows only leading and trailing white space and a leading sign, so "
                // -42 " is accepted but "1.5" and "1,000" are not.
                NumberStyles result = NumberStyles.Integer;
                return result;
            }
        }
    }
}
