/*
 * Redirect that triggers when a field's value, read as a double, equals a stored double exactly.
 * LoadMeta adds a required Value attribute parsed with the invariant culture after the base
 * attributes, and SaveMeta writes it back after them.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public partial class TFieldedTextSequenceRedirect_ExactFloat : TFieldedTextSequenceRedirect {
	private double FValue;

	public const string TypeMetaXmlValue = "ExactFloat";

	public  const string MetaTag_Value = "Value";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtExactFloat;
		return Result;
	}

	[System.ComponentModel.Browsable(false)]
	public double Value {
		get { double Result = FValue;
			return Result; }
		set { FValue = value; }
	}

	/// <summary>
	/// Value is checked only when the base attributes loaded. Parsing uses the invariant culture,
	/// so "1.5" loads while "1,5" fails as an invalid double. Result is true only when no error
	/// text was set.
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
					FValue = Double.Parse(valueText, System.Globalization.CultureInfo.InvariantCulture);
				} catch (System.FormatException E) {
					errorDescription = "Invalid Double Value: " + valueText;
				} catch (System.OverflowException E) {
					errorDescription = "Double Value Overflow: " + valueText;
				}
			}
			Result = (errorDescription == "");
		}
		return Result;
	}

	public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
		// "R" keeps every digit, so the reloaded value equals the original.
		element.SetAttribute(MetaTag_Value, FValue.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The comparison uses ==, so no tolerance is applied: a field holding 0.30000000000000004 does
	/// not trigger a redirect whose value is 0.3. A null field, or one that cannot convert to
	/// double, never triggers.
	/// </summary>
	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		if (Field.Null) {
			Result = false;
		} else {
			try {
				Result = Field.AsDouble == FValue;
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

	public TFieldedTextSequenceRedirect_ExactFloat(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_ExactFloat() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
