/*
 * Defines exceptions for fielded-text errors that carry an error code and, optionally, the field
 * involved, plus a typed collection of fields. The collection gives each inserted field a callback
 * that reports the field's current position, and takes it back on removal or clear, so a field can
 * ask for its index without holding the list. Name lookup first tries an exact ordinal match and
 * then a case-insensitive match using the collection's culture. Each class's static constructor
 * forces the BaseField unit's class constructor to run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using Borland.Delphi;

using System.Collections.Generic;
using System.Globalization;

namespace Torlanor.FieldedText
{
	[TUnitName("Torlanor.FieldedText.BaseField")]
	public partial class EFieldedTextField : EFieldedTextBase
	{
		/// <summary>
		/// Stays null when the exception is built through a constructor without a field argument.
		/// </summary>
		private TFieldedTextField FField;
		public EFieldedTextField(String myMessage, TFieldedTextField myField, TFieldedTextErrorCode myErrorCode, Exception innerException) : base(myMessage, myErrorCode, innerException)
		{
			FField = myField;
		}

		public EFieldedTextField(String myMessage, TFieldedTextField myField, TFieldedTextErrorCode myErrorCode) : base(myMessage, myErrorCode, null)
		{
			FField = myField;
		}


		[Browsable(false)]
		public TFieldedTextField Field
		{
			get
			{
				TFieldedTextField result;
				result = FField;
				return result;
			}
		}

		static EFieldedTextField()
		{
			// Makes sure the unit's static initialization has run before this type is used.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
		}

		public EFieldedTextField(String myMessage, TFieldedTextErrorCode myErrorCode, Exception innerException) : base(myMessage, myErrorCode, innerException)
		{
		}

		public EFieldedTextField(String myMessage, TFieldedTextErrorCode myErrorCode) : base(myMessage, myErrorCode)
		{
		}

		public EFieldedTextField()
		{
		}

		public EFieldedTextField(String message) : base(message)
		{
		}

		public EFieldedTextField(String message, Exception innerException) : base(message, innerException)
		{
		}
	}

	[TUnitName("Torlanor.FieldedText.BaseField")]
	public partial class EFieldedTextBase : Exception
	{
		private TFieldedTextErrorCode FErrorCode;
		public EFieldedTextBase(String myMessage, TFieldedTextErrorCode myErrorCode, Exception innerException) : base(myMessage, innerException)
		{
			FErrorCode = myErrorCode;
		}

		public EFieldedTextBase(String myMessage, TFieldedTextErrorCode myErrorCode) : base(myMessage, null)
		{
			FErrorCode = myErrorCode;
		}

		[Browsable(false)]
		public TFieldedTextErrorCode ErrorCode
		{
			get
			{
				TFieldedTextErrorCode result;
				result = FErrorCode;
				return result;
			}
		}

		static EFieldedTextBase()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
		}

		public EFieldedTextBase()
		{
		}

		public EFieldedTextBase(String message) : base(message)
		{
		}

		public EFieldedTextBase(String message, Exception innerException) : base(message, innerException)
		{
		}
	}

	[TUnitName("Torlanor.FieldedText.BaseField")]
	public partial class TFieldedTextFields : CollectionBase
	{
		/// <summary>
		/// Culture used by the case-insensitive name comparisons in IndexOf(String) and
		/// GetNameCount.
		/// </summary>
		protected CultureInfo FCulture;
		/// <summary>
		/// Delegate target given to each inserted field. It looks the field up by reference, so the
		/// index stays correct after inserts, removes and Move, and it returns -1 if the field is
		/// not present.
		/// </summary>
		private int HandleRequireIndexEvent(TFieldedTextField field)
		{
			int result;
			result = IndexOf(field);
			return result;
		}

		/// <summary>
		/// Gives -1 for an empty collection, so a loop up to HighIndex runs zero times.
		/// </summary>
		private int GetHighIndex()
		{
			int result;
			result = Count - 1;
			return result;
		}

		/// <summary>
		/// Runs before the item leaves the list; detaching the callback means a removed field no
		/// longer reports a position in this collection.
		/// </summary>
		protected override void OnRemove(int index, Object value)
		{
			((TFieldedTextField)value).set_RequireIndexEvent(null);
		}

		/// <summary>
		/// Add and Insert both go through List, so this hook fires for each. It runs after
		/// insertion, so the callback's lookup can find the field.
		/// </summary>
		protected override void OnInsertComplete(int index, Object value)
		{
			((TFieldedTextField)value).set_RequireIndexEvent(new TFieldedTextRequireFieldIndexEvent(HandleRequireIndexEvent));
		}

		/// <summary>
		/// Runs before the list is emptied, so every field is still reachable and can be detached.
		/// </summary>
		protected override void OnClear()
		{
			for (int idx = 0; idx <= List.Count - 1; idx++)
			{
				this[idx].set_RequireIndexEvent(null);
			}
		}

		public TFieldedTextField GetFields(int idx)
		{
			TFieldedTextField result;
			// Out-of-range idx throws; an item that is not a field yields null through the 'as'
			// cast.
			result = this.InnerList[idx] as TFieldedTextField;
			return result;
		}

		[IndexerName("Fields")]
		[Browsable(false)]
		public TFieldedTextField this[int idx]
		{
			get
			{
				return GetFields(idx);
			}
		}

		[Browsable(false)]
		public int HighIndex
		{
			get
			{
				int result;
				result = GetHighIndex();
				return result;
			}
		}

		/// <summary>
		/// An exact match wins over a case-insensitive one. With fields "id" and "ID",
		/// IndexOf("ID") returns 1, while IndexOf("Id") returns 0 from the second pass. Returns -1
		/// when the list is empty or nothing matches.
		/// </summary>
		public int IndexOf(String name)
		{
			int result, idx;
			result = -1;
			if (List.Count > 0)
			{
				for (idx = 0; idx <= List.Count - 1; idx++)
				{
					if (String.CompareOrdinal(this[idx].Name, name) == 0)
					{
						result = idx;
						break;
					}
				}
				if (result < 0)
				{
					for (idx = 0; idx <= List.Count - 1; idx++)
					{
						if (String.Compare(this[idx].Name, name, true, FCulture) == 0)
						{
							result = idx;
							break;
						}
					}
				}
			}

			return result;
		}

		public int IndexOf(TFieldedTextField field)
		{
			int result;
			result = InnerList.IndexOf(field);
			return result;
		}

		/// <summary>
		/// Compares case-insensitively, so fields "Id" and "ID" give a count of 2 for "id".
		/// </summary>
		public int GetNameCount(String name)
		{
			int result, idx;
			result = 0;
			if (List.Count > 0)
			{
				for (idx = 0; idx <= List.Count - 1; idx++)
				{
					if (String.Compare(this[idx].Name, name, true, FCulture) == 0)
					{
						++(result);
					}
				}
			}

			return result;
		}

		public int Add(TFieldedTextField field)
		{
			int result;
			result = List.Add(field);
			return result;
		}

		public void Insert(int idx, TFieldedTextField field)
		{
			List.Insert(idx, field);
		}

		/// <summary>
		/// Works on InnerList, so the remove and insert hooks don't fire and the field keeps its
		/// callback. newIndex applies after the removal: moving 0 to 2 in [a,b,c] gives [b,c,a].
		/// </summary>
		public void Move(int oldIndex, int newIndex)
		{
			TFieldedTextField field;
			field = this[oldIndex];
			InnerList.RemoveAt(oldIndex);
			InnerList.Insert(newIndex, field);
		}

		static TFieldedTextFields()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
		}
	}
}
