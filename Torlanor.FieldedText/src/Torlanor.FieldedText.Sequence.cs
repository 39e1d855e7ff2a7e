/*
 * Holds two list wrappers and an exception type for fielded-text sequences. The redirect list is a
 * thin typed wrapper over the inner list of its base class. The sequence list keeps a chosen root
 * sequence and a culture. Inserting a sequence pushes that culture into it and subscribes three
 * handlers, through which the sequence asks for its own index, asks whether it is root, or sets
 * itself as root. Removing a sequence unsubscribes those handlers, tells each remaining sequence
 * to drop references to it, and picks a new root if the removed one was root.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace Torlanor.FieldedText {
	[TUnitName("Torlanor.FieldedText.Sequence")]
	public partial class TFieldedTextSequenceRedirects : CollectionBase {
		public TFieldedTextSequenceRedirect GetRedirects(int idx) {
			TFieldedTextSequenceRedirect result;
			// An index outside 0..Count-1 throws from the inner list; no range check is done here.
			result = (TFieldedTextSequenceRedirect)(InnerList[idx]);
			return result;
		}

		[IndexerName("Redirects")]
		[Browsable(false)]
		public TFieldedTextSequenceRedirect this[int idx] {
			get {
			TFieldedTextSequenceRedirect result;
			result = this.GetRedirects(idx);
			return result;
			}
		}

		public int Add(TFieldedTextSequenceRedirect redirect) {
			int result;
			result = InnerList.Add(redirect);
			return result;
		}

		public void Insert(int idx, TFieldedTextSequenceRedirect redirect) {
			InnerList.Insert(idx, redirect);
		}

		public void Delete(int idx) {
			InnerList.RemoveAt(idx);
		}

		public void Delete(TFieldedTextSequenceRedirect redirect) {
			// Walks from the last index down so a removal never shifts entries still to be
			// checked, and every entry equal to the redirect is removed, not only the first.
			int idx = this.List.Count - 1;
			if(idx >= 0) {
				do {
					if(System.Object.Equals(this[idx], redirect)) {
						this.Delete(idx);
					}
					idx--;
				} while(!(idx == -1));
			}
		}

		public int IndexOf(TFieldedTextSequenceRedirect redirect) {
			int result;
			result = InnerList.IndexOf(redirect);
			return result;
		}

		/// <summary>
		/// Removal happens before insertion, so newIndex counts positions in the list without the
		/// item; for example, moving index 0 to 2 in [A,B,C] gives [B,C,A].
		/// </summary>
		public void Move(int oldIndex, int newIndex) {
			TFieldedTextSequenceRedirect redirect;
			redirect = this[oldIndex];
			InnerList.RemoveAt(oldIndex);
			InnerList.Insert(newIndex, redirect);
		}
	}
}
namespace Torlanor.FieldedText {
	/// <summary>
	/// This is the exception class that is thrown by the TFieldedTextSequence family
	/// of components.
	/// </summary>
	[TUnitName("Torlanor.FieldedText.Sequence")]
	public partial class EFieldedTextSequence : EFieldedTextBase {
		/// <summary>
		/// Carries a FieldedText error code to the base exception alongside the message.
		/// </summary>
		public EFieldedTextSequence(string myMessage, TFieldedTextErrorCode myErrorCode, Exception innerException) : base(myMessage, myErrorCode, innerException) {
		}

		public EFieldedTextSequence(string myMessage, TFieldedTextErrorCode myErrorCode) : base(myMessage, myErrorCode) {
		}

		/// <summary>
		/// This is the constructor for exceptions in the FieldedText subsystem
		/// </summary>
		public EFieldedTextSequence() {
		}

		/// <summary>
		///  constructor for EFieldedTextSequence taking a message
		/// </summary>
		public EFieldedTextSequence(string message) : base(message) {
		}

		/// <summary>
		/// constructor for EFieldedTextSequence taking a message and an inner exception
		/// </summary>
		public EFieldedTextSequence(string message, Exception innerException) : base(message, innerException) {
		}
	}
}
namespace Torlanor.FieldedText {
	[TUnitName("Torlanor.FieldedText.Sequence")]
	public partial class TFieldedTextSequences : CollectionBase {
		/// <summary>
		/// Null until the first sequence is inserted, and again after Reset or after the last
		/// sequence is removed.
		/// </summary>
		private TFieldedTextSequence FRootSequence;
		private CultureInfo FCulture;

		/// <summary>
		/// A sequence that is not in this list trips the assertion in debug builds and gets -1.
		/// </summary>
		private int HandleSequenceRequireIndexEvent(TFieldedTextSequence sender) {
			int result;
			int index;
			index = this.IndexOf(sender);
			if(index < 0) {
				System.Diagnostics.Debug.Assert(false, "Assertion failure");
			}
			result = index;
			return result;
		}

		private bool HandleSequenceQueryIsRootEvent(TFieldedTextSequence sender) {
			bool result;
			result = System.Object.Equals(sender, this.FRootSequence);
			return result;
		}

		/// <summary>
		/// True always makes the sender root. False on the current root moves root to the first
		/// sequence only when the root is not already at index 0; otherwise the root is unchanged.
		/// </summary>
		private void HandleSequenceSetIsRootEvent(TFieldedTextSequence sender, bool value) {
			if(value) {
				this.FRootSequence = sender;
			}
			else if(System.Object.Equals(this.FRootSequence, sender) && this.RootIndex > 0) {
				this.FRootSequence = this[0];
			}
		}

		/// <summary>
		/// Tries Sequence1, Sequence2 and so on until IndexOf(string) finds no match; that lookup
		/// also matches ignoring case, so an existing "sequence1" also blocks "Sequence1".
		/// </summary>
		private string CalculateUniqueSequenceName() {
			string result;
			int number = 0;
			do {
				number++;
				result = "Sequence" + number.ToString(CultureInfo.InvariantCulture);
			} while(!(this.IndexOf(result) < 0));
			return result;
		}

		/// <summary>
		/// Add and the public Insert both go through here, which attaches culture and handlers; the
		/// first sequence inserted while there is no root becomes root.
		/// </summary>
		private void Insert(int idx, TFieldedTextSequence sequence) {
			InnerList.Insert(idx, sequence);
			sequence.SetCulture(FCulture);
			sequence.RequireIndexEvent += new TFieldedTextRequireSequenceIndexEvent(this.HandleSequenceRequireIndexEvent);
			sequence.QueryIsRootEvent += new TFieldedTextQueryIsRootEvent(this.HandleSequenceQueryIsRootEvent);
			sequence.SetIsRootEvent += new TFieldedTextSetIsRootEvent(this.HandleSequenceSetIsRootEvent);
			if(FRootSequence == null) {
				FRootSequence = sequence;
			}
		}

		private int GetRootIndex() {
			int result;
			result = this.IndexOf(FRootSequence);
			return result;
		}

		/// <summary>
		/// Rejects indexes outside 0..Count-1 before changing the root, leaving the old root in
		/// place.
		/// </summary>
		private void SetRootIndex(int Value) {
			if((Value < 0) || (Value >= this.Count)) {
				throw new EFieldedTextSequence("Sequence Index out of Range", TFieldedTextErrorCode.OptionSetUnknownHeaderSequenceName);
			}
			FRootSequence = this[Value];
		}

		public TFieldedTextSequences() {
			FCulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// The stored culture is also applied by Insert to sequences added later.
		/// </summary>
		public void SetCulture(CultureInfo Value) {
			int idx;
			FCulture = Value;
			int stop = this.Count - 1;
			idx = 0;
			// Stop is raised past the last index so the do-while covers 0..Count-1, and the loop
			// is skipped on an empty list.
			if(idx <= stop) {
				stop++;
				do {
					this[idx].SetCulture(Value);
					idx++;
				}while(!(idx == stop));
			}
		}

		public TFieldedTextSequence GetSequences(int idx) {
			TFieldedTextSequence result;
			// The as-cast yields null for a non-sequence entry instead of throwing, unlike the
			// redirect list's cast.
			result = InnerList[idx] as TFieldedTextSequence;
			return result;
		}

		[IndexerName("Sequences")]
		[Browsable(false)]
		public TFieldedTextSequence this[int idx] {
			get {
			TFieldedTextSequence result;
			result = this.GetSequences(idx);
			return result;
			}
		}

		[Browsable(false)]
		public int RootIndex {
			get {
			int result;
			result = this.GetRootIndex();
			return result;
			}
			set {
			this.SetRootIndex(value);
			}
		}

		[Browsable(false)]
		public TFieldedTextSequence Root {
			get {
			TFieldedTextSequence result;
			result = FRootSequence;
			return result;
			}
		}

		/// <summary>
		/// Two passes: an exact ordinal match first, then a case-insensitive match under the
		/// current culture, so an exact match wins over an earlier case variant; with names [seq,
		/// Seq], searching "Seq" returns 1, not 0. Returns -1 when neither pass matches.
		/// </summary>
		public int IndexOf(string name) {
			int result;
			int idx;
			int stop;
			result = -1;
			idx = 0;
			stop = this.Count - 1;
			if(stop >= idx) {
				stop++;
				do {
					if(string.CompareOrdinal(this[idx].Name, name) == 0) {
						result = idx;
						break;
					}
					idx++;
				} while(!(idx == stop));
			}
			if(result < 0) {
				idx = 0;
				stop = this.Count - 1;
				if(stop >= idx) {
					stop++;
					do {
						if(string.Compare(this[idx].Name, name, true, FCulture) == 0) {
							result = idx;
							break;
						}
						idx++;
					} while(!(idx == stop));
				}
			}
			return result;
		}

		public int IndexOf(TFieldedTextSequence sequence) {
			int result;
			result = InnerList.IndexOf(sequence);
			return result;
		}

		/// <summary>
		/// The name is used as given, with no uniqueness check, unlike Insert(int).
		/// </summary>
		public int Add(string name) {
			int result;
			TFieldedTextSequence seq;
			seq = new TFieldedTextSequence();
			seq.Name = name;
			result = this.Add(seq);
			return result;
		}

		public int Add(TFieldedTextSequence sequence) {
			int result;
			this.Insert(this.Count, sequence);
			// Count - 1 is the new position because the sequence was inserted at the old Count.
			result = this.Count - 1;
			return result;
		}

		/// <summary>
		/// Returns the new sequence rather than its index, and gives it a generated unique name.
		/// </summary>
		public TFieldedTextSequence Insert(int idx) {
			TFieldedTextSequence result;
			string name;
			name = this.CalculateUniqueSequenceName();
			result = new TFieldedTextSequence();
			result.Name = name;
			this.Insert(idx, result);
			return result;
		}

		/// <summary>
		/// Handlers are detached before the sequence leaves the list, then every remaining sequence
		/// drops its references to it; if it was root, root falls to the new first sequence, or
		/// null when the list is now empty.
		/// </summary>
		public void Remove(int idx) {
			TFieldedTextSequence removedSequence;
			removedSequence = this[idx];
			removedSequence.RequireIndexEvent -= new TFieldedTextRequireSequenceIndexEvent(this.HandleSequenceRequireIndexEvent);
			removedSequence.QueryIsRootEvent -= new TFieldedTextQueryIsRootEvent(this.HandleSequenceQueryIsRootEvent);
			removedSequence.SetIsRootEvent -= new TFieldedTextSetIsRootEvent(this.HandleSequenceSetIsRootEvent);
			InnerList.RemoveAt(idx);
			int stop = this.Count - 1;
			int seqIdx = 0;
			if(stop >= seqIdx) {
				stop++;
				do {
					this[seqIdx].RemoveSequence(removedSequence);
					seqIdx++;
				} while(!(seqIdx == stop));
			}
			if(System.Object.Equals(removedSequence, FRootSequence)) {
				if(this.Count > 0) {
					FRootSequence = this[0];
				}
				else {
					FRootSequence = null;
				}
			}
		}

		/// <summary>
		/// The root is held by reference, so RootIndex follows the moved sequence without any
		/// update here.
		/// </summary>
		public void Move(int oldIndex, int newIndex) {
			TFieldedTextSequence sequence;
			sequence = this[oldIndex];
			InnerList.RemoveAt(oldIndex);
			InnerList.Insert(newIndex, sequence);
		}

		/// <summary>
		/// Root and culture return to their constructor state.
		/// </summary>
		public void Reset() {
			this.Clear();
			FRootSequence = null;
			this.SetCulture(CultureInfo.InvariantCulture);
		}

		/// <summary>
		///    <para>
		///      This procedure will remove any references to TFieldedTextField components in
		///      all sub-sequences
		///    </para>
		///    <para>
		///      It should be called by any owning component in its destructor
		///    </para>
		/// </summary>
		public void RemoveField(TFieldedTextField field) {
			// Forwards the removal to each sequence in turn; on an empty list nothing happens.
			int stop = this.Count - 1;
			int seqIdx = 0;
			if(stop >= seqIdx) {
				stop++;
				do {
					this[seqIdx].RemoveField(field);
					seqIdx++;
				} while(!(seqIdx == stop));
			}
		}
	}
}
