/*
 * Date-only redirect: the stored value and the field value are both cut to their date part before
 * comparing, so time of day is ignored. Reading and writing XML and the null check come from the
 * DateTime base.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public partial class TFieldedTextSequenceRedirect_Date : TFieldedTextSequenceRedirect_DateTime {
	public const string TypeMetaXmlValue = "Date";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtDate;
		return Result;
	}

	/// <summary>
	/// Drops the time part, so assigning a value at 14:30 stores midnight of the same day.
	/// </summary>
	protected override void SetValue(DateTime aValue) {
		FValue = aValue.Date;
	}

	public override bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription) {
		bool  Result = base.LoadMeta(element, out explicitIdx, out errorDescription);
		// The base parser fills FValue with the full date and time, so it is truncated here after
		// loading as well.
		FValue = FValue.Date;
		return Result;
	}

	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		// The base returns false for a null field, which ends the check before any cast.
		if (!base.CheckTriggered(Field)) {
			Result = false;
		} else {
			// This reads TFieldedTextField_DateTime's value rather than AsDateTime, so any other
			// kind of field never triggers the redirect.
			Result = Field is TFieldedTextField_DateTime && (Field as TFieldedTextField_DateTime).Value.Date == FValue;
		}
		return Result;
	}

	public TFieldedTextSequenceRedirect_Date(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_Date() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
