/*
 * Redirect that triggers when a field's boolean value equals a stored value. LoadMeta reads a
 * required Value attribute after the base attributes, and SaveMeta writes it after them, so the
 * two formats match.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public partial class TFieldedTextSequenceRedirect_Boolean : TFieldedTextSequenceRedirect {
	private bool FValue;

	public const string TypeMetaXmlValue = "Boolean";

	public  const string MetaTag_Value = "Value";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtBoolean;
		return Result;
	}

	[System.ComponentModel.Browsable(false)]
	public bool Value {
		get { bool Result = FValue;
			return Result; }
		set { FValue = value; }
	}

	/// <summary>
	/// Value is checked only when the base attributes loaded; otherwise the base error text is
	/// returned unchanged. Boolean.Parse accepts True or False in any letter case, so Value="TRUE"
	/// loads as true, while Value="1" fails with "Invalid Boolean Value: 1".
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
					FValue = Boolean.Parse(valueText);
				} catch (System.FormatException E) {
					errorDescription = "Invalid Boolean Value: " + valueText;
				}
			}
			Result = (errorDescription == "");
		}
		return Result;
	}

	public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
		// Writes True or False, which LoadMeta reads back.
		element.SetAttribute(MetaTag_Value, FValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// A null field never triggers. A field that cannot be read as a boolean does not trigger
	/// either, because the conversion exceptions are caught and turned into false.
	/// </summary>
	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		if (Field.Null) {
			Result = false;
		} else {
			try {
				Result = Field.AsBoolean == FValue;
			} catch (System.InvalidCastException E) {
				Result = false;
			} catch (System.FormatException E) {
				Result = false;
			}
		}
		return Result;
	}

	public TFieldedTextSequenceRedirect_Boolean(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_Boolean() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
