/*
 * Redirect that triggers when a field's value, read as a 64-bit integer, equals a stored long.
 * LoadMeta adds a required Value attribute parsed with the invariant culture after the base
 * attributes, and SaveMeta writes it back in the same form.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public partial class TFieldedTextSequenceRedirect_ExactInteger : TFieldedTextSequenceRedirect {
	private long FValue;

	public const string TypeMetaXmlValue = "ExactInteger";

	public  const string MetaTag_Value = "Value";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtExactInteger;
		return Result;
	}

	[System.ComponentModel.Browsable(false)]
	public long Value {
		get { long Result = FValue;
			return Result; }
		set { FValue = value; }
	}

	/// <summary>
	/// Value is checked only when the base attributes loaded. Int64.Parse rejects text outside the
	/// long range, so Value="9223372036854775808" (one above long.MaxValue) fails with "Int64 Value
	/// Overflow", and Value="1.0" fails as invalid.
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
					FValue = Int64.Parse(valueText, System.Globalization.CultureInfo.InvariantCulture);
				} catch (System.FormatException E) {
					errorDescription = "Invalid Int64 Value: " + valueText;
				} catch (System.OverflowException E) {
					errorDescription = "Int64 Value Overflow: " + valueText;
				}
			}
			Result = (errorDescription == "");
		}
		return Result;
	}

	public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
		// Plain invariant digits with an optional minus sign, which LoadMeta parses back to the
		// same value.
		element.SetAttribute(MetaTag_Value, FValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// A null field never triggers. When AsInt64 throws a cast, overflow or format exception, the
	/// result is false rather than an error.
	/// </summary>
	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		if (Field.Null) {
			Result = false;
		} else {
			try {
				Result = Field.AsInt64 == FValue;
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

	public TFieldedTextSequenceRedirect_ExactInteger(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_ExactInteger() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
