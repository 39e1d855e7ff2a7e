using System;
using System.Runtime.InteropServices;

using Borland.Delphi;

// The Delphi unit classes: each holds its unit's routines and unit-level tables. The types of a
// unit run their unit's class constructor before first use.
namespace Torlanor.FieldedText.Units
{
	[TUnitName("Torlanor.FieldedText.Main")]
	public static class Main
	{
	}

	[TUnitName("Torlanor.FieldedText.BaseField")]
	public static class BaseField
	{
		/// <summary>
		/// Orders meta elements that may carry an explicit Index: an element stands at its
		/// explicit index, or at its position among the elements when it has none (-1), and equal
		/// places keep the elements' own order.
		/// </summary>
		public static int FieldedTextCompareIndexedElements(int implicitIdx, int explicitIdx, int otherImplicitIdx, int otherExplicitIdx)
		{
			int result;
			int place = explicitIdx >= 0 ? explicitIdx : implicitIdx;
			int otherPlace = otherExplicitIdx >= 0 ? otherExplicitIdx : otherImplicitIdx;
			result = place.CompareTo(otherPlace);
			if (result == 0)
			{
				result = implicitIdx.CompareTo(otherImplicitIdx);
			}
			return result;
		}
	}

	[TUnitName("Torlanor.FieldedText.StandardFields")]
	public static class StandardFields
	{
	}

	[TUnitName("Torlanor.FieldedText.Sequence")]
	public static class Sequence
	{
		[StructLayout(LayoutKind.Auto)]
		public struct TFieldedTextSequenceRedirectTypeInfo
		{
			public TFieldedTextSequenceRedirectType Type;
			public TFieldedTextSequenceRedirect.an Class;
		}

		/// <summary>The class reference of each redirect type, indexed by the type.</summary>
		public static readonly TFieldedTextSequenceRedirectTypeInfo[] FieldedTextSequenceRedirectTypeInfos;

		static Sequence()
		{
			FieldedTextSequenceRedirectTypeInfos = new TFieldedTextSequenceRedirectTypeInfo[(int) TFieldedTextSequenceRedirectType.ftrtLimit];
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtExactString, TFieldedTextSequenceRedirect_ExactString.y.cl);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtCaseInsensitiveString, TFieldedTextSequenceRedirect_CaseInsensitiveString.af.cs);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtBoolean, TFieldedTextSequenceRedirect_Boolean.ag.ct);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtExactInteger, TFieldedTextSequenceRedirect_ExactInteger.ah.cu);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtExactFloat, TFieldedTextSequenceRedirect_ExactFloat.ai.cv);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtExactDateTime, TFieldedTextSequenceRedirect_ExactDateTime.aj.cw);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtDate, TFieldedTextSequenceRedirect_Date.al.cy);
			SetRedirectTypeInfo(TFieldedTextSequenceRedirectType.ftrtExactDecimal, TFieldedTextSequenceRedirect_ExactDecimal.am.cz);
		}

		private static void SetRedirectTypeInfo(TFieldedTextSequenceRedirectType type, TFieldedTextSequenceRedirect.an aClass)
		{
			FieldedTextSequenceRedirectTypeInfos[(int) type].Type = type;
			FieldedTextSequenceRedirectTypeInfos[(int) type].Class = aClass;
		}
	}
}
