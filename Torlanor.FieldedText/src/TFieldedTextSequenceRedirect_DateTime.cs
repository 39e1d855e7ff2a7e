/*
 * Abstract base for redirects on date and time values. It holds the stored DateTime and reads and
 * writes it as the Value attribute in the Full invariant format. The Value setter goes through the
 * virtual SetValue, so a subclass can adjust what is stored. Its CheckTriggered only tests that
 * the field is not null; subclasses call it first and then compare.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public abstract partial class TFieldedTextSequenceRedirect_DateTime : TFieldedTextSequenceRedirect {
	protected DateTime FValue;

	public const string MetaTag_Value = "Value";

	protected virtual void SetValue(DateTime aValue) {
		FValue = aValue;
	}

	[System.ComponentModel.Browsable(false)]
	public DateTime Value {
		get { DateTime Result = FValue;
			return Result; }
		set { SetValue(value); }
	}

	/// <summary>
	/// Parses straight into FValue, and only after base loading succeeded. A missing attribute, or
	/// text that does not match the Full format, gives an error; Result is true only when there is
	/// no error text.
	/// </summary>
	public override bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription) {
		bool  Result = base.LoadMeta(element, out explicitIdx, out errorDescription);
		if (Result) {
			errorDescription = "";
			if (!element.HasAttribute(MetaTag_Value)) {
				errorDescription = "Missing Value";
			} else {
				String valueText = element.GetAttribute(MetaTag_Value);
				if (!TFieldedTextField.TryParseDateTimeInvariantFormatString(TFieldedTextField.TInvariantDateTimeFormat.Full, valueText, out FValue)) {
					errorDescription = "Invalid DateTime Value: " + valueText;
				}
			}
			Result = (errorDescription == "");
		}
		return Result;
	}

	public override void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		base.SaveMeta(idx, element, specifyType, Sequences, explicitIndices);
		// Uses the same Full format that LoadMeta parses, so a saved value loads back.
		element.SetAttribute(MetaTag_Value, TFieldedTextField.CalculateDateTimeInvariantFormatString(TFieldedTextField.TInvariantDateTimeFormat.Full, FValue));
	}

	/// <summary>
	/// Returns true for any non-null field without looking at its value.
	/// </summary>
	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result = !Field.Null;
		return Result;
	}

	public TFieldedTextSequenceRedirect_DateTime(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_DateTime() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
