using Borland.Delphi;

namespace Torlanor.FieldedText
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;

	/// <summary>
	/// The generate engine. Text is written line by line:
	/// - an optional declaration line: Signature, then Version="M.m", then the meta reference as
	///   MetaFile="path", MetaUrl="url" or MetaEmbedded="True";
	/// - for an embedded meta, the meta XML lines, each written as a comment line: LineCommentChar,
	///   EmbeddedMetaMargin spaces, then the XML line;
	/// - HeadingLineCount heading lines, then the records.
	/// The declaration and embedded meta lines end with the automatic end of line
	/// (EndOfLineAutoWriteType), so they can be read before any meta is known. Heading and record
	/// lines end with the end of line that EndOfLineType selects.
	/// </summary>
	public partial class TFieldedText
	{
		#region Generate
		public bool Generate(TextWriter writer)
		{
			bool Result = default(bool);

			CheckBeginGenerating();
			try
			{
				FTextWriter = writer;
				ResetGenerating();

				if (FDeclared || (FMetaReferenceType != TFieldedTextMetaReferenceType.ftmrNone))
				{
					WriteDeclaration();
				}

				// A stop from a heading or value handler aborts the generation. A stop from the
				// RecordFieldsBegin handler only ends the data.
				bool aborted = !GenerateHeadingLines();
				if (!aborted)
				{
					aborted = !GenerateRecordLines();
				}
				FTextWriter.Flush();
				Result = !aborted && !Error;
			}
			finally
			{
				FTextWriter = null;
				FOperation = TFieldedTextOperation.ftopIdle;
			}

			return Result;
		}

		public bool Generate(string filePath)
		{
			bool Result = default(bool);

			// The file is written in the object's own CharEncoding.
			FCreatedFileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
			try
			{
				FCreatedTextWriter = new StreamWriter(FCreatedFileStream, CharEncoding);
				try
				{
					Result = Generate(FCreatedTextWriter);
				}
				finally
				{
					FCreatedTextWriter.Close();
					FCreatedTextWriter = null;
				}
			}
			finally
			{
				FCreatedFileStream.Close();
				FCreatedFileStream = null;
			}

			return Result;
		}
		#endregion

		#region Generate helpers
		/// <summary>
		/// Sets the counters and the active sequence back to their starting values. The
		/// declaration and meta reference properties are left as they are, because they decide
		/// what is written.
		/// </summary>
		private void ResetGenerating()
		{
			FErrorCode = TFieldedTextErrorCode.ftecNone;
			FStopped = false;
			FLineCount = 0;
			FRecordCount = 0;
			FTableCount = 0;
			FHeadingLineIndex = -1;
			FInHeadingLine = false;
			FActiveItemIndex = -1;
			FCurrentLineBuilder.Length = 0;
			FFirstActiveSequenceReset = true;
			FPreviousInvokedSequences = null;
			FInvokedSequences.Clear();
			FEndOfLineWriteString = CalculateEndOfLineWriteString();
		} // ResetGenerating

		private string CalculateEndOfLineAutoWriteString()
		{
			string Result;
			switch (FEndOfLineAutoWriteType)
			{
				case TFieldedTextEndOfLineAutoWriteType.ftewCrLf:
					Result = CrLfString;
					break;
				case TFieldedTextEndOfLineAutoWriteType.ftewCr:
					Result = CarriageReturnChar.ToString();
					break;
				case TFieldedTextEndOfLineAutoWriteType.ftewLf:
					Result = LineFeedChar.ToString();
					break;
				default:
					Result = FEndOfLineLocalWriteString;
					break;
			}
			return Result;
		} // CalculateEndOfLineAutoWriteString

		private string CalculateEndOfLineWriteString()
		{
			string Result;
			switch (FEndOfLineType)
			{
				case TFieldedTextEndOfLineType.ftetChar:
					Result = FEndOfLineChar.ToString();
					break;
				case TFieldedTextEndOfLineType.ftetCrLf:
					Result = CrLfString;
					break;
				default:
					Result = CalculateEndOfLineAutoWriteString();
					break;
			}
			return Result;
		} // CalculateEndOfLineWriteString

		private void WriteLine(string line, string endOfLine)
		{
			FTextWriter.Write(line);
			FTextWriter.Write(endOfLine);
			FLineCount ++;
		} // WriteLine

		private void WriteDeclaration()
		{
			string endOfLine = CalculateEndOfLineAutoWriteString();
			StringBuilder declaration = new StringBuilder(Signature);
			AppendDeclaredParameter(declaration, VersionLabel, MyVersionMajor.ToString() + VersionSeparator + MyVersionMinor.ToString());
			switch (FMetaReferenceType)
			{
				case TFieldedTextMetaReferenceType.ftmrFile:
					AppendDeclaredParameter(declaration, DeclaredParameterName_FileMetaReference, FMetaFilePath);
					break;
				case TFieldedTextMetaReferenceType.ftmrUrl:
					AppendDeclaredParameter(declaration, DeclaredParameterName_UrlMetaReference, FMetaUrl);
					break;
				case TFieldedTextMetaReferenceType.ftmrEmbedded:
					AppendDeclaredParameter(declaration, DeclaredParameterName_EmbeddedMetaReference, true.ToString());
					break;
			}
			WriteLine(declaration.ToString(), endOfLine);

			if (FMetaReferenceType == TFieldedTextMetaReferenceType.ftmrEmbedded)
			{
				// The meta is saved to a string first, then each of its lines is written as an
				// indented comment line. The XML declaration is left out: it could not follow the
				// margin, and the text's own encoding applies.
				FEmbeddedMetaTextWriter = new StringWriter();
				try
				{
					XmlWriterSettings settings = new XmlWriterSettings();
					settings.OmitXmlDeclaration = true;
					settings.Indent = (MetaTextFormatting == Formatting.Indented);
					settings.IndentChars = new string(MetaTextIndentChar, MetaTextIndentation);
					XmlWriter metaWriter = XmlWriter.Create(FEmbeddedMetaTextWriter, settings);
					try
					{
						SaveMeta(metaWriter, FEmbeddedMetaIncludeDesignOnly, FEmbeddedMetaExplicitIndices);
					}
					finally
					{
						metaWriter.Close();
					}
					string margin = FLineCommentChar.ToString() + new string(' ', FEmbeddedMetaMargin);
					StringReader metaReader = new StringReader(FEmbeddedMetaTextWriter.ToString());
					string metaLine = metaReader.ReadLine();
					while (metaLine != null)
					{
						WriteLine(margin + metaLine, endOfLine);
						metaLine = metaReader.ReadLine();
					}
				}
				finally
				{
					FEmbeddedMetaTextWriter.Close();
					FEmbeddedMetaTextWriter = null;
				}
			}
		} // WriteDeclaration

		private static void AppendDeclaredParameter(StringBuilder declaration, string name, string value)
		{
			// Quotation marks in a value are written as the XML character reference, so a value
			// always ends at the next quotation mark.
			declaration.Append(' ').Append(name).Append("=\"").Append((value ?? "").Replace("\"", "&quot;")).Append('"');
		} // AppendDeclaredParameter

		/// <summary>
		/// Writes HeadingLineCount heading lines. The heading event of each field lets the caller
		/// set the field's heading for the line. Returns false if a handler stopped.
		/// </summary>
		private bool GenerateHeadingLines()
		{
			bool Result = true;
			TFieldedTextField field;

			FInHeadingLine = true;
			try
			{
				int loopMax = FHeadingLineCount - 1;
				for (FHeadingLineIndex = 0; FHeadingLineIndex <= loopMax; FHeadingLineIndex ++)
				{
					ResetActiveSequence();
					FCurrentLineBuilder.Length = 0;
					while (FActiveItemIndex < FActiveSequence.Count)
					{
						field = FActiveSequence[FActiveItemIndex].Field;
						TriggerFieldHeadingEvent(field);
						if (FStopped)
						{
							Result = false;
							break;
						}
						string heading = field.get_Headings(FHeadingLineIndex);
						AppendFieldText(field, heading, false, field.HeadingQuotedType, field.HeadingAlwaysWriteOptionalQuote, field.HeadingWritePrefixSpace, field.HeadingPadAlignment, field.HeadingPadCharType, field.HeadingPadChar, field.HeadingEndOfValueChar, field.HeadingTruncateType, field.HeadingTruncateChar, field.ValueNullChar);
						FActiveItemIndex ++;
					}
					if (!Result)
					{
						break;
					}
					WriteLine(FCurrentLineBuilder.ToString(), FEndOfLineWriteString);
				}
			}
			finally
			{
				FInHeadingLine = false;
			}
			return Result;
		} // GenerateHeadingLines

		/// <summary>
		/// Writes records until the RecordFieldsBegin handler stops, or none is attached. The
		/// record's items follow the active sequence, which switches where a redirect matches the
		/// value just written. Returns false if a value handler stopped.
		/// </summary>
		private bool GenerateRecordLines()
		{
			bool Result = true;
			TFieldedTextSequenceItem item;
			TFieldedTextSequence redirectSequence;

			FHeadingLineIndex = -1;
			while (FRecordFieldsBeginEvent != null)
			{
				// The record is counted before its begin event, so a handler sees RecordCount as
				// the number of the record asked for.
				FRecordCount ++;
				TriggerRecordFieldsBeginEvent();
				if (FStopped)
				{
					// no more data
					FRecordCount --;
					FStopped = false;
					break;
				}

				ResetActiveSequence();
				FCurrentLineBuilder.Length = 0;
				while (FActiveItemIndex < FActiveSequence.Count)
				{
					item = FActiveSequence[FActiveItemIndex];
					TriggerFieldValueEvent(item.Field);
					if (FStopped)
					{
						Result = false;
						break;
					}
					AppendFieldValue(item.Field);
					if (item.CheckRedirect(out redirectSequence))
					{
						InvokeSequence(redirectSequence);
						item.TriggerRedirectEvent(redirectSequence, ref FStopped);
						if (FStopped)
						{
							Result = false;
							break;
						}
					}
					FActiveItemIndex ++;
				}
				if (!Result)
				{
					break;
				}

				TriggerRecordFieldsEndEvent();
				WriteLine(FCurrentLineBuilder.ToString(), FEndOfLineWriteString);
				if (FStopped)
				{
					// The record is complete; a stop here ends the data after it.
					FStopped = false;
					break;
				}
			}
			return Result;
		} // GenerateRecordLines

		private void AppendFieldValue(TFieldedTextField field)
		{
			bool nullValue = field.Null;
			string text = nullValue ? "" : field.AsText;
			AppendFieldText(field, text, nullValue, field.ValueQuotedType, field.ValueAlwaysWriteOptionalQuote, field.ValueWritePrefixSpace, field.ValuePadAlignment, field.ValuePadCharType, field.ValuePadChar, field.ValueEndOfValueChar, field.ValueTruncateType, field.ValueTruncateChar, field.ValueNullChar);
		} // AppendFieldValue

		/// <summary>
		/// Appends one value or heading to the current line. A delimited field is preceded by the
		/// delimiter (unless it starts the line or follows a fixed width field) and the optional
		/// prefix space, and is quoted as its quoted type says. A fixed width field is padded or
		/// truncated to its width and is never quoted.
		/// </summary>
		private void AppendFieldText(TFieldedTextField field, string text, bool nullValue,
			TFieldedTextFieldQuotedType quotedType, bool alwaysWriteOptionalQuote, bool writePrefixSpace,
			TFieldedTextFieldPadAlignment padAlignment, TFieldedTextFieldPadCharType padCharType, char padChar,
			char endOfValueChar, TFieldedTextFieldTruncateType truncateType, char truncateChar, char nullChar)
		{
			bool firstInLine = FActiveItemIndex == 0;
			if (!firstInLine && !FActiveSequence[FActiveItemIndex - 1].Field.FixedWidth)
			{
				FCurrentLineBuilder.Append(FDelimiterChar);
			}

			if (!nullValue)
			{
				text = SubstituteText(text);
			}

			if (field.FixedWidth)
			{
				if (nullValue)
				{
					FCurrentLineBuilder.Append(nullChar, field.Width);
				}
				else
				{
					FCurrentLineBuilder.Append(FitFixedWidthText(field, text, padAlignment, padCharType, padChar, endOfValueChar, truncateType, truncateChar, nullChar));
				}
			}
			else
			{
				if (writePrefixSpace && !firstInLine)
				{
					FCurrentLineBuilder.Append(' ');
				}
				// A null value is written as nothing and never quoted, so it reads back as null.
				if (!nullValue && QuoteNeeded(text, firstInLine, quotedType, alwaysWriteOptionalQuote))
				{
					FCurrentLineBuilder.Append(FQuoteChar);
					if (FStuffedEmbeddedQuotes)
					{
						text = text.Replace(FQuoteChar.ToString(), new string(FQuoteChar, 2));
					}
					FCurrentLineBuilder.Append(text);
					FCurrentLineBuilder.Append(FQuoteChar);
				}
				else
				{
					FCurrentLineBuilder.Append(text);
				}
			}
		} // AppendFieldText

		private bool QuoteNeeded(string text, bool firstInLine, TFieldedTextFieldQuotedType quotedType, bool alwaysWriteOptionalQuote)
		{
			bool Result;
			switch (quotedType)
			{
				case TFieldedTextFieldQuotedType.ftqtNever:
					Result = false;
					break;
				case TFieldedTextFieldQuotedType.ftqtAlways:
					Result = true;
					break;
				default:
					// Optional: quoted when asked for always, or when the text would otherwise not
					// read back the same: empty (it would read as null), or holding a delimiter,
					// quote or end of line char, or a comment char at the start of a line.
					Result = alwaysWriteOptionalQuote || (text.Length == 0)
						|| (text.IndexOf(FDelimiterChar) >= 0) || (text.IndexOf(FQuoteChar) >= 0)
						|| (text.IndexOf(CarriageReturnChar) >= 0) || (text.IndexOf(LineFeedChar) >= 0)
						|| ((FEndOfLineType == TFieldedTextEndOfLineType.ftetChar) && (text.IndexOf(FEndOfLineChar) >= 0))
						|| (firstInLine && (text[0] == FLineCommentChar));
					break;
			}
			return Result;
		} // QuoteNeeded

		/// <summary>
		/// Pads a text shorter than the field's width, and truncates a longer one as the truncate
		/// type says. A truncate type that forbids truncation raises the field's truncation error.
		/// </summary>
		private string FitFixedWidthText(TFieldedTextField field, string text,
			TFieldedTextFieldPadAlignment padAlignment, TFieldedTextFieldPadCharType padCharType, char padChar,
			char endOfValueChar, TFieldedTextFieldTruncateType truncateType, char truncateChar, char nullChar)
		{
			string Result;
			int width = field.Width;

			if (text.Length > width)
			{
				switch (truncateType)
				{
					case TFieldedTextFieldTruncateType.ftttLeft:
						Result = text.Substring(text.Length - width);
						break;
					case TFieldedTextFieldTruncateType.ftttRight:
						Result = text.Substring(0, width);
						break;
					case TFieldedTextFieldTruncateType.ftttTruncateChar:
						Result = new string(truncateChar, width);
						break;
					case TFieldedTextFieldTruncateType.ftttNullChar:
						Result = new string(nullChar, width);
						break;
					default:
						throw new EFieldedTextFieldTruncated("Value too long for field width: " + text, field, null);
				}
			}
			else if (text.Length == width)
			{
				Result = text;
			}
			else
			{
				bool leftPad = (padAlignment == TFieldedTextFieldPadAlignment.ftalRight)
					|| ((padAlignment == TFieldedTextFieldPadAlignment.ftalAuto) && field.AutoLeftPad);
				if ((padCharType == TFieldedTextFieldPadCharType.ftpcEndOfValue) && !leftPad)
				{
					// The end of value char marks where the value ends; the rest is filled with the
					// pad char.
					Result = (text + endOfValueChar).PadRight(width, padChar);
				}
				else if (leftPad)
				{
					Result = text.PadLeft(width, padChar);
				}
				else
				{
					Result = text.PadRight(width, padChar);
				}
			}
			return Result;
		} // FitFixedWidthText

		/// <summary>
		/// When substitutions are enabled, each text a substitution stands for is written as the
		/// substitution char followed by the substitution's token. The substitution char itself is
		/// written twice.
		/// </summary>
		private string SubstituteText(string text)
		{
			if (!FSubstitutionsEnabled || (FSubstitutions == null) || (FSubstitutions.Length == 0))
			{
				return text;
			}

			StringBuilder builder = new StringBuilder(text.Length);
			int position = 0;
			while (position < text.Length)
			{
				int matchLength = 0;
				char token = '\0';
				for (int index = 0; index < FSubstitutions.Length; index ++)
				{
					matchLength = SubstitutionMatchLength(FSubstitutions[index], text, position);
					if (matchLength > 0)
					{
						token = FSubstitutions[index].Token;
						break;
					}
				}
				if (matchLength > 0)
				{
					builder.Append(FSubstitutionChar).Append(token);
					position += matchLength;
				}
				else
				{
					if (text[position] == FSubstitutionChar)
					{
						builder.Append(FSubstitutionChar);
					}
					builder.Append(text[position]);
					position ++;
				}
			}
			return builder.ToString();
		} // SubstituteText

		/// <summary>
		/// How many characters at position the substitution stands for: an end of line (CR LF, CR
		/// or LF) for the auto end of line, otherwise the text SubstitutionText gives it.
		/// </summary>
		private int SubstitutionMatchLength(TFieldedTextSubstitution substitution, string text, int position)
		{
			int Result = 0;
			char ch = text[position];
			if (substitution.Type == TFieldedTextSubstitutionType.ftsbAutoEndOfLine)
			{
				if (ch == CarriageReturnChar)
				{
					Result = ((position + 1 < text.Length) && (text[position + 1] == LineFeedChar)) ? 2 : 1;
				}
				else if (ch == LineFeedChar)
				{
					Result = 1;
				}
			}
			else
			{
				string value = SubstitutionText(substitution);
				if (!string.IsNullOrEmpty(value) && (string.CompareOrdinal(text, position, value, 0, value.Length) == 0))
				{
					Result = value.Length;
				}
			}
			return Result;
		} // SubstitutionMatchLength
		#endregion
	}
}
