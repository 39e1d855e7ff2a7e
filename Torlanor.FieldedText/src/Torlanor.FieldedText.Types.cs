/*
 * Declares the shared enumerations and event delegate types, and holds no executable code. Enum
 * members without an explicit value count up from the previous member. A default-initialised enum
 * variable holds the member worth 0, so the first member of each list is what an unset field reads
 * as.
 */
using System;

using Borland.Delphi;

namespace Torlanor.FieldedText
{
	/// <summary>
	/// ftecNone and ftecSuccessful are both 0, so a code can be tested for success either way.
	/// </summary>
	public enum TFieldedTextErrorCode
	{
		ftecNone = 0,
		ftecSuccessful = 0,
		/// <summary>
		/// Counting on from the shared 0, ftecInternalError is 1 and the last code,
		/// TargetSequenceUnassigned, is 14. Inserting a member renumbers every member after it.
		/// </summary>
		ftecInternalError,
		ftecProgrammerFail,
		ftecOperation,
		ftecMetaLoad,
		ftecDeclaration,
		ftecParse,
		ftecInvalidFormat,
		ftecOverflow,
		fterrInvalidValue,
		etecBadFixedWidthField,
		etecReadingNullField,
		etecValueTruncated,
		OptionSetUnknownHeaderSequenceName,
		TargetSequenceUnassigned
	}

	/// <summary>
	/// The order is the index into Units.Sequence.FieldedTextSequenceRedirectTypeInfos; ftrtLimit
	/// only ends the list.
	/// </summary>
	public enum TFieldedTextSequenceRedirectType
	{
		ftrtExactString,
		ftrtCaseInsensitiveString,
		ftrtBoolean,
		ftrtExactInteger,
		ftrtExactFloat,
		ftrtExactDateTime,
		ftrtDate,
		/// <summary>
		/// ftrtExactDecimal is 7, the value that the ExactDecimal redirect's GetType returns. That
		/// makes ftrtLimit 8, the count of real redirect types.
		/// </summary>
		ftrtExactDecimal,
		ftrtLimit
	}

	public enum TFieldedTextFieldDataType
	{
		/// <summary>
		/// ftdtCustom is 0, so an unset data type reads as custom.
		/// </summary>
		ftdtCustom,
		ftdtString,
		ftdtBoolean,
		ftdtInteger,
		ftdtFloat,
		ftdtDateTime,
		ftdtDecimal
	}

	/// <summary>
	/// Kept contiguous from ftsbString to ftsbXmlCharQuotationMark, because loops run over that
	/// range.
	/// </summary>
	public enum TFieldedTextSubstitutionType
	{
		ftsbString,
		ftsbAutoEndOfLine,
		ftsbXmlCharLessThan,
		ftsbXmlCharGreaterThan,
		ftsbXmlCharAmpersand,
		ftsbXmlCharApostrophe,
		/// <summary>
		/// Because ftsbString is 0, the range has seven members, numbered 0 to 6.
		/// </summary>
		ftsbXmlCharQuotationMark
	}

	/// <summary>
	/// Each member is a separate bit, so they can be combined: IgnoreCase | MatchFirstCharOnly is
	/// 3. Testing for one style therefore needs a bitwise and, not ==.
	/// </summary>
	[Flags]
	public enum TBooleanStyles
	{
		None = 0,
		IgnoreCase = 1,
		MatchFirstCharOnly = 2,
		IgnoreTrailingChars = 4,
		FalseIfNotMatchTrue = 8
	}

	public enum TFieldedTextEndOfLineType
	{
		ftetAuto,
		ftetChar,
		ftetCrLf
	}

	public enum TFieldedTextEndOfLineAutoWriteType
	{
		ftewLocal,
		ftewCrLf,
		ftewCr,
		ftewLf
	}

	public enum TFieldedTextMetaReferenceType
	{
		ftmrNone,
		ftmrEmbedded,
		ftmrFile,
		ftmrUrl
	}

	public enum TFieldedTextHeadingConstraint
	{
		ftcNone,
		ftcAllConstant,
		ftcMainConstant,
		ftcNameConstant,
		ftcNameIsMain
	}

	public enum TFieldedTextFieldQuotedType
	{
		ftqtNever,
		ftqtOptional,
		ftqtAlways
	}

	public enum TFieldedTextFieldPadAlignment
	{
		ftalAuto,
		ftalLeft,
		ftalRight
	}

	public enum TFieldedTextFieldPadCharType
	{
		ftpcAuto,
		ftpcSpecifiedChar,
		ftpcEndOfValue
	}

	public enum TFieldedTextFieldTruncateType
	{
		ftttLeft,
		ftttRight,
		ftttTruncateChar,
		ftttNullChar,
		ftttException
	}

	public enum TFieldedTextOperation
	{
		/// <summary>
		/// ftopIdle is 0, so an unset operation reads as idle.
		/// </summary>
		ftopIdle,
		ftopParsing,
		ftopReading,
		ftopGenerating,
		ftopWriting
	}

	public enum TFieldedTextParseEventType
	{
		ftpeLineStart,
		ftpeLineFinish,
		ftpeNewHeading,
		ftpeNewRecord,
		ftpeFieldParsed,
		ftpeNewTable,
		ftpeEmbeddedMetaLoaded
	}

	public enum TFieldedTextReadRecordResult
	{
		ftrrSameTable,
		ftrrNewTable,
		ftrrNoMoreRecords
	}

	/// <summary>How far the first characters have been matched against the Signature.</summary>
	public enum TSignatureCheckState
	{
		/// <summary>
		/// ftscNotChecked is 0, so a new check state starts as not checked.
		/// </summary>
		ftscNotChecked,
		ftscDeclared,
		ftscNotDeclared
	}

	public enum TFieldedTextSection
	{
		ftstHeaderComments,
		ftstDeclaration,
		ftstHeadings,
		ftstRecords
	}

	public enum TEmbeddedMetaState
	{
		ftemNone,
		ftemExpected,
		ftemReading,
		ftemLoaded
	}

	public enum TFieldedTextLineType
	{
		ftltUnknown,
		ftltComment,
		ftltSignature,
		ftltDeclaration,
		ftltEmbeddedMeta,
		ftltHeadingRecord
	}

	public enum TFieldedTextAtEndOfLine
	{
		ftelAt,
		ftelNotAt,
		ftelCr,
		ftelCrPending
	}

	public enum TFieldedTextInField
	{
		ftifNotIn,
		ftifIn
	}

	public enum TFieldedTextInQuotes
	{
		ftiqNotIn,
		ftiqIn,
		ftiqQuoteInQuotes,
		ftiqClosed
	}

	public delegate int TFieldedTextRequireFieldIndexEvent(TFieldedTextField field);
	public delegate int TFieldedTextRequireSequenceItemIndexEvent(TFieldedTextSequenceItem item);
	public delegate int TFieldedTextRequireSequenceIndexEvent(TFieldedTextSequence sequence);
	public delegate int TFieldedTextRequireSequenceRedirectIndexEvent(TFieldedTextSequenceRedirect redirect);
	public delegate bool TFieldedTextQueryIsRootEvent(TFieldedTextSequence sequence);
	public delegate void TFieldedTextSetIsRootEvent(TFieldedTextSequence sequence, bool value);
	/// <summary>
	/// stop is passed by reference, so any handler can set it and the code that raised the event
	/// sees the change after the call returns.
	/// </summary>
	public delegate void TFieldedTextNotifySequenceRedirect(TFieldedTextSequenceItem item, TFieldedTextSequence redirectSequence, ref bool stop);
	public delegate void TFieldedTextNotifyField(TFieldedTextField field, ref bool stop);
	public delegate void TFieldedTextParseEvent(TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop);
	public delegate void TFieldedTextValueHeadingEvent(TFieldedText sender, TFieldedTextField field, ref bool stop);
	public delegate void TFieldedTextRecordFieldsBeginEvent(TFieldedText sender, ref bool stop);
	public delegate void TFieldedTextRecordFieldsEndEvent(TFieldedText sender, ref bool stop);
	public delegate void TFieldedTextErrorEvent(TFieldedText sender, TFieldedTextErrorCode errorCode, TFieldedTextField field);
}
