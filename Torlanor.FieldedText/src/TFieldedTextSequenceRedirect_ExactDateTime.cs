/*
 * Redirect that triggers only when a field's date and time equal the stored value exactly, down to
 * the DateTime tick. Loading, saving and the null check come from the DateTime base.
 */
using Borland.Delphi;
using System;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public partial class TFieldedTextSequenceRedirect_ExactDateTime : TFieldedTextSequenceRedirect_DateTime {
	public const string TypeMetaXmlValue = "ExactDateTime";

	protected override TFieldedTextSequenceRedirectType GetType() {
		TFieldedTextSequenceRedirectType Result = TFieldedTextSequenceRedirectType.ftrtExactDateTime;
		return Result;
	}

	/// <summary>
	/// Reading AsDateTime can fail for fields that cannot convert; cast, overflow and format
	/// exceptions make the result false instead of propagating.
	/// </summary>
	public override bool CheckTriggered(TFieldedTextField Field) {
		bool Result;
		if (!base.CheckTriggered(Field)) {
			Result = false;
		} else {
			try {
				Result = Field.AsDateTime == FValue;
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

	public TFieldedTextSequenceRedirect_ExactDateTime(TFieldedTextSequenceItem myOwner) : base(myOwner) {
	}

	static TFieldedTextSequenceRedirect_ExactDateTime() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
