/*
 * Defines the redirect rule for an exact decimal match. LoadMeta reads the Value attribute with
 * the invariant culture after the base class has loaded its own metadata, and SaveMeta writes it
 * back the same way. CheckTriggered compares a field's decimal reading with the stored value, and
 * it answers false for null fields and for values that fail to convert.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
/// <summary>
/// A redirect rule that fires when a non-null field reads as exactly the stored decimal.
/// </summary>
public partial class TFieldedTextSequenceRedirect_ExactDecimal : TFieldedTextSequenceRedirect {
	private Decimal FValue;

	public const string TypeMetaXmlValue = "ExactDecimal";

	public  const string MetaTag_Value = "Value";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtExactDecimal;
		return Result;
	}

	[System.ComponentModel.Browsable(false)]
	public Decimal Value {
		get { Decimal Result = FValue;
			return Result; }
		set { FValue = value; }
	}

	/// <summary>
	/// Value is checked only when the base load succeeded. A value such as 1e3 fails, because this
	/// Parse overload does not accept exponents, and FValue then keeps its earlier value.
	/// </summary>
	public override bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription) {
		bool  Result = base.LoadMeta(element, out explicitIdx, out errorDescription);
		if (Result) {
			errorDescription = "";
			if (!element.HasAttribute(MetaTag_Value)) {
				errorDescription = "Missing Value";
			} else {
				String valueText = element.GetAttribute(MetaTag_Value);
				try {
					// Invariant culture is used; decimal keeps the scale, but the == comparison
					// treats 1.0 and 1.00 as equal.
					FValue = Decimal.Parse(valueText, System.Globalization.CultureInfo.InvariantCulture);
				} catch (System.FormatException E) {
					errorDescription = "Invalid Decimal Value: " + valueText;
				} catch (System.OverflowException E) {
					errorDescription = "Decimal Value Overflow: " + valueText;
				}
			}
			Result = (errorDescription == "");
		}
		return Result;
	}

	public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
		// This is written with the invariant culture and the scale kept, so 1.50 is saved as 1.50
		// and LoadMeta reads it back unchanged.
		element.SetAttribute(MetaTag_Value, FValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		// A null field never triggers, and AsDecimal is not read for it.
		if (Field.Null) {
			Result = false;
		} else {
			try {
				// Conversion failures are treated as no match, the same as in the other exact
				// rules.
				Result = Field.AsDecimal == FValue;
			} catch (System.InvalidCastException E) {
				Result = false;
			} catch (System.OverflowException E) {
				Result = false;
			} catch (System.FormatException E) {
				Result = false;
			}
		}
		return Result;
	}

	public TFieldedTextSequenceRedirect_ExactDecimal(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_ExactDecimal() {
		// Runs the static constructor of Units.Sequence, if it has not run yet, before this class
		// is first used.
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
