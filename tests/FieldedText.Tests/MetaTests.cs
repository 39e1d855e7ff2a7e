/*
 * Tests for loading, saving and resetting FieldedText meta. SampleMeta is loaded from a file, a
 * stream, a TextReader, an XmlReader, an XmlDocument and a file URL. The layout from the file load
 * is the baseline, and every other form must save to the same string through Meta. Other tests
 * write meta to a file and a TextWriter and load it back, and check that malformed meta fails with
 * a meta-load error and a readable MetaLoadErrorDescription.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Torlanor.FieldedText;
using Xunit;

namespace FieldedText.Tests
{
	/// <summary>
	/// Builds on FieldedTextFixture, which supplies TempFile; TempFile returns a path that can be
	/// opened and loaded.
	/// </summary>
	public class MetaTests : FieldedTextFixture
	{
		/// <summary>
		/// Six data types with non-default properties, three sequences (the root not first) with
		/// items, field indices and redirects of four types, two substitutions.
		/// </summary>
		const string SampleMeta =
			"<FieldedText Culture=\"en-GB\" CharEncoding=\"us-ascii\" EndOfLineType=\"Char\" EndOfLineChar=\"|\" QuoteChar=\"'\" DelimiterChar=\";\"" +
			" IgnoreBlankLines=\"False\" HeadingLineCount=\"2\" MainHeadingLineIndex=\"1\" HeadingQuotedType=\"Always\" HeadingPadChar=\"_\"" +
			" NewIntegerFieldFormat=\"N0\" NewDateTimeFieldStyles=\"AllowInnerWhite\" NewBooleanFieldStyles=\"IgnoreCase\">" +
			"<Substitution Token=\"n\" Type=\"AutoEndOfLine\"/><Substitution Token=\"t\" Value=\"TAB\"/>" +
			"<Field Name=\"Code\" Id=\"7\" FixedWidth=\"True\" Width=\"3\" ValueQuotedType=\"Never\" Headings=\"C,'Code, X'\" HeadingQuotedType=\"Optional\"/>" +
			"<Field Name=\"Flag\" DataType=\"Boolean\" TrueText=\"Y\" FalseText=\"N\" Styles=\"IgnoreCase\" ValueTruncateType=\"Exception\"/>" +
			"<Field Name=\"Qty\" DataType=\"Integer\" Format=\"D4\" Styles=\"AllowLeadingSign\" ValuePadAlignment=\"Right\" ValuePadChar=\"0\"/>" +
			"<Field Name=\"Ratio\" DataType=\"Float\" Format=\"F2\" HeadingConstraint=\"NameConstant\"/>" +
			"<Field Name=\"When\" DataType=\"DateTime\" Format=\"yyyy-MM-dd\" Styles=\"AllowWhiteSpaces\"/>" +
			"<Field Name=\"Amount\" DataType=\"Decimal\" Constant=\"True\" Value=\"12.5\" ValueNullChar=\"*\"/>" +
			"<Sequence Name=\"A\" FieldIndices=\"2,3\"/>" +
			"<Sequence Name=\"Main\" Root=\"True\"><Item FieldIndex=\"0\"><Redirect SequenceName=\"A\" Value=\"X\"/>" +
			"<Redirect Type=\"CaseInsensitiveString\" SequenceName=\"B\" Value=\"y\"/></Item>" +
			"<Item FieldIndex=\"1\"><Redirect SequenceName=\"B\" Value=\"True\"/></Item></Sequence>" +
			"<Sequence Name=\"B\"><Item FieldIndex=\"4\"><Redirect Type=\"Date\" SequenceName=\"A\" Value=\"2020-01-02T00:00:00.0000000\"/></Item>" +
			"<Item FieldIndex=\"5\"/></Sequence></FieldedText>";

		/// <summary>The meta as SaveMeta writes it with design-only meta and no explicit indices.</summary>
		static string Meta(TFieldedText ft)
		{
			// Two layouts are compared as the strings this returns, so a property that SaveMeta
			// leaves out is not covered by those string checks.
			return ft.SaveMeta(true, false);
		}

		[Fact]
		public void LoadMetaFromEveryFormGivesTheSameLayout()
		{
			// The file load is the baseline: its saved meta becomes expected, and the five other
			// load forms below must match it.
			string path = TempFile(SampleMeta);
			TFieldedText ft = new TFieldedText();
			Assert.True(ft.LoadMeta(path));
			string expected = Meta(ft);

			// SubstitutionsEnabled is expected to be true although the sample has no such
			// attribute, once its two Substitution elements are loaded.
			Assert.Equal(new object[] { "en-GB", "us-ascii", TFieldedTextEndOfLineType.ftetChar, '|', '\'', ';', false, 2, 1, TFieldedTextFieldQuotedType.ftqtAlways, '_', "N0", 2, true },
				new object[] { ft.CultureName, ft.CharEncodingName, ft.EndOfLineType, ft.EndOfLineChar, ft.QuoteChar, ft.DelimiterChar, ft.IgnoreBlankLines, ft.HeadingLineCount, ft.MainHeadingLineIndex, ft.HeadingQuotedType, ft.HeadingPadChar, ft.NewIntegerFieldFormat, ft.SubstitutionCount, ft.SubstitutionsEnabled });
			// The first substitution has a Type and no Value, and the second has a Value and no
			// Type, so both forms are read.
			Assert.Equal(TFieldedTextSubstitutionType.ftsbAutoEndOfLine, ft.get_SubstitutionType(0));
			Assert.Equal("TAB", ft.get_SubstitutionValue(1));

			Assert.Equal(6, ft.FieldCount);
			Assert.Equal(new[] { TFieldedTextFieldDataType.ftdtString, TFieldedTextFieldDataType.ftdtBoolean, TFieldedTextFieldDataType.ftdtInteger, TFieldedTextFieldDataType.ftdtFloat, TFieldedTextFieldDataType.ftdtDateTime, TFieldedTextFieldDataType.ftdtDecimal },
				new[] { ft[0].DataType, ft[1].DataType, ft[2].DataType, ft[3].DataType, ft[4].DataType, ft[5].DataType });
			// Headings "C,'Code, X'" is split at each comma with no quote handling, so heading 1
			// keeps its quote as "'Code". HeadingPadChar '_' is not set on the field and comes
			// from the FieldedText element.
			Assert.Equal(new object[] { 7, true, 3, TFieldedTextFieldQuotedType.ftqtNever, "C", "'Code", TFieldedTextFieldQuotedType.ftqtOptional, '_' },
				new object[] { ft[0].Id, ft[0].FixedWidth, ft[0].Width, ft[0].ValueQuotedType, ft[0].get_Headings(0), ft[0].get_Headings(1), ft[0].HeadingQuotedType, ft[0].HeadingPadChar });
			Assert.Equal("Y", ((TFieldedTextField_Boolean) ft[1]).TrueText);
			Assert.Equal(System.Globalization.NumberStyles.AllowLeadingSign, ((TFieldedTextField_Number) ft[2]).Styles);
			Assert.Equal("F2", ((TFieldedTextField_Number) ft[3]).Format);
			// loaded date-time styles lose the leading and trailing white-space flags, as assigned ones do
			Assert.Equal(System.Globalization.DateTimeStyles.AllowInnerWhite, ((TFieldedTextField_DateTime) ft[4]).Styles);
			// The Amount field is Constant, so it returns 12.5 from its Value attribute without
			// any text being parsed.
			Assert.Equal(12.5m, ft[5].AsDecimal);

			Assert.Equal(3, ft.SequenceCount);
			Assert.Equal("Main", ft.RootSequence.Name);
			TFieldedTextSequenceItem item = ft.RootSequence[0];
			// A redirect with no Type on the string field reads back as ExactString.
			Assert.Equal(new object[] { TFieldedTextSequenceRedirectType.ftrtExactString, "A", TFieldedTextSequenceRedirectType.ftrtCaseInsensitiveString, "B" },
				new object[] { item[0].Type, item[0].Sequence.Name, item[1].Type, item[1].Sequence.Name });
			// Here the redirect also has no Type, but it sits on the Boolean field and reads back
			// as Boolean, so the default follows the field's data type.
			Assert.Equal(TFieldedTextSequenceRedirectType.ftrtBoolean, ft.RootSequence[1][0].Type);
			// Sequences keep their document order (A, Main, B), so index 2 is B, whose date
			// redirect has a round-trip date-time Value.
			Assert.Equal(TFieldedTextSequenceRedirectType.ftrtDate, ft.get_Sequences(2)[0][0].Type);
			// FieldIndices "2,3" on sequence A becomes one item each for Qty and Ratio.
			Assert.Equal(new[] { "Qty", "Ratio" }, new[] { ft.get_Sequences(0)[0].Field.Name, ft.get_Sequences(0)[1].Field.Name });

			using (FileStream stream = File.OpenRead(path))
			{
				TFieldedText fromStream = new TFieldedText();
				Assert.True(fromStream.LoadMeta(stream));
				Assert.Equal(expected, Meta(fromStream));
			}
			TFieldedText fromTextReader = new TFieldedText();
			Assert.True(fromTextReader.LoadMeta(new StringReader(SampleMeta)));
			Assert.Equal(expected, Meta(fromTextReader));
			TFieldedText fromXmlReader = new TFieldedText();
			Assert.True(fromXmlReader.LoadMeta(XmlReader.Create(new StringReader(SampleMeta))));
			Assert.Equal(expected, Meta(fromXmlReader));
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(SampleMeta);
			TFieldedText fromDocument = new TFieldedText();
			Assert.True(fromDocument.LoadMeta(doc));
			Assert.Equal(expected, Meta(fromDocument));
			TFieldedText fromUrl = new TFieldedText();
			// The temp path is turned into a file URI, so the URL path is tested without any
			// network.
			Assert.True(fromUrl.LoadMetaFromUrl(new Uri(path).AbsoluteUri));
			Assert.Equal(expected, Meta(fromUrl));
		}

		[Fact]
		public void SavedMetaLoadsBackEqual()
		{
			TFieldedText ft = new TFieldedText();
			Assert.True(ft.LoadMeta(new StringReader(SampleMeta)));
			string expected = Meta(ft);
			string path = TempFile("");
			// This save includes explicit indices, while expected was written without them; both
			// must still load to the same layout.
			ft.SaveMeta(path, true, true);
			TFieldedText fromFile = new TFieldedText();
			Assert.True(fromFile.LoadMeta(path));
			Assert.Equal(expected, Meta(fromFile));

			// Substitutions are saved once each, and a root sequence that is not first keeps Root.
			XmlDocument saved = new XmlDocument();
			// The saved string is parsed as XML so that element counts and attributes can be
			// checked directly.
			saved.LoadXml(expected);
			Assert.Equal(2, saved.DocumentElement.GetElementsByTagName("Substitution").Count);
			// Element 1 is Main because the sample's sequence order is kept, and it must keep
			// Root="True" since it is not first.
			Assert.Equal("True", ((XmlElement) saved.DocumentElement.GetElementsByTagName("Sequence")[1]).GetAttribute("Root"));

			StringWriter writer = new StringWriter();
			ft.SaveMeta(writer, true, true);
			TFieldedText fromWriter = new TFieldedText();
			Assert.True(fromWriter.LoadMeta(new StringReader(writer.ToString())));
			Assert.Equal(expected, Meta(fromWriter));

			// Without design-only meta the New* settings are left out and load back as defaults.
			TFieldedText withoutDesignOnly = new TFieldedText();
			// SaveMeta(false) leaves out the design-only New* settings, so NewIntegerFieldFormat
			// loads back as its default and not as "N0".
			Assert.True(withoutDesignOnly.LoadMeta(new StringReader(ft.SaveMeta(false))));
			Assert.Equal(TFieldedText.DefaultNewIntegerFieldFormat, withoutDesignOnly.NewIntegerFieldFormat);
			// Apart from the design-only settings nothing is lost: a second save of the reloaded
			// layout gives the same string.
			Assert.Equal(ft.SaveMeta(false), withoutDesignOnly.SaveMeta(false));
		}

		[Fact]
		public void ResetMetaPropertiesGivesTheDefaultLayout()
		{
			TFieldedText ft = new TFieldedText();
			Assert.True(ft.LoadMeta(new StringReader(SampleMeta)));
			// After the reset, the loaded layout must save exactly like a new, empty TFieldedText.
			ft.ResetMetaProperties();
			Assert.Equal(Meta(new TFieldedText()), Meta(ft));
			// The reset clears fields, sequences, substitutions and the culture name, and sets the
			// encoding to UTF-8.
			Assert.Equal(new object[] { 0, 0, 0, "", TFieldedText.DefaultHeadingAlwaysWriteOptionalQuote, Encoding.UTF8.WebName },
				new object[] { ft.FieldCount, ft.SequenceCount, ft.SubstitutionCount, ft.CultureName, ft.HeadingAlwaysWriteOptionalQuote, ft.CharEncodingName });
		}

		[Fact]
		public void MalformedMetaIsAMetaLoadError()
		{
			TFieldedText ft = new TFieldedText();
			// DataType is checked per field, and the description names the field by its index (0)
			// because the element has no Name.
			EFieldedText error = Assert.Throws<EFieldedText>(() => ft.LoadMeta(new StringReader("<FieldedText><Field DataType=\"Bogus\"/></FieldedText>")));
			Assert.Equal(TFieldedTextErrorCode.ftecMetaLoad, error.ErrorCode);
			Assert.Equal("Field (0) has invalid DataType: Bogus", ft.MetaLoadErrorDescription);

			// The Field element is never closed, so the XML cannot be read and the description
			// starts with "Invalid Meta XML".
			Assert.Throws<EFieldedText>(() => ft.LoadMeta(TempFile("<FieldedText><Field Name=\"A\"></FieldedText>")));
			Assert.StartsWith("Invalid Meta XML", ft.MetaLoadErrorDescription);
			// With no fields defined, any FieldIndex is out of range, and the description names
			// the sequence, the item and the bad index.
			Assert.Throws<EFieldedText>(() => ft.LoadMeta(new StringReader("<FieldedText><Sequence Name=\"S\"><Item FieldIndex=\"0\"/></Sequence></FieldedText>")));
			Assert.Equal("Sequence (S) Item (0) Field Index out of range: 0", ft.MetaLoadErrorDescription);
		}
	}
}
