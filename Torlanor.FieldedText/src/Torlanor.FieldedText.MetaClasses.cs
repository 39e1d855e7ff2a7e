/*
 * Gives each listed class a nested partial class that holds one public static field, and that
 * field is typed as the nested class itself. The fields are not readonly and have no initialiser,
 * so each one starts null, stays null until something assigns it, and can be reassigned later.
 * Because every nested class is partial, other parts of the same class can add members to it. Only
 * the slot is declared here; nothing in this file creates an instance.
 */
using System;

namespace Torlanor.FieldedText
{
	// The single instance of each class reference (metaclass). Each metaclass's static
	// constructor stores it here; TObjectHelper.ClassType finds it by these fields.

	public partial class EFieldedTextBase
	{
		public partial class n
		{
			/// <summary>
			/// Classes whose names start with E get an entry here as well as the T classes.
			/// </summary>
			public static n ca;
		}
	}

	public partial class EFieldedTextField
	{
		public partial class m
		{
			public static m bz;
		}
	}

	public partial class EFieldedTextFieldTruncated
	{
		public partial class o
		{
			public static o cb;
		}
	}

	public partial class EFieldedTextNullField
	{
		public partial class q
		{
			public static q cd;
		}
	}

	public partial class EFieldedTextSequence
	{
		public partial class ad
		{
			public static ad cq;
		}
	}

	public partial class TFieldedTextFields
	{
		public partial class p
		{
			public static p cc;
		}
	}

	public partial class TFieldedTextField_String
	{
		public partial class r
		{
			public static r ce;
		}
	}

	public partial class TFieldedTextField_Number
	{
		public partial class s
		{
			public static s cf;
		}
	}

	public partial class TFieldedTextField_Boolean
	{
		public partial class t
		{
			public static t cg;
		}
	}

	public partial class TFieldedTextField_Integer
	{
		public partial class u
		{
			public static u ch;
		}
	}

	public partial class TFieldedTextField_Float
	{
		public partial class v
		{
			public static v ci;
		}
	}

	public partial class TFieldedTextField_DateTime
	{
		public partial class w
		{
			public static w cj;
		}
	}

	public partial class TFieldedTextField_Decimal
	{
		public partial class x
		{
			public static x ck;
		}
	}

	public partial class TFieldedTextSequenceItem
	{
		public partial class aa
		{
			public static aa cn;
		}
	}

	public partial class TFieldedTextSequence
	{
		public partial class ab
		{
			public static ab co;
		}
	}

	public partial class TFieldedTextSequenceRedirects
	{
		public partial class ac
		{
			public static ac cp;
		}
	}

	public partial class TFieldedTextSequences
	{
		public partial class ae
		{
			public static ae cr;
		}
	}

	public partial class TFieldedTextSequenceRedirect
	{
		public partial class an
		{
			/// <summary>
			/// The base redirect class has its own entry, separate from the entries declared for
			/// each redirect subclass below.
			/// </summary>
			public static an da;
		}
	}

	public partial class TFieldedTextSequenceRedirect_String
	{
		public partial class z
		{
			public static z cm;
		}
	}

	public partial class TFieldedTextSequenceRedirect_ExactString
	{
		public partial class y
		{
			public static y cl;
		}
	}

	public partial class TFieldedTextSequenceRedirect_CaseInsensitiveString
	{
		public partial class af
		{
			public static af cs;
		}
	}

	public partial class TFieldedTextSequenceRedirect_Boolean
	{
		public partial class ag
		{
			public static ag ct;
		}
	}

	public partial class TFieldedTextSequenceRedirect_ExactInteger
	{
		public partial class ah
		{
			public static ah cu;
		}
	}

	public partial class TFieldedTextSequenceRedirect_ExactFloat
	{
		public partial class ai
		{
			public static ai cv;
		}
	}

	public partial class TFieldedTextSequenceRedirect_DateTime
	{
		public partial class ak
		{
			public static ak cx;
		}
	}

	public partial class TFieldedTextSequenceRedirect_ExactDateTime
	{
		public partial class aj
		{
			public static aj cw;
		}
	}

	public partial class TFieldedTextSequenceRedirect_Date
	{
		public partial class al
		{
			public static al cy;
		}
	}

	public partial class TFieldedTextSequenceRedirect_ExactDecimal
	{
		public partial class am
		{
			/// <summary>
			/// This entry sits inside the same partial class that loads, saves and matches the
			/// stored decimal value.
			/// </summary>
			public static am cz;
		}
	}
}
