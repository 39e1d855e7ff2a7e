/*
 * Parsing tests for TFieldedText. Each test loads meta through the fixture's Load, parses text
 * with ParseRows, ParseFromUrl or Parse, and checks the typed values returned. ParseEvent handlers
 * record positions, count events or stop the parse. ErrorEvent handlers collect error codes so
 * that parsing goes on; without a handler the error is thrown. The last tests read a declaration
 * line whose meta is embedded in comment lines or kept in a separate meta file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torlanor.FieldedText;
using Xunit;

namespace FieldedText.Tests
{
	public class ParseTests : FieldedTextFixture
	{
		/// <summary>
		/// One field per data type, in a fixed order, so each parsed row lines up with the expected
		/// object arrays; When has an explicit date format.
		/// </summary>
		const string SixTypesMeta =
			"<Field Name=\"Name\"/><Field Name=\"Active\" DataType=\"Boolean\"/><Field Name=\"Count\" DataType=\"Integer\"/>" +
			"<Field Name=\"Ratio\" DataType=\"Float\"/><Field Name=\"When\" DataType=\"DateTime\" Format=\"yyyy-MM-dd\"/>" +
			"<Field Name=\"Amount\" DataType=\"Decimal\"/>";

		[Fact]
		public void DelimitedTextWithHeadingQuotesCommentAndAllDataTypes()
		{
			TFieldedText ft = Load(SixTypesMeta, "HeadingLineCount=\"1\" LineCommentChar=\"#\"");
			List<long> lineStarts = new List<long>();
			List<long> cellSpans = new List<long>();
			// Records the start of every line, plus the start and length of the first field of the
			// first data record, skipping heading lines.
			ft.ParseEvent += delegate (TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop)
			{
				if (eventType == TFieldedTextParseEventType.ftpeLineStart)
					lineStarts.Add(sender.Position);
				else if (eventType == TFieldedTextParseEventType.ftpeFieldParsed && sender.RecordCount == 1 && sender.ActiveItemIndex == 0 && !sender.InHeadingLine)
					cellSpans.AddRange(new long[] { sender.CurrentFieldStartPosition, sender.CurrentFieldLength });
			};
			// Line starts are 0, 37 (heading 35 chars plus CRLF), 53 (the comment line is 14 plus
			// 2) and 100 (the record line is 45 plus 2). The quoted name with its leading space
			// spans 16 chars from 53, while the value drops that space and the doubled quotes.
			string text = "Name,Active,Count,Ratio,When,Amount\r\n# a, \"comment\"\r\n \"Smith, \"\"Jo\"\"\",True,42,1.5,2020-03-04,12.34\r\nPlain,False,-7,0.25,1999-12-31,0.5";
			List<List<object>> rows = ParseRows(ft, text);

			Assert.Equal("Amount", ft[5].get_Headings(0));
			Assert.Equal(new object[] { "Smith, \"Jo\"", true, 42L, 1.5, new DateTime(2020, 3, 4), 12.34m }, rows[0]);
			Assert.Equal(new object[] { "Plain", false, -7L, 0.25, new DateTime(1999, 12, 31), 0.5m }, rows[1]);
			Assert.Equal(new long[] { 0, 37, 53, 100 }, lineStarts);
			Assert.Equal(new long[] { 53, 16 }, cellSpans);
			// LineCount includes the heading and comment lines, while RecordCount counts only the
			// two data records.
			Assert.Equal(new[] { 4, 2, 1 }, new[] { ft.LineCount, ft.RecordCount, ft.TableCount });
		}

		[Fact]
		public void FixedWidthTextWithPaddingAndNullField()
		{
			// Code is padded with '.', which is stripped from "ab..". For Qty, "***" made of the
			// null char gives null, while "012" parses to 12.
			TFieldedText ft = Load(
				"<Field Name=\"Code\" FixedWidth=\"True\" Width=\"4\" ValuePadCharType=\"SpecifiedChar\" ValuePadChar=\".\"/>" +
				"<Field Name=\"Qty\" DataType=\"Integer\" FixedWidth=\"True\" Width=\"3\" ValueNullChar=\"*\"/>");
			List<List<object>> rows = ParseRows(ft, "ab..012\ncd..***\n");

			Assert.Equal(new object[] { "ab", 12L }, rows[0]);
			Assert.Equal(new object[] { "cd", null }, rows[1]);
		}

		[Fact]
		public void BytesGiveANullNumberOrDateTimeFieldItsValue()
		{
			TFieldedText ft = Load(SixTypesMeta);
			// decimal.GetBits gives four 32-bit ints, 16 bytes, which are copied into the byte
			// array for the Decimal field.
			byte[] amount = new byte[16];
			Buffer.BlockCopy(decimal.GetBits(12.34m), 0, amount, 0, 16);
			// Each value is given as the bytes of its binary form: Int64, double, DateTime ticks
			// and decimal bits. The fields hold no parsed text before this call.
			ft[2].ParseBytes(BitConverter.GetBytes(42L));
			ft[3].ParseBytes(BitConverter.GetBytes(1.5));
			ft[4].ParseBytes(BitConverter.GetBytes(new DateTime(2020, 3, 4).Ticks));
			ft[5].ParseBytes(amount);

			Assert.Equal(new object[] { 42L, 1.5, new DateTime(2020, 3, 4), 12.34m }, new[] { ft[2].AsObject, ft[3].AsObject, ft[4].AsObject, ft[5].AsObject });
		}

		[Fact]
		public void RecordsSwitchSequenceThroughRedirects()
		{
			TFieldedText ft = Load(SequencesMeta);
			// The P records have three values and the Q record has two, so the sequence followed
			// depends on the first value.
			List<List<object>> rows = ParseRows(ft, "P,Ann,30\nP,Bob,41\nQ,9.5\n");

			Assert.Equal(new object[] { "P", "Ann", 30L }, rows[0]);
			Assert.Equal(new object[] { "Q", 9.5m }, rows[2]);
			// a record whose sequences differ from the record before starts a new table
			Assert.Equal(2, ft.TableCount);
		}

		[Fact]
		public void ParseFromUrlCountsAndLimitsLines()
		{
			// Three one-line records; the trailing newline does not add a fourth record.
			string path = TempFile("1\n2\n3\n");
			TFieldedText ft = Load("<Field Name=\"N\" DataType=\"Integer\"/>");
			int events = 0;
			ft.ParseEvent += delegate (TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop) { events++; };

			Assert.True(ft.ParseFromUrl(new Uri(path).AbsoluteUri));
			Assert.Equal(3, ft.RecordCount);
			// After the parse the field holds the value of the last record, 3.
			Assert.Equal(3L, ft[0].AsInt64);
			events = 0;
			// A limit of 2 stops after two lines, and with true as the second argument the handler
			// counted no events.
			Assert.True(ft.ParseFromUrl(new Uri(path).AbsoluteUri, true, 2));
			Assert.Equal(new[] { 2, 2, 0 }, new[] { ft.LineCount, ft.RecordCount, events });
		}

		[Fact]
		public void ErrorsReachErrorEventAndHandlerCanStop()
		{
			// a bad integer: ErrorEvent gets the field and code; parsing goes on
			TFieldedText ft = Load("<Field Name=\"A\"/><Field Name=\"B\" DataType=\"Integer\"/>");
			List<string> errors = new List<string>();
			ft.ErrorEvent += delegate (TFieldedText sender, TFieldedTextErrorCode code, TFieldedTextField field)
			{
				errors.Add(code + ":" + (field == null ? "" : field.Name) + ":" + sender.LineCount);
			};
			// The returned rows are unused; errors are checked through the handler.
			ParseRows(ft, "x,1x\ny,2\nz\n", false);
			Assert.Equal(new[] { TFieldedTextErrorCode.ftecInvalidFormat + ":B:1", TFieldedTextErrorCode.ftecParse + ":B:3" }, errors);
			Assert.Equal(3, ft.RecordCount);

			// without an ErrorEvent handler the error is thrown
			TFieldedText thrower = Load("<Field Name=\"B\" DataType=\"Integer\"/>");
			// With no ErrorEvent handler the same bad integer throws EFieldedTextField out of
			// Parse.
			Assert.Throws<EFieldedTextField>(() => thrower.Parse(new StringReader("1x")));

			// a short fixed width line
			TFieldedText fixedFt = Load("<Field Name=\"C\" FixedWidth=\"True\" Width=\"4\"/>");
			errors.Clear();
			fixedFt.ErrorEvent += delegate (TFieldedText sender, TFieldedTextErrorCode code, TFieldedTextField field) { errors.Add(code + ":" + field.Name); };
			ParseRows(fixedFt, "abcd\nab\n", false);
			// Only the two-char line "ab" reports an error; "abcd" fills the width of 4 exactly.
			Assert.Equal(new[] { TFieldedTextErrorCode.etecBadFixedWidthField + ":C" }, errors);

			// a handler's stop ends the parse
			TFieldedText stopper = Load("<Field Name=\"N\"/>");
			// Setting stop once RecordCount reaches 2 ends the parse, so "c" and "d" are never
			// counted.
			stopper.ParseEvent += delegate (TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop) { stop = sender.RecordCount == 2; };
			stopper.Parse(new StringReader("a\nb\nc\nd\n"));
			Assert.Equal(2, stopper.RecordCount);
		}

		const string Declaration = "|>Fielded Text<| Version=\"0.9\" ";

		[Fact]
		public void EmbeddedMetaIsLoadedFromTheText()
		{
			StringWriter meta = new StringWriter();
			// The meta is saved with LineCommentChar '#', so the lines written with the "#  "
			// prefix below are comment lines.
			Load("<Field Name=\"N\" DataType=\"Integer\"/>", "LineCommentChar=\"#\"").SaveMeta(meta);
			string text = Declaration + "MetaEmbedded=\"True\"\r\n";
			foreach (string metaLine in meta.ToString().Split('\n'))
				text += "#  " + metaLine.TrimEnd('\r') + "\r\n";
			text += "5\r\n6\r\n";
			TFieldedText ft = new TFieldedText();
			bool metaLoaded = false;
			ft.ParseEvent += delegate (TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop)
			{
				metaLoaded |= eventType == TFieldedTextParseEventType.ftpeEmbeddedMetaLoaded;
			};
			List<List<object>> rows = ParseRows(ft, text);

			// ftpeEmbeddedMetaLoaded must have been raised, and the declaration line must have set
			// Declared.
			Assert.True(metaLoaded && ft.Declared);
			Assert.Equal(TFieldedTextMetaReferenceType.ftmrEmbedded, ft.MetaReferenceType);
			// The embedded meta defines one Integer field, so the second record "6" gives 6.
			Assert.Equal(new object[] { 6L }, rows[1]);
		}

		[Fact]
		public void DeclaredMetaFileIsLoadedAndBadDeclarationGivesError()
		{
			string path = TempFile("");
			Load("<Field Name=\"A\"/><Field Name=\"B\" DataType=\"Integer\"/>").SaveMeta(path, true, false);
			TFieldedText ft = new TFieldedText();
			// The declaration names the meta file, and that meta is loaded before the line "x,7"
			// is parsed.
			List<List<object>> rows = ParseRows(ft, Declaration + "MetaFile=\"" + path + "\"\nx,7\n");
			Assert.Equal(new object[] { "x", 7L }, rows[0]);
			Assert.Equal(path, ft.MetaReference);

			TFieldedText bad = new TFieldedText();
			TFieldedTextErrorCode errorCode = TFieldedTextErrorCode.ftecNone;
			bad.ErrorEvent += delegate (TFieldedText sender, TFieldedTextErrorCode code, TFieldedTextField field) { errorCode = code; };
			// "x" cannot be read as a major version number, so the declaration fails and the
			// handler gets ftecDeclaration.
			ParseRows(bad, "|>Fielded Text<| Version=\"x.9\"\n", false);
			Assert.Equal(TFieldedTextErrorCode.ftecDeclaration, errorCode);
			Assert.Equal("Version: Invalid Major Version number", bad.DeclarationErrorDescription);

			// The same instance is reused; a missing meta file now reports ftecMetaLoad with a
			// non-empty description.
			ParseRows(bad, Declaration + "MetaFile=\"" + path + ".missing\"\n", false);
			Assert.Equal(TFieldedTextErrorCode.ftecMetaLoad, errorCode);
			Assert.NotEqual("", bad.MetaLoadErrorDescription);
		}
	}
}
