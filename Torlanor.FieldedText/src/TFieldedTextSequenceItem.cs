/*
 * Holds one field's place in a sequence along with an ordered list of redirects that can send
 * processing to another sequence. Each redirect is created from a type chosen either by the
 * field's data type or by an XML Type value. Its RequireIndexEvent is wired back to this item so
 * that it can learn its current list position. LoadMeta rebuilds the item from XML by parsing the
 * field index and the redirect elements, then checking their explicit indices. SaveMeta writes
 * that XML back out. At run time, CheckRedirect tests redirects in list order. The item's own
 * Index comes from whoever assigns RequireIndexEvent.
 */
namespace Torlanor.FieldedText
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Runtime.CompilerServices;
	using Borland.Delphi;
	using System.Reflection;
	using System.Xml;
	using Torlanor.FieldedText;
	using System.IO;
	using System.ComponentModel;
	
	[TUnitNameAttribute("Torlanor.FieldedText.Sequence")]
	public partial class TFieldedTextSequenceItem
	{
		private const string MetaTag_Index = "Index";
		
		private const string MetaTag_FieldIndex = "FieldIndex";
		
		private const string MetaTag_Redirect = "Redirect";
		
		/// <summary>
		/// Starts as the invariant culture and is replaced only by SetCulture.
		/// </summary>
		private System.Globalization.CultureInfo FCulture;
		
		private TFieldedTextSequence FOwner;
		
		private TFieldedTextField FField;
		
		private TFieldedTextSequenceRedirects FRedirects;
		
		private TFieldedTextRequireSequenceItemIndexEvent FRequireIndexEvent;
		
		private TFieldedTextNotifySequenceRedirect FRedirectEvent;
		
		/// <summary>
		/// Wired into every redirect made by CreateRedirect. A redirect's index is its current
		/// position in FRedirects, so inserts, moves and removals change it without any stored
		/// number going stale.
		/// </summary>
		private int HandleRedirectRequireIndexEvent(TFieldedTextSequenceRedirect redirect)
		{
			int Result;
			Result = FRedirects.IndexOf(redirect);
			return Result;
		}
		
		/// <summary>
		/// RequireIndexEvent is invoked with no null check, so it must be assigned before Index is
		/// read.
		/// </summary>
		private int GetIndex()
		{
			int Result;
			Result = FRequireIndexEvent(this);
			return Result;
		}
		
		/// <summary>
		/// Maps each listed field data type to its exact-match redirect type, with booleans mapping
		/// to ftrtBoolean. Any other data type throws, so AddRedirect(), InsertRedirect(idx),
		/// SaveMeta and a Type-less redirect in LoadMeta all throw for such a field.
		/// </summary>
		private TFieldedTextSequenceRedirectType GetDefaultRedirectType()
		{
			TFieldedTextSequenceRedirectType Result = default;
			switch (Field.DataType)
			{
				case TFieldedTextFieldDataType.ftdtString:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtExactString;
					break;
				}
				case TFieldedTextFieldDataType.ftdtBoolean:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtBoolean;
					break;
				}
				case TFieldedTextFieldDataType.ftdtInteger:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtExactInteger;
					break;
				}
				case TFieldedTextFieldDataType.ftdtFloat:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtExactFloat;
					break;
				}
				case TFieldedTextFieldDataType.ftdtDateTime:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtExactDateTime;
					break;
				}
				case TFieldedTextFieldDataType.ftdtDecimal:
				{
					Result = TFieldedTextSequenceRedirectType.ftrtExactDecimal;
					break;
				}
				default:
				{
					throw new EFieldedTextSequence("Default Redirect Type not available for DataType: " + Field.DataTypeName, TFieldedTextErrorCode.fterrInvalidValue);
				}
			}
			return Result;
		}
		
		private TFieldedTextSequenceRedirect CreateRedirect(TFieldedTextSequenceRedirectType type)
		{
			TFieldedTextSequenceRedirect Result;
			// The enum value is used as an index into the Sequence unit's type-info table, and the
			// result is cast with as.
			Result = Torlanor.FieldedText.Units.Sequence.FieldedTextSequenceRedirectTypeInfos[(int) type].Class.__n44d8890f883820620ec58307(this) as TFieldedTextSequenceRedirect;
			Result.RequireIndexEvent += HandleRedirectRequireIndexEvent;
			return Result;
		}
		
		/// <summary>
		/// The type comes from the current Field, so changing Field changes what later default
		/// redirects become.
		/// </summary>
		private TFieldedTextSequenceRedirect CreateRedirect()
		{
			TFieldedTextSequenceRedirect Result;
			TFieldedTextSequenceRedirectType type;
			type = GetDefaultRedirectType();
			Result = CreateRedirect(type);
			return Result;
		}
		
		/// <summary>
		/// Walks the types from ftrtExactString up to ftrtLimit, comparing each type's meta XML
		/// value with an ordinal, case-sensitive match. Returns null when nothing matches, which
		/// LoadMeta reports as an unknown type.
		/// </summary>
		private TFieldedTextSequenceRedirect CreateRedirect(string typeXmlValue)
		{
			TFieldedTextSequenceRedirect Result = default;
			TFieldedTextSequenceRedirectType type;
			Result = null;
			type = TFieldedTextSequenceRedirectType.ftrtExactString;
			do
			{
				if (System.Globalization.CultureInfo.InvariantCulture.CompareInfo.Compare(Torlanor.FieldedText.Units.Sequence.FieldedTextSequenceRedirectTypeInfos[(int) type].Class.GetTypeMetaXmlValue(), typeXmlValue, System.Globalization.CompareOptions.Ordinal) == 0)
				{
					Result = CreateRedirect(type);
					break;
				}
				type++;
			}
			while ( !(type == TFieldedTextSequenceRedirectType.ftrtLimit));
			return Result;
		}
		
		public TFieldedTextSequenceItem(TFieldedTextSequence myOwner, TFieldedTextField myField)
		{
			FRedirects = new TFieldedTextSequenceRedirects();
			FCulture = System.Globalization.CultureInfo.InvariantCulture;
			FOwner = myOwner;
			FField = myField;
		}
		
		[Browsable(false)]
		public int Index
		{
			get
			{
				int Result;
				Result = GetIndex();
				return Result;
			}
		}
		
		/// <summary>
		/// The new culture is stored and pushed to each redirect held at this moment.
		/// </summary>
		public void SetCulture(System.Globalization.CultureInfo Value)
		{
			int I;
			FCulture = Value;
			I = 0;
			// This stop/do-while pattern, used throughout, visits indices 0 to Count-1 and is
			// skipped entirely when the list is empty, because stop would then be -1.
			int stop = FRedirects.Count - 1;
			if (stop >= I)
			{
				stop++;
				do
				{
					FRedirects[I].SetCulture(Value);
					I++;
				}
				while ( !(I == stop));
			}
		}
		
		public int GetRedirectCount()
		{
			int Result;
			Result = FRedirects.Count;
			return Result;
		}
		
		[Browsable(false)]
		public TFieldedTextSequence Owner
		{
			get
			{
				TFieldedTextSequence Result;
				Result = FOwner;
				return Result;
			}
		}
		
		[Browsable(false)]
		public TFieldedTextField Field
		{
			get
			{
				TFieldedTextField Result;
				Result = FField;
				return Result;
			}
			set
			{
				FField = value;
			}
		}
		
		public TFieldedTextSequenceRedirect GetRedirects(int idx)
		{
			TFieldedTextSequenceRedirect Result;
			Result = FRedirects[idx];
			return Result;
		}
		
		[IndexerName("Redirects")]
		[Browsable(false)]
		public TFieldedTextSequenceRedirect this[int idx]
		{
			get
			{
				TFieldedTextSequenceRedirect Result;
				Result = GetRedirects(idx);
				return Result;
			}
		}
		
		[Browsable(false)]
		public int RedirectCount
		{
			get
			{
				int Result;
				Result = GetRedirectCount();
				return Result;
			}
		}
		
		/// <summary>
		/// Returns the position reported by the list's Add, whereas InsertRedirect returns the
		/// redirect object itself.
		/// </summary>
		public int AddRedirect(TFieldedTextSequenceRedirectType redirectType)
		{
			int Result;
			Result = FRedirects.Add(CreateRedirect(redirectType));
			return Result;
		}
		
		public int AddRedirect()
		{
			int Result;
			Result = AddRedirect(GetDefaultRedirectType());
			return Result;
		}
		
		public TFieldedTextSequenceRedirect InsertRedirect(int idx)
		{
			TFieldedTextSequenceRedirect Result;
			Result = InsertRedirect(idx, GetDefaultRedirectType());
			return Result;
		}
		
		public TFieldedTextSequenceRedirect InsertRedirect(int idx, TFieldedTextSequenceRedirectType redirectType)
		{
			TFieldedTextSequenceRedirect Result;
			Result = CreateRedirect(redirectType);
			FRedirects.Insert(idx, Result);
			return Result;
		}
		
		/// <summary>
		/// A redirect not found in this item is ignored.
		/// </summary>
		public void RemoveRedirect(TFieldedTextSequenceRedirect redirect)
		{
			int idx;
			idx = FRedirects.IndexOf(redirect);
			if (idx >= 0)
			{
				RemoveRedirect(idx);
			}
		}
		
		/// <summary>
		/// The index handler is unhooked before deletion so that the removed redirect no longer
		/// asks this item for its position.
		/// </summary>
		public void RemoveRedirect(int idx)
		{
			FRedirects[idx].RequireIndexEvent -= HandleRedirectRequireIndexEvent;
			FRedirects.Delete(idx);
		}
		
		/// <summary>
		/// Order matters, because CheckRedirect stops at the first triggered redirect in the list.
		/// </summary>
		public void MoveRedirect(int oldIndex, int newIndex)
		{
			FRedirects.Move(oldIndex, newIndex);
		}
		
		/// <summary>
		/// Returns true with errorDescription empty on success. explicitIdx is -1 when no Index
		/// attribute is present. FRedirects is cleared first, and redirects are added to it only in
		/// the final validation pass.
		/// </summary>
		public bool LoadMeta(XmlElement element, TFieldedTextFields Fields, out int explicitIdx, out string errorDescription)
		{
			bool Result = default;
			XmlElement redirectElement;
			TFieldedTextSequenceRedirect redirect;
			int I;
			string attributeText;
			int FieldIdx = 0;
			TIndexedRedirect[] redirects;
			int redirectExplicitIdx;
			errorDescription = "";
			FRedirects.Clear();
			if ( !element.HasAttribute(MetaTag_Index))
			{
				explicitIdx = -1;
			}
			else
			{
				attributeText = element.GetAttribute(MetaTag_Index);
				// Pre-set to 0 so a parse failure leaves a non-negative value, and only the parse
				// message is reported.
				explicitIdx = 0;
				try
				{
					explicitIdx = int.Parse(attributeText, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (FormatException)
				{
					errorDescription = "Invalid Index: " + attributeText;
				}
				catch (OverflowException)
				{
					errorDescription = "Index Overflow: " + attributeText;
				}
				// This check runs after a parse error too, but it can override the message only
				// when the parse succeeded with a negative number.
				if (0 > explicitIdx)
				{
					errorDescription = "Negative Index: " + explicitIdx.ToString();
				}
			}
			if (string.IsNullOrEmpty(errorDescription))
			{
				if ( !element.HasAttribute(MetaTag_FieldIndex))
				{
					errorDescription = "Missing Field";
				}
				else
				{
					attributeText = element.GetAttribute(MetaTag_FieldIndex);
					try
					{
						FieldIdx = int.Parse(attributeText, System.Globalization.CultureInfo.InvariantCulture);
					}
					catch (FormatException)
					{
						errorDescription = "Invalid Field Index: " + attributeText;
					}
					catch (OverflowException)
					{
						errorDescription = "Field Index Overflow: " + attributeText;
					}
					if (string.IsNullOrEmpty(errorDescription))
					{
						// For example, with 3 fields, FieldIndex 3 fails as out of range and 0 to
						// 2 are accepted.
						if (FieldIdx < 0 || FieldIdx >= Fields.Count)
						{
							errorDescription = "Field Index out of range: " + FieldIdx.ToString();
						}
						else
						{
							FField = Fields[FieldIdx];
							XmlNodeList redirectElements = element.GetElementsByTagName(MetaTag_Redirect);
							// Each array slot is filled only on success, and a failure breaks out
							// before the array is used.
							redirects = new TIndexedRedirect[redirectElements.Count];
							I = 0;
							int elementStop = redirectElements.Count - 1;
							if (elementStop >= I)
							{
								elementStop++;
								do
								{
									redirectElement = (XmlElement) redirectElements[I];
									if (redirectElement.HasAttribute("Type"))
									{
										redirect = CreateRedirect(redirectElement.GetAttribute("Type"));
									}
									else
									{
										// A missing Type attribute falls back to the redirect type
										// for the field assigned just above.
										redirect = CreateRedirect();
									}
									if (redirect == null)
									{
										errorDescription = "Redirect (" + I.ToString() + ") Unknown Type: " + redirectElement.GetAttribute("Type");
										break;
									}
									// The redirect's own message is written into errorDescription
									// and then prefixed with the element position I.
									if ( !redirect.LoadMeta(redirectElement, out redirectExplicitIdx, out errorDescription))
									{
										errorDescription = "Redirect (" + I.ToString() + ") " + errorDescription;
										break;
									}
									else
									{
										redirects[I].Redirect = redirect;
										redirects[I].ElementIndex = I;
										redirects[I].ExplicitIndex = redirectExplicitIdx;
									}
									I++;
								}
								while ( !(I == elementStop));
							}
							if (string.IsNullOrEmpty(errorDescription))
							{
								// Sorting goes through TIndexedRedirect.CompareTo, which hands the
								// element index and explicit index pair to the BaseField
								// comparison helper.
								Array.Sort(redirects);
								I = 0;
								int redirectStop = (redirects != null ? redirects.Length : 0) - 1;
								if (redirectStop >= I)
								{
									redirectStop++;
									do
									{
										// After sorting, each redirect must either give no
										// explicit index (negative) or sit at the position equal
										// to its explicit index. For example, with 2 redirects, an
										// explicit index of 5 gives "Index out of range: 5". An
										// in-range index at the wrong position is reported as a
										// duplicate.
										if (redirects[I].ExplicitIndex < 0 || redirects[I].ExplicitIndex == I)
										{
											// Redirects are added in sorted order. If a later
											// entry fails, the entries before it stay in
											// FRedirects.
											FRedirects.Add(redirects[I].Redirect);
										}
										else
										{
											errorDescription = "Redirect (" + redirects[I].ElementIndex.ToString() + ") ";
											if (redirects[I].ExplicitIndex > (redirects != null ? redirects.Length : 0) - 1)
											{
												errorDescription = errorDescription + "Index out of range";
											}
											else
											{
												errorDescription = errorDescription + "Duplicate Index";
											}
											errorDescription = errorDescription + ": " + redirects[I].ExplicitIndex.ToString();
											break;
										}
										I++;
									}
									while ( !(I == redirectStop));
								}
							}
						}
					}
				}
			}
			Result = string.IsNullOrEmpty(errorDescription);
			
			return Result;
		}
		
		/// <summary>
		/// idx is this item's position in the sequence and is written only when explicitIndices is
		/// set. The field is stored by its position in fields, and each redirect receives its own
		/// list position as its index.
		/// </summary>
		public void SaveMeta(int idx, XmlElement element, TFieldedTextFields fields, TFieldedTextSequences sequences, bool explicitIndices)
		{
			int I;
			XmlElement redirectElement;
			bool redirectIsDefaultType;
			if (explicitIndices)
			{
				element.SetAttribute(MetaTag_Index, idx.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			int FieldIdx = fields.IndexOf(FField);
			element.SetAttribute(MetaTag_FieldIndex, FieldIdx.ToString(System.Globalization.CultureInfo.InvariantCulture));
			TFieldedTextSequenceRedirectType defaultType = GetDefaultRedirectType();
			I = 0;
			int stop = FRedirects.Count - 1;
			if (stop >= I)
			{
				stop++;
				do
				{
					redirectElement = (XmlElement) element.AppendChild(element.OwnerDocument.CreateElement(MetaTag_Redirect));
					// The Type attribute is written only when the type differs from the field's
					// default. LoadMeta falls back to that default when a Type attribute is absent.
					redirectIsDefaultType = FRedirects[I].Type == defaultType;
					FRedirects[I].SaveMeta(I, redirectElement, !redirectIsDefaultType, sequences, explicitIndices);
					I++;
				}
				while ( !(I == stop));
			}
		}
		
		/// <summary>
		/// Stops at the first redirect that fails, prefixing its message with that redirect's
		/// position. With no redirects the result is true.
		/// </summary>
		public bool ResolveSequenceNames(TFieldedTextSequences sequences, out string errorDescription)
		{
			bool Result;
			int I;
			errorDescription = "";
			Result = true;
			I = 0;
			int stop = FRedirects.Count - 1;
			if (stop >= I)
			{
				stop++;
				do
				{
					if ( !FRedirects[I].ResolveSequenceName(sequences, out errorDescription))
					{
						errorDescription = "Redirect (" + I.ToString() + ") " + errorDescription;
						Result = false;
						break;
					}
					I++;
				}
				while ( !(I == stop));
			}
			return Result;
		}
		
		/// <summary>
		/// The current Field is passed to each redirect's CheckTriggered. The first redirect that
		/// triggers supplies the target sequence, and when none triggers redirectSequence stays
		/// null.
		/// </summary>
		public bool CheckRedirect(out TFieldedTextSequence redirectSequence)
		{
			bool Result = default;
			int I;
			redirectSequence = null;
			Result = false;
			I = 0;
			int stop = RedirectCount - 1;
			if (stop >= I)
			{
				stop++;
				do
				{
					if (FRedirects[I].CheckTriggered(FField))
					{
						Result = true;
						redirectSequence = FRedirects[I].Sequence;
						break;
					}
					I++;
				}
				while ( !(I == stop));
			}
			return Result;
		}
		
		public void RemoveSequence(TFieldedTextSequence sequence)
		{
			int I;
			I = FRedirects.Count - 1;
			if (I >= 0)
			{
				do
				{
					if (object.Equals(FRedirects[I].Sequence, sequence))
					{
						RemoveRedirect(I);
					}
					I--;
				}
				while ( !(I == -1));
			}
		}
		
		/// <summary>
		/// stop is passed by reference so that handlers can set it. Nothing happens when no handler
		/// is attached.
		/// </summary>
		public void TriggerRedirectEvent(TFieldedTextSequence redirectSequence, ref bool stop)
		{
			if (FRedirectEvent != null)
			{
				FRedirectEvent(this, redirectSequence, ref stop);
			}
		}
		
		/// <summary>
		/// Holds a single delegate that the owner assigns, unlike RedirectEvent, which combines
		/// handlers. Both accessors lock on this instance.
		/// </summary>
		[Browsable(false)]
		public TFieldedTextRequireSequenceItemIndexEvent RequireIndexEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TFieldedTextRequireSequenceItemIndexEvent Result;
				Result = FRequireIndexEvent;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				FRequireIndexEvent = value;
			}
		}
		
		[Browsable(false)]
		public event TFieldedTextNotifySequenceRedirect RedirectEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				FRedirectEvent = Delegate.Combine(FRedirectEvent, value) as TFieldedTextNotifySequenceRedirect;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				FRedirectEvent = Delegate.Remove(FRedirectEvent, value) as TFieldedTextNotifySequenceRedirect;
			}
		}
		
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		
		public object FieldAddress(string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Forces the Sequence unit's class constructor to run first, so that its redirect type
		/// table is ready before CreateRedirect indexes it.
		/// </summary>
		static TFieldedTextSequenceItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Sequence).TypeHandle);
		}
		
		/// <summary>
		/// Pairs a loaded redirect with its XML element position and its explicit Index attribute,
		/// which is negative when absent, so LoadMeta can sort and then validate the redirects.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		private struct TIndexedRedirect : System.IComparable
		{
			public int ElementIndex;
			
			public int ExplicitIndex;
			
			public TFieldedTextSequenceRedirect Redirect;
			
			/// <summary>
			/// Throws if obj is not a TIndexedRedirect.
			/// </summary>
			public int CompareTo(object obj)
			{
				int Result;
				TIndexedRedirect Other;
				Other = (TIndexedRedirect) obj;
				Result = Torlanor.FieldedText.Units.BaseField.FieldedTextCompareIndexedElements(ElementIndex, ExplicitIndex, Other.ElementIndex, Other.ExplicitIndex);
				return Result;
			}
			static TIndexedRedirect()
			{
				RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Sequence).TypeHandle);
			}
		}
	}
	
}
