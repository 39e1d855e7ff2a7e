using System;
using System.Collections.Generic;
using System.IO;
using Torlanor.FieldedText;
using Xunit;

namespace FieldedText.Tests
{
	/// <summary>What the library tests share: a layout from its XML, a parse that collects the records' values, temp files deleted with the test.</summary>
	public abstract class FieldedTextFixture : IDisposable
	{
		private readonly List<string> FFiles = new List<string>();

		internal const string SequencesMeta =
			"<Field Name=\"Kind\"/><Field Name=\"Name\"/><Field Name=\"Age\" DataType=\"Integer\"/><Field Name=\"Price\" DataType=\"Decimal\"/>" +
			"<Sequence Name=\"Root\"><Item FieldIndex=\"0\"><Redirect Type=\"Date\" SequenceName=\"Q\" Value=\"2000-01-01T00:00:00.0000000\"/><Redirect SequenceName=\"P\" Value=\"P\"/><Redirect SequenceName=\"Q\" Value=\"Q\"/></Item></Sequence>" +
			"<Sequence Name=\"P\" FieldIndices=\"1,2\"/><Sequence Name=\"Q\" FieldIndices=\"3\"/>";

		internal static TFieldedText Load(string fieldsXml, string rootAttributes = "")
		{
			TFieldedText ft = new TFieldedText();
			Assert.True(ft.LoadMeta(new StringReader("<FieldedText " + rootAttributes + ">" + fieldsXml + "</FieldedText>")));
			return ft;
		}

		/// <summary>Parses text and returns each record's field values (by AsObject, null for Null).</summary>
		internal static List<List<object>> ParseRows(TFieldedText ft, string text, bool expectedResult = true)
		{
			List<List<object>> rows = new List<List<object>>();
			ft.ParseEvent += delegate (TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop)
			{
				if (eventType == TFieldedTextParseEventType.ftpeNewRecord)
					rows.Add(new List<object>());
				else if (eventType == TFieldedTextParseEventType.ftpeFieldParsed && !sender.InHeadingLine)
					rows[rows.Count - 1].Add(sender.CurrentField.Null ? null : sender.CurrentField.AsObject);
			};
			Assert.Equal(expectedResult, ft.Parse(new StringReader(text)));
			return rows;
		}

		/// <summary>A new temp file holding text, deleted with the test.</summary>
		protected string TempFile(string text)
		{
			string path = Path.Combine(Path.GetTempPath(), "FieldedTextTests" + Guid.NewGuid().ToString("N") + ".ftm");
			File.WriteAllText(path, text);
			FFiles.Add(path);
			return path;
		}

		public void Dispose()
		{
			foreach (string path in FFiles)
				File.Delete(path);
		}
	}
}
