/*
 * Defines the shared part of a sequence redirect. A redirect is owned by a sequence item, holds a
 * target Sequence, and decides through CheckTriggered whether a field's value triggers it. Loading
 * runs LoadMeta first, which records the target's name and an optional explicit index from XML
 * attributes. ResolveSequenceName must then be called with the sequence list to turn that name
 * into the Sequence reference, which SaveMeta requires. Index is not stored; it is asked for
 * through the single handler held by RequireIndexEvent, while subclasses supply the type tag and
 * the trigger test.
 */
using Borland.Delphi;
using System;
using System.Xml;
using Torlanor.FieldedText.Units;


namespace Torlanor.FieldedText {
public abstract partial class TFieldedTextSequenceRedirect {
	/// <summary>
	/// The sequence item passed to the constructor; SaveMeta reads its index and its owner's name
	/// for the error message.
	/// </summary>
	private TFieldedTextSequenceItem FOwner;
	private TFieldedTextSequence FSequence;
	/// <summary>
	/// Name read by LoadMeta and held until ResolveSequenceName finds it in the sequence list.
	/// </summary>
	private string FUnresolvedSequenceName;
	/// <summary>
	/// The single handler that Index asks for this redirect's position; the event accessors replace
	/// it rather than chain to it.
	/// </summary>
	private TFieldedTextRequireSequenceRedirectIndexEvent FRequireIndexEvent;

	public const string MetaTag_Index = "Index";

	public const string MetaTag_Type = "Type";

	public const string MetaTag_SequenceName = "SequenceName";

	/// <summary>
	/// Set to InvariantCulture by the constructor and replaceable through SetCulture; the XML
	/// values in these classes are parsed and written with InvariantCulture directly, not through
	/// this field.
	/// </summary>
	protected System.Globalization.CultureInfo FCulture;

	protected abstract TFieldedTextSequenceRedirectType GetType();

	/// <summary>
	/// Invokes the handler with this redirect and returns its answer, so a handler must be assigned
	/// through RequireIndexEvent before Index is read.
	/// </summary>
	private int GetIndex() {
		int Result = FRequireIndexEvent(this);
		return Result;
	}

	[System.ComponentModel.Browsable(false)]
	public TFieldedTextSequenceItem Owner {
		get { TFieldedTextSequenceItem Result = FOwner;
			return Result; }
	}

	[System.ComponentModel.Browsable(false)]
	public TFieldedTextSequenceRedirectType Type {
		get { TFieldedTextSequenceRedirectType Result = GetType();
			return Result; }
	}

	[System.ComponentModel.Browsable(false)]
	public int Index {
		get { int Result = GetIndex();
			return Result; }
	}

	public void SetCulture(System.Globalization.CultureInfo Value) {
		FCulture = Value;
	}

	[System.ComponentModel.Browsable(false)]
	public TFieldedTextSequence Sequence {
		get { TFieldedTextSequence Result = FSequence;
			return Result; }
		set { FSequence = value; }
	}

	/// <summary>
	/// Both out values are set first: explicitIdx to 0 and errorDescription to empty. Result is
	/// true only when no error text was set. For example, Index="-3" parses to -3 and fails with
	/// "Negative Index: -3". A missing Index attribute yields -1 and succeeds, because that branch
	/// skips the negative check.
	/// </summary>
	public virtual bool LoadMeta(XmlElement element, out int explicitIdx, out string errorDescription) {
		bool Result;
		explicitIdx = 0;
		errorDescription = "";
		if (!element.HasAttribute(MetaTag_SequenceName)) {
			errorDescription = "Sequence Name is missing";
		} else {
			FUnresolvedSequenceName = element.GetAttribute(MetaTag_SequenceName);
			if (!element.HasAttribute(MetaTag_Index)) {
				explicitIdx = -1;
			} else {
				String indexText = element.GetAttribute(MetaTag_Index);
				try {
					// A parse failure leaves explicitIdx at 0, so the negative check below does
					// not overwrite the format or overflow message.
					explicitIdx = Int32.Parse(indexText, System.Globalization.CultureInfo.InvariantCulture);
				} catch (System.FormatException E) {
					errorDescription = "Invalid Index: " + indexText;
				} catch (System.OverflowException E) {
					errorDescription = "Index Overflow: " + indexText;
				}
				if (explicitIdx < 0) {
					errorDescription = "Negative Index: " + explicitIdx.ToString();
				}
			}
		}
		Result = errorDescription == "";
		return Result;
	}

	/// <summary>
	/// Writes SequenceName always, Index only when explicitIndices is set, and Type only when
	/// specifyType is set; the written index comes from idx, not from the Index property.
	/// </summary>
	public virtual void SaveMeta(int idx, XmlElement element, bool specifyType, TFieldedTextSequences Sequences, bool explicitIndices) {
		// A redirect whose Sequence was never resolved or assigned cannot be saved; the exception
		// carries the redirect index, the owner item's index and the owner sequence's name.
		if (Sequence == null) {
			throw new EFieldedTextSequence("Redirect does not have Sequence.  Redirect Index: " + idx.ToString() + " Item Index: " + Owner.Index.ToString() + " Sequence Name: " + Owner.Owner.Name, TFieldedTextErrorCode.TargetSequenceUnassigned);
		}
		element.SetAttribute(MetaTag_SequenceName, Sequence.Name);
		if (explicitIndices) {
			element.SetAttribute(MetaTag_Index, idx.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		if (specifyType) {
			// The type tag is taken from the runtime class of this object, so each subclass writes
			// its own value.
			element.SetAttribute(MetaTag_Type, (ClassType() as TFieldedTextSequenceRedirect.an).GetTypeMetaXmlValue());
		}
	}

	/// <summary>
	/// Looks the stored name up in Sequences. On success it sets Sequence, clears errorDescription
	/// and returns true; otherwise Sequence is left as it was and the unresolved name is reported.
	/// </summary>
	public bool ResolveSequenceName(TFieldedTextSequences Sequences, out string errorDescription) {
		int i = Sequences.IndexOf(FUnresolvedSequenceName);
		bool Result = (i >= 0);
		if (!Result) {
			errorDescription = "Unresolved Sequence Name: " + FUnresolvedSequenceName;
		} else {
			errorDescription = "";
			FSequence = Sequences[i];
			// After resolving, the stored name is overwritten with a fixed marker, so it no longer
			// holds the loaded name.
			FUnresolvedSequenceName = "<#%-%#>";
		}
		return Result;
	}

	public TFieldedTextSequenceRedirect(TFieldedTextSequenceItem myOwner) {
		FOwner = myOwner;
		FCulture = System.Globalization.CultureInfo.InvariantCulture;
	}

	/// <summary>
	/// Subclasses override this; the base version throws InvalidOperationException whenever it is
	/// reached.
	/// </summary>
	public virtual bool CheckTriggered(TFieldedTextField Field) { // throws
		throw new System.InvalidOperationException("Assertion failure");
	}

	/// <summary>
	/// Synchronized locks on this instance, so reads and writes of the handler from different
	/// threads do not interleave.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public TFieldedTextRequireSequenceRedirectIndexEvent get_RequireIndexEvent() {
		TFieldedTextRequireSequenceRedirectIndexEvent Result = FRequireIndexEvent;
		return Result;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void set_RequireIndexEvent(TFieldedTextRequireSequenceRedirectIndexEvent Value) {
		FRequireIndexEvent = Value;
	}

	[System.ComponentModel.Browsable(false)]
	public event TFieldedTextRequireSequenceRedirectIndexEvent RequireIndexEvent {
		// Adding a handler replaces any previous one instead of combining with it.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add { set_RequireIndexEvent(value); }
		// Removing clears the handler only when the given delegate is the one currently held; any
		// other delegate is ignored.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove { if (FRequireIndexEvent == value) set_RequireIndexEvent(null); }
	}

	/// <summary>
	/// Free and the class-information methods below forward to TObjectHelper, passing this object
	/// or Self.
	/// </summary>
	public void Free() {
		TObjectHelper.Free(this);
	}

	public _TClass ClassType() {
		_TClass Result = TObjectHelper.ClassType(this);
		return Result;
	}

	public static string ClassName(TFieldedTextSequenceRedirect.an Self) {
		string Result = TObjectHelper.ClassName(Self);
		return Result;
	}

	public static bool ClassNameIs(TFieldedTextSequenceRedirect.an Self, string Name) {
		bool Result = TObjectHelper.ClassNameIs(Self, Name);
		return Result;
	}

	public static _TClass ClassParent(TFieldedTextSequenceRedirect.an Self) {
		_TClass Result = TObjectHelper.ClassParent(Self);
		return Result;
	}

	public static System.Type ClassInfo(TFieldedTextSequenceRedirect.an Self) {
		System.Type Result = TObjectHelper.ClassInfo(Self);
		return Result;
	}

	public static bool InheritsFrom(TFieldedTextSequenceRedirect.an Self, _TClass AClass) {
		bool Result = TObjectHelper.InheritsFrom(Self, AClass);
		return Result;
	}

	public static System.Reflection.MemberInfo MethodAddress(TFieldedTextSequenceRedirect.an Self, string AName) {
		System.Reflection.MemberInfo Result = TObjectHelper.MethodAddress(Self, AName);
		return Result;
	}

	public static string MethodName(TFieldedTextSequenceRedirect.an Self, System.Reflection.MemberInfo ACode) {
		string Result = TObjectHelper.MethodName(Self, ACode);
		return Result;
	}

	public object FieldAddress(string AName) {
		object Result = TObjectHelper.FieldAddress(this, AName);
		return Result;
	}

	public void Dispatch(ref object Message) {
		TObjectHelper.Dispatch(this, ref Message);
	}

	/// <summary>
	/// Runs the class constructor of Units.Sequence before this type is first used, so that static
	/// state is set up first; each subclass repeats this.
	/// </summary>
	static TFieldedTextSequenceRedirect() {
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.Sequence).TypeHandle);
	}
}
}
