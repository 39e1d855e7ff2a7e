/*
 * Binds WinForms edit controls to the properties of a TEditEngine. Each bound control carries a
 * TControlTag in its Tag, and the tag's TPropertyId indexes PropArray, which supplies the engine
 * property name, its category and its refresh flags. Load methods read a value through the engine,
 * format it with the engine's display culture, put it in the control and clear any error colour.
 * Save and Handle methods parse the control's text: a failed parse colours the box as an error and
 * counts it, while a success writes through the engine and lets CheckRefresh choose between
 * refreshing many controls and reloading just this one. Tags must be set, through CreateControlTag
 * or a Prepare method, before any other call, because every path casts Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using Torlanor.FTEditor.Units;
using Torlanor.FieldedText;

namespace Torlanor.FTEditor
{
	/// <summary>
	/// One binder serves one engine and keeps a single error tally for every text box it has
	/// marked. Control methods take the control plus either an index forwarded to the engine along
	/// with the property's category, or a sequence item or redirect object.
	/// </summary>
	[Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.Binder")]
	public class TBinder
	{
		/// <summary>
		/// Each member's numeric value is also its slot in PropArray, and the static constructor
		/// enforces this. A new member needs a matching record at the same position. The byte base
		/// type limits the enum to 256 members.
		/// </summary>
		public enum TPropertyId : byte {
            piCultureName ,
            piCharEncodingName ,
            piDelimiterChar ,
            piQuoteChar ,
            piLineCommentChar ,
            piEndOfLineChar ,
            piSubstitutionChar ,
            piHeadingPadChar ,
            piHeadingTruncateChar ,
            piHeadingEndOfValueChar ,
            piIgnoreBlankLines ,
            piAllowEndOfLineInQuotes ,
            piStuffedEmbeddedQuotes ,
            piIgnoreExtraChars ,
            piHeadingAlwaysWriteOptionalQuote ,
            piHeadingWritePrefixSpace ,
            piSubstitutionsEnabled ,
            piDeclared ,
            piHeadingLineCount ,
            piMainHeadingLineIndex ,
            piNewBooleanFieldFalseText ,
            piNewBooleanFieldTrueText ,
            piNewIntegerFieldFormat ,
            piNewFloatFieldFormat ,
            piNewDateTimeFieldFormat ,
            piNewDecimalFieldFormat ,
            piNewBooleanFieldStyles ,
            piNewIntegerFieldStyles ,
            piNewFloatFieldStyles ,
            piNewDateTimeFieldStyles ,
            piNewDecimalFieldStyles ,
            piEndOfLineType ,
            piEndOfLineAutoWriteType ,
            piHeadingConstraint ,
            piHeadingQuotedType ,
            piHeadingPadAlignment ,
            piHeadingPadCharType ,
            piHeadingTruncateType ,
            piSubstitutionType ,
            piSubstitutionToken ,
            piSubstitutionValue ,
            piMetaReferenceType ,
            piMetaReference ,
            piName ,
            piId ,
            piFieldHeadings ,
            piFieldHeadingConstraint ,
            piConstant ,
            piNull ,
            piFixedWidth ,
            piValueQuotedType ,
            piValueAlwaysWriteOptionalQuote ,
            piValueWritePrefixSpace ,
            piFieldHeadingQuotedType ,
            piFieldHeadingAlwaysWriteOptionalQuote ,
            piFieldHeadingWritePrefixSpace ,
            piWidth ,
            piValuePadCharType ,
            piValuePadAlignment ,
            piValuePadChar ,
            piValueEndOfValueChar ,
            piValueTruncateType ,
            piValueTruncateChar ,
            piValueNullChar ,
            piFieldHeadingPadCharType ,
            piFieldHeadingPadAlignment ,
            piFieldHeadingPadChar ,
            piFieldHeadingEndOfValueChar ,
            piFieldHeadingTruncateType ,
            piFieldHeadingTruncateChar ,
            piStringValue ,
            piBooleanValue ,
            piFalseText ,
            piTrueText ,
            piBooleanStyles ,
            piNumberFormat ,
            piNumberStyles ,
            piIntegerValue ,
            piFloatValue ,
            piDecimalValue ,
            piDateTimeFormat ,
            piDateTimeValue ,
            piDateTimeStyles ,
            piSequenceName ,
            piIsRoot ,
            piSequenceItemField ,
            piRedirectSequence ,
            piRedirectValue
        }

		/// <summary>
		/// Lives in a control's Tag. TagToPropertyId and the error routines cast Tag straight to
		/// this type, so every control handed to the binder needs a tag made by CreateControlTag.
		/// The Error flag records whether the box currently shows the error colour. Because of it,
		/// repeated failures on one box add to FErrorCount only once outside configuration-change
		/// mode.
		/// </summary>
		private class TControlTag
		{
			#region Private Fields
			internal TPropertyId FPropertyId;
			internal Boolean FError;
			#endregion
			#region Creator & Destructor
			public TControlTag(TPropertyId myPropertyId) {
				FPropertyId = myPropertyId;
			}
			#endregion
			#region Public Properties
			[Browsable(false)]
			public TPropertyId PropertyId {
				get {return FPropertyId;}
			}
			[Browsable(false)]
			public Boolean Error {
				get {return FError;}
				set {FError = value;}
			}
			#endregion
		}

		/// <summary>
		/// ComboBox shows items through ToString, so Text is what the user sees. Data holds the
		/// enum value that HandleComboBoxChange writes to the engine and that LoadComboBox matches
		/// with Object.Equals.
		/// </summary>
		private class TComboBoxItem
		{
			public readonly String Text;
			public readonly Object Data;
			public TComboBoxItem(String myText, Object myData) {
				Text = myText;
				Data = myData;
			}
			public override String ToString() {
				return Text;
			}
		}

		/// <summary>
		/// Metadata for one property. When Name is empty, GetPropertyName derives the name from Id.
		/// Cat is passed to the engine and picks the controls for a category refresh. CheckRefresh
		/// and DoCaptionChange read the four flags.
		/// </summary>
		private struct TPropertyRec
		{
			public TPropertyId Id;
			public String Name;
			public TEditEngine.TPropertyCategory Cat;
			public Boolean CatRefresh;
			public Boolean FullRefresh;
			public Boolean ForceRefresh;
			public Boolean CaptionChange;
		}

		#region Private Fields
		/// <summary>
		/// Every read and write goes through this engine, which also provides DisplayCulture and,
		/// for the file display encoding, CharEncoding.
		/// </summary>
		private TEditEngine FEditEngine;
		/// <summary>
		/// While true, SetEditError and ClearEditError recolour a box whatever its Error flag says
		/// and do not raise the error-count event, so colours can be reapplied to every box in one
		/// pass.
		/// </summary>
		private Boolean FConfigurationChanged;
		/// <summary>
		/// SetEditError adds one and ClearEditError subtracts one, so outside configuration-change
		/// mode this is the number of boxes whose tag has Error set.
		/// </summary>
		private Int32 FErrorCount;
		/// <summary>
		/// Invoked with no arguments after each change to FErrorCount, except in
		/// configuration-change mode.
		/// </summary>
		private TErrorCountChangeEvent FErrorCountChangeEvent;
		/// <summary>
		/// Raised by DoCaptionChange for pcField records flagged CaptionChange, and for pcSequence
		/// records through FSsirCaptionChangeEvent below.
		/// </summary>
		private TFieldCaptionChangeEvent FFieldCaptionChangeEvent;
		private TSequenceCaptionChangeEvent FSsirCaptionChangeEvent;
		#endregion

		#region Private Constants
		/// <summary>
		/// Indices into Configuration.Self.Colors. Each entry supplies Background, Font and
		/// FontStyles for normal, warning and error boxes.
		/// </summary>
		private const Int32 NormalFieldColorIndex = 3;
		private const Int32 WarningColorIndex = 4;
		private const Int32 ErrorColorIndex = 5;

		/// <summary>
		/// Indexed by (Int32)TPropertyId. ForceRefresh refreshes all controls even when the engine
		/// reports no change. FullRefresh refreshes all controls only on a change. CatRefresh
		/// refreshes only controls of Cat. CaptionChange raises a caption event. Name replaces the
		/// derived engine name: piStringValue, piBooleanValue, piIntegerValue, piFloatValue and
		/// piDateTimeValue all address "Value" in pcField.
		/// </summary>
		private static readonly TPropertyRec[] PropArray = new TPropertyRec[] {
			#region piCultureName
			new TPropertyRec {
				Id = TPropertyId.piCultureName,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				FullRefresh = true
			},
			#endregion
			#region piCharEncodingName
			new TPropertyRec {
				Id = TPropertyId.piCharEncodingName,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				FullRefresh = true
			},
			#endregion
			#region piDelimiterChar
			new TPropertyRec {
				Id = TPropertyId.piDelimiterChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piQuoteChar
			new TPropertyRec {
				Id = TPropertyId.piQuoteChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piLineCommentChar
			new TPropertyRec {
				Id = TPropertyId.piLineCommentChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piEndOfLineChar
			new TPropertyRec {
				Id = TPropertyId.piEndOfLineChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piSubstitutionChar
			new TPropertyRec {
				Id = TPropertyId.piSubstitutionChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piHeadingPadChar
			new TPropertyRec {
				Id = TPropertyId.piHeadingPadChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingTruncateChar
			new TPropertyRec {
				Id = TPropertyId.piHeadingTruncateChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingEndOfValueChar
			new TPropertyRec {
				Id = TPropertyId.piHeadingEndOfValueChar,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piIgnoreBlankLines
			new TPropertyRec {
				Id = TPropertyId.piIgnoreBlankLines,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piAllowEndOfLineInQuotes
			new TPropertyRec {
				Id = TPropertyId.piAllowEndOfLineInQuotes,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piStuffedEmbeddedQuotes
			new TPropertyRec {
				Id = TPropertyId.piStuffedEmbeddedQuotes,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piIgnoreExtraChars
			new TPropertyRec {
				Id = TPropertyId.piIgnoreExtraChars,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piHeadingAlwaysWriteOptionalQuote
			new TPropertyRec {
				Id = TPropertyId.piHeadingAlwaysWriteOptionalQuote,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingWritePrefixSpace
			new TPropertyRec {
				Id = TPropertyId.piHeadingWritePrefixSpace,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piSubstitutionsEnabled
			new TPropertyRec {
				Id = TPropertyId.piSubstitutionsEnabled,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piDeclared
			new TPropertyRec {
				Id = TPropertyId.piDeclared,
				Cat = TEditEngine.TPropertyCategory.pcMainText
			},
			#endregion
			#region piHeadingLineCount
			new TPropertyRec {
				Id = TPropertyId.piHeadingLineCount,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				FullRefresh = true
			},
			#endregion
			#region piMainHeadingLineIndex
			new TPropertyRec {
				Id = TPropertyId.piMainHeadingLineIndex,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				FullRefresh = true
			},
			#endregion
			#region piNewBooleanFieldFalseText
			new TPropertyRec {
				Id = TPropertyId.piNewBooleanFieldFalseText,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewBooleanFieldTrueText
			new TPropertyRec {
				Id = TPropertyId.piNewBooleanFieldTrueText,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewIntegerFieldFormat
			new TPropertyRec {
				Id = TPropertyId.piNewIntegerFieldFormat,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewFloatFieldFormat
			new TPropertyRec {
				Id = TPropertyId.piNewFloatFieldFormat,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewDateTimeFieldFormat
			new TPropertyRec {
				Id = TPropertyId.piNewDateTimeFieldFormat,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewDecimalFieldFormat
			new TPropertyRec {
				Id = TPropertyId.piNewDecimalFieldFormat,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewBooleanFieldStyles
			new TPropertyRec {
				Id = TPropertyId.piNewBooleanFieldStyles,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewIntegerFieldStyles
			new TPropertyRec {
				Id = TPropertyId.piNewIntegerFieldStyles,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewFloatFieldStyles
			new TPropertyRec {
				Id = TPropertyId.piNewFloatFieldStyles,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewDateTimeFieldStyles
			new TPropertyRec {
				Id = TPropertyId.piNewDateTimeFieldStyles,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piNewDecimalFieldStyles
			new TPropertyRec {
				Id = TPropertyId.piNewDecimalFieldStyles,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piEndOfLineType
			new TPropertyRec {
				Id = TPropertyId.piEndOfLineType,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piEndOfLineAutoWriteType
			new TPropertyRec {
				Id = TPropertyId.piEndOfLineAutoWriteType,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta
			},
			#endregion
			#region piHeadingConstraint
			new TPropertyRec {
				Id = TPropertyId.piHeadingConstraint,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingQuotedType
			new TPropertyRec {
				Id = TPropertyId.piHeadingQuotedType,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingPadAlignment
			new TPropertyRec {
				Id = TPropertyId.piHeadingPadAlignment,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingPadCharType
			new TPropertyRec {
				Id = TPropertyId.piHeadingPadCharType,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piHeadingTruncateType
			new TPropertyRec {
				Id = TPropertyId.piHeadingTruncateType,
				Cat = TEditEngine.TPropertyCategory.pcMainMeta,
				ForceRefresh = true
			},
			#endregion
			#region piSubstitutionType
			new TPropertyRec {
				Id = TPropertyId.piSubstitutionType,
				Cat = TEditEngine.TPropertyCategory.pcSubstitution
			},
			#endregion
			#region piSubstitutionToken
			new TPropertyRec {
				Id = TPropertyId.piSubstitutionToken,
				Cat = TEditEngine.TPropertyCategory.pcSubstitution
			},
			#endregion
			#region piSubstitutionValue
			new TPropertyRec {
				Id = TPropertyId.piSubstitutionValue,
				Cat = TEditEngine.TPropertyCategory.pcSubstitution
			},
			#endregion
			#region piMetaReferenceType
			new TPropertyRec {
				Id = TPropertyId.piMetaReferenceType,
				Cat = TEditEngine.TPropertyCategory.pcMainText,
				CatRefresh = true
			},
			#endregion
			#region piMetaReference
			new TPropertyRec {
				Id = TPropertyId.piMetaReference,
				Cat = TEditEngine.TPropertyCategory.pcMainText
			},
			#endregion
			#region piName
			new TPropertyRec {
				Id = TPropertyId.piName,
				Cat = TEditEngine.TPropertyCategory.pcField,
				FullRefresh = true,
				CaptionChange = true
			},
			#endregion
			#region piId
			new TPropertyRec {
				Id = TPropertyId.piId,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piFieldHeadings
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadings,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingsAsCommaText"
			},
			#endregion
			#region piFieldHeadingConstraint
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingConstraint,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingConstraint"
			},
			#endregion
			#region piConstant
			new TPropertyRec {
				Id = TPropertyId.piConstant,
				Cat = TEditEngine.TPropertyCategory.pcField,
				ForceRefresh = true
			},
			#endregion
			#region piNull
			new TPropertyRec {
				Id = TPropertyId.piNull,
				Cat = TEditEngine.TPropertyCategory.pcField,
				ForceRefresh = true
			},
			#endregion
			#region piFixedWidth
			new TPropertyRec {
				Id = TPropertyId.piFixedWidth,
				Cat = TEditEngine.TPropertyCategory.pcField,
				CatRefresh = true
			},
			#endregion
			#region piValueQuotedType
			new TPropertyRec {
				Id = TPropertyId.piValueQuotedType,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueAlwaysWriteOptionalQuote
			new TPropertyRec {
				Id = TPropertyId.piValueAlwaysWriteOptionalQuote,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueWritePrefixSpace
			new TPropertyRec {
				Id = TPropertyId.piValueWritePrefixSpace,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piFieldHeadingQuotedType
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingQuotedType,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingQuotedType"
			},
			#endregion
			#region piFieldHeadingAlwaysWriteOptionalQuote
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingAlwaysWriteOptionalQuote,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingAlwaysWriteOptionalQuote"
			},
			#endregion
			#region piFieldHeadingWritePrefixSpace
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingWritePrefixSpace,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingWritePrefixSpace"
			},
			#endregion
			#region piWidth
			new TPropertyRec {
				Id = TPropertyId.piWidth,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValuePadCharType
			new TPropertyRec {
				Id = TPropertyId.piValuePadCharType,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValuePadAlignment
			new TPropertyRec {
				Id = TPropertyId.piValuePadAlignment,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValuePadChar
			new TPropertyRec {
				Id = TPropertyId.piValuePadChar,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueEndOfValueChar
			new TPropertyRec {
				Id = TPropertyId.piValueEndOfValueChar,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueTruncateType
			new TPropertyRec {
				Id = TPropertyId.piValueTruncateType,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueTruncateChar
			new TPropertyRec {
				Id = TPropertyId.piValueTruncateChar,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piValueNullChar
			new TPropertyRec {
				Id = TPropertyId.piValueNullChar,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piFieldHeadingPadCharType
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingPadCharType,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingPadCharType"
			},
			#endregion
			#region piFieldHeadingPadAlignment
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingPadAlignment,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingPadAlignment"
			},
			#endregion
			#region piFieldHeadingPadChar
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingPadChar,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingPadChar"
			},
			#endregion
			#region piFieldHeadingEndOfValueChar
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingEndOfValueChar,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingEndOfValueChar"
			},
			#endregion
			#region piFieldHeadingTruncateType
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingTruncateType,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingTruncateType"
			},
			#endregion
			#region piFieldHeadingTruncateChar
			new TPropertyRec {
				Id = TPropertyId.piFieldHeadingTruncateChar,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "HeadingTruncateChar"
			},
			#endregion
			#region piStringValue
			new TPropertyRec {
				Id = TPropertyId.piStringValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "Value"
			},
			#endregion
			#region piBooleanValue
			new TPropertyRec {
				Id = TPropertyId.piBooleanValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "Value"
			},
			#endregion
			#region piFalseText
			new TPropertyRec {
				Id = TPropertyId.piFalseText,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piTrueText
			new TPropertyRec {
				Id = TPropertyId.piTrueText,
				Cat = TEditEngine.TPropertyCategory.pcField
			},
			#endregion
			#region piBooleanStyles
			new TPropertyRec {
				Id = TPropertyId.piBooleanStyles,
				Cat = TEditEngine.TPropertyCategory.pcField,
                Name = "Styles"
			},
			#endregion
			#region piNumberFormat
			new TPropertyRec {
				Id = TPropertyId.piNumberFormat,
				Cat = TEditEngine.TPropertyCategory.pcField,
                Name = "Format"
			},
			#endregion
			#region piNumberStyles
			new TPropertyRec {
				Id = TPropertyId.piNumberStyles,
				Cat = TEditEngine.TPropertyCategory.pcField,
                Name = "Styles"
			},
			#endregion
			#region piIntegerValue
			new TPropertyRec {
				Id = TPropertyId.piIntegerValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "Value"
			},
			#endregion
			#region piFloatValue
			new TPropertyRec {
				Id = TPropertyId.piFloatValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "Value"
			},
			#endregion
			#region piDecimalValue
			new TPropertyRec {
				Id = TPropertyId.piDecimalValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "AsObject"
			},
			#endregion
			#region piDateTimeFormat
			new TPropertyRec {
				Id = TPropertyId.piDateTimeFormat,
				Cat = TEditEngine.TPropertyCategory.pcField,
                Name = "Format"
			},
			#endregion
			#region piDateTimeValue
			new TPropertyRec {
				Id = TPropertyId.piDateTimeValue,
				Cat = TEditEngine.TPropertyCategory.pcField,
				Name = "Value"
			},
			#endregion
			#region piDateTimeStyles
			new TPropertyRec {
				Id = TPropertyId.piDateTimeStyles,
				Cat = TEditEngine.TPropertyCategory.pcField,
                Name = "Styles"
			},
			#endregion
			#region piSequenceName
			new TPropertyRec {
				Id = TPropertyId.piSequenceName,
				Cat = TEditEngine.TPropertyCategory.pcSequence,
                Name = "Name",
				CatRefresh = true,
				CaptionChange = true
			},
			#endregion
			#region piIsRoot
			new TPropertyRec {
				Id = TPropertyId.piIsRoot,
				Cat = TEditEngine.TPropertyCategory.pcSequence,
				CatRefresh = true
			},
			#endregion
			#region piSequenceItemField
			new TPropertyRec {
				Id = TPropertyId.piSequenceItemField,
				Cat = TEditEngine.TPropertyCategory.pcSequence,
                Name = "Field",
				CaptionChange = true
			},
			#endregion
			#region piRedirectSequence
			new TPropertyRec {
				Id = TPropertyId.piRedirectSequence,
				Cat = TEditEngine.TPropertyCategory.pcSequence,
                Name = "Sequence"
			},
			#endregion
			#region piRedirectValue
			new TPropertyRec {
				Id = TPropertyId.piRedirectValue,
				Cat = TEditEngine.TPropertyCategory.pcSequence,
                Name = "Value",
				CaptionChange = true
			}
			#endregion
		};

		/// <summary>
		/// Checks at type initialisation that every slot holds the record for its own id, since all
		/// lookups index PropArray by the enum's numeric value. The post-increment compares the old
		/// value, so the loop stops after checking piRedirectValue. A member added after it stays
		/// unchecked until that bound moves. A shorter array fails by indexing, and either failure
		/// surfaces as a TypeInitializationException on first use of TBinder.
		/// </summary>
		static TBinder(){
			TPropertyId PropertyIdValue = TPropertyId.piCultureName;
			do {
				if (PropArray[(Int32) PropertyIdValue].Id != PropertyIdValue) throw new Exception("PropArray out of order");
			} while (PropertyIdValue++ != TPropertyId.piRedirectValue);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Restores the normal colours and clears the tag's Error flag. Outside
		/// configuration-change mode it acts only on a box marked in error, so each call undoes
		/// exactly one SetEditError in the count. Every Load method ends here, so a successful
		/// reload also removes the error state.
		/// </summary>
		private void ClearEditError(TextBox edit) {
			if (FConfigurationChanged || ((TControlTag) edit.Tag).Error) {
				edit.BackColor = Configuration.Self.Colors[NormalFieldColorIndex].Background;
				edit.ForeColor = Configuration.Self.Colors[NormalFieldColorIndex].Font;
				// This Font constructor keeps the current family and size and only swaps the style
				// to the configured one.
				edit.Font = new Font(edit.Font, (FontStyle)Configuration.Self.Colors[NormalFieldColorIndex].FontStyles);
				((TControlTag) edit.Tag).Error = false;
				FErrorCount--;
				if (!FConfigurationChanged) FErrorCountChangeEvent();
			}
		}

		/// <summary>
		/// Applies the error colours, counts the box once and flags its tag. A box already in error
		/// is left alone outside configuration-change mode, so pressing Enter repeatedly on bad
		/// text adds nothing more to FErrorCount.
		/// </summary>
		private void SetEditError(TextBox edit) {
			if (FConfigurationChanged || (!((TControlTag) edit.Tag).Error)) {
				// set color to error color
				edit.BackColor = Configuration.Self.Colors[ErrorColorIndex].Background;
				edit.ForeColor = Configuration.Self.Colors[ErrorColorIndex].Font;
				edit.Font = new Font(edit.Font, (FontStyle)Configuration.Self.Colors[ErrorColorIndex].FontStyles);
				// increment total error count
				FErrorCount++;
				// mark edit tagged with Id (as textbox error)
				((TControlTag) edit.Tag).Error = true;
				if (!FConfigurationChanged) FErrorCountChangeEvent();
			}
		}

		/// <summary>
		/// Raises the caption event for the property's category, and only when its record has
		/// CaptionChange set. Calls with other ids return without doing anything.
		/// </summary>
		private void DoCaptionChange(TPropertyId id) {
			if (PropArray[(Int32) id].CaptionChange) {
				switch (PropArray[(Int32) id].Cat) {
					case TEditEngine.TPropertyCategory.pcField:
						if (FFieldCaptionChangeEvent != null) FFieldCaptionChangeEvent();
						return;
					case TEditEngine.TPropertyCategory.pcSequence:
						if (FSsirCaptionChangeEvent != null) FSsirCaptionChangeEvent();
						return;
				}
				// Each CaptionChange record in PropArray is pcField or pcSequence, so this fires
				// only if a new record breaks that rule.
				Debug.Assert(false);
			}
		}

		/// <summary>
		/// Returns true when it refreshed controls itself, and false when the caller should reload
		/// only its own control. ForceRefresh ids such as piHeadingPadChar refresh everything even
		/// when nothing changed. Otherwise an unchanged value returns false. A changed piName
		/// raises the field caption event, then a full refresh. A changed piFixedWidth refreshes
		/// pcField controls only. A changed piWidth has no flags, so the method returns false.
		/// </summary>
		private Boolean CheckRefresh(TPropertyId id, Boolean modified) {
			if (PropArray[(Int32) id].ForceRefresh) {
                DoCaptionChange(id);
				FEditEngine.RefreshControls();
				return true;
			}
			if (!modified) return false;
            DoCaptionChange(id);
			if (PropArray[(Int32) id].FullRefresh) {
				FEditEngine.RefreshControls();
				return true;
			}
			if (!PropArray[(Int32) id].CatRefresh) return false;
			FEditEngine.RefreshControls(PropArray[(Int32) id].Cat);
			return true;
		}

		/// <summary>
		/// Picks the encoding used to turn a char into hex or decimal bytes for display. With
		/// deFile the result follows the edited file's encoding, so one char can show different
		/// codes after piCharEncodingName changes; that record's FullRefresh reloads every char
		/// box.
		/// </summary>
		private Encoding CalculateDisplayCharEncoding() {
            switch (Configuration.Self.DisplayCharEncodingType) {
                case TDisplayCharEncodingType.deAscii: return Encoding.ASCII;
                case TDisplayCharEncodingType.deUtf8: return Encoding.UTF8;
                case TDisplayCharEncodingType.deNamed: return Configuration.Self.NamedDisplayCharEncoding;
                case TDisplayCharEncodingType.deFile: return FEditEngine.CharEncoding;
            }
            // Reached only by a value outside the four handled cases; UTF-8 is the fallback.
            Debug.Assert(false);
            return Encoding.UTF8;
        }

		/// <summary>
		/// Writes the encoded bytes in array order, two uppercase hex digits each. In ASCII 'A'
		/// becomes "41". In UTF-8 'é' becomes bytes C3 A9, giving "C3A9".
		/// </summary>
		private String CharToDisplayHex(Char value) {
			Encoding DisplayEncoding = CalculateDisplayCharEncoding();
			Byte[] value8Array = DisplayEncoding.GetBytes(value.ToString());
			StringBuilder HexStringBuilder = new StringBuilder();
			for (Int32 j = 0; j <= value8Array.Length - 1; j++) {
				HexStringBuilder.Append(value8Array[j].ToString("X2", CultureInfo.InvariantCulture));
			}
			return HexStringBuilder.ToString();
		}

		/// <summary>
		/// Turns a hex string in the display encoding's bytes into a single char. Bytes are laid
		/// out in the order CharToDisplayHex writes them, most significant first. Example: "41"
		/// gives Length 1 and byte 0x41. "C3A9" gives Length 2, then byte[0] = 0xC3 and byte[1] =
		/// 0xA9. The method fails unless the bytes decode to exactly one char.
		/// </summary>
		private Boolean TryDisplayHexToChar(String hexStr, out Char value) {
			Encoding DisplayEncoding = CalculateDisplayCharEncoding();
			Byte[] value8Array = null;
			Int64 value64 = 0;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			Boolean success = true;
			value = '\0';
			try {
				// HexNumber allows surrounding whitespace but no "0x" or "$" prefix.
				// TryCalculateNonViewableCharFormat has already stripped the prefix. A non-hex
				// digit or an oversize value makes the method return false.
				value64 = Int64.Parse(hexStr, NumberStyles.HexNumber, DisplayCulture);
			} catch (FormatException) {
				value64 = 0;
				success = false;
			} catch (OverflowException) {
				value64 = 0;
				success = false;
			}
			if (success) {
				// Byte count is the digit count rounded up to whole bytes. For "ABC" it is 2.
				Int32 Length = hexStr.Length / 2;
				if ((hexStr.Length % 2) == 1) Length++;
				// More than 16 digits cannot fill at most 8 bytes and is rejected.
				if (Length > 8) success = false;
				else {
					Array.Resize<Byte>(ref value8Array, Length);
					// Splits value64 most significant byte first. For "ABC", value64 = 2748: j = 1
					// gives 2748 / 256 = 10, so byte[0] = 0x0A and 188 remains; j = 0 gives
					// byte[1] = 0xBC.
					for (Int32 j = Length - 1; j >= 0; j--) {
						Int64 remainder = Convert.ToInt64(Math.Round(Math.Pow(256, j)));
						value8Array[Length - 1 - j] = (Byte) (value64 / remainder);
						value64 = value64 % remainder;
					}
					// The bytes must decode to exactly one char. In ASCII "4142" decodes to two
					// chars and is rejected, leaving value as '\0'.
					Int32 CharCount = DisplayEncoding.GetCharCount(value8Array);
					if (CharCount != 1) success = false;
					else {
						Char[] sary = DisplayEncoding.GetChars(value8Array);
						value = sary[0];
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Adds the encoded bytes little-endian, with byte j weighted by 256^j, which is the
		/// reverse of the hex form. UTF-8 'é' is C3 A9, giving 0xC3 + 0xA9 * 256 = 195 + 43264 =
		/// 43459, while its hex form is "C3A9". An ASCII tab gives 9.
		/// </summary>
		private String CharToDisplayDecimal(Char value) {
			Encoding DisplayEncoding = CalculateDisplayCharEncoding();
			Byte[] value8Array = DisplayEncoding.GetBytes(value.ToString());
			Double valueDouble = 0;
			for (Int32 j = 0; j <= value8Array.Length - 1; j++) {
				valueDouble = checked(valueDouble + value8Array[j] * Math.Pow(256, j));
			}
			Int64 value64 = Convert.ToInt64(Math.Round(valueDouble));
			CultureInfo Culture = FEditEngine.DisplayCulture;
			String DisplayStr = value64.ToString("D", Culture);
			return DisplayStr;
		}

		/// <summary>
		/// Reverses CharToDisplayDecimal. The parsed number is split into 8 little-endian bytes,
		/// and the array is trimmed after the highest non-zero byte. 43459 gives byte[1] = 169 and
		/// byte[0] = 195, that is C3 A9, which decodes in UTF-8 to 'é'.
		/// </summary>
		private Boolean TryDisplayDecimalToChar(String decimalStr, out Char value) {
			Encoding DisplayEncoding = CalculateDisplayCharEncoding();
			Byte[] value8Array = null;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			Int64 value64;
			Boolean success = true;
			value = '\0';
			try {
				value64 = Int64.Parse(decimalStr, DisplayCulture);
			} catch (FormatException) {
				value64 = 0;
				success = false;
			} catch (OverflowException) {
				value64 = 0;
				success = false;
			}
			if (success) {
				Array.Resize<Byte>(ref value8Array, 8);
				Int32 Length = 1;
				for (Int32 j = 7; j >= 0; j--) {
					Int64 remainder = Convert.ToInt64(Math.Round(Math.Pow(256, j)));
					value8Array[j] = (Byte) (value64 / remainder);
					value64 = value64 % remainder;
					// Length ends as the highest non-zero index plus one, with a minimum of 1. "0"
					// keeps the single zero byte, and 256 keeps 00 01 because the low zero sits
					// below the high byte.
					if (value8Array[j] > 0 && Length < j + 1) Length = j + 1;
				}
				Array.Resize<Byte>(ref value8Array, Length);
				Int32 CharCount = DisplayEncoding.GetCharCount(value8Array);
				if (CharCount != 1) success = false;
				else {
					Char[] sary = DisplayEncoding.GetChars(value8Array);
					value = sary[0];
				}
			}
			return success;
		}

        /// <summary>
        /// True for letters, digits, punctuation and symbols. Space, tab, other separators and
        /// control chars fail, so LoadCharEdit shows them in a coded form, for example a space as
        /// "0x20" in ASCII.
        /// </summary>
        private Boolean IsViewableChar(Char value) {
            return Char.IsLetterOrDigit(value) || Char.IsPunctuation(value) || Char.IsNumber(value) || Char.IsSymbol(value) ? true : false;
        }

		/// <summary>
		/// Reads the prefix and returns the rest as the digits. "$1F" gives nvDollarHex with "1F".
		/// "#9" gives nvHashDecimal with "9". "#$1F" gives nvHashDollarHex with "1F". "0x1F" or
		/// "0X1F" gives nv0xHex with "1F". Text shorter than two chars, "01", and any other first
		/// char return false.
		/// </summary>
		private Boolean TryCalculateNonViewableCharFormat(String value, out TNonViewableCharFormat format, out String hexDecValue) {
			Boolean success = true;
			format = default(TNonViewableCharFormat);
			hexDecValue = null;
			if (value.Length < 2) success = false;
			else {
				Char firstChar = value[0];
				switch (firstChar) {
					case '$':
						format = TNonViewableCharFormat.nvDollarHex;
						hexDecValue = value.Substring(1);
						break;
					case '#':
						// "#$" alone is exactly two chars, so it takes the decimal branch with "$"
						// as its digits and fails later at the decimal parse.
						if ((value.Length == 2) || (value[1] != '$')) {
							format = TNonViewableCharFormat.nvHashDecimal;
							hexDecValue = value.Substring(1);
						} else {
							if (value.Length < 3) success = false;
							else {
								format = TNonViewableCharFormat.nvHashDollarHex;
								hexDecValue = value.Substring(2);
							}
						}
						break;
					case '0':
						if ((value.Length == 2) || (Char.ToUpper(value[1]) != 'X')) success = false;
						else {
							format = TNonViewableCharFormat.nv0xHex;
							hexDecValue = value.Substring(2);
						}
						break;
					default:
						success = false;
						break;
				}
			}
			return success;
		}

		/// <summary>
		/// Joins the prefix to the code from the display encoding. An ASCII tab gives "0x09", "#9",
		/// "#$09" or "$09".
		/// </summary>
		private String FormatNonViewableChar(Char value, TNonViewableCharFormat format) {
			switch (format) {
				case TNonViewableCharFormat.nv0xHex : return "0x" + CharToDisplayHex(value);
				case TNonViewableCharFormat.nvHashDecimal : return "#" + CharToDisplayDecimal(value);
				case TNonViewableCharFormat.nvHashDollarHex : return "#$" + CharToDisplayHex(value);
				case TNonViewableCharFormat.nvDollarHex : return "$" + CharToDisplayHex(value);
			}
			// An unknown format asserts in debug builds and then falls back to the 0x form.
			Debug.Assert(false);
			return FormatNonViewableChar(value, TNonViewableCharFormat.nv0xHex);
		}

		/// <summary>
		/// The three hex prefixes share one parser and the decimal prefix uses the other. The
		/// prefix only chooses how the digits are read; it is not stored with the char.
		/// </summary>
		private Boolean TryParseNonViewableCharDisplay(String display, out Char value) {
			value = '\0';
			Boolean success = TryCalculateNonViewableCharFormat(display, out TNonViewableCharFormat format, out String hexDecValue);
			if (success) {
				switch (format) {
					case TNonViewableCharFormat.nv0xHex:
					case TNonViewableCharFormat.nvDollarHex:
					case TNonViewableCharFormat.nvHashDollarHex:
						success = TryDisplayHexToChar(hexDecValue, out value);
						break;
					case TNonViewableCharFormat.nvHashDecimal:
						success = TryDisplayDecimalToChar(hexDecValue, out value);
						break;
					default:
						success = false;
						Debug.Assert(false);
						break;
				}
			}
			return success;
		}

		/// <summary>
		/// Only validity matters: the text must pass a strict check against the standard comma-text
		/// constants, and the error text is discarded.
		/// </summary>
		private Boolean TryParseCommaTextDisplay(String display) {
			return FieldedText.TCommaText.StrictValidate(FieldedText.TCommaText.Constants.Standard, display, out String errorText);
		}

		/// <summary>
		/// Int32.Parse with a provider uses the Integer style: surrounding whitespace and a leading
		/// sign are allowed, group separators are not. "1,000" is rejected and so is "3000000000",
		/// which overflows; both come back as false with value 0.
		/// </summary>
		private Boolean TryParseIntegerDisplay(String display, out Int32 value) {
			Boolean success;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			value = 0;
			try {
				value = Int32.Parse(display, DisplayCulture);
				success = true;
			} catch (FormatException) {
				success = false;
			} catch (OverflowException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Same rules as the Int32 parser, but with the Int64 range.
		/// </summary>
		private Boolean TryParseInt64Display(String display, out Int64 value) {
			Boolean success;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			value = 0;
			try {
				value = Int64.Parse(display, DisplayCulture);
				success = true;
			} catch (FormatException) {
				success = false;
			} catch (OverflowException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Double.Parse with a provider allows group separators and exponents. With a comma group
		/// separator, "1,000.5" and "1e3" are both accepted.
		/// </summary>
		private Boolean TryParseDoubleDisplay(String display, out Double value) {
			Boolean success;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			value = 0;
			try {
				value = Double.Parse(display, DisplayCulture);
				success = true;
			} catch (FormatException) {
				success = false;
			} catch (OverflowException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Decimal.Parse with a provider uses the Number style: group separators and a sign are
		/// allowed, exponents are not. So "1e3" fails here even though the Double parser accepts
		/// it.
		/// </summary>
		private Boolean TryParseDecimalDisplay(String display, out Decimal value) {
			Boolean success;
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			value = 0;
			try {
				value = Decimal.Parse(display, DisplayCulture);
				success = true;
			} catch (FormatException) {
				success = false;
			} catch (OverflowException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Enum.Parse ignores case, and it accepts comma-separated flag names or a numeric string.
		/// "allowleadingwhite, allowtrailingwhite" yields both flags combined, and an unknown name
		/// throws ArgumentException, which is turned into false.
		/// </summary>
		private Boolean TryParseNumberStylesDisplay(String display, out NumberStyles value) {
			Boolean success;
			value = default(NumberStyles);
			try {
				value = (NumberStyles) Enum.Parse(typeof(NumberStyles), display, true);
				success = true;
			} catch (ArgumentException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Same parsing rules as for NumberStyles, applied to DateTimeStyles flag names.
		/// </summary>
		private Boolean TryParseDateTimeStylesDisplay(String display, out DateTimeStyles value) {
			Boolean success;
			value = default(DateTimeStyles);
			try {
				value = (DateTimeStyles) Enum.Parse(typeof(DateTimeStyles), display, true);
				success = true;
			} catch (ArgumentException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// Same parsing rules again, applied to the TBooleanStyles names.
		/// </summary>
		private Boolean TryParseBooleanStylesDisplay(String display, out TBooleanStyles value) {
			Boolean success;
			value = default(TBooleanStyles);
			try {
				value = (TBooleanStyles) Enum.Parse(typeof(TBooleanStyles), display, true);
				success = true;
			} catch (ArgumentException) {
				success = false;
			}
			return success;
		}

		/// <summary>
		/// A record's Name wins. Otherwise the enum name loses its two-letter "pi" prefix, so
		/// piDelimiterChar gives "DelimiterChar" and piFieldHeadings gives "HeadingsAsCommaText".
		/// </summary>
		private String GetPropertyName(TPropertyId id) {
			if (!String.IsNullOrEmpty(PropArray[(Int32) id].Name)) return PropArray[(Int32) id].Name;
			else return id.ToString().Substring(2);
		}

		/// <summary>
		/// The boxed result is unboxed straight to Char, so the engine property must return a Char
		/// or the cast throws.
		/// </summary>
		private Char GetCharValue(TPropertyId id, Int32 idx) {
			TEditEngine.TPropertyCategory cat = PropArray[(Int32) id].Cat;
			String Name = GetPropertyName(id);
            Object Value = FEditEngine.get_Properties(Name, idx, cat);
			return (Char) Value;
		}

		/// <summary>
		/// Looks up both the name and the category for the id, because the engine resolves indexed
		/// properties by name, index and category together.
		/// </summary>
		private Object GetPropertyValue(TPropertyId id, Int32 idx) {
			// derive main property from control tag property id
			TEditEngine.TPropertyCategory cat = PropArray[(Int32) id].Cat;
			String Name = GetPropertyName(id);
            return FEditEngine.get_Properties(Name, idx, cat);
		}

        /// <summary>
        /// Sequence item and redirect properties are addressed by name and owning object only; the
        /// record's category is not used.
        /// </summary>
        private Object GetSequenceItemPropertyValue(TPropertyId id, TFieldedTextSequenceItem sequenceItem) {
            String Name = GetPropertyName(id);
            return FEditEngine.get_SequenceItemProperties(Name, sequenceItem);
        }

        private Object GetRedirectPropertyValue(TPropertyId id, TFieldedTextSequenceRedirect redirect) {
            String Name = GetPropertyName(id);
            return FEditEngine.get_RedirectProperties(Name, redirect);
        }

        /// <summary>
        /// The out overload has already coloured invalid text, so only a valid char is written.
        /// When no refresh happens, the reload rewrites the box in its canonical form: in ASCII,
        /// typing "0x41" reloads as "A" because 'A' is viewable.
        /// </summary>
        private void SaveCharEdit(TextBox edit, Int32 idx) {
			if (SaveCharEdit(edit, out Char value)) {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, value, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadCharEdit(edit, idx);
			}
		}

		/// <summary>
		/// Text is written without any parsing, so an empty box stores an empty string.
		/// </summary>
		private void SaveStringEdit(TextBox edit, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, edit.Tag);
			SetPropertyValue(id, idx, edit.Text, out Boolean modified);
            if (!CheckRefresh(id, modified)) LoadStringEdit(edit, idx);
        }

        /// <summary>
        /// A parse failure colours the box and leaves the property untouched. A success writes the
        /// value, and when no refresh follows the reload reformats it with the display culture, so
        /// " 42 " shows as "42" and any error state clears.
        /// </summary>
        private void SaveIntegerEdit(TextBox edit, Int32 idx) {
			if (TryParseIntegerDisplay(edit.Text, out Int32 outValue)) {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, outValue, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadIntegerEdit(edit, idx);
			} else SetEditError(edit);
		}

		/// <summary>
		/// Same flow as SaveIntegerEdit, using the Int64 parser.
		/// </summary>
		private void SaveInt64Edit(TextBox edit, Int32 idx) {
			if (TryParseInt64Display(edit.Text, out Int64 outValue)) {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, outValue, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadInt64Edit(edit, idx);
			} else SetEditError(edit);
		}

		/// <summary>
		/// Same flow, using the Double parser and display culture.
		/// </summary>
		private void SaveDoubleEdit(TextBox edit, Int32 idx) {
			if (TryParseDoubleDisplay(edit.Text, out Double value)) {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, value, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadDoubleEdit(edit, idx);
			} else SetEditError(edit);
		}

 		/// <summary>
 		/// Same flow, using the Decimal parser. An empty box fails to parse, so this path never
 		/// stores a null decimal.
 		/// </summary>
 		private void SaveDecimalEdit(TextBox edit, Int32 idx) {
			if (TryParseDecimalDisplay(edit.Text, out Decimal value)) {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, value, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadDecimalEdit(edit, idx);
			} else SetEditError(edit);
		}
		
		/// <summary>
		/// The redirect overloads repeat the indexed save flow, but write through
		/// SetRedirectPropertyValue and reload with the matching LoadRedirect method.
		/// </summary>
		private void SaveStringEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
			TPropertyId id = TagToPropertyId(this, edit.Tag);
            SetRedirectPropertyValue(id, redirect, edit.Text, out Boolean modified);
            if (!CheckRefresh(id, modified)) LoadRedirectStringEdit(edit, redirect);
        }

        private void SaveInt64Edit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            if (TryParseInt64Display(edit.Text, out Int64 outValue)) {
                TPropertyId id = TagToPropertyId(this, edit.Tag);
                SetRedirectPropertyValue(id, redirect, outValue, out Boolean modified);
                if (!CheckRefresh(id, modified)) LoadRedirectInt64Edit(edit, redirect);
            } else SetEditError(edit);
        }

        private void SaveDoubleEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            if (TryParseDoubleDisplay(edit.Text, out Double value)) {
                TPropertyId id = TagToPropertyId(this, edit.Tag);
                SetRedirectPropertyValue(id, redirect, value, out Boolean modified);
                if (!CheckRefresh(id, modified)) LoadRedirectDoubleEdit(edit, redirect);
            } else SetEditError(edit);
        }

        private void SaveDecimalEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            if (TryParseDecimalDisplay(edit.Text, out Decimal value)) {
                TPropertyId id = TagToPropertyId(this, edit.Tag);
                SetRedirectPropertyValue(id, redirect, value, out Boolean modified);
                if (!CheckRefresh(id, modified)) LoadRedirectDecimalEdit(edit, redirect);
            } else SetEditError(edit);
        }

		#endregion

		#region Creator & Destructor
		/// <summary>
		/// The engine given here is used for every later read, write and refresh, and for the
		/// display culture.
		/// </summary>
		public TBinder(TEditEngine myEditEngine) {
			FEditEngine = myEditEngine;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Set this before reapplying colours to every box, and clear it afterwards; see
		/// FConfigurationChanged for its effect.
		/// </summary>
		[Browsable(false)]
		public Boolean ConfigurationChanged {
			get { return FConfigurationChanged; }
			set { FConfigurationChanged = value; }
		}
		#endregion

		#region Public Events
		/// <summary>
		/// Handlers are stored in the private delegate fields that the error routines invoke.
		/// </summary>
		[Browsable(false)]
		public event TErrorCountChangeEvent ErrorCountChangeEvent {
			add { FErrorCountChangeEvent += value; }
			remove { FErrorCountChangeEvent -= value; }
		}

		[Browsable(false)]
		public event TFieldCaptionChangeEvent FieldCaptionChangeEvent {
			add { FFieldCaptionChangeEvent += value; }
			remove { FFieldCaptionChangeEvent -= value; }
		}

		[Browsable(false)]
		public event TSequenceCaptionChangeEvent SsirCaptionChangeEvent {
			add { FSsirCaptionChangeEvent += value; }
			remove { FSsirCaptionChangeEvent -= value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Clears the error state first so FErrorCount drops if the box was in error, then empties
		/// the text.
		/// </summary>
		public void ClearEdit(TextBox edit) {
			ClearEditError(edit);
			edit.Text = "";
		}

		/// <summary>
		/// Warning colours apply only to a box not in error, so the error colour always wins.
		/// FErrorCount is not changed.
		/// </summary>
		public void SetEditWarning(TextBox edit) {
			if (!((TControlTag)edit.Tag).Error) {
				edit.BackColor = Configuration.Self.Colors[WarningColorIndex].Background;
				edit.ForeColor = Configuration.Self.Colors[WarningColorIndex].Font;
				edit.Font = new Font(edit.Font, (FontStyle)Configuration.Self.Colors[WarningColorIndex].FontStyles);
			}
		}

		/// <summary>
		/// Returns a box to normal colours unless it is in error, which keeps its error look until
		/// ClearEditError runs.
		/// </summary>
		public void ClearEditWarning(TextBox edit) {
			if (!((TControlTag) edit.Tag).Error) {
				edit.BackColor = Configuration.Self.Colors[NormalFieldColorIndex].Background;
				edit.ForeColor = Configuration.Self.Colors[NormalFieldColorIndex].Font;
				edit.Font = new Font(edit.Font, (FontStyle)Configuration.Self.Colors[NormalFieldColorIndex].FontStyles);
			}
		}

		/// <summary>
		/// Shows a modal styles dialog seeded with the current text, the fallback and the default.
		/// OK returns true with the dialog's text. Any other result returns false with an empty
		/// string. Release runs in finally whether ShowDialog returns or throws.
		/// </summary>
		public Boolean EditNumberStyles(Component formOwner, String asString, NumberStyles fallback, NumberStyles @default, out String NewValue) {
			var NumberStylesForm = new TNumberStylesForm(formOwner);
            try {
                NumberStylesForm.SetAsString(asString, fallback, @default);
                Boolean ok = NumberStylesForm.ShowDialog() == DialogResult.OK;
                if (ok) NewValue = NumberStylesForm.AsString;
                else NewValue = string.Empty;
                return ok;
            }
            finally {
                NumberStylesForm.Release();
            }
		}

		/// <summary>
		/// Same dialog flow as EditNumberStyles, for DateTimeStyles.
		/// </summary>
		public Boolean EditDateTimeStyles(Component formOwner, String asString, DateTimeStyles fallback, DateTimeStyles @default, out String NewValue) {
			var DateTimeStylesForm = new TDateTimeStylesForm(formOwner);
            try {
                DateTimeStylesForm.SetAsString(asString, fallback, @default);
                Boolean ok = DateTimeStylesForm.ShowDialog() == DialogResult.OK;
                if (ok) NewValue = DateTimeStylesForm.AsString;
                else NewValue = string.Empty;
                return ok;
            }
            finally {
                DateTimeStylesForm.Release();
            }
		}

		/// <summary>
		/// Same dialog flow, for TBooleanStyles.
		/// </summary>
		public Boolean EditBooleanStyles(Component formOwner, String asString, TBooleanStyles fallback, TBooleanStyles @default, out String NewValue) {
			var BooleanStylesForm = new TBooleanStylesForm(formOwner);
            try {
                BooleanStylesForm.SetAsString(asString, fallback, @default);
                Boolean ok = BooleanStylesForm.ShowDialog() == DialogResult.OK;
                if (ok) NewValue = BooleanStylesForm.AsString;
                else NewValue = string.Empty;
                return ok;
            }
            finally {
                BooleanStylesForm.Release();
            }
		}

        /// <summary>
        /// The engine value is cast to String, and a null shows as an empty box.
        /// </summary>
        public void LoadStringEdit(TextBox edit, Int32 idx) {
			edit.Text = (String) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
			ClearEditError(edit);
		}

        /// <summary>
        /// Enter saves the text, and key is set to '\0' so the caller can drop the keystroke. Other
        /// keys pass through unchanged. The other KeyPress handlers follow this same pattern.
        /// </summary>
        public void HandleStringEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveStringEdit(edit, idx);
				key = '\0';
			}
		}

        /// <summary>
        /// Leaving the box saves it too, so edits are kept without pressing Enter. The other Exit
        /// handlers do the same.
        /// </summary>
        public void HandleStringEditExit(TextBox edit, Int32 idx) {
            SaveStringEdit(edit, idx);
        }

        /// <summary>
        /// Loads comma text as a plain string; saving is what validates it.
        /// </summary>
        public void LoadCommaTextEdit(TextBox edit, Int32 idx) {
            LoadStringEdit(edit, idx);
        }

        /// <summary>
        /// Invalid comma text only colours the box. Valid text is stored as typed, then reloaded if
        /// no refresh follows.
        /// </summary>
        public void SaveCommaTextEdit(TextBox edit, Int32 idx) {
            String CommaText = edit.Text;
            if (TryParseCommaTextDisplay(CommaText)) {
                TPropertyId id = TagToPropertyId(this, edit.Tag);
                SetPropertyValue(id, idx, CommaText, out Boolean modified);
                if (!CheckRefresh(id, modified)) LoadStringEdit(edit, idx);
            } else SetEditError(edit);
        }
        public void HandleCommaTextEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
            if (key == '\r') {
                SaveCommaTextEdit(edit, idx);
                key = '\0';
            }
        }
        public void HandleCommaTextEditExit(TextBox edit, Int32 idx) {
            SaveCommaTextEdit(edit, idx);
        }

        /// <summary>
        /// Reads the redirect's property as a string and clears any error state.
        /// </summary>
        public void LoadRedirectStringEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            edit.Text = (String) GetRedirectPropertyValue(TagToPropertyId(this, edit.Tag), redirect);
            ClearEditError(edit);
        }

        public void HandleRedirectStringEditKeyPress(TextBox edit, TFieldedTextSequenceRedirect redirect, ref Char key) {
            if (key == '\r') {
                SaveStringEdit(edit, redirect);
                key = '\0';
            }
        }

        public void HandleRedirectStringEditExit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            SaveStringEdit(edit, redirect);
        }

        /// <summary>
        /// A viewable char is shown as itself. For any other char, the coded form already in the
        /// box decides the new format when it can be recognised: a box showing "#9" keeps the
        /// decimal style for the new value. Otherwise the configured default format is used.
        /// </summary>
        public void LoadCharEdit(TextBox edit, Int32 idx, Char value) {
			if (IsViewableChar(value)) edit.Text = value.ToString();
			else {
				TNonViewableCharFormat format;
				String hexDecValue;
				// Empty or one-char text cannot carry a prefix, so the default format applies.
				if ((edit.Text?.Length ?? 0) < 2) format = Configuration.Self.DefaultNonViewableCharFormat;
				else if (!TryCalculateNonViewableCharFormat(edit.Text, out format, out hexDecValue)) format = Configuration.Self.DefaultNonViewableCharFormat;
				edit.Text = FormatNonViewableChar(value, format);
			}
			ClearEditError(edit);
		}

        /// <summary>
        /// Fetches the char through GetCharValue and formats it with the overload above.
        /// </summary>
        public void LoadCharEdit(TextBox edit, Int32 idx) {
            Char value = GetCharValue(TagToPropertyId(this, edit.Tag), idx);
			LoadCharEdit(edit, idx, value);
        }

		// returns true if its a valid character
		public Boolean SaveCharEdit(TextBox edit, out Char value) {
			// Decides between a literal char and a coded form, based on the text's length.
			Boolean valid;
			String asString = edit.Text;
			// A single char is always taken literally, including "$", "#" and a space, because
			// every prefix form needs at least two chars.
			if ((asString?.Length ?? 0) == 1) {
				value = asString[0];
				valid = true;
			} else if ((asString?.Length ?? 0) == 0) {
				value = '\0';
				valid = false;
			} else valid = TryParseNonViewableCharDisplay(asString, out value);
			// Every invalid case colours the box, so callers only need the return value.
			if (!valid) SetEditError(edit);
			return valid;
		}

        public void HandleCharEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveCharEdit(edit, idx);
				key = '\0';
			}
		}

        public void HandleCharEditExit(TextBox edit, Int32 idx) {
            SaveCharEdit(edit, idx);
        }

        /// <summary>
        /// The engine value is unboxed to Int32, so the property must return exactly that type.
        /// </summary>
        public void LoadIntegerEdit(TextBox edit, Int32 idx) {
			Int32 value = (Int32) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
		    CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString(DisplayCulture);
			ClearEditError(edit);
		}

        public void HandleIntegerEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveIntegerEdit(edit, idx);
				key = '\0';
			}
		}

        public void HandleIntegerEditExit(TextBox edit, Int32 idx) {
            SaveIntegerEdit(edit, idx);
        }

        /// <summary>
        /// Same as LoadIntegerEdit, but unboxes to Int64.
        /// </summary>
        public void LoadInt64Edit(TextBox edit, Int32 idx) {
			Int64 value = (Int64) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
		    CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString(DisplayCulture);
			ClearEditError(edit);
		}

        public void HandleInt64EditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveInt64Edit(edit, idx);
				key = '\0';
			}
		}

        public void HandleInt64EditExit(TextBox edit, Int32 idx) {
            SaveInt64Edit(edit, idx);
        }

        /// <summary>
        /// Reads an Int64 redirect property and formats it with the display culture.
        /// </summary>
        public void LoadRedirectInt64Edit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            Int64 value = (Int64) GetRedirectPropertyValue(TagToPropertyId(this, edit.Tag), redirect);
            CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
            edit.Text = value.ToString(DisplayCulture);
            ClearEditError(edit);
        }

        public void HandleRedirectInt64EditKeyPress(TextBox edit, TFieldedTextSequenceRedirect redirect, ref Char key) {
            if (key == '\r') {
                SaveInt64Edit(edit, redirect);
                key = '\0';
            }
        }

        public void HandleRedirectInt64EditExit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            SaveInt64Edit(edit, redirect);
        }

        /// <summary>
        /// Shows the Double with the display culture's default formatting.
        /// </summary>
        public void LoadDoubleEdit(TextBox edit, Int32 idx) {
			Double value = (Double) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
		    CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString(DisplayCulture);
			ClearEditError(edit);
		}

        public void HandleDoubleEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveDoubleEdit(edit, idx);
				key = '\0';
			}
		}

        public void HandleDoubleEditExit(TextBox edit, Int32 idx) {
            SaveDoubleEdit(edit, idx);
        }

        /// <summary>
        /// Reads a Double redirect property and formats it with the display culture.
        /// </summary>
        public void LoadRedirectDoubleEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            Double value = (Double) GetRedirectPropertyValue(TagToPropertyId(this, edit.Tag), redirect);
            CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
            edit.Text = value.ToString(DisplayCulture);
            ClearEditError(edit);
        }

        public void HandleRedirectDoubleEditKeyPress(TextBox edit, TFieldedTextSequenceRedirect redirect, ref Char key) {
            if (key == '\r') {
                SaveDoubleEdit(edit, redirect);
                key = '\0';
            }
        }

        public void HandleRedirectDoubleEditExit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            SaveDoubleEdit(edit, redirect);
        }

        /// <summary>
        /// piDecimalValue reads "AsObject", which can be null, and a null is shown as an empty box.
        /// </summary>
        public void LoadDecimalEdit(TextBox edit, Int32 idx) {
			Object value = GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			if (value == null) edit.Text = "";
			else edit.Text = ((Decimal) value).ToString(DisplayCulture);
			ClearEditError(edit);
		}

        public void HandleDecimalEditKeyPress(TextBox edit, Int32 idx, ref Char key) {
			if (key == '\r') {
				SaveDecimalEdit(edit, idx);
				key = '\0';
			}
		}

        public void HandleDecimalEditExit(TextBox edit, Int32 idx) { 
            SaveDecimalEdit(edit, idx);
        }

        /// <summary>
        /// Same null handling as LoadDecimalEdit, for a redirect.
        /// </summary>
        public void LoadRedirectDecimalEdit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            Object value = GetRedirectPropertyValue(TagToPropertyId(this, edit.Tag), redirect);
            CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
            if (value == null) edit.Text = "";
            else edit.Text = ((Decimal) value).ToString(DisplayCulture);
            ClearEditError(edit);
        }

        public void HandleRedirectDecimalEditKeyPress(TextBox edit, TFieldedTextSequenceRedirect redirect, ref Char key) {
            if (key == '\r') {
                SaveDecimalEdit(edit, redirect);
                key = '\0';
            }
        }

        public void HandleRedirectDecimalEditExit(TextBox edit, TFieldedTextSequenceRedirect redirect) {
            SaveDecimalEdit(edit, redirect);
        }

        /// <summary>
        /// Enum.ToString on flags gives a comma-separated name list, such as "AllowLeadingWhite,
        /// AllowTrailingWhite", which the styles parser reads back unchanged.
        /// </summary>
        public void LoadNumberStylesEdit(TextBox edit, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, edit.Tag);
			NumberStyles value = (NumberStyles) GetPropertyValue(id, idx);
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString();
			ClearEditError(edit);
		}

        public void SaveNumberStylesEdit(TextBox edit, Int32 idx, NumberStyles @default) {
			String asString = edit.Text;
			Boolean valid;
			NumberStyles outValue;
			// Parsing runs only for non-empty text, because an empty box stands for the default.
			if (!String.IsNullOrEmpty(asString)) valid = !TryParseNumberStylesDisplay(asString, out outValue);
			else {
				outValue = @default;
				valid = false;
			}
			if (valid) SetEditError(edit);
			else {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, outValue, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadNumberStylesEdit(edit, idx);
			}
		}

        /// <summary>
        /// Passes the default through so pressing Enter on an empty box stores it.
        /// </summary>
        public void HandleNumberStylesEditKeyPress(TextBox edit, Int32 idx, NumberStyles @default, ref Char key) {
			if (key == '\r') {
				SaveNumberStylesEdit(edit, idx, @default);
				key = '\0';
			}
		}

        /// <summary>
        /// Shows the DateTimeStyles flag names that the matching save method parses back.
        /// </summary>
        public void LoadDateTimeStylesEdit(TextBox edit, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, edit.Tag);
			DateTimeStyles value = (DateTimeStyles) GetPropertyValue(id, idx);
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString();
			ClearEditError(edit);
		}

        public void SaveDateTimeStylesEdit(TextBox edit, Int32 idx, DateTimeStyles @default) {
			String asString = edit.Text;
			Boolean valid;
			DateTimeStyles outValue;
			if (!String.IsNullOrEmpty(asString)) valid = !TryParseDateTimeStylesDisplay(asString, out outValue);
			else {
				outValue = @default;
				valid = false;
			}
			if (valid) SetEditError(edit);
			else {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, outValue, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadDateTimeStylesEdit(edit, idx);
			}
		}

        /// <summary>
        /// Enter saves through SaveDateTimeStylesEdit and clears the key.
        /// </summary>
        public void HandleDateTimeStylesEditKeyPress(TextBox edit, Int32 idx, DateTimeStyles @default, ref Char key) {
			if (key == '\r') {
				SaveDateTimeStylesEdit(edit, idx, @default);
				key = '\0';
			}
		}

        /// <summary>
        /// Shows the TBooleanStyles flag names that the matching save method parses back.
        /// </summary>
        public void LoadBooleanStylesEdit(TextBox edit, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, edit.Tag);
			TBooleanStyles value = (TBooleanStyles) GetPropertyValue(id, idx);
			CultureInfo DisplayCulture = FEditEngine.DisplayCulture;
			edit.Text = value.ToString();
			ClearEditError(edit);
		}

        /// <summary>
        /// Same scheme as SaveNumberStylesEdit, for TBooleanStyles.
        /// </summary>
        public void SaveBooleanStylesEdit(TextBox edit, Int32 idx, TBooleanStyles @default) {
			String asString = edit.Text;
			Boolean valid;
			TBooleanStyles outValue;
			if (!String.IsNullOrEmpty(asString)) valid = !TryParseBooleanStylesDisplay(asString, out outValue);
			else {
				outValue = @default;
				valid = false;
			}
			if (valid) SetEditError(edit);
			else {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, outValue, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadBooleanStylesEdit(edit, idx);
			}
		}

        /// <summary>
        /// Enter saves through SaveBooleanStylesEdit and clears the key.
        /// </summary>
        public void HandleBooleanStylesEditKeyPress(TextBox edit, Int32 idx, TBooleanStyles @default, ref Char key) {
			if (key == '\r') {
				SaveBooleanStylesEdit(edit, idx, @default);
				key = '\0';
			}
		}

        /// <summary>
        /// Shows the stored culture name as a plain string.
        /// </summary>
        public void LoadCultureEdit(TextBox edit, Int32 idx) {
			edit.Text = (String) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
			ClearEditError(edit);
		}

		/// <summary>
		/// The text goes to the engine unchecked. When the engine rejects it with a
		/// TargetInvocationException whose inner exception is an ArgumentException, the box is
		/// coloured as an error. Any other exception propagates to the caller.
		/// </summary>
		public void SaveCultureEdit(TextBox edit, Int32 idx) {
			try {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, edit.Text, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadCultureEdit(edit, idx);
			} catch (TargetInvocationException exception) {
				if (exception.InnerException is ArgumentException) SetEditError(edit);
				else throw;
			}
		}

        /// <summary>
        /// Shows the stored encoding name as a plain string.
        /// </summary>
        public void LoadCharEncodingEdit(TextBox edit, Int32 idx) {
			edit.Text = (String) GetPropertyValue(TagToPropertyId(this, edit.Tag), idx);
			ClearEditError(edit);
		}

        /// <summary>
        /// Same error handling as SaveCultureEdit, for the encoding name.
        /// </summary>
        public void SaveCharEncodingEdit(TextBox edit, Int32 idx) {
			try {
				TPropertyId id = TagToPropertyId(this, edit.Tag);
				SetPropertyValue(id, idx, edit.Text, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadCharEncodingEdit(edit, idx);
			} catch (TargetInvocationException exception) {
				if (exception.InnerException is ArgumentException) SetEditError(edit);
				else throw;
			}
		}

        /// <summary>
        /// The property must return a boxed Boolean.
        /// </summary>
        public void LoadCheckBox(CheckBox checkBox, Int32 idx) {
			Object value = GetPropertyValue(TagToPropertyId(this, checkBox.Tag), idx);
			checkBox.Checked = (Boolean) value;
		}


        /// <summary>
        /// Writes the box's new Checked state. If no refresh follows, the reload shows what the
        /// engine actually stored.
        /// </summary>
        public void HandleCheckBoxClick(CheckBox checkBox, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, checkBox.Tag);
			SetPropertyValue(id, idx, checkBox.Checked, out Boolean modified);
			if (!CheckRefresh(id, modified)) LoadCheckBox(checkBox, idx);
		}

        /// <summary>
        /// Reads a Boolean redirect property into the check box.
        /// </summary>
        public void LoadRedirectCheckBox(CheckBox checkBox, TFieldedTextSequenceRedirect redirect) {
            Object value = GetRedirectPropertyValue(TagToPropertyId(this, checkBox.Tag), redirect);
            checkBox.Checked = (Boolean) value;
        }

        /// <summary>
        /// Redirect version of HandleCheckBoxClick.
        /// </summary>
        public void HandleRedirectCheckBoxClick(CheckBox checkBox, TFieldedTextSequenceRedirect redirect) {
            TPropertyId id = TagToPropertyId(this, checkBox.Tag);
            SetRedirectPropertyValue(id, redirect, checkBox.Checked, out Boolean modified);
            if (!CheckRefresh(id, modified)) LoadRedirectCheckBox(checkBox, redirect);
        }

        /// <summary>
        /// Each radio button is bound to its own Boolean property.
        /// </summary>
        public void LoadRadioButton(RadioButton radioButton, Int32 idx) {
			Object value = GetPropertyValue(TagToPropertyId(this, radioButton.Tag), idx);
			radioButton.Checked = (Boolean) value;
		}

 		/// <summary>
 		/// Writes this button's Checked state to its own property, then refreshes or reloads it.
 		/// </summary>
 		public void HandleRadioButtonClick(RadioButton radioButton, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, radioButton.Tag);
			SetPropertyValue(id, idx, radioButton.Checked, out Boolean modified);
			if (!CheckRefresh(id, modified)) LoadRadioButton(radioButton, idx);
		}

		/// <summary>
		/// One DateTime property is split across two pickers: the date picker gets the date part,
		/// and the time picker gets the clock part.
		/// </summary>
		public void LoadDateTimePickers(DateTimePicker datePicker, DateTimePicker timePicker, Int32 idx) {
			var value = (DateTime) GetPropertyValue(TagToPropertyId(this, datePicker.Tag), idx);
            // Rebuilding from year, month and day drops the time so the date picker holds a date
            // only.
            DateTime dt = new DateTime(value.Year, value.Month, value.Day);
            // A date before the picker's range (a new constant holds DateTime.MinValue) shows as its first day.
            if (dt < datePicker.MinDate) dt = datePicker.MinDate;
            datePicker.Value = dt;

            // The time goes onto a fixed date because only the time picker's clock fields are read
            // back.
            dt = new DateTime(1901, 1, 1, value.Hour, value.Minute, value.Second, value.Millisecond);
			timePicker.Value = dt;
		}

		/// <summary>
		/// Rebuilds the value from the date picker's date plus the time picker's hour, minute,
		/// second and millisecond. The time picker's own date and any sub-millisecond ticks are
		/// dropped. A time of 14:30:05.250 adds 14 h, 30 min, 5 s and 250 ms.
		/// </summary>
		public void SaveDateTimePickers(DateTimePicker datePicker, DateTimePicker timePicker, Int32 idx) {
			TPropertyId id = TagToPropertyId(this, datePicker.Tag);
            DateTime value = datePicker.Value.Date;
            DateTime time = timePicker.Value;
            value = value.AddHours(time.Hour);
            value = value.AddMinutes(time.Minute);
            value = value.AddSeconds(time.Second);
            value = value.AddMilliseconds(time.Millisecond);
			SetPropertyValue(id, idx, value, out Boolean modified);
			if (!CheckRefresh(id, modified)) LoadDateTimePickers(datePicker, timePicker, idx);
		}

        /// <summary>
        /// Redirect version of LoadDateTimePickers, with the same date and time split.
        /// </summary>
        public void LoadRedirectDateTimePickers(DateTimePicker datePicker, DateTimePicker timePicker, TFieldedTextSequenceRedirect redirect) {
            var value = (DateTime) GetRedirectPropertyValue(TagToPropertyId(this, datePicker.Tag), redirect);
            DateTime dt = new DateTime(value.Year, value.Month, value.Day);
            // A date before the picker's range (a new redirect holds DateTime.MinValue) shows as its first day.
            if (dt < datePicker.MinDate) dt = datePicker.MinDate;
            datePicker.Value = dt;

            dt = new DateTime(1901, 1, 1, value.Hour, value.Minute, value.Second, value.Millisecond);
            timePicker.Value = dt;
        }

        /// <summary>
        /// Redirect version of SaveDateTimePickers, with the same recombination.
        /// </summary>
        public void SaveRedirectDateTimePickers(DateTimePicker datePicker, DateTimePicker timePicker, TFieldedTextSequenceRedirect redirect) {
            TPropertyId id = TagToPropertyId(this, datePicker.Tag);
            DateTime value = datePicker.Value.Date;
            DateTime time = timePicker.Value;
            value = value.AddHours(time.Hour);
            value = value.AddMinutes(time.Minute);
            value = value.AddSeconds(time.Second);
            value = value.AddMilliseconds(time.Millisecond);
            SetRedirectPropertyValue(id, redirect, value, out Boolean modified);
            if (!CheckRefresh(id, modified)) LoadRedirectDateTimePickers(datePicker, timePicker, redirect);
        }

        /// <summary>
        /// Searches the items for one whose Data equals the value. Boxed enums are equal only when
        /// both type and value match. With no match the index stays -1 and the box shows no
        /// selection.
        /// </summary>
        public void LoadComboBox(ComboBox comboBox, Int32 idx) {
			var value = GetPropertyValue(TagToPropertyId(this, comboBox.Tag), idx);
			Int32 index = -1;
			for (Int32 i = 0; i < comboBox.Items.Count; i++) {
				if (Object.Equals(((TComboBoxItem) comboBox.Items[i]).Data, value)) {
					index = i;
					break;
				}
			}
			comboBox.SelectedIndex = index;
		}

        /// <summary>
        /// A cleared selection (index -1) writes nothing. Otherwise the selected item's Data is
        /// written, and the box is reloaded if no refresh follows.
        /// </summary>
        public void HandleComboBoxChange(ComboBox comboBox, Int32 idx) {
			Int32 i = comboBox.SelectedIndex;
			if (i >= 0) {
				TPropertyId id = TagToPropertyId(this, comboBox.Tag);
				var value = ((TComboBoxItem) comboBox.Items[i]).Data;
				SetPropertyValue(id, idx, value, out Boolean modified);
				if (!CheckRefresh(id, modified)) LoadComboBox(comboBox, idx);
			}
		}

        /// <summary>
        /// Used by a field picker rather than a text box. A change triggers piSequenceItemField's
        /// CaptionChange, which raises the sequence caption event.
        /// </summary>
        public void SetSequenceItemField(TFieldedTextSequenceItem sequenceItem, Object value) {
            SetSequenceItemPropertyValue(TPropertyId.piSequenceItemField, sequenceItem, value, out Boolean modified);
            CheckRefresh(TPropertyId.piSequenceItemField, modified);
        }

        /// <summary>
        /// piRedirectSequence has no refresh or caption flags, so CheckRefresh does nothing further
        /// here.
        /// </summary>
        public void SetRedirectSequence(TFieldedTextSequenceRedirect redirect, Object value) {
            SetRedirectPropertyValue(TPropertyId.piRedirectSequence, redirect, value, out Boolean modified);
            CheckRefresh(TPropertyId.piRedirectSequence, modified);
        }

        /// <summary>
        /// Clears the items before adding them, so calling this twice does not duplicate entries,
        /// and replaces the Tag with a fresh one whose Error flag is false. Item order is display
        /// order, and the texts can differ from the enum names.
        /// </summary>
        public static void PrepareEndOfLineTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Auto", TFieldedTextEndOfLineType.ftetAuto));
            comboBox.Items.Add(new TComboBoxItem("Char", TFieldedTextEndOfLineType.ftetChar));
            comboBox.Items.Add(new TComboBoxItem("CrLf", TFieldedTextEndOfLineType.ftetCrLf));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        public static void PrepareEndOfLineAutoWriteTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Local", TFieldedTextEndOfLineAutoWriteType.ftewLocal));
            comboBox.Items.Add(new TComboBoxItem("CrLf", TFieldedTextEndOfLineAutoWriteType.ftewCrLf));
            comboBox.Items.Add(new TComboBoxItem("Cr", TFieldedTextEndOfLineAutoWriteType.ftewCr));
            comboBox.Items.Add(new TComboBoxItem("Lf", TFieldedTextEndOfLineAutoWriteType.ftewLf));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        /// <summary>
        /// Display texts here carry spaces, for example "All Constant" for ftcAllConstant;
        /// LoadComboBox matches on Data, not on the text.
        /// </summary>
        public static void PrepareHeadingConstraintComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("None", TFieldedTextHeadingConstraint.ftcNone));
            comboBox.Items.Add(new TComboBoxItem("All Constant", TFieldedTextHeadingConstraint.ftcAllConstant));
            comboBox.Items.Add(new TComboBoxItem("Main Constant", TFieldedTextHeadingConstraint.ftcMainConstant));
            comboBox.Items.Add(new TComboBoxItem("Name Constant", TFieldedTextHeadingConstraint.ftcNameConstant));
            comboBox.Items.Add(new TComboBoxItem("Name Is Main", TFieldedTextHeadingConstraint.ftcNameIsMain));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        public static void PrepareQuotedTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Never", TFieldedTextFieldQuotedType.ftqtNever));
            comboBox.Items.Add(new TComboBoxItem("Always", TFieldedTextFieldQuotedType.ftqtAlways));
            comboBox.Items.Add(new TComboBoxItem("Optional", TFieldedTextFieldQuotedType.ftqtOptional));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        public static void PreparePadAlignmentComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Auto", TFieldedTextFieldPadAlignment.ftalAuto));
            comboBox.Items.Add(new TComboBoxItem("Left", TFieldedTextFieldPadAlignment.ftalLeft));
            comboBox.Items.Add(new TComboBoxItem("Right", TFieldedTextFieldPadAlignment.ftalRight));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        public static void PreparePadCharTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Auto", TFieldedTextFieldPadCharType.ftpcAuto));
            comboBox.Items.Add(new TComboBoxItem("Specified", TFieldedTextFieldPadCharType.ftpcSpecifiedChar));
            comboBox.Items.Add(new TComboBoxItem("EndOfValue", TFieldedTextFieldPadCharType.ftpcEndOfValue));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        /// <summary>
        /// Fills the five truncate choices and tags the box with the given id.
        /// </summary>
        public static void PrepareTruncateTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("Left", TFieldedTextFieldTruncateType.ftttLeft));
            comboBox.Items.Add(new TComboBoxItem("Right", TFieldedTextFieldTruncateType.ftttRight));
            comboBox.Items.Add(new TComboBoxItem("TruncateChar", TFieldedTextFieldTruncateType.ftttTruncateChar));
            comboBox.Items.Add(new TComboBoxItem("NullChar", TFieldedTextFieldTruncateType.ftttNullChar));
            comboBox.Items.Add(new TComboBoxItem("Exception", TFieldedTextFieldTruncateType.ftttException));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        public static void PrepareMetaReferenceTypeComboBox(TBinder Self, ComboBox comboBox, TPropertyId id) {
            comboBox.Items.Clear();
            comboBox.Items.Add(new TComboBoxItem("None", TFieldedTextMetaReferenceType.ftmrNone));
            comboBox.Items.Add(new TComboBoxItem("Embedded", TFieldedTextMetaReferenceType.ftmrEmbedded));
            comboBox.Items.Add(new TComboBoxItem("File", TFieldedTextMetaReferenceType.ftmrFile));
            comboBox.Items.Add(new TComboBoxItem("Url", TFieldedTextMetaReferenceType.ftmrUrl));
            comboBox.Tag = TBinder.CreateControlTag(Self, id);
        }

        /// <summary>
        /// Casts Tag directly: a Tag of another type throws InvalidCastException, and a null Tag
        /// throws NullReferenceException.
        /// </summary>
        public static TPropertyId TagToPropertyId(TBinder Self, Object value) {
			return ((TControlTag) value).PropertyId;
		}

        /// <summary>
        /// Class reference of TBinder, handed as Self to its class methods (CreateControlTag,
        /// TagToPropertyId, Prepare...ComboBox), which never read it.
        /// </summary>
        public sealed class u {
            public static readonly TBinder fs = null;
        }

        /// <summary>
        /// Each call makes a new tag with Error false, so a freshly tagged box does not count as an
        /// error.
        /// </summary>
        public static Object CreateControlTag(TBinder Self, TPropertyId value)
        {
            return new TControlTag(value);
        }

        /// <summary>
        /// Public entry for callers that hold the control rather than the id; the id comes from the
        /// control's Tag.
        /// </summary>
        public Object GetPropertyValue(Control control, Int32 idx) {
            TPropertyId id = TagToPropertyId(this, control.Tag);
            return GetPropertyValue(id, idx);
        }

		/// <summary>
		/// The engine reports through modified whether the stored value changed. CheckRefresh uses
		/// that to decide between refreshing controls and reloading one.
		/// </summary>
		public void SetPropertyValue(TPropertyId id, Int32 idx, Object value, out Boolean modified) {
			TEditEngine.TPropertyCategory cat = PropArray[(Int32) id].Cat;
			String Name = GetPropertyName(id);
			FEditEngine.SetPropertyValue(Name, idx, cat, value, out modified);
		}

        /// <summary>
        /// Reads a sequence item property for the id held in the control's Tag.
        /// </summary>
        public Object GetSequenceItemPropertyValue(Control control, TFieldedTextSequenceItem sequenceItem) {
            TPropertyId id = TagToPropertyId(this, control.Tag);
            return GetSequenceItemPropertyValue(id, sequenceItem);
        }

        /// <summary>
        /// Writes a sequence item property by name only and passes the engine's modified flag back.
        /// </summary>
        public void SetSequenceItemPropertyValue(TPropertyId id, TFieldedTextSequenceItem sequenceItem, Object value, out Boolean modified) {
            String Name = GetPropertyName(id);
            FEditEngine.SetSequenceItemPropertyValue(Name, sequenceItem, value, out modified);
        }

        /// <summary>
        /// Reads a redirect property for the id held in the control's Tag.
        /// </summary>
        public Object GetRedirectPropertyValue(Control control, TFieldedTextSequenceRedirect redirect) {
            TPropertyId id = TagToPropertyId(this, control.Tag);
            return GetRedirectPropertyValue(id, redirect);
        }

        /// <summary>
        /// Writes a redirect property by name only; the caller passes modified to CheckRefresh.
        /// </summary>
        public void SetRedirectPropertyValue(TPropertyId id, TFieldedTextSequenceRedirect redirect, Object value, out Boolean modified) {
            String Name = GetPropertyName(id);
            FEditEngine.SetRedirectPropertyValue(Name, redirect, value, out modified);
        }
        #endregion
    }
}
