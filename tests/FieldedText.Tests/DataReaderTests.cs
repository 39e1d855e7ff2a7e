/*
 * Checks the data reader over a parsed fielded text. Each table of records sharing one sequence
 * shape is a result set, read with typed getters, nulls, ordinals and a schema, and a DataTable
 * can load from the reader.
 */
using System;
using System.Data;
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
				// Column 2 is the integer Age, read as a long.
				Assert.Equal(new object[] { "P", "Ann", 30L }, new object[] { reader.GetString(0), reader.GetValue(1), reader.GetInt64(2) });
				Assert.True(reader.Read());
				// Bob's empty Age reads as a database null.
				Assert.True(reader.IsDBNull(2));
				// the Q record starts a new table: Read stops, NextResult moves to it without losing it
				Assert.False(reader.Read());
				Assert.True(reader.NextResult());
				Assert.True(reader.Read());
				Assert.Equal(9.5m, reader.GetDecimal(3));
				object[] values = new object[2];
				// GetValues fills only as many values as the array holds, here 2 of the 4 fields.
				Assert.Equal(2, reader.GetValues(values));
				Assert.Equal("Q", values[0]);
				Assert.Equal("Price", reader.GetSchemaTable().Rows[3]["ColumnName"]);
				Assert.False(reader.Read());
				Assert.False(reader.NextResult());
			}
			// After the reader is disposed, the fielded text still parses.
			Assert.True(ft.Parse(new StringReader("P,Cy,1\n")));
		}

		[Fact]
		public void ReadsByIndexerAndBytesThenLoadsADataTable()
		{
			TFieldedText ft = Load("<Field Name=\"Name\"/><Field Name=\"Qty\" DataType=\"Integer\"/><Field Name=\"When\" DataType=\"DateTime\" Format=\"yyyy-MM-dd\"/>");
			ft.Open(new StringReader("Ann,3,2020-03-04\nBob,,2021-05-06\nCy,7,\n"));
			TFieldedTextDataReader reader = new TFieldedTextDataReader(ft);
			Assert.True(reader.Read());
			Assert.Equal(new object[] { "Ann", 3L }, new object[] { reader[0], reader["Qty"] });
			// A null buffer returns the field's byte length, which sizes the array; the name is
			// expected from byte 1 onwards.
			byte[] bytes = new byte[(int)reader.GetBytes(0, 0, null, 0, 0)];
			reader.GetBytes(0, 0, bytes, 0, bytes.Length);
			Assert.Equal("Ann", System.Text.Encoding.ASCII.GetString(bytes, 1, 3));
			DataTable table = new DataTable();
			// The Ann record was already read, so the table gets Bob and Cy: Bob's empty Qty and
			// Cy's empty When become DBNull.
			table.Load(reader);
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal(typeof(long), table.Columns["Qty"].DataType);
			Assert.Equal(DBNull.Value, table.Rows[0]["Qty"]);
			Assert.Equal(new DateTime(2021, 5, 6), table.Rows[0]["When"]);
			Assert.Equal(DBNull.Value, table.Rows[1]["When"]);
		}
	}
}
