using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

using Borland.Delphi;

namespace Torlanor.FieldedText
{
	/// <summary>The fields a TFieldedText owns.</summary>
	[TUnitName("Torlanor.FieldedText.Main")]
	public class TMasterFields : TFieldedTextFields
	{
		public TMasterFields()
		{
			FCulture = CultureInfo.InvariantCulture;
		}

		public void SetCulture(CultureInfo Value)
		{
			FCulture = Value;
		}

		/// <summary>Checks every field can be parsed, as text or as bytes; throws if one cannot.</summary>
		public void CheckAll(bool binary)
		{
			int idx;
			for (idx = 0; idx < Count; idx++)
			{
				this[idx].CheckField(binary);
			}
		}

		static TMasterFields()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
		}
	}

	/// <summary>
	/// The sequences invoked in the current record, in order. The first is the root.
	/// </summary>
	[TUnitName("Torlanor.FieldedText.Main")]
	public class TInvokedSequences
	{
		private List<TFieldedTextSequence> FSequences;

		public TInvokedSequences()
		{
			FSequences = new List<TFieldedTextSequence>();
		}

		public int Count
		{
			get { return FSequences.Count; }
		}

		public TFieldedTextSequence this[int idx]
		{
			get { return FSequences[idx]; }
		}

		/// <summary>True while only the root sequence has been invoked.</summary>
		public bool OneOnly
		{
			get { return FSequences.Count <= 1; }
		}

		public void Add(int startIdx, TFieldedTextSequence sequence)
		{
			FSequences.Add(sequence);
		}

		public void Clear()
		{
			FSequences.Clear();
		}

		public void ResetRoot(TFieldedTextSequence rootSequence)
		{
			Clear();
			Add(0, rootSequence);
		}

		static TInvokedSequences()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
		}
	}

	/// <summary>The version given in a declaration line.</summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TDeclaredVersion
	{
		public string AsString;
		public int VersionMajor;
		public int VersionMinor;

		public void Reset()
		{
			AsString = "";
			VersionMajor = 0;
			VersionMinor = 0;
		}
	}

	/// <summary>The name and value parameters of a declaration line, in order.</summary>
	[TUnitName("Torlanor.FieldedText.Main")]
	public class TDeclaredParametersCollection
	{
		private List<string> FNames;
		private List<string> FValues;

		public TDeclaredParametersCollection()
		{
			FNames = new List<string>();
			FValues = new List<string>();
		}

		public void Add(string name, string value)
		{
			FNames.Add(name);
			FValues.Add(value);
		}

		public void Clear()
		{
			FNames.Clear();
			FValues.Clear();
		}

		static TDeclaredParametersCollection()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.Main).TypeHandle);
		}
	}

	/// <summary>
	/// Lists as comma separated text: integers, as in a sequence's FieldIndices, and strings, as in
	/// a field's headings. A string holding a separator or quote, or with spaces at an end, is
	/// quoted, with its quotes doubled.
	/// </summary>
	[TUnitName("Torlanor.FieldedText.BaseField")]
	public partial class TCommaText
	{
		public const char Separator = ',';
		public const char QuoteChar = '"';
		public const string DefaultSeparatorChars = ",";

		/// <summary>The separator sets the editor validates with.</summary>
		public static class Constants
		{
			public const string Standard = DefaultSeparatorChars;
		}

		/// <summary>The strings joined by the first separator char.</summary>
		public static string From(string separatorChars, string[] values)
		{
			StringBuilder builder = new StringBuilder();
			int valueCount = values != null ? values.Length : 0;
			for (int idx = 0; idx < valueCount; idx++)
			{
				string value = values[idx] ?? "";
				if (idx > 0)
				{
					builder.Append(separatorChars[0]);
				}
				if (value.IndexOfAny(separatorChars.ToCharArray()) >= 0 || value.IndexOf(QuoteChar) >= 0 || value.Trim() != value)
				{
					builder.Append(QuoteChar);
					builder.Append(value.Replace(QuoteChar.ToString(), new string(QuoteChar, 2)));
					builder.Append(QuoteChar);
				}
				else
				{
					builder.Append(value);
				}
			}
			return builder.ToString();
		}

		/// <summary>The strings in comma text; empty text gives none. Never fails.</summary>
		public static string[] ToStringArray(string separatorChars, string text)
		{
			string[] values;
			string errorDescription;
			TryToStringArray(separatorChars, text, false, out values, out errorDescription);
			return values;
		}

		/// <summary>
		/// True when the text is well formed: each quoted string closed, and followed by nothing but
		/// spaces before the next separator.
		/// </summary>
		public static bool StrictValidate(string separatorChars, string text, out string errorDescription)
		{
			string[] values;
			return TryToStringArray(separatorChars, text, true, out values, out errorDescription);
		}

		private static bool TryToStringArray(string separatorChars, string text, bool strict, out string[] values, out string errorDescription)
		{
			System.Collections.Generic.List<string> valueList = new System.Collections.Generic.List<string>();
			bool result = true;
			errorDescription = "";
			text = text ?? "";
			if (text.Length > 0)
			{
				StringBuilder value = new StringBuilder();
				bool inQuotes = false;
				bool afterQuotes = false;
				int idx = 0;
				while (idx < text.Length)
				{
					char ch = text[idx];
					if (inQuotes)
					{
						if (ch != QuoteChar)
						{
							value.Append(ch);
						}
						else if (idx + 1 < text.Length && text[idx + 1] == QuoteChar)
						{
							value.Append(ch);
							idx++;
						}
						else
						{
							inQuotes = false;
							afterQuotes = true;
						}
					}
					else if (separatorChars.IndexOf(ch) >= 0)
					{
						valueList.Add(value.ToString());
						value.Length = 0;
						afterQuotes = false;
					}
					else if (ch == QuoteChar && !afterQuotes && value.ToString().Trim().Length == 0)
					{
						value.Length = 0;
						inQuotes = true;
					}
					else if (afterQuotes)
					{
						if (ch != ' ' && result)
						{
							result = false;
							errorDescription = "Text after closing quote at position " + idx.ToString(CultureInfo.InvariantCulture);
						}
					}
					else
					{
						value.Append(ch);
					}
					idx++;
				}
				if (inQuotes)
				{
					result = false;
					errorDescription = "Missing closing quote";
				}
				valueList.Add(value.ToString());
			}
			values = valueList.ToArray();
			return result || !strict;
		}

		/// <summary>
		/// Reads the integers in comma separated text; spaces around each are allowed and empty
		/// text is an empty list. On failure errorDescription names the bad entry.
		/// </summary>
		public static bool To(k Self, string text, out int[] values, out string errorDescription)
		{
			bool result = true;
			errorDescription = "";
			if (text.Trim().Length == 0)
			{
				values = new int[0];
			}
			else
			{
				string[] texts = text.Split(Separator);
				values = new int[texts.Length];
				for (int idx = 0; idx < texts.Length; idx++)
				{
					if (!int.TryParse(texts[idx].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[idx]))
					{
						errorDescription = "Invalid Integer: " + texts[idx];
						result = false;
						break;
					}
				}
			}
			return result;
		}

		public static string From(k Self, int[] values)
		{
			StringBuilder builder = new StringBuilder();
			int valueCount = values != null ? values.Length : 0;
			for (int idx = 0; idx < valueCount; idx++)
			{
				if (idx > 0)
				{
					builder.Append(Separator);
				}
				builder.Append(values[idx].ToString(CultureInfo.InvariantCulture));
			}
			return builder.ToString();
		}

		/// <summary>Class reference of TCommaText; its single instance is k.bw.</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class k : Borland.Delphi.__na21253d601aa31a4612b438b
		{
			public static k bw;

			static k()
			{
				k.bw = new TCommaText.k();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCommaText).TypeHandle);
			}

			public k()
			{
				FInstanceTypeHandle = typeof(TCommaText).TypeHandle;
			}
		}

		static TCommaText()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FieldedText.Units.BaseField).TypeHandle);
		}
	}

	/// <summary>The pull reader over a TFieldedText, beyond IDataReader.</summary>
	public interface IFieldedTextDataReader : System.Data.IDataReader
	{
		bool AutoNextResult { get; set; }
		TFieldedText FieldedText { get; }
	}

	[TUnitName("Torlanor.FieldedText.Main")]
	public class EFieldedTextDataReader : EFieldedTextBase
	{
		public EFieldedTextDataReader(string message) : base(message, TFieldedTextErrorCode.ftecOperation)
		{
		}
	}
}
