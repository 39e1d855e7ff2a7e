/*
 * Nested class x is the descriptor for TFieldedTextField_Decimal and extends s, the Number
 * descriptor. It keeps one x in x.ck, names s.cf as its parent and overrides all three of s's
 * virtual methods. Its factory returns a real instance where s returns null, and it reports "G"
 * and NumberStyles.Currency as its defaults.
 */
using System;
using System.Globalization;

using System.Runtime.InteropServices;
using Borland.Delphi;

// Generated from Pascal unit 'Torlanor.FieldedText.StandardFields'

namespace Torlanor.FieldedText
{
    //----------------------------
    // TFieldedTextField_Decimal 
    //----------------------------
    [TUnitName("Torlanor.FieldedText.StandardFields")]
    public partial class TFieldedTextField_Decimal : TFieldedTextField_Number
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class x : s
        {
            static x()
            {
                x.ck = new TFieldedTextField_Decimal.x();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFieldedTextField_Decimal).TypeHandle);
            }

            public x()
            {
                FInstanceTypeHandle = typeof(TFieldedTextField_Decimal).TypeHandle;
                FClassParent = s.cf;
            }

            /// <summary>
            /// Because s declares this overload virtual, calling it on x.ck through an s reference
            /// yields a TFieldedTextField_Decimal.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                object result = new TFieldedTextField_Decimal();
                return result;
            }

            public override string GetDefaultFormat()
            {
                // "G" is the general .NET format specifier, the same value the Integer and Float
                // descriptors return.
                string result = "G";
                return result;
            }

            public override NumberStyles GetDefaultStyles()
            {
                // Currency is the widest style among the number descriptors: it allows a currency
                // symbol, thousands separators, a decimal point, parentheses and signs, but not an
                // exponent, so under the invariant culture "(1,234.50)" parses as -1234.50.
                NumberStyles result = NumberStyles.Currency;
                return result;
            }
        }
    }
}
