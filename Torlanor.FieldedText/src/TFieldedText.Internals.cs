/*
 * Holds the shared state and private helpers of a delimited or fixed-width text reader and writer:
 * the field, sequence and parser-state fields, the constants used as defaults and as XML meta tag
 * names, and the steps that load meta from XML, reset parsing, and track which sequence of fields
 * is active for each heading or record line. Meta loading reads Substitution, Field and Sequence
 * elements in turn and reports problems through SetMetaLoadError, which either raises the error
 * event or throws. Parsing state is cleared by ResetParsing. EnterHeadingRecord and
 * ResetActiveSequence then pick the field list for each line, and InvokeSequence switches the tail
 * of that list mid-line. The CheckBegin methods allow only one operation at a time, starting from
 * idle.
 */
using System;


using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using Borland.Delphi;

namespace Torlanor.FieldedText
{
	[TUnitName("Torlanor.FieldedText.Main")]
	public partial class TFieldedText
	{
		#region Fields
		/// <summary>
		/// Initial capacity of the line builder; the StringBuilder can still grow past it.
		/// </summary>
		private const ushort LineBuilderCapacity = 1000;
		private const ushort FieldBuilderCapacity = 500;
		/// <summary>
		/// Master list of fields; meta loading adds to it and sequences are resolved against it.
		/// </summary>
		private TMasterFields FFields;
		private TFieldedTextSequences FSequences;
		/// <summary>
		/// Passed to FFields.CheckAll when parsing or reading begins, so field checks can differ
		/// between binary and text data.
		/// </summary>
		private bool FBinary;
		private CultureInfo FCulture;
		private Encoding FCharEncoding;
		private bool FAutoDetectCharEncoding;
		private TFieldedTextEndOfLineType FEndOfLineType;
		private char FEndOfLineChar;
		private TFieldedTextEndOfLineAutoWriteType FEndOfLineAutoWriteType;
		private char FQuoteChar;
		private char FDelimiterChar;
		private char FLineCommentChar;
		private bool FStuffedEmbeddedQuotes;
		private bool FSubstitutionsEnabled;
		private char FSubstitutionChar;
		private TFieldedTextSubstitution[] FSubstitutions;
		private bool FAllowEndOfLineInQuotes;
		private bool FIgnoreBlankLines;
		private bool FIgnoreExtraChars;
		private int FHeadingLineCount;
		private int FMainHeadingLineIndex;
		private TFieldedTextHeadingConstraint FHeadingConstraint;
		private TFieldedTextFieldQuotedType FHeadingQuotedType;
		private bool FHeadingAlwaysWriteOptionalQuote;
		private bool FHeadingWritePrefixSpace;
		private TFieldedTextFieldPadAlignment FHeadingPadAlignment;
		private TFieldedTextFieldPadCharType FHeadingPadCharType;
		private char FHeadingPadChar;
		private TFieldedTextFieldTruncateType FHeadingTruncateType;
		private char FHeadingTruncateChar;
		private char FHeadingEndOfValueChar;
		private string FNewIntegerFieldFormat;
		private string FNewFloatFieldFormat;
		private string FNewDateTimeFieldFormat;
		private string FNewDecimalFieldFormat;
		private string FNewBooleanFieldFalseText;
		private string FNewBooleanFieldTrueText;
		private NumberStyles FNewIntegerFieldStyles;
		private NumberStyles FNewFloatFieldStyles;
		private DateTimeStyles FNewDateTimeFieldStyles;
		private NumberStyles FNewDecimalFieldStyles;
		private TBooleanStyles FNewBooleanFieldStyles;
		private string FFilePath;
		private string FUrl;
		private bool FIgnoreDeclaredMeta;
		private string FMetaFilePath;
		private string FMetaUrl;
		private TFieldedTextMetaReferenceType FMetaReferenceType;
		private Formatting FMetaTextFormatting;
		private int FMetaTextIndentation;
		private char FMetaTextIndentChar;
		private int FEmbeddedMetaMargin;
		private bool FEmbeddedMetaIncludeDesignOnly;
		private bool FEmbeddedMetaExplicitIndices;
		/// <summary>
		/// The FDeclared* fields hold what a declaration in the text states; ResetParsing clears
		/// all of them before each parse.
		/// </summary>
		private bool FDeclared;
		private TDeclaredParametersCollection FDeclaredParameters;
		private TDeclaredVersion FDeclaredVersion;
		private string FDeclarationErrorDescription;
		private TextReader FTextReader;
		private BinaryReader FBinaryReader;
		private TextWriter FTextWriter;
		private BinaryWriter FBinaryWriter;
		private FileStream FCreatedFileStream;
		private TextReader FCreatedTextReader;
		private BinaryReader FCreatedBinaryReader;
		private TextWriter FCreatedTextWriter;
		private BinaryWriter FCreatedBinaryWriter;
		/// <summary>
		/// Working copy of fields for the current line, built from the root or an invoked sequence.
		/// It is never a sequence in FSequences itself.
		/// </summary>
		private TFieldedTextSequence FActiveSequence;
		/// <summary>
		/// The sequences invoked on the current line. FPreviousInvokedSequences holds the set from
		/// the line before.
		/// </summary>
		private TInvokedSequences FInvokedSequences;
		private TInvokedSequences FPreviousInvokedSequences;
		/// <summary>
		/// True until the first ResetActiveSequence after a reset, so that the first line always
		/// loads the active sequence.
		/// </summary>
		private bool FFirstActiveSequenceReset;
		/// <summary>
		/// Set to -1 by ResetParsing, before any character has been read.
		/// </summary>
		private long FPosition;
		private TSignatureCheckState FSignatureCheckState;
		private StringBuilder FSignatureCheckChars;
		private int FSignatureCheckCharsIndex;
		private TFieldedTextSection FSection;
		private TEmbeddedMetaState FEmbeddedMetaState;
		private bool FNewTable;
		private int FTableCount;
		private TFieldedTextLineType FLineType;
		/// <summary>
		/// Index in FActiveSequence of the item being handled; -1 after reset and 0 once a heading
		/// or record starts.
		/// </summary>
		private int FActiveItemIndex;
		private int FLineCount;
		private int FLinePos;
		private string FEndOfLineLocalWriteString;
		private string FEndOfLineWriteString;
		private TFieldedTextErrorCode FErrorCode;
		private string FMetaLoadErrorDescription;
		private TFieldedTextAtEndOfLine FAtEndOfLine;
		private StringBuilder FCurrentLineBuilder;
		private int FHeadingLineIndex;
		private bool FInHeadingLine;
		private bool FIgnoreRemainingFieldsInLine;
		private TFieldedTextInField FInField;
		private long FCurrentFieldStartPosition;
		private long FCurrentFieldLength;
		private StringBuilder FCurrentFieldTextBuilder;
		private TFieldedTextInQuotes FInQuotes;
		private bool FFieldGotNonWhiteSpaceChar;
		private bool FSubstituting;
		private bool FNewHeadingRecordReady;
		private int FRecordCount;
		private TFieldedTextOperation FOperation;
		private bool FCounting;
		/// <summary>
		/// Passed by ref to every event handler, so any handler can set it to stop the operation.
		/// </summary>
		private bool FStopped;
		private bool FParseOneRecordOnly;
		private int FParseLineLimit;
		private bool FParseToEndOfLineOnly;
		private bool FParseLineLimited;
		private bool FSuspended;
		private string FEmbeddedMetaXmlStartLine;
		private TextWriter FEmbeddedMetaTextWriter;
		private TFieldedTextParseEvent FParseEvent;
		private TFieldedTextValueHeadingEvent FFieldHeadingEvent;
		private TFieldedTextValueHeadingEvent FFieldValueEvent;
		private TFieldedTextRecordFieldsBeginEvent FRecordFieldsBeginEvent;
		private TFieldedTextRecordFieldsEndEvent FRecordFieldsEndEvent;
		private TFieldedTextErrorEvent FErrorEvent;
		private EventHandler FDisposedEvent;
		#endregion

		#region Constants
		/// <summary>
		/// Text that the parser looks for to recognise a declared file; FSignatureCheckState and
		/// the signature check fields track the match.
		/// </summary>
		public const string Signature = "|>Fielded Text<|";
		public const string VersionLabel = "Version";
		public const char VersionSeparator = '.';
		/// <summary>
		/// The version of the format that this code writes and understands, 0.9.
		/// </summary>
		public const byte MyVersionMajor = 0;
		public const byte MyVersionMinor = 9;
		public const char CarriageReturnChar = '\r';
		public const char LineFeedChar = '\n';
		public const string CrLfString = "\r\n";
		public const char XmlCharLessThanChar = '<';
		public const char XmlCharGreaterThanChar = '>';
		public const char XmlCharAmpersandChar = '&';
		public const char XmlCharApostropheChar = '\'';
		public const char XmlCharQuotationMarkChar = '"';
		public const bool DefaultAutoDetectCharEncoding = true;
		public const TFieldedTextEndOfLineType DefaultEndOfLineType = TFieldedTextEndOfLineType.ftetAuto;
		public const char DefaultEndOfLineChar = ';';
		public const TFieldedTextEndOfLineAutoWriteType DefaultEndOfLineAutoWriteType = TFieldedTextEndOfLineAutoWriteType.ftewLocal;
		public const char DefaultQuoteChar = '"';
		public const char DefaultDelimiterChar = ',';
		public const char DefaultLineCommentChar = '\u0004';
		public const bool DefaultAllowEndOfLineCharInQuotes = true;
		public const bool DefaultIgnoreBlankLines = true;
		public const bool DefaultIgnoreExtraChars = true;
		public const bool DefaultStuffedEmbeddedQuotes = true;
		public const bool DefaultSubstitutionEnabled = false;
		public const char DefaultSubstitutionChar = '\\';
		public const byte DefaultHeadingLineCount = 0;
		public const byte DefaultMainHeadingLineIndex = 0;
		public const bool DefaultIgnoreDeclaredMeta = false;
		public const TFieldedTextMetaReferenceType DefaultMetaReferenceType = TFieldedTextMetaReferenceType.ftmrNone;
		/// <summary>
		/// An empty reference means no meta reference, which fits DefaultMetaReferenceType of
		/// ftmrNone.
		/// </summary>
		public const string DefaultMetaReference = "";
		public const Formatting DefaultMetaTextFormatting = Formatting.Indented;
		public const byte DefaultMetaTextIndentation = 2;
		public const char DefaultMetaTextIndentChar = ' ';
		public const byte DefaultEmbeddedMetaMargin = 1;
		public const bool DefaultEmbeddedMetaIncludeDesignOnly = false;
		public const bool DefaultEmbeddedMetaExplicitIndices = false;
		public const TFieldedTextFieldDataType DefaultDataType = TFieldedTextFieldDataType.ftdtString;
		/// <summary>
		/// The MetaTag_ names are the XML element and attribute names used when meta is loaded or
		/// saved.
		/// </summary>
		public const string MetaTag_Root = "FieldedText";
		public const string MetaTag_Culture = "Culture";
		public const string MetaTag_CharEncoding = "CharEncoding";
		public const string MetaTag_AutoDetectCharEncoding = "AutoDetectCharEncoding";
		public const string MetaTag_EndOfLineType = "EndOfLineType";
		public const string MetaTag_EndOfLineChar = "EndOfLineChar";
		public const string MetaTag_EndOfLineAutoWriteType = "EndOfLineAutoWriteType";
		public const string MetaTag_QuoteChar = "QuoteChar";
		public const string MetaTag_DelimiterChar = "DelimiterChar";
		public const string MetaTag_LineCommentChar = "LineCommentChar";
		public const string MetaTag_StuffedEmbeddedQuotes = "StuffedEmbeddedQuotes";
		public const string MetaTag_SubstitutionEnabled = "SubstitutionEnabled";
		public const string MetaTag_SubstitutionChar = "SubstitutionChar";
		public const string MetaTag_AllowEndOfLineCharInQuotes = "AllowEndOfLineCharInQuotes";
		public const string MetaTag_IgnoreBlankLines = "IgnoreBlankLines";
		public const string MetaTag_IgnoreExtraChars = "IgnoreExtraChars";
		public const string MetaTag_HeadingLineCount = "HeadingLineCount";
		public const string MetaTag_MainHeadingLineIndex = "MainHeadingLineIndex";
		public const string MetaTag_HeadingConstraint = "HeadingConstraint";
		public const string MetaTag_HeadingQuotedType = "HeadingQuotedType";
		public const string MetaTag_HeadingAlwaysWriteOptionalQuote = "HeadingAlwaysWriteOptionalQuote";
		public const string MetaTag_HeadingWritePrefixSpace = "HeadingWritePrefixSpace";
		public const string MetaTag_HeadingPadAlignment = "HeadingPadAlignment";
		public const string MetaTag_HeadingPadCharType = "HeadingPadCharType";
		public const string MetaTag_HeadingPadChar = "HeadingPadChar";
		public const string MetaTag_HeadingTruncateType = "HeadingTruncateType";
		public const string MetaTag_HeadingTruncateChar = "HeadingTruncateChar";
		public const string MetaTag_HeadingEndOfValueChar = "HeadingEndOfValueChar";
		public const string MetaTag_NewBooleanFieldFalseText = "NewBooleanFieldFalseText";
		public const string MetaTag_NewBooleanFieldTrueText = "NewBooleanFieldTrueText";
		public const string MetaTag_NewIntegerFieldFormat = "NewIntegerFieldFormat";
		public const string MetaTag_NewFloatFieldFormat = "NewFloatFieldFormat";
		public const string MetaTag_NewDateTimeFieldFormat = "NewDateTimeFieldFormat";
		public const string MetaTag_NewDecimalFieldFormat = "NewDecimalFieldFormat";
		public const string MetaTag_NewBooleanFieldStyles = "NewBooleanFieldStyles";
		public const string MetaTag_NewIntegerFieldStyles = "NewIntegerFieldStyles";
		public const string MetaTag_NewFloatFieldStyles = "NewFloatFieldStyles";
		public const string MetaTag_NewDateTimeFieldStyles = "NewDateTimeFieldStyles";
		public const string MetaTag_NewDecimalFieldStyles = "NewDecimalFieldStyles";
		public const string MetaTag_Substitution = "Substitution";
		public const string MetaTag_Field = "Field";
		public const string MetaTag_Sequence = "Sequence";
		public const string MetaTag_DataType = "DataType";
		/// <summary>
		/// The XmlValue_ strings are how the enum values appear in meta XML; the ftet, ftew and
		/// ftdt prefixes match the enum members they stand for.
		/// </summary>
		public const string XmlValue_ftetAuto = "Auto";
		public const string XmlValue_ftetChar = "Char";
		public const string XmlValue_ftetCrLf = "CrLf";
		public const string XmlValue_ftewCrLf = "CrLf";
		public const string XmlValue_ftewCr = "Cr";
		public const string XmlValue_ftewLf = "Lf";
		public const string XmlValue_ftewLocal = "Local";
		public const string XmlValue_ftdtCustom = "Custom";
		public const string XmlValue_ftdtString = "String";
		public const string XmlValue_ftdtBoolean = "Boolean";
		public const string XmlValue_ftdtInteger = "Integer";
		public const string XmlValue_ftdtFloat = "Float";
		public const string XmlValue_ftdtDateTime = "DateTime";
		public const string XmlValue_ftdtDecimal = "Decimal";
		/// <summary>
		/// The DeclaredParameterName_ values name the declared parameters that point at meta by
		/// URL, by file, or inside the text.
		/// </summary>
		public const string DeclaredParameterName_UrlMetaReference = "MetaUrl";
		public const string DeclaredParameterName_FileMetaReference = "MetaFile";
		public const string DeclaredParameterName_EmbeddedMetaReference = "MetaEmbedded";
		#endregion

// ReSharper disable InconsistentNaming
		#region Methods
		private void HandleFieldDisposedEvent(object fieldObj, EventArgs args)
		{
			// A disposed field is taken out of this object's field list, so no disposed field
			// stays referenced.
			RemoveField((TFieldedTextField) fieldObj);
		} // HandleFieldDisposedEvent
		
		/// <summary>
		/// Builds the collections, builders and active sequence before Reset runs, so that any
		/// reset code that touches them finds them non-null.
		/// </summary>
		private void Initialise()
		{
			FDeclaredParameters = new TDeclaredParametersCollection();
			FFields = new TMasterFields();

			FActiveSequence = new TFieldedTextSequence();
			// A fixed name marks the working sequence; sequences loaded from meta are looked up by
			// their own names.
			FActiveSequence.Name = "|>ActiveSequence<|";
			FSequences = new TFieldedTextSequences();

			// invoked sequences
			FInvokedSequences = new TInvokedSequences();

			// text builders
			FCurrentLineBuilder = new StringBuilder(LineBuilderCapacity);
			FCurrentFieldTextBuilder = new StringBuilder(FieldBuilderCapacity);

			// Worked out once here, since it depends only on the local platform, not on per-file
			// settings.
			FEndOfLineLocalWriteString = CalculateEndOfLineLocalWriteString();

			Reset();
		} // Initialise
		
		/// <summary>
		/// Splits FDeclaredVersion.AsString into major and minor numbers and stores them in
		/// FDeclaredVersion. It returns false with a message when a part is missing or is not a
		/// number.
		/// </summary>
		private bool ProcessDeclaredVersion(out string errorDescription)
		{
			int index;
			TIntStrRec intStr;

			bool rslt = false;
			errorDescription = "";
			string version = FDeclaredVersion.AsString;
			
			// parse version
			index = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(version, VersionSeparator, CompareOptions.Ordinal);
			// An index of -1 (no separator) and an index of 0 (text starts with the separator)
			// both mean there is no major part. For example, "15" and ".5" both fail here.
			if (index < 1)
			{
				errorDescription = "Major Version number is not present";
			}
			else
			{
				intStr.IntStr = version.Substring(0, index);
				if (!TryIntStrToInt(ref intStr, out FDeclaredVersion.VersionMajor))
				{
					errorDescription = "Invalid Major Version number";
				}
				else
				{
					// With "1." the separator is at index 1 and subStartIndex is 2, which equals
					// the length, so the minor part is reported missing.
					int subStartIndex = index + 1;
					if (subStartIndex >= version.Length)
					{
						errorDescription = "Minor Version number is not present";
					}
					// find next separator, if any
					else
					{
						// Only the text up to a second separator is the minor number. "1.2.3"
						// gives major 1 and minor 2; anything after that is not checked.
						index = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(version, VersionSeparator, index + 1, CompareOptions.Ordinal);
						if (index >= 0)
						{
							intStr.IntStr = version.Substring(subStartIndex, index - subStartIndex);
						}
						else
						{
							intStr.IntStr = version.Substring(subStartIndex);
						}
						if (!TryIntStrToInt(ref intStr, out FDeclaredVersion.VersionMinor))
						{
							errorDescription = "Invalid Minor Version number";
						}
						else
						{
							rslt = true;
						}
					}
				}
			}
			return rslt;
		} // ProcessDeclaredVersion

		/// <summary>
		/// Resizes the substitution array through SubstitutionCount to match the number of
		/// Substitution elements, then loads each element into the entry of the same position.
		/// </summary>
		private void LoadSubstitutionsMeta(XmlElement element)
		{
			int index, loopMax;

			XmlNodeList substitutionElements = element.GetElementsByTagName(MetaTag_Substitution);
			SubstitutionCount = substitutionElements.Count;

			// Count minus one is the last index. When there are no elements the guard skips the
			// loop, and incrementing loopMax makes the do-while stop after the last index.
			loopMax = substitutionElements.Count - 1;
			index = 0;
			if (loopMax >= index)
			{
				loopMax ++;
				do
				{
					string errorDescription;
					if (!FSubstitutions[index].LoadMeta((XmlElement) substitutionElements[index], out errorDescription))
					{
						SetMetaLoadError(errorDescription);
						// Stopping at the first bad substitution leaves later entries unloaded. It
						// is only reached when SetError raises the event instead of throwing.
						break;
					}
					index ++;
				} while (index != loopMax);
			}
		} // LoadSubstitutionsMeta

		/// <summary>
		/// Creates a field of the declared data type for each Field element and loads its meta. It
		/// sorts the fields using the record type's own comparison, then adds them to FFields and
		/// rejects duplicate explicit indices.
		/// </summary>
		private void LoadFieldsMeta(XmlElement element)
		{
			TIndexedFieldRec[] indexedFields = null;
			XmlNodeList fieldElements = element.GetElementsByTagName(MetaTag_Field);
			int index, loopMax;
			XmlElement fieldElement;
			string dataTypeAttribute;
			TFieldedTextFieldDataType fieldDataType;
			int fieldExplicitIndex;
			string fieldErrorDescription;
			int fieldElementCount = fieldElements.Count;
			Array.Resize <TIndexedFieldRec>(ref indexedFields, fieldElementCount);
			loopMax = fieldElements.Count - 1;
			index = 0;
			if (loopMax >= index)
			{
				loopMax ++;
				do
				{
					fieldElement = (XmlElement) fieldElements[index];
					if (fieldElement.HasAttribute(MetaTag_DataType))
					{
						dataTypeAttribute = fieldElement.GetAttribute(MetaTag_DataType);
						// A DataType attribute that cannot be turned into a data type is a meta
						// error. Without the attribute the field is a string field.
						if (!TryXmlValueToDataType(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), dataTypeAttribute, out fieldDataType))
						{
							SetMetaLoadError("Field (" + (index).ToString() + ") has invalid DataType: " + dataTypeAttribute);
						}
					}
					else
					{
						fieldDataType = TFieldedTextFieldDataType.ftdtString;
					}

					// Error is checked again because SetMetaLoadError may have raised the error
					// event instead of throwing, and the loop must then stop.
					if (!Error)
					{
						indexedFields[index].ImplicitIndex = index;
						indexedFields[index].Field = CreateField(fieldDataType);
						// LoadMeta also returns the field's explicit index. A negative value is
						// treated below as "no explicit index".
						if (indexedFields[index].Field.LoadMeta(fieldElement, out fieldExplicitIndex, out fieldErrorDescription))
						{
							indexedFields[index].ExplicitIndex = fieldExplicitIndex;
						}
						else
						{
							SetMetaLoadError("Field (" + (index).ToString() + ") " + fieldErrorDescription);
						}
					}
					if (Error)
					{
						break;
					}
					index ++;
				} while (index != loopMax);
			}
			if (!Error)
			{
				// With zero Field elements nothing is added, and FFields keeps whatever it held.
				if ((indexedFields?.Length ?? 0) > 0)
				{
					Array.Sort<TIndexedFieldRec>(indexedFields);
					// The first field is added without a check, because a duplicate needs a
					// neighbour before it.
					AddField(indexedFields[0].Field);
					loopMax = (indexedFields?.Length ?? 0) - 1;
					index = 1;
					if (loopMax >= index)
					{
						loopMax ++;
						do
						{
							// Only neighbours are compared, so this finds duplicates only when the
							// sort puts equal ExplicitIndex values next to each other. A pair
							// where either index is negative is always accepted.
							if ((indexedFields[index].ExplicitIndex < 0) || (indexedFields[index - 1].ExplicitIndex < 0) || (indexedFields[index].ExplicitIndex != indexedFields[index - 1].ExplicitIndex))
							{
								AddField(indexedFields[index].Field);
							}
							else
							{
								SetMetaLoadError("Duplicate Explicit Field Index: " + (indexedFields[index].ExplicitIndex).ToString());
								break;
							}
							index ++;
						} while (index != loopMax);
					}
				}
			}
		} // LoadFieldsMeta

		/// <summary>
		/// Rebuilds FSequences from Sequence elements. Names must be unique and at most one
		/// sequence may be the root. Name references are resolved only after every sequence is
		/// loaded, so a sequence can refer to one defined after it.
		/// </summary>
		private void LoadSequencesMeta(XmlElement element)
		{
			FSequences.Reset();

			string errorDescription;
			int index;
			TFieldedTextSequence sequence;
			int sequenceIdx;
			XmlNodeList sequenceElements;
			int loopMax;
			bool rootSpecified;
			string sequenceErrorDescription;
			bool hasRootSequence = false;

			sequenceElements = element.GetElementsByTagName(MetaTag_Sequence);
			if (sequenceElements.Count > 0)
			{
				loopMax = sequenceElements.Count - 1;
				index = 0;
				if (loopMax >= index)
				{
					loopMax ++;
					do
					{
						sequence = new TFieldedTextSequence();
						// Fields are passed in so that the sequence can link to fields loaded
						// earlier. LoadFieldsMeta must therefore run first.
						if (!sequence.LoadMeta(index, (XmlElement) sequenceElements[index], FFields, out rootSpecified, out sequenceErrorDescription))
						{
							SetMetaLoadError("Sequence (" + sequence.Name + ") " + sequenceErrorDescription);
						}
						else
						{
							if (FSequences.IndexOf(sequence.Name) >= 0)
							{
								SetMetaLoadError("Duplicate Sequence Name: " + sequence.Name);
							}
							else
							{
								// The sequence is added before the root check, so RootIndex gets
								// the position it was stored at.
								sequenceIdx = FSequences.Add(sequence);
								if (rootSpecified)
								{
									if (hasRootSequence)
									{
										SetMetaLoadError("More than one Root Sequence");
									}
									else
									{
										FSequences.RootIndex = sequenceIdx;
										hasRootSequence = true;
									}
								}
							}
						}
						if (Error)
						{
							break;
						}
						index ++;
					} while (index != loopMax);
				}
				if (!Error)
				{
					loopMax = FSequences.Count - 1;
					index = 0;
					if (loopMax >= index)
					{
						loopMax ++;
						do
						{
							// Resolving in a second pass means each name lookup sees the full set
							// of loaded sequences.
							if (!FSequences[index].ResolveSequenceNames(FSequences, out errorDescription))
							{
								SetMetaLoadError("Sequence (" + FSequences[index].Name + ") " + errorDescription);
								break;
							}
							index ++;
						} while (index != loopMax);
					}
				}
			}
		} // LoadSequencesMeta
		
		/// <summary>
		/// Applies the meta text settings to an XML writer, so saved meta follows the configured
		/// layout.
		/// </summary>
		private void FormatXmlTextWriter(XmlTextWriter writer)
		{
			writer.Formatting = MetaTextFormatting;
			writer.Indentation = MetaTextIndentation;
			writer.IndentChar = MetaTextIndentChar;
		} // FormatXmlTextWriter

		/// <summary>
		/// Writes one Sequence element per sequence, in list order, and tells each one whether it
		/// is the root.
		/// </summary>
		private void SaveSequencesMeta(XmlElement element, bool explicitIndices)
		{
			int index, loopMax;
			XmlElement sequenceElement;
			int rootSequenceIndex;
			bool sequenceRoot;

			rootSequenceIndex = FSequences.RootIndex;

			loopMax = FSequences.Count - 1;
			index = 0;
			if (loopMax >= index)
			{
				loopMax ++;
				do
				{
					// Only a root index above zero marks a sequence as root here; for example,
					// RootIndex 2 marks the third element.
					if ((rootSequenceIndex > 0) && (index == rootSequenceIndex))
					{
						sequenceRoot = true;
					}
					else
					{
						sequenceRoot = false;
					}
					sequenceElement = (XmlElement) element.AppendChild(element.OwnerDocument.CreateElement(MetaTag_Sequence));
					FSequences[index].SaveMeta(sequenceElement, sequenceRoot, FFields, FSequences, explicitIndices);
					index ++;
				} while (index != loopMax);
			}
		} // SaveSequencesMeta

		/// <summary>
		/// Returns all per-parse state to its start values and clears anything declared or invoked.
		/// Counters become 0, positions and indices -1, and the section becomes the header
		/// comments.
		/// </summary>
		private void ResetParsing()
		{
			FPosition = -1;
			FSignatureCheckState = TSignatureCheckState.ftscNotChecked;
			FDeclared = false;
			FDeclaredParameters.Clear();
			FDeclaredVersion.Reset();
			FDeclarationErrorDescription = "";
			FMetaReferenceType = TFieldedTextMetaReferenceType.ftmrNone;
			FEmbeddedMetaState = TEmbeddedMetaState.ftemNone;
			FEmbeddedMetaXmlStartLine = null;
			FSection = TFieldedTextSection.ftstHeaderComments;
			FActiveItemIndex = -1;
			FLineCount = 0;
			FLinePos = -1;
			FErrorCode = TFieldedTextErrorCode.ftecNone;
			FMetaLoadErrorDescription = "";
			FHeadingLineIndex = -1;
			FInHeadingLine = false;
			FLineType = TFieldedTextLineType.ftltComment;
			FAtEndOfLine = TFieldedTextAtEndOfLine.ftelAt;
			FInField = TFieldedTextInField.ftifNotIn;
			FCurrentFieldStartPosition = -1;
			FInQuotes = TFieldedTextInQuotes.ftiqNotIn;
			FFieldGotNonWhiteSpaceChar = false;
			FSubstituting = false;
			FNewHeadingRecordReady = false;
			FRecordCount = 0;
			FTableCount = 0;
			FSuspended = false;
			FStopped = false;

			// Setting Length to 0 empties the builders but keeps their buffers, so the next line
			// or field reuses that storage.
			FCurrentLineBuilder.Length = 0;
			FCurrentFieldTextBuilder.Length = 0;

			// Forces the next ResetActiveSequence to load the active sequence again, since FFields
			// or FSequences may have changed since the last parse.
			FFirstActiveSequenceReset = true;
			FPreviousInvokedSequences = null;
			FInvokedSequences.Clear();
		} // ResetParsing
		
		/// <summary>
		/// Starts a new heading or record line. Only records add to FRecordCount, so headings are
		/// never counted as records.
		/// </summary>
		private void EnterHeadingRecord()
		{
			FNewTable = false;
			ResetActiveSequence();
			if (FInHeadingLine)
			{
				TriggerParseEvent(TFieldedTextParseEventType.ftpeNewHeading);
			}
			else
			{
				FRecordCount ++;
				TriggerParseEvent(TFieldedTextParseEventType.ftpeNewRecord);
			}
		} // EnterHeadingRecord

		/// <summary>
		/// Prepares FActiveSequence and FInvokedSequences for a new line. There are three cases: no
		/// declared sequences (the fields act as a single root), a heading with sequences, and a
		/// record with sequences. Each case ends with item index 0.
		/// </summary>
		private void ResetActiveSequence()
		{
			if (FSequences.Count == 0)
			{
				// Heading lines leave the previous invoked set alone, so it only follows record
				// lines.
				if (!FInHeadingLine)
				{
					// PreviousInvokedSequences might have only one root and be an
					// equal reference to InvokedSequences w.r.t. InvokedSequences.
					// Therefore we need to check to see whether Previous references
					// using Equals first
					if (FPreviousInvokedSequences != null)
					{
						// move current invoked sequences to Previous
						FPreviousInvokedSequences = FInvokedSequences;
					}
					else
					{
						FPreviousInvokedSequences = new TInvokedSequences();
					}
				}

				// simple sequence file - borrow sequence to make equivalent
				if (FFirstActiveSequenceReset)
				{
					// With no sequences, the fields are copied in once and kept for every later
					// line, since nothing can invoke another sequence.
					FActiveSequence.AssignFields(FFields);

					// any invoked sequence has but one invoked sequence; the root
					FInvokedSequences.ResetRoot(FActiveSequence);

					FFirstActiveSequenceReset = false;
				}
			}
			// complex heading
			else if (FInHeadingLine)
			{
				// must have at least one invoked sequence - the root
				if (FFirstActiveSequenceReset)
				{
					// Headings load the root once. The active sequence is not reloaded for later
					// heading lines.
					FActiveSequence.BorrowItems(RootSequence);
					FInvokedSequences.ResetRoot(RootSequence);
					FFirstActiveSequenceReset = false;
				}
			}
			// complex record
			else
			{
				if (FPreviousInvokedSequences != null)
				{
					// move current invoked sequences to Previous
					FPreviousInvokedSequences = FInvokedSequences;
				}
				else
				{
					FPreviousInvokedSequences = new TInvokedSequences();
				}
				// Each record starts with a new invoked set. The set from the line before is kept
				// in FPreviousInvokedSequences.
				FInvokedSequences = new TInvokedSequences();

				// only switch active sequence if at least one sub-record was initiated, or if no
				// heading or record has borrowed the root sequence yet
				if (!(FPreviousInvokedSequences.OneOnly) || FFirstActiveSequenceReset)
				{
					FActiveSequence.BorrowItems(RootSequence);
					FFirstActiveSequenceReset = false;
				}
				FInvokedSequences.ResetRoot(RootSequence);
			}
			FActiveItemIndex = 0;
		} // ResetActiveSequence
		
		/// <summary>
		/// Switches the items after the current item to the given sequence. It records the index
		/// where the switch starts, so the invoked set shows which sequence covers which part of
		/// the line.
		/// </summary>
		private void InvokeSequence(TFieldedTextSequence sequence)
		{
			int startIdx;
			
			startIdx = FActiveItemIndex + 1;
			
			// switch allowed items to specified sequence
			FActiveSequence.BorrowItems(sequence, startIdx);
			
			FInvokedSequences.Add(FActiveItemIndex + 1, sequence);
		} // InvokeSequence
		
		/// <summary>
		/// Records the error code. While parsing with at least one error handler attached, it
		/// raises the error event and returns. Otherwise it throws, using a field exception when a
		/// field is given.
		/// </summary>
		private void SetError(TFieldedTextErrorCode code, TFieldedTextField field, Exception InnerException = null)
		{
			FErrorCode = code;

			if (Parsing && FErrorEvent != null && FErrorEvent.GetInvocationList().Length > 0)
			{
				FErrorEvent(this, FErrorCode, field);
			}
			else // throw error
			{
				if (field != null)
				{
					throw field.CreateFieldException("FieldedText Error", FErrorCode, InnerException);
				}
				else
				{
					// Substring(4) removes the four-letter enum prefix, so ftecMetaLoad is shown
					// as "MetaLoad".
					throw new EFieldedText("FieldedText Error: " + FErrorCode.ToString().Substring(4), FErrorCode, InnerException);
				}
			}
		} // SetError

		/// <summary>
		/// The description is stored before SetError, so it is already set when a handler runs or
		/// the exception is thrown.
		/// </summary>
		private void SetMetaLoadError(string errorDescription, Exception innerException = null)
		{
			FMetaLoadErrorDescription = errorDescription;
			SetError(TFieldedTextErrorCode.ftecMetaLoad, null, innerException);
		} // SetMetaLoadError
		
		/// <summary>
		/// The Trigger methods stay silent while FCounting is set, so counting passes raise no
		/// events. Each handler gets FStopped by ref.
		/// </summary>
		private void TriggerParseEvent(TFieldedTextParseEventType eventType)
		{
			if (FParseEvent != null && !(FCounting))
			{
				FParseEvent(this, eventType, ref FStopped);
			}
		} // TriggerParseEvent
		
		private void TriggerRecordFieldsBeginEvent()
		{
			if (FRecordFieldsBeginEvent != null && !(FCounting))
			{
				FRecordFieldsBeginEvent(this, ref FStopped);
			}
		} // TriggerRecordFieldsBeginEvent
		
		private void TriggerRecordFieldsEndEvent()
		{
			if (FRecordFieldsEndEvent != null && !(FCounting))
			{
				FRecordFieldsEndEvent(this, ref FStopped);
			}
		} // TriggerRecordFieldsEndEvent
		
		private void TriggerFieldParseValueEvent(TFieldedTextField field)
		{
			if (!(FCounting))
			{
				// The field's own handler runs first. The object-wide ftpeFieldParsed event is
				// skipped if that handler stopped the operation.
				field.TriggerParseValueEvent(ref FStopped);
				if (!FStopped)
				{
					if (FParseEvent != null)
					{
						FParseEvent(this, TFieldedTextParseEventType.ftpeFieldParsed, ref FStopped);
					}
				}
			}
		} // TriggerFieldParseValueEvent
		
		private void TriggerFieldHeadingEvent(TFieldedTextField field)
		{
			if (!(FCounting))
			{
				// The field's own heading handler runs before the shared one, and setting FStopped
				// skips the shared one.
				field.TriggerHeadingEvent(ref FStopped);
				if (!FStopped)
				{
					if (FFieldHeadingEvent != null)
					{
						FFieldHeadingEvent(this, field, ref FStopped);
					}
				}
			}
		} // TriggerFieldHeadingEvent
		
		private void TriggerFieldValueEvent(TFieldedTextField field)
		{
			if (!(FCounting))
			{
				// The same order applies here: the field handler runs first, then the object-wide
				// value handler unless stopped.
				field.TriggerValueEvent(ref FStopped);
				if (!FStopped)
				{
					if (FFieldValueEvent != null)
					{
						FFieldValueEvent(this, field, ref FStopped);
					}
				}
			}
		} // TriggerFieldValueEvent
		
		/// <summary>
		/// Parsing may start only from idle; any other operation throws. Fields are checked before
		/// the first character is handled.
		/// </summary>
		private void CheckBeginParsing()
		{
			switch (FOperation)
			{
				case TFieldedTextOperation.ftopIdle:
					FOperation = TFieldedTextOperation.ftopParsing;
					break;
				case TFieldedTextOperation.ftopParsing:
					throw new EFieldedText("Already parsing", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopReading:
					throw new EFieldedText("Cannot parse while reading", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopGenerating:
					throw new EFieldedText("Cannot parse while generating", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopWriting:
					throw new EFieldedText("Cannot parse while writing", TFieldedTextErrorCode.ftecOperation);
				default:
					System.Diagnostics.Debug.Assert(false, @"Assertion failure", @"C:\Torlanor\FieldedText\Component\trunk\Torlanor.FieldedText.Main.pas", 1511);
					break;
			}
			FFields.CheckAll(FBinary);
		} // CheckBeginParsing

		/// <summary>
		/// Reading is also allowed only from idle, and it runs the same field check with the binary
		/// flag.
		/// </summary>
		private void CheckBeginReading()
		{
			switch (FOperation)
			{
				case TFieldedTextOperation.ftopIdle:
					FOperation = TFieldedTextOperation.ftopReading;
					break;
				case TFieldedTextOperation.ftopParsing:
					throw new EFieldedText("Cannot read while parsing", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopReading:
					throw new EFieldedText("Already reading", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopGenerating:
					throw new EFieldedText("Cannot read while generating", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopWriting:
					throw new EFieldedText("Cannot read while writing", TFieldedTextErrorCode.ftecOperation);
				default:
					System.Diagnostics.Debug.Assert(false, @"Assertion failure", @"C:\Torlanor\FieldedText\Component\trunk\Torlanor.FieldedText.Main.pas", 1525);
					break;
			}
			FFields.CheckAll(FBinary);
		} // CheckBeginReading

		/// <summary>
		/// Generating may start only from idle. No field check is run here, unlike parsing and
		/// reading.
		/// </summary>
		private void CheckBeginGenerating()
		{
			switch (FOperation)
			{
				case TFieldedTextOperation.ftopIdle:
					FOperation = TFieldedTextOperation.ftopGenerating;
					break;
				case TFieldedTextOperation.ftopParsing:
					throw new EFieldedText("Cannot generate while parsing", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopReading:
					throw new EFieldedText("Cannot generate while reading", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopGenerating:
					throw new EFieldedText("Already generating", TFieldedTextErrorCode.ftecOperation);
				case TFieldedTextOperation.ftopWriting:
					throw new EFieldedText("Cannot generate while writing", TFieldedTextErrorCode.ftecOperation);
				default:
					System.Diagnostics.Debug.Assert(false, @"Assertion failure", @"C:\Torlanor\FieldedText\Component\trunk\Torlanor.FieldedText.Main.pas", 1499);
					break;
			}
		} // CheckBeginGenerating
		#endregion
// ReSharper restore InconsistentNaming
	}
}
