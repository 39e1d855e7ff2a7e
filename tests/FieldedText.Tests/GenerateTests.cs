/*
 * Generates text from rows of values through the fielded text's events and parses it back. It
 * covers delimited text with headings, quoting and six data types; fixed widths with padding,
 * truncation and null chars; sequence redirects; and a declaration with embedded meta.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torlanor.FieldedText;
using Xunit;

namespace FieldedText.Tests
{
	public class GenerateTests : FieldedTextFixture
	{
		/// <summary>
		/// Generates from rows of values (one per active item, null for Null), as the editor does:
		/// the RecordFieldsBegin handler stops after the last row, the value handler sets each field.
		/// </summary>
		static string Generate(TFieldedText ft, params object[][] rows)
		{
			// RecordCount counts the record about to be written, so with two rows, records 1 and 2
			// are written and the start of a third stops.
			ft.RecordFieldsBeginEvent += delegate (TFieldedText sender, ref bool stop) { stop = sender.RecordCount > rows.Length; };
			ft.FieldValueEvent += delegate (TFieldedText sender, TFieldedTextField field, ref bool stop)
			{
				Assert.True(sender.Generating);
				// ActiveItemIndex picks the value for the current item, so rows of different
				// lengths follow the sequence their first value selects.
				object value = rows[sender.RecordCount - 1][sender.ActiveItemIndex];
				if (value == null)
					field.Null = true;
				else
					field.AsObject = value;
			};
			StringWriter writer = new StringWriter();
			Assert.True(ft.Generate(writer));
			// Generating is true only while Generate runs.
			Assert.False(ft.Generating);
			return writer.ToString();
		}

		static void AssertParsesBack(string meta, string rootAttributes, string text, params object[][] rows)
		{
			AssertRows(rows, ParseRows(Load(meta, rootAttributes), text));
		}

		static void AssertRows(object[][] rows, List<List<object>> parsed)
		{
			Assert.Equal(rows.Length, parsed.Count);
			for (int i = 0; i < rows.Length; i++)
				Assert.Equal(rows[i], parsed[i]);
		}

		const string SixTypesMeta =
			"<Field Name=\"Name\" ValueQuotedType=\"Always\"/><Field Name=\"Active\" DataType=\"Boolean\"/>" +
			"<Field Name=\"Count\" DataType=\"Integer\" ValueQuotedType=\"Never\"/><Field Name=\"Ratio\" DataType=\"Float\" ValueWritePrefixSpace=\"True\"/>" +
			"<Field Name=\"When\" DataType=\"DateTime\" Format=\"yyyy-MM-dd\"/><Field Name=\"Amount\" DataType=\"Decimal\" ValueAlwaysWriteOptionalQuote=\"True\"/>";
		const string SixTypesRoot = "HeadingLineCount=\"1\" HeadingAlwaysWriteOptionalQuote=\"False\" EndOfLineAutoWriteType=\"Lf\"";

		[Fact]
		public void DelimitedTextWithHeadingsQuotingAndAllDataTypesParsesBack()
		{
			TFieldedText ft = Load(SixTypesMeta, SixTypesRoot);
			ft.FieldHeadingEvent += delegate (TFieldedText sender, TFieldedTextField field, ref bool stop)
			{
				// "Full, Name" contains the delimiter, so it is the only quoted heading.
				field.set_Headings(sender.HeadingLineIndex, field.Name == "Name" ? "Full, Name" : field.Name);
			};
			object[][] rows =
			{
				new object[] { "Smith, \"Jo\"", true, 42L, 1.5, new DateTime(2020, 3, 4), 12.34m },
				new object[] { null, false, -7L, 0.25, new DateTime(1999, 12, 31), 0.5m },
			};
			string text = Generate(ft, rows);

			// Name is always quoted with inner quotes doubled, but its null is written empty;
			// Ratio gets a leading space and Amount gets optional quotes.
			Assert.Equal(
				"\"Full, Name\",Active,Count,Ratio,When,Amount\n" +
				"\"Smith, \"\"Jo\"\"\",True,42, 1.5,2020-03-04,\"12.34\"\n" +
				",False,-7, 0.25,1999-12-31,\"0.5\"\n", text);
			Assert.Equal(2, ft.RecordCount);
			AssertParsesBack(SixTypesMeta, SixTypesRoot, text, rows);
		}

		const string FixedMeta =
			"<Field Name=\"Code\" FixedWidth=\"True\" Width=\"4\" ValuePadCharType=\"SpecifiedChar\" ValuePadChar=\".\"/>" +
			"<Field Name=\"Qty\" DataType=\"Integer\" FixedWidth=\"True\" Width=\"3\" ValuePadCharType=\"SpecifiedChar\" ValuePadAlignment=\"Right\" ValueNullChar=\"*\"/>" +
			"<Field Name=\"Tail\" FixedWidth=\"True\" Width=\"3\" ValuePadCharType=\"SpecifiedChar\" ValueTruncateType=\"Left\"/>";

		[Fact]
		public void FixedWidthTextPadsTruncatesAndRaisesForbiddenTruncation()
		{
			TFieldedText ft = Load(FixedMeta, "EndOfLineAutoWriteType=\"CrLf\"");
			string text = Generate(ft, new object[] { "ab", 12L, "abcdef" }, new object[] { "wxyz", null, "x" });

			// Code is padded with dots to 4, Qty right-aligned to 3, and Tail cut from the left to
			// "def". The null Qty fills its width with '*', and "x" is padded with spaces.
			Assert.Equal("ab.. 12def\r\nwxyz***x  \r\n", text);
			// Parsing returns the truncated "def", not the original value.
			AssertParsesBack(FixedMeta, "", text, new object[] { "ab", 12L, "def" }, new object[] { "wxyz", null, "x" });

			// a truncation the field's truncate type forbids raises the field's truncation error
			TFieldedText forbidding = Load(FixedMeta.Replace("\"Left\"", "\"Exception\""));
			EFieldedTextFieldTruncated error = Assert.Throws<EFieldedTextFieldTruncated>(() => Generate(forbidding, new object[] { "ab", 1L, "abcd" }));
			Assert.Equal("Tail", error.Field.Name);
			// Generating is cleared even when generation ends with an exception.
			Assert.False(forbidding.Generating);
		}

		[Fact]
		public void RecordsFollowTheSequenceThatRedirectsSelect()
		{
			TFieldedText ft = Load(SequencesMeta, "EndOfLineAutoWriteType=\"Lf\"");
			object[][] rows = { new object[] { "P", "Ann", 30L }, new object[] { "Q", 9.5m }, new object[] { "P", "Bob", 41L } };
			string text = Generate(ft, rows);

			// P rows carry three fields and Q rows two, each following its redirected sequence.
			Assert.Equal("P,Ann,30\nQ,9.5\nP,Bob,41\n", text);
			AssertParsesBack(SequencesMeta, "", text, rows);
		}

		[Fact]
		public void DeclarationWithEmbeddedMetaParsesBackWithoutMetaLoaded()
		{
			TFieldedText ft = Load("<Field Name=\"N\" DataType=\"Integer\"/><Field Name=\"S\"/>", "LineCommentChar=\"#\" EndOfLineType=\"Char\"");
			ft.Declared = true;
			ft.MetaReferenceType = TFieldedTextMetaReferenceType.ftmrEmbedded;
			object[][] rows = { new object[] { 5L, "a;b" }, new object[] { null, "c" } };
			string text = Generate(ft, rows);

			// The declaration line comes first, then the meta as comment lines.
			Assert.StartsWith("|>Fielded Text<| Version=\"0.9\" MetaEmbedded=\"True\"" + Environment.NewLine + "# <FieldedText", text);
			// Records end with ';', and "a;b" is quoted because it contains that char.
			Assert.EndsWith("</FieldedText>" + Environment.NewLine + "5,\"a;b\";,c;", text);
			TFieldedText reader = new TFieldedText();
			// A reader with no meta loaded takes it from the embedded copy.
			AssertRows(rows, ParseRows(reader, text));
			Assert.Equal(TFieldedTextMetaReferenceType.ftmrEmbedded, reader.MetaReferenceType);
		}
	}
}
