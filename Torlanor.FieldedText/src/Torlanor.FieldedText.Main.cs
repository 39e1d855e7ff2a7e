/*
 * Serialises a substitution as attributes of an XML element: a single-character token maps either
 * to a literal string or to a special substitution type. A forward-only data reader exposes a
 * TFieldedText through the System.Data.IDataReader interfaces. Each field getter reads the current
 * record of the wrapped TFieldedText. Read and NextResult drive ReadRecord through a small state
 * machine, so that table boundaries in the file become separate result sets. Setting
 * AutoNextResult instead runs all the tables together as one result set.
 */
using System;
using System.Globalization;
using Borland.Delphi;
using System.Xml;

namespace Torlanor.FieldedText
{
  [TUnitName("Torlanor.FieldedText.Main")]
  public struct TFieldedTextSubstitution
  {
    /// <summary>
    /// Attribute names that LoadMeta reads and SaveMeta writes on the substitution element.
    /// </summary>
    public const string MetaTag_SubstitutionType = "Type";
    public const string MetaTag_Token = "Token";
    public const string MetaTag_Value = "Value";
    /// <summary>
    /// XML spellings of the substitution types. TryXmlValueToSubstitutionType matches these
    /// case-insensitively after trimming the input.
    /// </summary>
    public const string XmlValue_ftsbString = "String";
    public const string XmlValue_ftsbAutoEndOfLine = "AutoEndOfLine";
    public const string XmlValue_ftsbXmlCharLessThan = "XmlCharLT";
    public const string XmlValue_ftsbXmlCharGreaterThan = "XmlCharGT";
    public const string XmlValue_ftsbXmlCharAmpersand = "XmlCharAmp";
    public const string XmlValue_ftsbXmlCharApostrophe = "XmlCharApos";
    public const string XmlValue_ftsbXmlCharQuotationMark = "XmlCharQuot";
    /// <summary>
    /// Assumed when the Type attribute is absent, and returned through the out parameter when
    /// parsing fails.
    /// </summary>
    public const TFieldedTextSubstitutionType DefaultSubstitutionType = TFieldedTextSubstitutionType.ftsbString;

    /// <summary>
    /// Value is only read and written when Type is ftsbString. For the other types it is kept
    /// empty.
    /// </summary>
    public TFieldedTextSubstitutionType Type;
    public char Token;
    public string Value;

    public TFieldedTextSubstitution(char myToken, string myValue)
    {
      Token = myToken;
      Type = TFieldedTextSubstitutionType.ftsbString;
      Value = myValue;
    }

    /// <summary>
    /// For non-string types; Value is set to an empty string because the type alone decides the
    /// replacement.
    /// </summary>
    public TFieldedTextSubstitution(char myToken, TFieldedTextSubstitutionType myType)
    {
      Token = myToken;
      Type = myType;
      Value = "";
    }

    /// <summary>
    /// Throws an internal-error EFieldedText for any enum value not listed here, for example an
    /// integer cast to the enum.
    /// </summary>
    public string SubstitutionTypeToXmlValue(TFieldedTextSubstitutionType aValue)
    {
      string result;
      switch (aValue)
      {
        case TFieldedTextSubstitutionType.ftsbString: result = XmlValue_ftsbString; break;
        case TFieldedTextSubstitutionType.ftsbAutoEndOfLine: result = XmlValue_ftsbAutoEndOfLine; break;
        case TFieldedTextSubstitutionType.ftsbXmlCharLessThan: result = XmlValue_ftsbXmlCharLessThan; break;
        case TFieldedTextSubstitutionType.ftsbXmlCharGreaterThan: result = XmlValue_ftsbXmlCharGreaterThan; break;
        case TFieldedTextSubstitutionType.ftsbXmlCharAmpersand: result = XmlValue_ftsbXmlCharAmpersand; break;
        case TFieldedTextSubstitutionType.ftsbXmlCharApostrophe: result = XmlValue_ftsbXmlCharApostrophe; break;
        case TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark: result = XmlValue_ftsbXmlCharQuotationMark; break;
        default:
          throw new EFieldedText("Unknown Substitution Type: " + aValue.ToString(), TFieldedTextErrorCode.ftecInternalError);
      }
      return result;
    }

    /// <summary>
    /// Walks the enum from ftsbString up to ftsbXmlCharQuotationMark and compares each XML spelling
    /// with the input. For example, " xmlcharamp " trims to a case-insensitive match of
    /// "XmlCharAmp" and yields ftsbXmlCharAmpersand. When nothing matches, it returns false and
    /// leaves the out value at the default type.
    /// </summary>
    public bool TryXmlValueToSubstitutionType(string aValue, out TFieldedTextSubstitutionType substitutionTypeResult)
    {
      bool result;
      TFieldedTextSubstitutionType substitutionType;
      result = false;
      substitutionTypeResult = DefaultSubstitutionType;
      for (substitutionType = TFieldedTextSubstitutionType.ftsbString; substitutionType <= TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark; substitutionType++)
      {
        if (string.Compare(SubstitutionTypeToXmlValue(substitutionType), aValue.Trim(), true, CultureInfo.InvariantCulture) == 0)
        {
          substitutionTypeResult = substitutionType;
          result = true;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Fills this struct from the element and returns true when errorDescription stays empty. Token
    /// must be exactly one character. A missing Type attribute means ftsbString. On failure the
    /// fields can be partly updated, because Token is assigned before the type is checked.
    /// </summary>
    public bool LoadMeta(XmlElement element, out string errorDescription)
    {
      string attributeValue;
      TFieldedTextSubstitutionType substitutionType;

      errorDescription = "";
      if (!element.HasAttribute(MetaTag_Token))
      {
        errorDescription = "Substitution is missing token";
      }
      else
      {
        attributeValue = element.GetAttribute(MetaTag_Token);
        // Guards against a null attribute value. For example, a Token of "ab" has length 2 and is
        // rejected, and the struct's fields are left untouched.
        if (((attributeValue != null) ? attributeValue.Length : 0) != 1)
        {
          errorDescription = "Invalid Length of Substitution token: " + attributeValue;
        }
        else
        {
          Token = attributeValue[0];
          if (!element.HasAttribute(MetaTag_SubstitutionType))
          {
            Type = TFieldedTextSubstitutionType.ftsbString;
          }
          else
          {
            attributeValue = element.GetAttribute(MetaTag_SubstitutionType);
            if (TryXmlValueToSubstitutionType(attributeValue, out substitutionType))
              Type = substitutionType;
            else
              errorDescription = "Invalid Substitution Type: " + attributeValue;
          }

          // Value is taken from the element only when parsing has succeeded so far, the type is
          // ftsbString and the attribute exists. In every other case it is reset to empty, so an
          // earlier Value never survives a reload.
          if ((errorDescription == "") && (Type == TFieldedTextSubstitutionType.ftsbString) && element.HasAttribute(MetaTag_Value))
            Value = element.GetAttribute(MetaTag_Value);
          else
            Value = "";
        }
      }
      return errorDescription == "";
    }

    /// <summary>
    /// Mirrors LoadMeta. Type is omitted for ftsbString because LoadMeta defaults to it, and Value
    /// is written only for that type.
    /// </summary>
    public void SaveMeta(XmlElement element)
    {
      element.SetAttribute(MetaTag_Token, Token.ToString());
      if (Type != TFieldedTextSubstitutionType.ftsbString)
        element.SetAttribute(MetaTag_SubstitutionType, SubstitutionTypeToXmlValue(Type));
      if (Type == TFieldedTextSubstitutionType.ftsbString)
        element.SetAttribute(MetaTag_Value, Value);
    }
  }

  [TUnitName("Torlanor.FieldedText.Main")]
  public class TFieldedTextDataReader : IDisposable, IFieldedTextDataReader, System.Data.IDataRecord, System.Data.IDataReader
  {
    /// <summary>
    /// rsNextTableReady means ReadRecord has already reported a new table. The next Read then
    /// returns true without reading again, so the record that opened the table is served.
    /// rsNoMoreRecords is final.
    /// </summary>
    enum TReadState : byte { rsInTable, rsNextTableReady, rsNoMoreRecords }

    TFieldedText FFieldedText;
    bool FAutoNextResult;
    TReadState FReadState;

    /// <summary>
    /// IndexOutOfRangeException is what IDataRecord callers expect for a bad ordinal.
    /// </summary>
    void CheckFieldIndex(int fieldIdx)
    {
    if ((fieldIdx < 0) || (fieldIdx >= FieldCount)) throw new IndexOutOfRangeException("TFieldedTextDataReader Exception");
    }

    public void Dispose()
    {
    Close();
    }

    public int FieldCount
    {
      get
      {
        int result;
        result = FFieldedText.FieldCount;
        return result;
      }
    }

    public object this[int fieldIdx]
    {
      get
      {
        object result;
        CheckFieldIndex(fieldIdx);
        result = FFieldedText[fieldIdx].AsObject;
        return result;
      }
    }

    /// <summary>
    /// The name goes through GetOrdinal. A result outside 0..FieldCount-1 ends in
    /// IndexOutOfRangeException from CheckFieldIndex.
    /// </summary>
    public object this[string fieldName]
    {
      get
      {
        object result;
        result = this[GetOrdinal(fieldName)];
        return result;
      }
    }

    public bool GetBoolean(int fieldIdx)
    {
      bool result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsBoolean;
    return result;
    }

    /// <summary>
    /// Unsupported types throw EFieldedTextDataReader instead of converting the field value.
    /// </summary>
    public byte GetByte(int fieldIdx)
    {
    throw new EFieldedTextDataReader("Byte not supported");
    }


    /// <summary>
    /// With a null buffer it returns the field's total byte length. Otherwise it copies the smaller
    /// of length and the bytes left after fieldOffset. For example, a 10-byte field with
    /// fieldOffset 4 and length 8 leaves 6 bytes remaining, so 6 are copied and 6 is returned.
    /// </summary>
    public long GetBytes(int fieldIdx, long fieldOffset, byte[] buffer, int bufferOffset, int length)
    {
      long result;
    int fieldLength;
    byte[] values;
    int fieldBytesRemaining;

    CheckFieldIndex(fieldIdx);

    values = FFieldedText[fieldIdx].AsBytes;
    fieldLength = values.Length;
    if (buffer == null)
    {
      result = fieldLength;
    }
    else
    {
      fieldBytesRemaining = (int)(fieldLength - fieldOffset);
      if (length <= fieldBytesRemaining) result = length;
      else result = fieldBytesRemaining;
      Array.Copy(values, fieldOffset, buffer, bufferOffset, result);
    }
    return result;
    }

    public char GetChar(int fieldIdx)
    {
    throw new EFieldedTextDataReader("Char not supported");
    }

    public long GetChars(int fieldIdx, long fieldOffset, char[] buffer, int bufferOffset, int length)
    {
    throw new EFieldedTextDataReader("Chars not supported");
    }

    /// <summary>
    /// Validates the index but always returns null, since no field holds a nested reader.
    /// </summary>
    public System.Data.IDataReader GetData(int fieldIdx)
    {
      System.Data.IDataReader result;
    CheckFieldIndex(fieldIdx);
    result = null;
    return result;
    }

    public string GetDataTypeName(int fieldIdx)
    {
      string result;
    result = FFieldedText[fieldIdx].DataTypeName;
    return result;
    }

    public DateTime GetDateTime(int fieldIdx)
    {
    DateTime result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsDateTime;
    return result;
    }

    public decimal GetDecimal(int fieldIdx)
    {
    decimal result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsDecimal;
    return result;
    }

    public double GetDouble(int fieldIdx)
    {
    double result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsDouble;
    return result;
    }

    public Type GetFieldType(int fieldIdx)
    {
    Type result;
    result = FFieldedText[fieldIdx].ValueType;
    return result;
    }

    public float GetFloat(int fieldIdx)
    {
    throw new EFieldedTextDataReader("Float not supported");
    }

    public Guid GetGuid(int fieldIdx)
    {
    throw new EFieldedTextDataReader("Guid not supported");
    }

    public short GetInt16(int fieldIdx)
    {
    throw new EFieldedTextDataReader("Int16 not supported");
    }

    public int GetInt32(int fieldIdx)
    {
    int result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsInt32;
    return result;
    }

    public long GetInt64(int fieldIdx)
    {
    long result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsInt64;
    return result;
    }

    public string GetName(int fieldIdx)
    {
    string result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].Name;
    return result;
    }

    public int GetOrdinal(string fieldName)
    {
    int result;
    result = FFieldedText.IndexOfField(fieldName);
    return result;
    }

    public string GetString(int fieldIdx)
    {
    string result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsString;
    return result;
    }

    public object GetValue(int fieldIdx)
    {
    object result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].AsObject;
    return result;
    }

    /// <summary>
    /// Copies min(FieldCount, values.Length) field values, treating a null array as length 0. For
    /// example, with FieldCount 5 and an array of 3, loopMax becomes 2, so slots 0 to 2 are filled
    /// and 3 is returned. With a null array, loopMax is -1, the loop is skipped and 0 is returned.
    /// </summary>
    public int GetValues(object[] values)
    {
    int result, i, loopMax;
    if (FieldCount > ((values != null) ? values.Length : 0)) loopMax = (values != null) ? values.Length : 0;
    else loopMax = FieldCount;
    i = 0;
    loopMax--;
    if (loopMax >= i)
    {
      do
      {
	values[i] = FFieldedText[i].AsObject;
	i++;
      }
      while (!(i == loopMax+1));
    }
    // loopMax was decremented before the loop, so adding 1 gives the number of values copied.
    result = loopMax + 1;
    return result;
    }

    public bool IsDBNull(int fieldIdx)
    {
    bool result;
    CheckFieldIndex(fieldIdx);
    result = FFieldedText[fieldIdx].Null;
    return result;
    }

    /// <summary>
    /// Always 0, because records are not nested.
    /// </summary>
    public int Depth
    {
      get
      {
        int result;
        result = 0;
        return result;
      }
    }

    /// <summary>
    /// Closed is represented only by FFieldedText being null, which Close sets.
    /// </summary>
    public bool IsClosed
    {
      get
      {
        bool result;
        result = (FFieldedText == null);
        return result;
      }
    }

    /// <summary>
    /// -1 follows the IDataReader convention for a reader that changes no data.
    /// </summary>
    public int RecordsAffected
    {
      get
      {
        int result;
        result = -1;
        return result;
      }
    }

    /// <summary>
    /// A second call does nothing. The wrapped TFieldedText is closed here as well, so the reader
    /// owns it.
    /// </summary>
    public void Close()
    {
    if (!IsClosed)
    {
      FFieldedText.Close();
      FFieldedText = null;
    }
    }

    /// <summary>
    /// One row per field: ColumnName, ColumnOrdinal, DataType, AllowDBNull and ColumnSize (the width
    /// of a fixed-width field, else -1), the columns DataTable.Load reads.
    /// </summary>
    public System.Data.DataTable GetSchemaTable()
    {
      System.Data.DataTable result;
    int i;
    result = new System.Data.DataTable("SchemaTable");
    result.Columns.Add("ColumnName", typeof(string));
    result.Columns.Add("ColumnOrdinal", typeof(int));
    result.Columns.Add("DataType", typeof(Type));
    result.Columns.Add("AllowDBNull", typeof(bool));
    result.Columns.Add("ColumnSize", typeof(int));
    for (i = 0; i < FieldCount; i++)
      result.Rows.Add(GetName(i), i, GetFieldType(i), true, FFieldedText[i].FixedWidth ? FFieldedText[i].Width : -1);
    return result;
    }


    /// <summary>
    /// From rsInTable, it discards the rest of the current table and stops at the next boundary.
    /// From rsNextTableReady, it returns true without reading. From rsNoMoreRecords, it returns
    /// false. Once it returns true, the state is rsNextTableReady, so the following Read serves the
    /// new table's first record.
    /// </summary>
    public bool NextResult()
    {
    bool result;
    if (FReadState == TReadState.rsInTable)
      do
      {
	// Reads forward until a table boundary or end of file, skipping any records left in the
	// current table. A boundary already pending is kept, so its first record is not lost.
	switch (FFieldedText.ReadRecord())
	{
	  case TFieldedTextReadRecordResult.ftrrSameTable: break;
	  case TFieldedTextReadRecordResult.ftrrNewTable: FReadState = TReadState.rsNextTableReady; break;
	  case TFieldedTextReadRecordResult.ftrrNoMoreRecords: FReadState = TReadState.rsNoMoreRecords; break;
	  default: System.Diagnostics.Debug.Assert(false); break;
	}
      }
      while (!((FReadState == TReadState.rsNextTableReady) || (FReadState == TReadState.rsNoMoreRecords)));

    switch (FReadState)
    {
      case TReadState.rsInTable:
      case TReadState.rsNextTableReady: result = true; break;
      case TReadState.rsNoMoreRecords: result = false; break;
      default: System.Diagnostics.Debug.Assert(false); result = false; break;
    }
    return result;
    }

    /// <summary>
    /// In rsInTable, each call reads one record. On a new table with AutoNextResult off, it returns
    /// false and parks in rsNextTableReady. A later NextResult, or even another Read, then resumes
    /// with that table's first record.
    /// </summary>
    public bool Read()
    {
    bool result;
    switch (FReadState)
    {
      case TReadState.rsNextTableReady:
      {
	result = true;
	FReadState = TReadState.rsInTable;
	break;
      }
      case TReadState.rsNoMoreRecords:
      {
	result = false;
	break;
      }
      case TReadState.rsInTable:
      {
	switch (FFieldedText.ReadRecord())
	{
	  case TFieldedTextReadRecordResult.ftrrSameTable:
	  {
	    result = true;
	    break;
	  }
	  case TFieldedTextReadRecordResult.ftrrNewTable:
	  {
	    // With AutoNextResult on, the boundary is ignored and the state stays rsInTable, so every
	    // table is read as one result set.
	    if (FAutoNextResult) result = true;
	    else
	    {
	      FReadState = TReadState.rsNextTableReady;
	      result = false;
	    }
	    break;
	  }
	  case TFieldedTextReadRecordResult.ftrrNoMoreRecords:
	  {
	    FReadState = TReadState.rsNoMoreRecords;
	    result = false;
	    break;
	  }
	  default:
	  {
	    System.Diagnostics.Debug.Assert(false);
	    result = false;
	    break;
	  }
	}
      break;
      }
      default:
      {
	System.Diagnostics.Debug.Assert(false);
	result = false;
	break;
      }
    }
    return result;
    }

    /// <summary>
    /// Consulted at each table boundary that Read meets, so setting it before the first Read covers
    /// the whole file.
    /// </summary>
    public bool AutoNextResult
    {
      get
      {
        bool result;
        result = FAutoNextResult;
        return result;
      }
      set
      {
        FAutoNextResult = value;
      }
    }

    /// <summary>
    /// The state starts at rsInTable, so the first Read calls ReadRecord for the first record.
    /// </summary>
    public TFieldedTextDataReader(TFieldedText myFieldedText)
    {
    FFieldedText = myFieldedText;
    FAutoNextResult = false;
    FReadState = TReadState.rsInTable;
    }
    /// <summary>
    /// Hidden from designer property grids. Returns null once the reader is closed.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public TFieldedText FieldedText
    {
    
      get
      {
	TFieldedText result;
	result = FFieldedText;
	return result;
      }
    
    }
  }
}
