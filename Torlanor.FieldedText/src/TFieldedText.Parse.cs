using Borland.Delphi;

namespace Torlanor.FieldedText
{
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Globalization;

	/// <summary>
	/// The parse engine. Characters are read one at a time from FTextReader and passed through a
	/// state machine made of the parser state fields in TFieldedText.Internals.cs: lines
	/// (end of line, comment, blank, declaration, embedded meta, heading, record), then fields
	/// (delimited with quotes and substitutions, or fixed width), then sequences and tables.
	/// Parse pushes every record through events; Open/ReadRecord pull one record at a time.
	/// </summary>
	public partial class TFieldedText
	{
		#region Parse entry points
		public bool Parse(TextReader reader, bool countOnly, int lineLimit)
		{
			bool Result = default(bool);

			CheckBeginParsing();
			try
			{
				FTextReader = reader;
				BeginParse(countOnly, lineLimit);
				ParseText();
				Result = !Error;
			}
			finally
			{
				EndParse();
			}

			return Result;
		}

		public bool Parse(TextReader reader, bool countOnly)
		{
			// A line limit of -1 is passed when no limit is given.
			bool Result = (Parse(reader, countOnly, -1));
			return Result;
		}

		public bool Parse(TextReader reader)
		{
			bool Result = (Parse(reader, false));
			return Result;
		}

		/// <summary>
		/// The reader that this opens on the URL is closed again when the parse ends. A file URL
		/// (file:///...) reads a local file.
		/// </summary>
		public bool Parse(Uri parseUri, bool countOnly, int lineLimit)
		{
			bool Result = default(bool);

			CheckBeginParsing();
			try
			{
				FUrl = parseUri.AbsoluteUri;
				FCreatedTextReader = CreateUriTextReader(parseUri);
				FTextReader = FCreatedTextReader;
				BeginParse(countOnly, lineLimit);
				ParseText();
				Result = !Error;
			}
			finally
			{
				EndParse();
			}

			return Result;
		}

		/// <summary>
		/// Opens the text for pull reading: ReadRecord then reads one record at a time until it
		/// returns ftrrNoMoreRecords, and Close ends the reading.
		/// </summary>
		public void Open(TextReader reader)
		{
			CheckBeginReading();
			FTextReader = reader;
			BeginParse(false, -1);
			FParseOneRecordOnly = true;
		}

		/// <summary>
		/// Reads up to the end of the next record line. The field values then hold that record.
		/// ftrrNewTable means the record begins a new table (its invoked sequences differ from
		/// those of the record before).
		/// </summary>
		public TFieldedTextReadRecordResult ReadRecord()
		{
			TFieldedTextReadRecordResult Result;

			if (FOperation != TFieldedTextOperation.ftopReading)
			{
				throw new EFieldedText("Not reading", TFieldedTextErrorCode.ftecOperation);
			}
			FSuspended = false;
			ParseText();
			if (!FSuspended)
			{
				Result = TFieldedTextReadRecordResult.ftrrNoMoreRecords;
			}
			else if (FNewTable)
			{
				Result = TFieldedTextReadRecordResult.ftrrNewTable;
			}
			else
			{
				Result = TFieldedTextReadRecordResult.ftrrSameTable;
			}
			return Result;
		}

		/// <summary>
		/// Ends reading: readers that this component created are disposed, and the operation
		/// returns to Idle. Calling Close when not reading does nothing.
		/// </summary>
		public void Close()
		{
			if (FOperation == TFieldedTextOperation.ftopReading)
			{
				EndParse();
			}
		}
		#endregion

		#region Parse engine
		private TextReader CreateUriTextReader(Uri parseUri)
		{
			WebRequest request = WebRequest.Create(parseUri);
			Stream stream = request.GetResponse().GetResponseStream();
			return new StreamReader(stream, FCharEncoding, FAutoDetectCharEncoding);
		}

		private void BeginParse(bool countOnly, int lineLimit)
		{
			ResetParsing();
			FCounting = countOnly;
			FParseLineLimit = lineLimit;
			FParseLineLimited = false;
			FParseOneRecordOnly = false;
			FParseToEndOfLineOnly = false;
			FIgnoreRemainingFieldsInLine = false;
			FSignatureCheckChars = new StringBuilder(Signature.Length + 1);
			FSignatureCheckCharsIndex = 0;
			FNewTable = false;
		}

		private void EndParse()
		{
			try
			{
				if (FEmbeddedMetaTextWriter != null)
				{
					FEmbeddedMetaTextWriter.Dispose();
					FEmbeddedMetaTextWriter = null;
				}
				if (FCreatedTextReader != null)
				{
					FCreatedTextReader.Dispose();
					FCreatedTextReader = null;
				}
			}
			finally
			{
				FTextReader = null;
				FCounting = false;
				FParseOneRecordOnly = false;
				FOperation = TFieldedTextOperation.ftopIdle;
			}
		}

		/// <summary>
		/// Reads characters until the text ends, a handler stops the parse, the line limit is
		/// reached, or (pull mode) a record has been read and FSuspended is set.
		/// </summary>
		private void ParseText()
		{
			int charValue;

			while (!FStopped && !FSuspended && !FParseLineLimited)
			{
				charValue = FTextReader.Read();
				if (charValue < 0)
				{
					ParseEndOfText();
					break;
				}
				FPosition ++;
				ParseChar((char) charValue);
			}
		}

		private void ParseChar(char aChar)
		{
			switch (FAtEndOfLine)
			{
				case TFieldedTextAtEndOfLine.ftelCrPending:
					// CR LF type: the line ends only on LF. A CR not followed by LF is text.
					FAtEndOfLine = TFieldedTextAtEndOfLine.ftelNotAt;
					if (aChar == LineFeedChar)
					{
						FPosition --;
						FinishLine();
						FPosition ++;
						FAtEndOfLine = TFieldedTextAtEndOfLine.ftelAt;
					}
					else
					{
						FPosition --;
						ParseLineChar(CarriageReturnChar);
						FPosition ++;
						ParseChar(aChar);
					}
					break;
				case TFieldedTextAtEndOfLine.ftelCr:
					// The line already ended on CR. An LF straight after it belongs to that end of
					// line.
					FAtEndOfLine = TFieldedTextAtEndOfLine.ftelAt;
					if (aChar != LineFeedChar)
					{
						ParseChar(aChar);
					}
					break;
				case TFieldedTextAtEndOfLine.ftelAt:
					if (FParseLineLimit >= 0 && FLineCount >= FParseLineLimit)
					{
						FParseLineLimited = true;
					}
					else
					{
						StartLine();
						FAtEndOfLine = TFieldedTextAtEndOfLine.ftelNotAt;
						ParseChar(aChar);
					}
					break;
				default:
					FLinePos ++;
					if (IsEndOfLineChar(aChar))
					{
						ParseEndOfLineChar(aChar);
					}
					else
					{
						ParseLineChar(aChar);
					}
					break;
			}
		}

		private bool IsEndOfLineChar(char aChar)
		{
			bool Result;
			TFieldedTextEndOfLineType endOfLineType = FEndOfLineType;

			// The declaration and embedded meta lines are read before the meta is known, so they
			// always end with an automatic end of line.
			if (FLineType == TFieldedTextLineType.ftltDeclaration || FLineType == TFieldedTextLineType.ftltEmbeddedMeta)
			{
				endOfLineType = TFieldedTextEndOfLineType.ftetAuto;
			}
			switch (endOfLineType)
			{
				case TFieldedTextEndOfLineType.ftetChar:
					Result = (aChar == FEndOfLineChar);
					break;
				case TFieldedTextEndOfLineType.ftetCrLf:
					Result = (aChar == CarriageReturnChar);
					break;
				default:
					Result = (aChar == CarriageReturnChar) || (aChar == LineFeedChar);
					break;
			}
			// An end of line inside quotes is field text when the meta allows it.
			if (Result && FInQuotes == TFieldedTextInQuotes.ftiqIn && FAllowEndOfLineInQuotes && FLineType == TFieldedTextLineType.ftltHeadingRecord)
			{
				Result = false;
			}
			return Result;
		}

		private void ParseEndOfLineChar(char aChar)
		{
			if (aChar == CarriageReturnChar && FEndOfLineType == TFieldedTextEndOfLineType.ftetCrLf && FLineType != TFieldedTextLineType.ftltDeclaration && FLineType != TFieldedTextLineType.ftltEmbeddedMeta)
			{
				// wait for the LF
				FAtEndOfLine = TFieldedTextAtEndOfLine.ftelCrPending;
			}
			else
			{
				FinishLine();
				if (aChar == CarriageReturnChar)
				{
					FAtEndOfLine = TFieldedTextAtEndOfLine.ftelCr;
				}
				else
				{
					FAtEndOfLine = TFieldedTextAtEndOfLine.ftelAt;
				}
			}
		}

		private void ParseEndOfText()
		{
			switch (FAtEndOfLine)
			{
				case TFieldedTextAtEndOfLine.ftelNotAt:
					// The last line has no end of line. It is finished as if one followed.
					FPosition ++;
					FinishLine();
					FPosition --;
					break;
				case TFieldedTextAtEndOfLine.ftelCrPending:
					ParseLineChar(CarriageReturnChar);
					FPosition ++;
					FinishLine();
					FPosition --;
					break;
			}
			FAtEndOfLine = TFieldedTextAtEndOfLine.ftelAt;
			if (FSignatureCheckState == TSignatureCheckState.ftscNotChecked)
			{
				FSignatureCheckState = TSignatureCheckState.ftscNotDeclared;
			}
			if (FEmbeddedMetaState == TEmbeddedMetaState.ftemReading)
			{
				LoadEmbeddedMeta();
			}
			else if (FEmbeddedMetaState == TEmbeddedMetaState.ftemExpected)
			{
				FDeclarationErrorDescription = "Embedded Meta missing";
				SetError(TFieldedTextErrorCode.ftecDeclaration, null);
			}
		}

		/// <summary>
		/// Called with the first character of a line already read (FPosition is its index), before
		/// the character itself is handled.
		/// </summary>
		private void StartLine()
		{
			FLineCount ++;
			FLinePos = -1;
			FCurrentLineBuilder.Length = 0;
			FIgnoreRemainingFieldsInLine = false;
			FInQuotes = TFieldedTextInQuotes.ftiqNotIn;
			FInField = TFieldedTextInField.ftifNotIn;
			FSubstituting = false;
			TriggerParseEvent(TFieldedTextParseEventType.ftpeLineStart);
			if (FSignatureCheckState == TSignatureCheckState.ftscNotChecked)
			{
				FLineType = TFieldedTextLineType.ftltSignature;
			}
			else if (FEmbeddedMetaState == TEmbeddedMetaState.ftemExpected || FEmbeddedMetaState == TEmbeddedMetaState.ftemReading)
			{
				FLineType = TFieldedTextLineType.ftltEmbeddedMeta;
			}
			else
			{
				FLineType = TFieldedTextLineType.ftltUnknown;
			}
		}

		private void ParseLineChar(char aChar)
		{
			switch (FLineType)
			{
				case TFieldedTextLineType.ftltSignature:
					CheckSignatureChar(aChar);
					break;
				case TFieldedTextLineType.ftltDeclaration:
				case TFieldedTextLineType.ftltEmbeddedMeta:
					FCurrentLineBuilder.Append(aChar);
					break;
				case TFieldedTextLineType.ftltUnknown:
					if (aChar == FLineCommentChar)
					{
						FLineType = TFieldedTextLineType.ftltComment;
					}
					else
					{
						EnterHeadingRecordLine();
						ParseFieldChar(aChar);
					}
					break;
				case TFieldedTextLineType.ftltHeadingRecord:
					ParseFieldChar(aChar);
					break;
				default:
					// comment lines are skipped
					break;
			}
		}

		private void FinishLine()
		{
			switch (FLineType)
			{
				case TFieldedTextLineType.ftltSignature:
					// The line ended before the signature was complete: not a declaration.
					FSignatureCheckState = TSignatureCheckState.ftscNotDeclared;
					ReplayLineChars(FSignatureCheckChars.ToString(), FPosition - 1);
					FinishLine();
					return;
				case TFieldedTextLineType.ftltDeclaration:
					ProcessDeclarationLine(FCurrentLineBuilder.ToString());
					break;
				case TFieldedTextLineType.ftltEmbeddedMeta:
					ProcessEmbeddedMetaLine(FCurrentLineBuilder.ToString());
					break;
				case TFieldedTextLineType.ftltUnknown:
					// blank line
					if (!FIgnoreBlankLines)
					{
						EnterHeadingRecordLine();
						FinishHeadingRecordLine();
					}
					break;
				case TFieldedTextLineType.ftltHeadingRecord:
					FinishHeadingRecordLine();
					break;
			}
			TriggerParseEvent(TFieldedTextParseEventType.ftpeLineFinish);
			FLineType = TFieldedTextLineType.ftltUnknown;
			if (FParseOneRecordOnly && FRecordCount > 0 && FNewHeadingRecordReady)
			{
				FNewHeadingRecordReady = false;
				FSuspended = true;
			}
		}
		#endregion

		#region Declaration and embedded meta
		/// <summary>
		/// The first line is a declaration when it starts with the Signature, or with one
		/// character (a comment character) followed by the Signature. Its characters are held in
		/// FSignatureCheckChars until that is known; if it is not a declaration they are handled
		/// again as an ordinary line.
		/// </summary>
		private void CheckSignatureChar(char aChar)
		{
			FSignatureCheckChars.Append(aChar);
			if (aChar == Signature[FSignatureCheckCharsIndex])
			{
				FSignatureCheckCharsIndex ++;
				if (FSignatureCheckCharsIndex == Signature.Length)
				{
					FSignatureCheckState = TSignatureCheckState.ftscDeclared;
					FLineType = TFieldedTextLineType.ftltDeclaration;
					FCurrentLineBuilder.Length = 0;
				}
			}
			else if (FSignatureCheckChars.Length == 1)
			{
				// a leading comment character
			}
			else if (FSignatureCheckChars.Length == 2 && FSignatureCheckCharsIndex == 1 && aChar == Signature[0])
			{
				// The first character matched the Signature but was a leading character.
			}
			else
			{
				FSignatureCheckState = TSignatureCheckState.ftscNotDeclared;
				ReplayLineChars(FSignatureCheckChars.ToString(), FPosition);
			}
		}

		/// <summary>
		/// Characters already read (the held signature check characters, or a line that is not
		/// embedded meta) are handled again as the start of an ordinary line.
		/// lastCharPosition is the position of the last of them.
		/// </summary>
		private void ReplayLineChars(string chars, long lastCharPosition)
		{
			long position = FPosition;
			int linePos = FLinePos;
			int index;

			FLineType = TFieldedTextLineType.ftltUnknown;
			FPosition = lastCharPosition - chars.Length + 1;
			for (index = 0; index < chars.Length; index ++)
			{
				FLinePos = index;
				ParseLineChar(chars[index]);
				FPosition ++;
			}
			FPosition = position;
			FLinePos = linePos;
		}

		/// <summary>
		/// Reads the parameters after the Signature: Name=Value pairs (the value optionally in
		/// double quotes) separated by white space, commas or semicolons, or a bare name.
		/// </summary>
		private void ProcessDeclarationLine(string parametersText)
		{
			string errorDescription = "";
			string name;
			string value;
			int index = 0;
			int startIndex;
			bool versionFound = false;

			FDeclared = true;
			FSection = TFieldedTextSection.ftstDeclaration;
			// The character before the Signature (if any) starts each embedded meta line.
			if (FSignatureCheckChars.Length > Signature.Length)
			{
				FEmbeddedMetaXmlStartLine = FSignatureCheckChars[0].ToString();
			}
			else
			{
				FEmbeddedMetaXmlStartLine = "";
			}

			while (index < parametersText.Length && errorDescription == "")
			{
				while (index < parametersText.Length && (char.IsWhiteSpace(parametersText[index]) || parametersText[index] == ',' || parametersText[index] == ';'))
				{
					index ++;
				}
				if (index >= parametersText.Length)
				{
					break;
				}
				startIndex = index;
				while (index < parametersText.Length && parametersText[index] != '=' && !char.IsWhiteSpace(parametersText[index]) && parametersText[index] != ',' && parametersText[index] != ';')
				{
					index ++;
				}
				name = parametersText.Substring(startIndex, index - startIndex);
				value = "";
				if (index < parametersText.Length && parametersText[index] == '=')
				{
					index ++;
					if (index < parametersText.Length && parametersText[index] == '"')
					{
						index ++;
						startIndex = index;
						while (index < parametersText.Length && parametersText[index] != '"')
						{
							index ++;
						}
						if (index >= parametersText.Length)
						{
							errorDescription = "Missing closing quote in parameter: " + name;
						}
						value = parametersText.Substring(startIndex, index - startIndex).Replace("&quot;", "\"");
						index ++;
					}
					else
					{
						startIndex = index;
						while (index < parametersText.Length && !char.IsWhiteSpace(parametersText[index]) && parametersText[index] != ',' && parametersText[index] != ';')
						{
							index ++;
						}
						value = parametersText.Substring(startIndex, index - startIndex);
					}
				}
				if (errorDescription != "")
				{
					break;
				}

				if (string.Compare(name, VersionLabel, StringComparison.OrdinalIgnoreCase) == 0)
				{
					versionFound = true;
					FDeclaredVersion.AsString = value;
					if (!ProcessDeclaredVersion(out errorDescription))
					{
						errorDescription = "Version: " + errorDescription;
					}
					else if (FDeclaredVersion.VersionMajor > MyVersionMajor || (FDeclaredVersion.VersionMajor == MyVersionMajor && FDeclaredVersion.VersionMinor > MyVersionMinor))
					{
						errorDescription = "Version not supported: " + value;
					}
				}
				else if (string.Compare(name, DeclaredParameterName_FileMetaReference, StringComparison.OrdinalIgnoreCase) == 0)
				{
					FMetaReferenceType = TFieldedTextMetaReferenceType.ftmrFile;
					FMetaFilePath = value;
				}
				else if (string.Compare(name, DeclaredParameterName_UrlMetaReference, StringComparison.OrdinalIgnoreCase) == 0)
				{
					FMetaReferenceType = TFieldedTextMetaReferenceType.ftmrUrl;
					FMetaUrl = value;
				}
				else if (string.Compare(name, DeclaredParameterName_EmbeddedMetaReference, StringComparison.OrdinalIgnoreCase) == 0)
				{
					FMetaReferenceType = TFieldedTextMetaReferenceType.ftmrEmbedded;
				}
				FDeclaredParameters.Add(name, value);
			}
			if (errorDescription == "" && !versionFound)
			{
				errorDescription = "Version missing";
			}

			if (errorDescription != "")
			{
				FDeclarationErrorDescription = errorDescription;
				SetError(TFieldedTextErrorCode.ftecDeclaration, null);
			}
			else if (!FIgnoreDeclaredMeta)
			{
				switch (FMetaReferenceType)
				{
					case TFieldedTextMetaReferenceType.ftmrFile:
					case TFieldedTextMetaReferenceType.ftmrUrl:
						LoadDeclaredMeta(null);
						if (!Error)
						{
							TriggerParseEvent(TFieldedTextParseEventType.ftpeEmbeddedMetaLoaded);
						}
						break;
					case TFieldedTextMetaReferenceType.ftmrEmbedded:
						FEmbeddedMetaState = TEmbeddedMetaState.ftemExpected;
						FEmbeddedMetaTextWriter = new StringWriter();
						break;
				}
			}
		}

		/// <summary>
		/// Each embedded meta line starts with the declaration's leading character; the XML is the
		/// rest of the line. The meta ends with its closing root tag, or before the first line
		/// that does not start with that character.
		/// </summary>
		private void ProcessEmbeddedMetaLine(string lineText)
		{
			bool isMetaLine;

			// Without a character before the Signature, the first meta line's first character
			// (the comment character) starts every meta line. The margin of white space after it
			// on the first meta line is taken off every meta line.
			if (FEmbeddedMetaState == TEmbeddedMetaState.ftemExpected)
			{
				int marginEnd;
				if (FEmbeddedMetaXmlStartLine == "" && lineText.Length > 0)
				{
					FEmbeddedMetaXmlStartLine = lineText[0].ToString();
				}
				marginEnd = FEmbeddedMetaXmlStartLine.Length;
				if (lineText.StartsWith(FEmbeddedMetaXmlStartLine, StringComparison.Ordinal))
				{
					while (marginEnd < lineText.Length && lineText[marginEnd] == ' ')
					{
						marginEnd ++;
					}
					FEmbeddedMetaXmlStartLine = lineText.Substring(0, marginEnd);
				}
			}
			isMetaLine = lineText.StartsWith(FEmbeddedMetaXmlStartLine, StringComparison.Ordinal) && lineText.Length > 0;

			if (isMetaLine)
			{
				string xmlText = lineText.Substring(FEmbeddedMetaXmlStartLine.Length);
				FEmbeddedMetaState = TEmbeddedMetaState.ftemReading;
				FEmbeddedMetaTextWriter.WriteLine(xmlText);
				if (xmlText.IndexOf("</" + MetaTag_Root + ">", StringComparison.Ordinal) >= 0 || (xmlText.TrimStart().StartsWith("<" + MetaTag_Root, StringComparison.Ordinal) && xmlText.TrimEnd().EndsWith("/>", StringComparison.Ordinal)))
				{
					LoadEmbeddedMeta();
				}
			}
			else
			{
				LoadEmbeddedMeta();
				// This line is not meta. It is handled again as an ordinary line.
				if (FEmbeddedMetaState == TEmbeddedMetaState.ftemLoaded)
				{
					ReplayLineChars(lineText, FPosition - 1);
					if (FLineType == TFieldedTextLineType.ftltHeadingRecord)
					{
						FinishHeadingRecordLine();
					}
					else if (FLineType == TFieldedTextLineType.ftltUnknown && !FIgnoreBlankLines)
					{
						EnterHeadingRecordLine();
						FinishHeadingRecordLine();
					}
				}
			}
		}

		private void LoadEmbeddedMeta()
		{
			string metaText = FEmbeddedMetaTextWriter != null ? FEmbeddedMetaTextWriter.ToString() : "";
			if (FEmbeddedMetaState != TEmbeddedMetaState.ftemReading)
			{
				FDeclarationErrorDescription = "Embedded Meta missing";
				FEmbeddedMetaState = TEmbeddedMetaState.ftemLoaded;
				SetError(TFieldedTextErrorCode.ftecDeclaration, null);
			}
			else
			{
				FEmbeddedMetaState = TEmbeddedMetaState.ftemLoaded;
				LoadDeclaredMeta(metaText);
				if (!Error)
				{
					TriggerParseEvent(TFieldedTextParseEventType.ftpeEmbeddedMetaLoaded);
				}
			}
		}

		/// <summary>
		/// Loads the meta that the declaration names (embeddedMetaText is null for a file or URL
		/// reference). Loading replaces the meta properties, so the declaration read from the text
		/// is kept across it. A relative meta file path is taken from the folder of the text file.
		/// </summary>
		private void LoadDeclaredMeta(string embeddedMetaText)
		{
			bool declared = FDeclared;
			TFieldedTextMetaReferenceType metaReferenceType = FMetaReferenceType;
			string metaFilePath = FMetaFilePath;
			string metaUrl = FMetaUrl;
			bool loaded = false;
			string errorDescription = "";

			try
			{
				switch (metaReferenceType)
				{
					case TFieldedTextMetaReferenceType.ftmrFile:
						string path = metaFilePath;
						if (!Path.IsPathRooted(path) && !string.IsNullOrEmpty(FFilePath))
						{
							path = Path.Combine(Path.GetDirectoryName(FFilePath), path);
						}
						loaded = LoadMeta(path);
						break;
					case TFieldedTextMetaReferenceType.ftmrUrl:
						loaded = LoadMetaFromUrl(metaUrl);
						break;
					default:
						using (StringReader reader = new StringReader(embeddedMetaText))
						{
							loaded = LoadMeta(reader);
						}
						break;
				}
			}
			catch (Exception E)
			{
				// A file or URL that cannot be read. (A meta error that LoadMeta has already
				// reported is thrown from it when no ErrorEvent handler is attached.)
				loaded = false;
				errorDescription = E.Message;
			}
			FDeclared = declared;
			FMetaReferenceType = metaReferenceType;
			FMetaFilePath = metaFilePath;
			FMetaUrl = metaUrl;

			if (!loaded)
			{
				// LoadMeta reports its own meta errors; only a failure to read the meta is
				// reported here.
				if (errorDescription != "")
				{
					if (FMetaLoadErrorDescription == "")
					{
						FMetaLoadErrorDescription = errorDescription;
					}
					SetError(TFieldedTextErrorCode.ftecMetaLoad, null);
				}
			}
			else
			{
				FFields.CheckAll(FBinary);
				FFirstActiveSequenceReset = true;
			}
		}
		#endregion

		#region Headings and records
		/// <summary>
		/// The first content character of a heading or record line (or a blank line that is not
		/// ignored) makes the line a heading or a record, and raises its events.
		/// </summary>
		private void EnterHeadingRecordLine()
		{
			bool newTable;

			FLineType = TFieldedTextLineType.ftltHeadingRecord;
			if (FSection != TFieldedTextSection.ftstRecords && FHeadingLineIndex + 1 < FHeadingLineCount)
			{
				FSection = TFieldedTextSection.ftstHeadings;
				FInHeadingLine = true;
				FHeadingLineIndex ++;
			}
			else
			{
				FSection = TFieldedTextSection.ftstRecords;
				FInHeadingLine = false;
			}
			// The first table is counted when its first line begins, so RecordCount and
			// TableCount are both set when NewRecord is raised.
			newTable = (FTableCount == 0);
			if (newTable)
			{
				FTableCount ++;
			}
			EnterHeadingRecord();
			if (newTable)
			{
				TriggerParseEvent(TFieldedTextParseEventType.ftpeNewTable);
			}
			if (!FInHeadingLine)
			{
				TriggerRecordFieldsBeginEvent();
			}
			FNewHeadingRecordReady = true;
			StartField(FPosition);
		}

		private void FinishHeadingRecordLine()
		{
			TFieldedTextField field;

			if (FInField == TFieldedTextInField.ftifIn)
			{
				field = CurrentField;
				if (field != null && field.FixedWidth && FCurrentFieldLength < field.Width && !FInHeadingLine)
				{
					// the line ended inside a fixed width field
					FInField = TFieldedTextInField.ftifNotIn;
					SetError(TFieldedTextErrorCode.etecBadFixedWidthField, field);
					FActiveItemIndex = FActiveSequence.Count;
				}
				else
				{
					FinishField();
				}
			}
			// Items with no text left in the line
			if (!FStopped && !FIgnoreRemainingFieldsInLine && FActiveItemIndex < FActiveSequence.Count && FActiveItemIndex >= 0)
			{
				field = FActiveSequence[FActiveItemIndex].Field;
				if (field.FixedWidth)
				{
					SetError(TFieldedTextErrorCode.etecBadFixedWidthField, field);
				}
				else
				{
					SetError(TFieldedTextErrorCode.ftecParse, field);
				}
			}
			if (!FInHeadingLine)
			{
				TriggerRecordFieldsEndEvent();
				// A record whose invoked sequences differ from the record before begins a new
				// table.
				if (FRecordCount > 1 && !SameInvokedSequences(FPreviousInvokedSequences, FInvokedSequences))
				{
					FTableCount ++;
					FNewTable = true;
					TriggerParseEvent(TFieldedTextParseEventType.ftpeNewTable);
				}
			}
			FInField = TFieldedTextInField.ftifNotIn;
		}

		private bool SameInvokedSequences(TInvokedSequences sequences1, TInvokedSequences sequences2)
		{
			bool Result;
			int index;

			if (object.ReferenceEquals(sequences1, sequences2))
			{
				Result = true;
			}
			else if (sequences1 == null || sequences2 == null || sequences1.Count != sequences2.Count)
			{
				Result = false;
			}
			else
			{
				Result = true;
				for (index = 0; index < sequences1.Count; index ++)
				{
					if (!object.ReferenceEquals(sequences1[index], sequences2[index]))
					{
						Result = false;
						break;
					}
				}
			}
			return Result;
		}
		#endregion

		#region Fields
		private void StartField(long startPosition)
		{
			FCurrentFieldStartPosition = startPosition;
			FCurrentFieldLength = 0;
			FCurrentFieldTextBuilder.Length = 0;
			FInQuotes = TFieldedTextInQuotes.ftiqNotIn;
			FFieldGotNonWhiteSpaceChar = false;
			FSubstituting = false;
			if (FActiveItemIndex >= FActiveSequence.Count)
			{
				FInField = TFieldedTextInField.ftifNotIn;
			}
			else
			{
				FInField = TFieldedTextInField.ftifIn;
			}
		}

		private TFieldedTextFieldQuotedType CurrentQuotedType(TFieldedTextField field)
		{
			TFieldedTextFieldQuotedType Result;
			if (FInHeadingLine)
			{
				Result = field.HeadingQuotedType;
			}
			else
			{
				Result = field.ValueQuotedType;
			}
			return Result;
		}

		private void ParseFieldChar(char aChar)
		{
			TFieldedTextField field;

			if (FInField != TFieldedTextInField.ftifIn)
			{
				// Past the last item of the record: the rest of the line is extra text.
				if (!FIgnoreRemainingFieldsInLine)
				{
					FIgnoreRemainingFieldsInLine = true;
					if (!FIgnoreExtraChars)
					{
						SetError(TFieldedTextErrorCode.ftecParse, null);
					}
				}
				return;
			}

			field = FActiveSequence[FActiveItemIndex].Field;
			FCurrentFieldLength ++;

			if (field.FixedWidth)
			{
				if (FSubstituting)
				{
					AppendSubstitution(aChar);
				}
				else if (FSubstitutionsEnabled && aChar == FSubstitutionChar)
				{
					FSubstituting = true;
				}
				else
				{
					FCurrentFieldTextBuilder.Append(aChar);
				}
				if (FCurrentFieldLength >= field.Width)
				{
					FinishFieldAtDelimiter();
				}
			}
			else
			{
				switch (FInQuotes)
				{
					case TFieldedTextInQuotes.ftiqIn:
						if (FSubstituting)
						{
							AppendSubstitution(aChar);
						}
						else if (aChar == FQuoteChar)
						{
							FInQuotes = TFieldedTextInQuotes.ftiqQuoteInQuotes;
						}
						else if (FSubstitutionsEnabled && aChar == FSubstitutionChar)
						{
							FSubstituting = true;
						}
						else
						{
							FCurrentFieldTextBuilder.Append(aChar);
						}
						break;
					case TFieldedTextInQuotes.ftiqQuoteInQuotes:
						if (aChar == FQuoteChar && FStuffedEmbeddedQuotes)
						{
							// two quotes in quotes stand for one quote character
							FCurrentFieldTextBuilder.Append(aChar);
							FInQuotes = TFieldedTextInQuotes.ftiqIn;
						}
						else
						{
							FInQuotes = TFieldedTextInQuotes.ftiqClosed;
							FCurrentFieldLength --;
							ParseFieldChar(aChar);
						}
						break;
					case TFieldedTextInQuotes.ftiqClosed:
						// after the closing quote only white space may come before the delimiter
						if (aChar == FDelimiterChar)
						{
							FCurrentFieldLength --;
							FinishFieldAtDelimiter();
						}
						else if (!char.IsWhiteSpace(aChar) && !FIgnoreExtraChars)
						{
							SetError(TFieldedTextErrorCode.ftecParse, field);
						}
						break;
					default:
						if (FSubstituting)
						{
							AppendSubstitution(aChar);
							FFieldGotNonWhiteSpaceChar = true;
						}
						else if (aChar == FDelimiterChar)
						{
							FCurrentFieldLength --;
							FinishFieldAtDelimiter();
						}
						else if (aChar == FQuoteChar && !FFieldGotNonWhiteSpaceChar && CurrentQuotedType(field) != TFieldedTextFieldQuotedType.ftqtNever)
						{
							// White space before an opening quote is dropped.
							FCurrentFieldTextBuilder.Length = 0;
							FInQuotes = TFieldedTextInQuotes.ftiqIn;
						}
						else if (FSubstitutionsEnabled && aChar == FSubstitutionChar)
						{
							FSubstituting = true;
						}
						else
						{
							FCurrentFieldTextBuilder.Append(aChar);
							if (!char.IsWhiteSpace(aChar))
							{
								FFieldGotNonWhiteSpaceChar = true;
							}
						}
						break;
				}
			}
		}

		private void FinishFieldAtDelimiter()
		{
			FinishField();
			if (!FStopped)
			{
				StartField(FPosition + 1);
			}
		}

		private void AppendSubstitution(char token)
		{
			int index = IndexOfSubstitutionToken(token);

			FSubstituting = false;
			// A token with no substitution stands for itself.
			if (index < 0)
			{
				FCurrentFieldTextBuilder.Append(token);
			}
			else
			{
				FCurrentFieldTextBuilder.Append(SubstitutionText(FSubstitutions[index]));
			}
		}

		private string SubstitutionText(TFieldedTextSubstitution substitution)
		{
			string Result;
			switch (substitution.Type)
			{
				case TFieldedTextSubstitutionType.ftsbAutoEndOfLine:
					Result = CalculateEndOfLineWriteString();
					break;
				case TFieldedTextSubstitutionType.ftsbXmlCharLessThan:
					Result = XmlCharLessThanChar.ToString();
					break;
				case TFieldedTextSubstitutionType.ftsbXmlCharGreaterThan:
					Result = XmlCharGreaterThanChar.ToString();
					break;
				case TFieldedTextSubstitutionType.ftsbXmlCharAmpersand:
					Result = XmlCharAmpersandChar.ToString();
					break;
				case TFieldedTextSubstitutionType.ftsbXmlCharApostrophe:
					Result = XmlCharApostropheChar.ToString();
					break;
				case TFieldedTextSubstitutionType.ftsbXmlCharQuotationMark:
					Result = XmlCharQuotationMarkChar.ToString();
					break;
				default:
					Result = substitution.Value;
					break;
			}
			return Result;
		}

		/// <summary>
		/// The field text is complete: a heading line stores it as the field's heading for this
		/// line, a record line gives it to the field's ParseValueText. Then the field events are
		/// raised, errors reported, redirects checked and the next item made active.
		/// </summary>
		private void FinishField()
		{
			TFieldedTextSequenceItem item;
			TFieldedTextField field;
			TFieldedTextErrorCode errorCode;
			TFieldedTextSequence redirectSequence;
			string fieldText;
			bool quoted;

			if (FInField != TFieldedTextInField.ftifIn)
			{
				return;
			}
			FInField = TFieldedTextInField.ftifNotIn;
			item = FActiveSequence[FActiveItemIndex];
			field = item.Field;
			fieldText = FCurrentFieldTextBuilder.ToString();
			quoted = (FInQuotes != TFieldedTextInQuotes.ftiqNotIn);
			if (FInQuotes == TFieldedTextInQuotes.ftiqQuoteInQuotes)
			{
				FInQuotes = TFieldedTextInQuotes.ftiqClosed;
			}

			if (FInHeadingLine)
			{
				errorCode = ParseHeadingText(field, fieldText, quoted);
				TriggerFieldHeadingEvent(field);
				if (!FStopped)
				{
					TriggerParseEvent(TFieldedTextParseEventType.ftpeFieldParsed);
				}
				if (errorCode != TFieldedTextErrorCode.ftecNone)
				{
					SetError(errorCode, field);
				}
			}
			else
			{
				field.ParseValueText(fieldText, quoted, out errorCode);
				TriggerFieldParseValueEvent(field);
				if (errorCode != TFieldedTextErrorCode.ftecNone && !FCounting)
				{
					SetError(errorCode, field);
				}
				if (item.CheckRedirect(out redirectSequence))
				{
					InvokeSequence(redirectSequence);
					item.TriggerRedirectEvent(redirectSequence, ref FStopped);
				}
			}
			FActiveItemIndex ++;
		}

		/// <summary>
		/// Stores the heading text of the current heading line in the field, after the checks of
		/// the field's HeadingConstraint against the main heading line.
		/// </summary>
		private TFieldedTextErrorCode ParseHeadingText(TFieldedTextField field, string fieldText, bool quoted)
		{
			TFieldedTextErrorCode Result = TFieldedTextErrorCode.ftecNone;
			string headingText;
			bool isMain = (FHeadingLineIndex == FMainHeadingLineIndex);

			headingText = field.ParseHeadingText(fieldText, quoted);
			switch (field.HeadingConstraint)
			{
				case TFieldedTextHeadingConstraint.ftcAllConstant:
					if (headingText != field.get_Headings(FHeadingLineIndex))
					{
						Result = TFieldedTextErrorCode.ftecParse;
					}
					break;
				case TFieldedTextHeadingConstraint.ftcMainConstant:
					if (isMain && headingText != field.get_Headings(FHeadingLineIndex))
					{
						Result = TFieldedTextErrorCode.ftecParse;
					}
					else
					{
						field.set_Headings(FHeadingLineIndex, headingText);
					}
					break;
				case TFieldedTextHeadingConstraint.ftcNameConstant:
					if (isMain && string.Compare(headingText, field.Name, StringComparison.OrdinalIgnoreCase) != 0)
					{
						Result = TFieldedTextErrorCode.ftecParse;
					}
					else
					{
						field.set_Headings(FHeadingLineIndex, headingText);
					}
					break;
				case TFieldedTextHeadingConstraint.ftcNameIsMain:
					field.set_Headings(FHeadingLineIndex, headingText);
					if (isMain)
					{
						field.Name = headingText;
					}
					break;
				default:
					field.set_Headings(FHeadingLineIndex, headingText);
					break;
			}
			return Result;
		}
		#endregion
	}
}
