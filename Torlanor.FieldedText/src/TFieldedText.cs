/*
 * Reads and writes the XML meta description of a fielded text layout, and starts a parse from a
 * URL string. Loading turns a stream, reader or document into an XmlDocument and checks the root
 * name. It then walks the root element's attributes in a fixed order of numbered stages and stops
 * at the first stage after which Error is set. Saving goes the other way: it writes an attribute
 * only when its value differs from a default, then adds child elements for substitutions, fields
 * and sequences. Most overloads pass on to a fuller one; includeDesignOnlyMeta defaults to true
 * and explicitIndices to false.
 */
using Borland.Delphi;

namespace Torlanor.FieldedText
{
	using System;
	using System.Data;
	using System.IO;
	using System.Xml;
	using System.Text;
	using System.Globalization;

	public partial class TFieldedText
	{
		/// <summary>
		/// Applies the attributes and child elements of element to this object, one stage at a
		/// time, and returns true only if no stage left Error set. An attribute that is absent
		/// leaves the property at the value ResetMetaProperties gave it. An attribute that is
		/// present but invalid records a meta-load error and ends the load. Properties set by
		/// earlier stages keep their new values.
		/// </summary>
		public bool LoadMeta(XmlElement element)
		{
			bool Result = default(bool);

			// One context struct serves every stage. AttrValue holds the raw text, and the
			// Has*XmlAttribute helpers take the context by ref and leave the parsed result in
			// BooleanValue, CharValue, IntegerValue or one of the styles fields, which the stage
			// then reads.
			MetaLoadContext context = default(MetaLoadContext);
			context.element = element;

			// Resetting before reading lets omitted attributes stand for defaults, and keeps
			// values from an earlier load on this same object from surviving. The error code and
			// description are cleared as well, so the Error check after each stage reflects only
			// this load.
			ResetMetaProperties();
			FErrorCode = TFieldedTextErrorCode.ftecNone;
			FMetaLoadErrorDescription = "";
			// Stages run from 1 to 41 and the loop ends when stage reaches 42. A new attribute
			// needs both a new case and a higher end value, or the default branch throws.
			int stage = 1;
			do
			{
				{
					switch (stage)
					{
						case 1:
							if (context.element.HasAttribute(MetaTag_Culture))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_Culture);
								// Only ArgumentException is caught and turned into a meta-load
								// error. Any other exception from the CultureName setter passes
								// out of LoadMeta.
								try
								{
									CultureName = (context.AttrValue);
								}
								catch (ArgumentException E)
								{
									// The caught exception is stored in this field only while
									// SetMetaLoadError runs, and the field is cleared right after.
									Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
									SetMetaLoadError("Invalid Culture Name: " + context.AttrValue, E);
									Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
								}
							}
							break;
						case 2:
							if (context.element.HasAttribute(MetaTag_CharEncoding))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_CharEncoding);
								try
								{
									// Same pattern as the culture stage: a bad encoding name
									// raises ArgumentException, which becomes a load error that
									// names the attribute text.
									CharEncodingName = (context.AttrValue);
								}
								catch (ArgumentException E)
								{
									Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
									SetMetaLoadError("Invalid Encoding Name: " + context.AttrValue, E);
									Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
								}
							}
							break;
						case 3:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_AutoDetectCharEncoding))
							{
								AutoDetectCharEncoding = context.BooleanValue;
							}
							break;
						case 4:
							TFieldedTextEndOfLineType xmlValueEndOfLineType;
							if (context.element.HasAttribute(MetaTag_EndOfLineType))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_EndOfLineType);
								// The Try conversion returns false for text it does not recognise.
								// In that case EndOfLineType keeps its reset value and the load
								// stops with an error.
								if (TryXmlValueToEndOfLineType(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), context.AttrValue, out xmlValueEndOfLineType))
								{
									EndOfLineType = xmlValueEndOfLineType;
								}
								else
								{
									SetMetaLoadError("Invalid EndOfLineType: " + context.AttrValue, null);
								}
							}
							break;
						case 5:
							if (HasCharXmlAttribute(this, ref context, MetaTag_EndOfLineChar))
							{
								EndOfLineChar = context.CharValue;
							}
							break;
						case 6:
							TFieldedTextEndOfLineAutoWriteType xmlValueEndOfLineAutoWriteType;
							if (context.element.HasAttribute(MetaTag_EndOfLineAutoWriteType))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_EndOfLineAutoWriteType);
								// The auto-write type uses the same XML value converter that
								// SaveMeta uses to write it, so the two directions stay matched.
								if (TryXmlValueToEndOfLineAutoWriteType(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), context.AttrValue, out xmlValueEndOfLineAutoWriteType))
								{
									EndOfLineAutoWriteType = xmlValueEndOfLineAutoWriteType;
								}
								else
								{
									SetMetaLoadError("Invalid EndOfLineAutoWriteType: " + context.AttrValue, null);
								}
							}
							break;
						case 7:
							if (HasCharXmlAttribute(this, ref context, MetaTag_QuoteChar))
							{
								QuoteChar = context.CharValue;
							}
							break;
						case 8:
							if (HasCharXmlAttribute(this, ref context, MetaTag_DelimiterChar))
							{
								DelimiterChar = context.CharValue;
							}
							break;
						case 9:
							if (HasCharXmlAttribute(this, ref context, MetaTag_LineCommentChar))
							{
								LineCommentChar = context.CharValue;
							}
							break;
						case 10:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_AllowEndOfLineCharInQuotes))
							{
								AllowEndOfLineInQuotes = context.BooleanValue;
							}
							break;
						case 11:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_IgnoreBlankLines))
							{
								IgnoreBlankLines = context.BooleanValue;
							}
							break;
						case 12:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_IgnoreExtraChars))
							{
								IgnoreExtraChars = context.BooleanValue;
							}
							break;
						case 13:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_StuffedEmbeddedQuotes))
							{
								StuffedEmbeddedQuotes = context.BooleanValue;
							}
							break;
						case 14:
							if (HasCharXmlAttribute(this, ref context, MetaTag_SubstitutionChar))
							{
								SubstitutionChar = context.CharValue;
							}
							break;
						case 15:
							// The integer helper parses the attribute. A false result means the
							// attribute is absent, unless the helper itself records an error,
							// which the Error check after this stage would catch.
							if (HasIntegerXmlAttribute(this, ref context, MetaTag_HeadingLineCount))
							{
								HeadingLineCount = context.IntegerValue;
							}
							break;
						case 16:
							if (HasIntegerXmlAttribute(this, ref context, MetaTag_MainHeadingLineIndex))
							{
								MainHeadingLineIndex = context.IntegerValue;
							}
							break;
						case 17:
							TFieldedTextHeadingConstraint xmlValueHeadingConstraint;
							if (context.element.HasAttribute(MetaTag_HeadingConstraint))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_HeadingConstraint);
								// Heading enumerations are parsed with the field-level converters
								// on TFieldedTextField.MetaClass.Instance. SaveMeta writes them
								// with the matching ToXmlValue methods.
								if (TFieldedTextField.TryXmlValueToHeadingConstraint(TFieldedTextField.MetaClass.Instance, context.AttrValue, out xmlValueHeadingConstraint))
								{
									HeadingConstraint = xmlValueHeadingConstraint;
								}
								else
								{
									SetMetaLoadError("Invalid Heading Constraint: " + context.AttrValue, null);
								}
							}
							break;
						case 18:
							TFieldedTextFieldQuotedType xmlValueHeadingQuotedType;
							if (context.element.HasAttribute(MetaTag_HeadingQuotedType))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_HeadingQuotedType);
								if (TFieldedTextField.TryXmlValueToQuotedType(TFieldedTextField.MetaClass.Instance, context.AttrValue, out xmlValueHeadingQuotedType))
								{
									HeadingQuotedType = xmlValueHeadingQuotedType;
								}
								else
								{
									SetMetaLoadError("Invalid Heading QuotedType: " + context.AttrValue, null);
								}
							}
							break;
						case 19:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_HeadingAlwaysWriteOptionalQuote))
							{
								HeadingAlwaysWriteOptionalQuote = context.BooleanValue;
							}
							break;
						case 20:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_HeadingWritePrefixSpace))
							{
								HeadingWritePrefixSpace = context.BooleanValue;
							}
							break;
						case 21:
							TFieldedTextFieldPadAlignment xmlValueHeadingPadAlignment;
							if (context.element.HasAttribute(MetaTag_HeadingPadAlignment))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_HeadingPadAlignment);
								if (TFieldedTextField.TryXmlValueToPadAlignment(TFieldedTextField.MetaClass.Instance, context.AttrValue, out xmlValueHeadingPadAlignment))
								{
									HeadingPadAlignment = xmlValueHeadingPadAlignment;
								}
								else
								{
									SetMetaLoadError("Invalid Heading PadAlignment: " + context.AttrValue, null);
								}
							}
							break;
						case 22:
							TFieldedTextFieldPadCharType xmlValueHeadingPadCharType;
							if (context.element.HasAttribute(MetaTag_HeadingPadCharType))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_HeadingPadCharType);
								if (TFieldedTextField.TryXmlValueToPadCharType(TFieldedTextField.MetaClass.Instance, context.AttrValue, out xmlValueHeadingPadCharType))
								{
									HeadingPadCharType = xmlValueHeadingPadCharType;
								}
								else
								{
									SetMetaLoadError("Invalid Heading PadCharType: " + context.AttrValue, null);
								}
							}
							break;
						case 23:
							if (HasCharXmlAttribute(this, ref context, MetaTag_HeadingPadChar))
							{
								HeadingPadChar = context.CharValue;
							}
							break;
						case 24:
							TFieldedTextFieldTruncateType xmlValueHeadingTruncateType;
							if (context.element.HasAttribute(MetaTag_HeadingTruncateType))
							{
								context.AttrValue = context.element.GetAttribute(MetaTag_HeadingTruncateType);
								if (TFieldedTextField.TryXmlValueToTruncateType(TFieldedTextField.MetaClass.Instance, context.AttrValue, out xmlValueHeadingTruncateType))
								{
									HeadingTruncateType = xmlValueHeadingTruncateType;
								}
								else
								{
									SetMetaLoadError("Invalid Heading TruncateType: " + context.AttrValue, null);
								}
							}
							break;
						case 25:
							if (HasCharXmlAttribute(this, ref context, MetaTag_HeadingTruncateChar))
							{
								HeadingTruncateChar = context.CharValue;
							}
							break;
						case 26:
							if (HasCharXmlAttribute(this, ref context, MetaTag_HeadingEndOfValueChar))
							{
								HeadingEndOfValueChar = context.CharValue;
							}
							break;
						case 27:
							if (context.element.HasAttribute(MetaTag_NewBooleanFieldFalseText))
							{
								// These text attributes are copied as written, with no check at
								// all. An attribute that is present but empty sets the property to
								// an empty string rather than leaving the reset value.
								NewBooleanFieldFalseText = context.element.GetAttribute(MetaTag_NewBooleanFieldFalseText);
							}
							break;
						case 28:
							if (context.element.HasAttribute(MetaTag_NewBooleanFieldTrueText))
							{
								NewBooleanFieldTrueText = context.element.GetAttribute(MetaTag_NewBooleanFieldTrueText);
							}
							break;
						case 29:
							if (context.element.HasAttribute(MetaTag_NewIntegerFieldFormat))
							{
								NewIntegerFieldFormat = context.element.GetAttribute(MetaTag_NewIntegerFieldFormat);
							}
							break;
						case 30:
							if (context.element.HasAttribute(MetaTag_NewFloatFieldFormat))
							{
								NewFloatFieldFormat = context.element.GetAttribute(MetaTag_NewFloatFieldFormat);
							}
							break;
						case 31:
							if (context.element.HasAttribute(MetaTag_NewDateTimeFieldFormat))
							{
								NewDateTimeFieldFormat = context.element.GetAttribute(MetaTag_NewDateTimeFieldFormat);
							}
							break;
						case 32:
							if (context.element.HasAttribute(MetaTag_NewDecimalFieldFormat))
							{
								NewDecimalFieldFormat = context.element.GetAttribute(MetaTag_NewDecimalFieldFormat);
							}
							break;
						case 33:
							// The styles stages are read whether or not the document was saved
							// with design-only meta. When SaveMeta leaves these attributes out,
							// the reset values apply.
							if (HasBooleanStylesXmlAttribute(this, ref context, MetaTag_NewBooleanFieldStyles))
							{
								NewBooleanFieldStyles = context.BooleanStylesValue;
							}
							break;
						case 34:
							if (HasNumberStylesXmlAttribute(this, ref context, MetaTag_NewIntegerFieldStyles))
							{
								NewIntegerFieldStyles = context.NumberStylesValue;
							}
							break;
						case 35:
							if (HasNumberStylesXmlAttribute(this, ref context, MetaTag_NewFloatFieldStyles))
							{
								NewFloatFieldStyles = context.NumberStylesValue;
							}
							break;
						case 36:
							if (HasDateTimeStylesXmlAttribute(this, ref context, MetaTag_NewDateTimeFieldStyles))
							{
								NewDateTimeFieldStyles = context.DateTimeStylesValue;
							}
							break;
						case 37:
							if (HasNumberStylesXmlAttribute(this, ref context, MetaTag_NewDecimalFieldStyles))
							{
								NewDecimalFieldStyles = context.NumberStylesValue;
							}
							break;
						case 38:
							// Substitutions must load before stage 39, because the default for
							// SubstitutionsEnabled there depends on SubstitutionCount.
							LoadSubstitutionsMeta(context.element);
							break;
						case 39:
							if (HasBooleanXmlAttribute(this, ref context, MetaTag_SubstitutionEnabled))
							{
								SubstitutionsEnabled = context.BooleanValue;
							}
							else
							{
								// With no explicit attribute, loading two substitutions gives
								// SubstitutionsEnabled = true, and loading none gives false.
								// SaveMeta writes the attribute only when the value disagrees with
								// this rule.
								SubstitutionsEnabled = SubstitutionCount > 0;
							}
							break;
						case 40:
							// Fields load before sequences. Stage order is the only order this
							// method enforces between the two.
							LoadFieldsMeta(context.element);
							break;
						case 41:
							LoadSequencesMeta(context.element);
							break;
						default:
							// Reached only if the case labels and the loop's end value fall out of
							// step, so it is reported as a programmer failure and not as a
							// meta-load error.
							throw (new EFieldedText("Missed or too many Load Meta Properties: " + stage.ToString(), TFieldedTextErrorCode.ftecProgrammerFail));
					}
				}
				// Any stage that leaves Error set stops the loop at once, so later attributes,
				// fields and sequences are not applied.
				if (Error)
				{
					break;
				}
				else
				{
					stage++;
				}
			}
			while (!(stage == 42));
			Result = !Error;
			return Result;
		}

		public bool LoadMeta(XmlDocument doc)
		{
			bool Result = default(bool);

			// The document element's name is checked against MetaTag_Root, which is also the name
			// SaveMeta(XmlDocument) gives the root. Any other root records an error and returns
			// false without reading attributes.
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(doc.DocumentElement.Name, MetaTag_Root) == 0)
			{
				Result = (LoadMeta(doc.DocumentElement));
			}
			else
			{
				SetMetaLoadError("Incorrect XmlDocument Root Name: " + doc.DocumentElement.Name, null);
				Result = (false);
			}

			return Result;
		}

		public bool LoadMeta(Stream aStream)
		{
			bool Result = default(bool);

			XmlDocument doc = new XmlDocument();
			// With no resolver, the XmlDocument does not fetch external DTDs or entities while
			// loading the stream. Malformed XML still throws XmlException from Load instead of
			// returning false.
			doc.XmlResolver = null;
			doc.Load(aStream);
			Result = (LoadMeta(doc));

			return Result;
		}

		public bool LoadMeta(TextReader reader)
		{
			bool Result = default(bool);

			XmlDocument doc = new XmlDocument();
			// Same setup as the Stream overload: no resolver, and parse errors throw.
			doc.XmlResolver = null;
			doc.Load(reader);
			Result = LoadMeta(doc);

			return Result;
		}

		public bool LoadMeta(XmlReader reader)
		{
			bool Result = default(bool);

			XmlDocument doc = new XmlDocument();
			// The XmlReader is used as it is handed in, so its own settings decide how the XML is
			// read.
			doc.Load(reader);
			Result = (LoadMeta(doc));

			return Result;
		}

		/// <summary>
		/// Writes the meta through an XmlTextWriter into an in-memory StringWriter and returns the
		/// text. The string is taken inside the try, before the finally block closes both writers.
		/// </summary>
		public string SaveMeta(bool includeDesignOnlyMeta, bool explicitIndices)
		{
			StringWriter metaSaveStringWriter = new StringWriter();

			XmlTextWriter xmlWriter = new XmlTextWriter(metaSaveStringWriter);
			try
			{
				// The XmlTextWriter overload applies FormatXmlTextWriter before saving, because
				// ignoreFormatting is false on this path.
				SaveMeta(xmlWriter, includeDesignOnlyMeta, explicitIndices);
				return metaSaveStringWriter.ToString();
			}
			finally
			{
				xmlWriter.Close();
				metaSaveStringWriter.Close();
			}
		}

		public string SaveMeta(bool includeDesignOnlyMeta)
		{
			string Result = SaveMeta(includeDesignOnlyMeta, false);
			return Result;
		}

		public string SaveMeta()
		{
			string Result = SaveMeta(true);
			return Result;
		}

		public void SaveMeta(string aFilePath, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			// The whole document is built before the file is opened, so an exception while
			// building the meta happens before any file is created or overwritten.
			XmlDocument xmlDoc = new XmlDocument();
			SaveMeta(xmlDoc, includeDesignOnlyMeta, explicitIndices);
			// The file is written in this object's CharEncoding, so the saved meta uses the same
			// encoding that is set for the text.
			XmlTextWriter xmlWriter = new XmlTextWriter(aFilePath, CharEncoding);
			try
			{
				FormatXmlTextWriter(xmlWriter);
				xmlDoc.Save(xmlWriter);
			}
			finally
			{
				xmlWriter.Close();
			}
		}

		public void SaveMeta(string aFilePath, bool includeDesignOnlyMeta)
		{
			SaveMeta(aFilePath, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(string aFilePath)
		{
			SaveMeta(aFilePath, true);
		}

		/// <summary>
		/// Fills element with this object's meta. Each attribute is written only when it differs
		/// from the value left out as a default, then child elements are added for each
		/// substitution and field, and finally the sequences. Loading rebuilds omitted values only
		/// through ResetMetaProperties, so the default values checked here must match the reset
		/// values for a setting to survive a save and reload.
		/// </summary>
		public void SaveMeta(XmlElement element, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			SaveMetaContext context = default(SaveMetaContext);
			context.element = element;

			// Existing attributes and children are removed first, so saving twice into the same
			// element does not duplicate children or keep stale attributes.
			context.element.RemoveAll();
			// Culture and encoding are compared with the invariant culture name and the UTF-8 web
			// name. A matching value is left out of the XML.
			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(CultureName, (System.Globalization.CultureInfo.InvariantCulture.Name)) != 0)
			{
				context.element.SetAttribute(MetaTag_Culture, CultureName);
			}

			if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(CharEncodingName, (Encoding.UTF8.WebName)) != 0)
			{
				context.element.SetAttribute(MetaTag_CharEncoding, CharEncodingName);
			}

			if ((AutoDetectCharEncoding != DefaultAutoDetectCharEncoding))
			{
				// Booleans and integers are written with the invariant culture, so the XML text
				// does not depend on the culture of the machine that saves it.
				context.element.SetAttribute(MetaTag_AutoDetectCharEncoding, AutoDetectCharEncoding.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((EndOfLineType != DefaultEndOfLineType))
			{
				context.element.SetAttribute(MetaTag_EndOfLineType, EndOfLineTypeToXmlValue(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), EndOfLineType));
			}

			// Character properties are left out when they equal the literal shown. Any other
			// character is turned into attribute text by the helper before it is written.
			if (EndOfLineChar != ';')
			{
				context.element.SetAttribute(MetaTag_EndOfLineChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(EndOfLineChar));
			}

			if ((EndOfLineAutoWriteType != TFieldedTextEndOfLineAutoWriteType.ftewLocal))
			{
				context.element.SetAttribute(MetaTag_EndOfLineAutoWriteType, EndOfLineAutoWriteTypeToXmlValue(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), EndOfLineAutoWriteType));
			}

			if (QuoteChar != '"')
			{
				context.element.SetAttribute(MetaTag_QuoteChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(QuoteChar));
			}

			if (DelimiterChar != ',')
			{
				context.element.SetAttribute(MetaTag_DelimiterChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(DelimiterChar));
			}

			if (LineCommentChar != DefaultLineCommentChar)
			{
				context.element.SetAttribute(MetaTag_LineCommentChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(LineCommentChar));
			}

			// These flags default to true, so each is written only when it is false.
			if ((AllowEndOfLineInQuotes != DefaultAllowEndOfLineCharInQuotes))
			{
				context.element.SetAttribute(MetaTag_AllowEndOfLineCharInQuotes, AllowEndOfLineInQuotes.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((IgnoreBlankLines != DefaultIgnoreBlankLines))
			{
				context.element.SetAttribute(MetaTag_IgnoreBlankLines, IgnoreBlankLines.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((IgnoreExtraChars != DefaultIgnoreExtraChars))
			{
				context.element.SetAttribute(MetaTag_IgnoreExtraChars, IgnoreExtraChars.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((StuffedEmbeddedQuotes != DefaultStuffedEmbeddedQuotes))
			{
				context.element.SetAttribute(MetaTag_StuffedEmbeddedQuotes, StuffedEmbeddedQuotes.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if (SubstitutionChar != '\\')
			{
				context.element.SetAttribute(MetaTag_SubstitutionChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(SubstitutionChar));
			}

			if (HeadingLineCount != 0)
			{
				context.element.SetAttribute(MetaTag_HeadingLineCount, HeadingLineCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			// The main heading index is written only when there is at least one heading line. With
			// HeadingLineCount 0 and MainHeadingLineIndex 2, neither attribute appears, and on
			// load the index keeps its reset value.
			if ((HeadingLineCount > 0 && MainHeadingLineIndex != 0))
			{
				context.element.SetAttribute(MetaTag_MainHeadingLineIndex, MainHeadingLineIndex.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((HeadingConstraint != TFieldedTextHeadingConstraint.ftcNone))
			{
				context.element.SetAttribute(MetaTag_HeadingConstraint, TFieldedTextField.HeadingConstraintToXmlValue(TFieldedTextField.MetaClass.Instance, HeadingConstraint));
			}

			if ((HeadingQuotedType != TFieldedTextFieldQuotedType.ftqtOptional))
			{
				context.element.SetAttribute(MetaTag_HeadingQuotedType, TFieldedTextField.QuotedTypeToXmlValue(TFieldedTextField.MetaClass.Instance, HeadingQuotedType));
			}

			if ((HeadingAlwaysWriteOptionalQuote != DefaultHeadingAlwaysWriteOptionalQuote))
			{
				context.element.SetAttribute(MetaTag_HeadingAlwaysWriteOptionalQuote, HeadingAlwaysWriteOptionalQuote.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((HeadingWritePrefixSpace != false))
			{
				context.element.SetAttribute(MetaTag_HeadingWritePrefixSpace, HeadingWritePrefixSpace.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if ((HeadingPadAlignment != TFieldedTextFieldPadAlignment.ftalLeft))
			{
				context.element.SetAttribute(MetaTag_HeadingPadAlignment, TFieldedTextField.PadAlignmentToXmlValue(TFieldedTextField.MetaClass.Instance, HeadingPadAlignment));
			}

			if ((HeadingPadCharType != TFieldedTextFieldPadCharType.ftpcEndOfValue))
			{
				context.element.SetAttribute(MetaTag_HeadingPadCharType, TFieldedTextField.PadCharTypeToXmlValue(TFieldedTextField.MetaClass.Instance, HeadingPadCharType));
			}

			if (HeadingPadChar != ' ')
			{
				context.element.SetAttribute(MetaTag_HeadingPadChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(HeadingPadChar));
			}

			if ((HeadingTruncateType != TFieldedTextFieldTruncateType.ftttRight))
			{
				context.element.SetAttribute(MetaTag_HeadingTruncateType, TFieldedTextField.TruncateTypeToXmlValue(TFieldedTextField.MetaClass.Instance, HeadingTruncateType));
			}

			if (HeadingTruncateChar != '#')
			{
				context.element.SetAttribute(MetaTag_HeadingTruncateChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(HeadingTruncateChar));
			}

			if (HeadingEndOfValueChar != DefaultHeadingEndOfValueChar)
			{
				context.element.SetAttribute(MetaTag_HeadingEndOfValueChar, Borland.Delphi.Units.System.__n52585a4b315c98648166f32b(HeadingEndOfValueChar));
			}

			// The formats and styles for new fields are written only when includeDesignOnlyMeta is
			// true. Without them, a reload falls back to the reset values for all of these
			// properties.
			if (includeDesignOnlyMeta)
			{
				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewBooleanFieldFalseText, "False") != 0)
				{
					context.element.SetAttribute(MetaTag_NewBooleanFieldFalseText, NewBooleanFieldFalseText);
				}

				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewBooleanFieldTrueText, "True") != 0)
				{
					context.element.SetAttribute(MetaTag_NewBooleanFieldTrueText, NewBooleanFieldTrueText);
				}

				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewIntegerFieldFormat, "G") != 0)
				{
					context.element.SetAttribute(MetaTag_NewIntegerFieldFormat, NewIntegerFieldFormat);
				}

				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewFloatFieldFormat, "G") != 0)
				{
					context.element.SetAttribute(MetaTag_NewFloatFieldFormat, NewFloatFieldFormat);
				}

				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewDateTimeFieldFormat, "yyyyMMdd") != 0)
				{
					context.element.SetAttribute(MetaTag_NewDateTimeFieldFormat, NewDateTimeFieldFormat);
				}

				if (Borland.Delphi.Units.System.__n5c13c701d68c16d38d30a747(NewDecimalFieldFormat, "G") != 0)
				{
					context.element.SetAttribute(MetaTag_NewDecimalFieldFormat, NewDecimalFieldFormat);
				}

				// The default compared here is the combination of IgnoreCase and
				// MatchFirstCharOnly. Any other set of flags is written out in full.
				if ((NewBooleanFieldStyles != (TBooleanStyles.IgnoreCase | TBooleanStyles.MatchFirstCharOnly)))
				{
					context.element.SetAttribute(MetaTag_NewBooleanFieldStyles, TFieldedTextField_Boolean.BooleanStylesToXmlValue(NewBooleanFieldStyles));
				}

				if ((NewIntegerFieldStyles != System.Globalization.NumberStyles.Integer))
				{
					// Number styles for integer, float and decimal each have their own default:
					// Integer, Float and Currency. A value is written only when it differs from
					// the one for its type.
					context.element.SetAttribute(MetaTag_NewIntegerFieldStyles, TFieldedTextField_Number.NumberStylesToXmlValue(TFieldedTextField_Integer.u.ch, NewIntegerFieldStyles));
				}

				if ((NewFloatFieldStyles != System.Globalization.NumberStyles.Float))
				{
					context.element.SetAttribute(MetaTag_NewFloatFieldStyles, TFieldedTextField_Number.NumberStylesToXmlValue(TFieldedTextField_Float.v.ci, NewFloatFieldStyles));
				}

				if ((NewDateTimeFieldStyles != System.Globalization.DateTimeStyles.None))
				{
					context.element.SetAttribute(MetaTag_NewDateTimeFieldStyles, TFieldedTextField_DateTime.DateTimeStylesToXmlValue(null, NewDateTimeFieldStyles));
				}

				if ((NewDecimalFieldStyles != System.Globalization.NumberStyles.Currency))
				{
					context.element.SetAttribute(MetaTag_NewDecimalFieldStyles, TFieldedTextField_Number.NumberStylesToXmlValue(TFieldedTextField_Decimal.x.ck, NewDecimalFieldStyles));
				}
			}

			int index;
			XmlElement childElement;

			// A null substitution array counts as length 0, so no substitution elements are
			// written. Each existing substitution gets its own child element, and the substitution
			// fills that element itself.
			TFieldedTextSubstitution[] substitutions = FSubstitutions;
			int substitutionArrayLength = (substitutions != null ? substitutions.Length : 0);
			for (index = 0; index < substitutionArrayLength; index++)
			{
				childElement = CreateMetaElement(ref context, MetaTag_Substitution);
				FSubstitutions[index].SaveMeta(childElement);
			}

			// The XOR is true only when the flag disagrees with the rule the loader uses when the
			// attribute is missing. Enabled with 0 substitutions writes "True", disabled with 3
			// writes "False", and enabled with 3 writes nothing.
			if ((SubstitutionsEnabled ^ SubstitutionCount > 0))
			{
				context.element.SetAttribute(MetaTag_SubstitutionEnabled, SubstitutionsEnabled.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			int fieldCount = FFields.Count;
			for (index = 0; index < fieldCount; index++)
			{
				childElement = CreateMetaElement(ref context, MetaTag_Field);
				// DataType is written on the field element only when it is not string, so a field
				// element with no DataType attribute stands for a string field.
				if (FFields[index].DataType != TFieldedTextFieldDataType.ftdtString)
				{
					childElement.SetAttribute(MetaTag_DataType, DataTypeToXmlValue(((TFieldedText.MetaClass)(Borland.Delphi.Units.System.__nef0726f7190bd53527b35cfc(this))), FFields[index].DataType));
				}
				// Each field saves its own meta given its index. The container's overrideable
				// properties are passed in too, for the field's own use while saving.
				FFields[index].SaveMeta(index, childElement, GetFieldOverrideableMetaProperties());
			}

			// Sequences are saved last, after all field elements. explicitIndices is passed
			// straight through.
			SaveSequencesMeta(context.element, explicitIndices);
		}

		public void SaveMeta(XmlElement element, bool includeDesignOnlyMeta)
		{
			SaveMeta(element, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(XmlElement element)
		{
			SaveMeta(element, true);
		}

		public void SaveMeta(XmlDocument doc, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			// Any existing root is removed and a fresh MetaTag_Root element is appended, so the
			// document ends up with exactly the root that LoadMeta(XmlDocument) expects.
			XmlElement root = doc.DocumentElement;
			if (root != null)
			{
				doc.RemoveChild(root);
			}

			root = doc.CreateElement(MetaTag_Root);
			doc.AppendChild(root);
			SaveMeta(root, includeDesignOnlyMeta, explicitIndices);
		}

		public void SaveMeta(XmlDocument doc, bool includeDesignOnlyMeta)
		{
			SaveMeta(doc, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(XmlDocument doc)
		{
			SaveMeta(doc, true);
		}

		public void SaveMeta(Stream aStream, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			XmlDocument doc = new XmlDocument();
			SaveMeta(doc, includeDesignOnlyMeta, explicitIndices);
			// Saving to a stream does not call FormatXmlTextWriter, so the layout of the output is
			// whatever XmlDocument.Save(Stream) produces.
			doc.Save(aStream);
		}

		public void SaveMeta(Stream aStream, bool includeDesignOnlyMeta)
		{
			SaveMeta(aStream, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(Stream aStream)
		{
			SaveMeta(aStream, true);
		}

		public void SaveMeta(TextWriter writer, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			XmlDocument xmlDoc = new XmlDocument();
			SaveMeta(xmlDoc, includeDesignOnlyMeta, explicitIndices);
			// The caller's TextWriter is wrapped and formatted but never closed here, so the
			// caller still owns it.
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);
			FormatXmlTextWriter(xmlWriter);
			xmlDoc.Save(xmlWriter);
		}

		public void SaveMeta(TextWriter writer, bool includeDesignOnlyMeta)
		{
			SaveMeta(writer, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(TextWriter writer)
		{
			SaveMeta(writer, true);
		}

		public void SaveMeta(XmlWriter writer, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			XmlDocument xmlDoc = new XmlDocument();
			SaveMeta(xmlDoc, includeDesignOnlyMeta, explicitIndices);
			xmlDoc.Save(writer);
		}

		public void SaveMeta(XmlWriter writer, bool includeDesignOnlyMeta)
		{
			SaveMeta(writer, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(XmlWriter writer)
		{
			SaveMeta(writer, true);
		}

		/// <summary>
		/// When ignoreFormatting is true, the writer is used exactly as the caller set it up, and
		/// FormatXmlTextWriter is not called.
		/// </summary>
		public void SaveMeta(XmlTextWriter writer, bool includeDesignOnlyMeta, bool explicitIndices, bool ignoreFormatting)
		{
			if ((!ignoreFormatting))
			{
				FormatXmlTextWriter(writer);
			}

			SaveMeta((XmlWriter)(writer), includeDesignOnlyMeta, explicitIndices);
		}

		public void SaveMeta(XmlTextWriter writer, bool includeDesignOnlyMeta, bool explicitIndices)
		{
			SaveMeta(writer, includeDesignOnlyMeta, explicitIndices, false);
		}

		public void SaveMeta(XmlTextWriter writer, bool includeDesignOnlyMeta)
		{
			SaveMeta(writer, includeDesignOnlyMeta, false);
		}

		public void SaveMeta(XmlTextWriter writer)
		{
			SaveMeta(writer, true);
		}

		public bool ParseFromUrl(string parseUrl, bool countOnly, int lineLimit)
		{
			bool Result = default(bool);

			// The string must be an absolute URI that the Uri constructor accepts. Otherwise the
			// constructor throws before any parsing starts.
			Uri dataUri = new Uri(parseUrl);
			Result = (Parse(dataUri, countOnly, lineLimit));

			return Result;
		}

		public bool ParseFromUrl(string parseUrl, bool countOnly)
		{
			// Passes -1 as lineLimit to the three-argument overload, which hands it on to Parse
			// unchanged.
			bool Result = (ParseFromUrl(parseUrl, countOnly, -1));
			return Result;
		}

		public bool ParseFromUrl(string parseUrl)
		{
			// countOnly defaults to false here.
			bool Result = (ParseFromUrl(parseUrl, false));
			return Result;
		}
	}
}
