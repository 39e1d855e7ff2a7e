using System;
using System.IO;
using Torlanor.FieldedText;
using Xunit;

namespace FieldedText.Tests
{
	public class DataReaderTests : FieldedTextFixture
	{
		[Fact]
		public void ReadsTwoTablesOfTypedValues()
		{
			TFieldedText ft = Load(SequencesMeta);
			ft.Open(new StringReader("P,Ann,30\nP,Bob,\nQ,9.5\n"));
			using (TFieldedTextDataReader reader = new TFieldedTextDataReader(ft))
			{
				Assert.Equal(4, reader.FieldCount);
				Assert.Equal(2, reader.GetOrdinal("Age"));
				Assert.Equal("Age", reader.GetName(2));
				Assert.Equal(typeof(string), reader.GetFieldType(1));
				Assert.True(reader.Read());
				Assert.Equal(new object[] { "P", "Ann", 30L }, new object[] { reader.GetString(0), reader.GetValue(1), reader.GetInt64(2) });
				Assert.True(reader.Read());
				Assert.True(reader.IsDBNull(2));
				// the Q record starts a new table: Read stops, NextResult moves to it without losing it
				Assert.False(reader.Read());
				Assert.True(reader.NextResult());
				Assert.True(reader.Read());
				Assert.Equal(9.5m, reader.GetDecimal(3));
				object[] values = new object[2];
				Assert.Equal(2, reader.GetValues(values));
				Assert.Equal("Q", values[0]);
				Assert.Equal("Price", reader.GetSchemaTable().Rows[3]["ColumnName"]);
				Assert.False(reader.Read());
				Assert.False(reader.NextResult());
			}
			Assert.True(ft.Parse(new StringReader("P,Cy,1\n")));
		}
	}
}
