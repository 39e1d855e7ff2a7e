/*
 * Wraps one TFieldedText parser and generator together with a TEditData grid of rows, headings and
 * cells, and connects both to the editor's views through events. Parse feeds the edit text through
 * TFieldedText, whose parse callbacks build the rows, headings and cells in FEditData. Generate
 * runs the other way: its callbacks read field headings and values back out of FEditData cells.
 * Layout edits to fields, sequences, substitutions and their properties (often set by name through
 * reflection) raise MetaModified, which marks the grid out of sync with the text until the next
 * Parse. Mouse-over and cursor state is tracked per frame and cell, resolved through FEditData and
 * announced to listeners, while counts and indices shown to the user pass through CountToNumber
 * and IndexToNumber to follow the zero- or one-based numbering option.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Vcl;
using Borland.Delphi;
using Torlanor.FieldedText;
using Torlanor.FTEditor.Units;

namespace Torlanor.FTEditor
{
    /// <summary>
    /// Owns one TFieldedText and one TEditData, both created in the constructor; no method in this
    /// class replaces either of them afterwards.
    /// </summary>
    [TUnitName("Torlanor.FTEditor.EditEngine")]
    public class TEditEngine
    {
        /// <summary>
        /// The order matters. GetProperties, SetProperties and RefreshControls treat every value
        /// from pcField on as a per-item category, and the values before it (the two main
        /// categories) as properties of TFieldedText itself. Any new main category must therefore
        /// stay ahead of pcField.
        /// </summary>
        public enum TPropertyCategory : byte
        {
            pcMainText,
            pcMainMeta,
            pcField,
            pcSubstitution,
            pcSequence,
        }

        /// <summary>
        /// Turns a count into the displayed number of the last counted item. With zero-based
        /// numbering a count of 5 gives 4; with one-based numbering it stays 5. A count of 0 gives
        /// -1 under zero-based numbering, and checked throws only at int.MinValue.
        /// </summary>
        public static int CountToNumber(int value)
        {
            if (Configuration.Self.NumberFromZero)
            {
                value = checked(value - 1);
            }
            return value;
        }

        /// <summary>
        /// Turns a zero-based index into the displayed number. Index 0 shows as 0 with zero-based
        /// numbering and as 1 otherwise; checked throws OverflowException only at int.MaxValue.
        /// </summary>
        public static int IndexToNumber(int value)
        {
            if (!(Configuration.Self.NumberFromZero))
            {
                value = checked(value + 1);
            }
            return value;
        }

        /// <summary>
        /// Same as the int overload, for positions held as long.
        /// </summary>
        public static long IndexToNumber(long value)
        {
            if (!(Configuration.Self.NumberFromZero))
            {
                value = checked(value + 1L);
            }
            return value;
        }

        /// <summary>
        /// GetDataTypeAbbr indexes this array by the data type's numeric value. Entry i must
        /// therefore describe the type whose value is i, and the array must cover every type passed
        /// in.
        /// </summary>
        private static readonly TEditEngine.TDataTypeAbbrRec[] DataTypeAbbrs = new TEditEngine.TDataTypeAbbrRec[7]
        {
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtCustom,
        Abbr = "Cus"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtString,
        Abbr = "Str"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtBoolean,
        Abbr = "Boo"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtInteger,
        Abbr = "Int"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtFloat,
        Abbr = "Flt"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtDateTime,
        Abbr = "Dtm"},
            new TEditEngine.TDataTypeAbbrRec() {
        Type = TFieldedTextFieldDataType.ftdtDecimal,
        Abbr = "Dec"}
        };

        /// <summary>
        /// Pairs a field data type with its three-letter label, for the DataTypeAbbrs table.
        /// </summary>
        struct TDataTypeAbbrRec
        {
            public TFieldedTextFieldDataType Type;
            public string Abbr;
        }
        #region Fields

        /// <summary>
        /// Holds the layout (fields, sequences, substitutions) and does the parsing and generating;
        /// the constructor binds its parse, generate and error callbacks to this engine.
        /// </summary>
        private TFieldedText FFieldedText;

        /// <summary>
        /// True when the layout has been edited since it was last loaded or declared by the text.
        /// It is only written through SetMetaModified, so its change event always fires.
        /// </summary>
        private bool FMetaModified;
        /// <summary>
        /// Same for the edit text; it is only written through SetTextModified.
        /// </summary>
        private bool FTextModified;
        /// <summary>
        /// Grid built from the last parse: records, heading rows, cells and their positions in the
        /// text.
        /// </summary>
        private TEditData FEditData;
        /// <summary>
        /// Set true only at the end of Parse. It goes false on a layout edit, on a text edit from a
        /// frame, after Generate, and on new or opened text.
        /// </summary>
        private bool FSynchronised;
        private bool FSynchronising; // to prevent double parses

        /// <summary>
        /// Culture used to show cell values. UpdateDisplayCulture picks it from the configuration,
        /// and it is handed to FEditData at construction and at each Parse.
        /// </summary>
        private CultureInfo FDisplayCulture;

        /// <summary>
        /// Column under the mouse; it is stored even when no cell lies there.
        /// </summary>
        private int FMouseOverColIdx;
        /// <summary>
        /// Hovered cell, frame and row. A change of cell or frame raises MouseOverChangedEvent, but
        /// a change of row alone does not.
        /// </summary>
        private TCell FMouseOverCell;
        private TFrame FMouseOverFrame;
        private TRow FMouseOverRow;
        
        /// <summary>
        /// Cursor column, row, cell, rich position and frame. The rich position is -1 when the
        /// cursor was placed by cell and no cell lies there.
        /// </summary>
        private int FCursorActiveColIdx;
        private int FCursorActiveRowIdx;
        private TCell FCursorActiveCell;
        private int FCursorActiveRichPos;
        private TFrame FCursorActiveFrame;

        /// <summary>
        /// Listener delegates behind the public events at the end of the class. They stay null
        /// until someone subscribes, and Delegate.Remove sets them back to null when the last
        /// listener leaves.
        /// </summary>
        private TMetaRefreshControlsEvent FRefreshMainControlsEvent;
        private TMetaRefreshControlsEvent FRefreshFieldsControlsEvent;
        private TMetaRefreshControlsEvent FRefreshSequencesControlsEvent;
        private TFieldRemovedEvent FFieldRemovedEvent;
        private TErrorEvent FErrorEvent;
        private TSuccessEvent FSuccessEvent;
        private TParseEvent FParseEvent;
        private TGenerateEvent FGenerateEvent;
        private TTextChangeEvent FTextChangeEvent;
        private TTextModifiedChangeEvent FTextModifiedChangeEvent;
        private TMetaChangeEvent FMetaChangeEvent;
        private TMetaModifiedChangeEvent FMetaModifiedChangeEvent;
        private TSynchronisedChangeEvent FSynchronisedChangeEvent;
        private TSequencesChangeEvent FSequencesChangeEvent;
        private TMouseOverChangedEvent FMouseOverChangedEvent;
        private TCursorActiveChangedEvent FCursorActiveChangedEvent;
        private TFieldedTextFilePathSetEvent FFieldedTextFilePathSetEvent;
        private TNewOpenTextEvent FNewOpenTextEvent;
        #endregion

        #region Event Handlers
        /// <summary>
        /// Runs for each step the parser reports while Parse reads the text, and mirrors that step
        /// into FEditData. FEditData must therefore be reset with ResetParsing before
        /// TFieldedText.Parse starts. This handler never sets stop, so nothing here cuts parsing
        /// short.
        /// </summary>
        private void HandleParseEvent(TFieldedText sender, TFieldedTextParseEventType eventType, ref bool stop)
        {

            switch (eventType)
            {
                case TFieldedTextParseEventType.ftpeFieldParsed:
                    // In a heading line the cell holds the heading text for that line's index;
                    // otherwise it holds the field's parsed value as an object. Either way the
                    // column is the active item index, and the cell records its sequence item,
                    // start position and length.
                    if (FFieldedText.InHeadingLine)
                    {
                        FEditData.AddCell(FFieldedText.ActiveItemIndex, FFieldedText.CurrentField.get_Headings(FFieldedText.HeadingLineIndex), FFieldedText.CurrentSequenceItem, FFieldedText.CurrentFieldStartPosition, checked((int)(FFieldedText.CurrentFieldLength)));
                    }
                    else
                    {
                        // The long length is narrowed under checked, so a field longer than
                        // int.MaxValue characters throws OverflowException instead of wrapping to
                        // a wrong length.
                        FEditData.AddCell(FFieldedText.ActiveItemIndex, FFieldedText.CurrentField.AsObject, FFieldedText.CurrentSequenceItem, FFieldedText.CurrentFieldStartPosition, checked((int)(FFieldedText.CurrentFieldLength)));
                    }
                    break;
                case TFieldedTextParseEventType.ftpeNewHeading:
                    FEditData.AddHeading((FFieldedText.HeadingLineIndex == FFieldedText.MainHeadingLineIndex));
                    break;
                case TFieldedTextParseEventType.ftpeNewRecord:
                    // Counts are one past the index of the newest record and table. For example,
                    // RecordCount 3 gives record index 2, so the parser must count the record
                    // before raising ftpeNewRecord.
                    FEditData.AddRecord(checked(FFieldedText.RecordCount - 1), checked(FFieldedText.TableCount - 1));
                    break;
                case TFieldedTextParseEventType.ftpeLineStart:
                    // Each line is bracketed by the parser position at its start and at its
                    // finish.
                    FEditData.StartLine(FFieldedText.Position);
                    break;
                case TFieldedTextParseEventType.ftpeLineFinish:
                    FEditData.FinishLine(FFieldedText.Position);
                    break;
                case TFieldedTextParseEventType.ftpeNewTable:
                    FEditData.SetLastRecordAsNewTable();
                    break;
                case TFieldedTextParseEventType.ftpeEmbeddedMetaLoaded:
                    // Layout declared by the text is not a user edit. Setting false never
                    // unsynchronises, because SetMetaModified does that only for true.
                    MetaModified = false;
                    // Declared layout can carry its own culture, which the file display culture
                    // option reads.
                    UpdateDisplayCulture();
                    // Views refresh after the flag and culture are set, so they show the declared
                    // layout in its culture.
                    RefreshControls();
                    break;
            }
        }

        private void HandleFieldHeadingEvent(TFieldedText sender, TFieldedTextField field, ref bool stop)
        {
            if (FFieldedText.Generating)
            {
                // generating
                try
                {
                    // The display string of the cell is used, so the heading is written as text in
                    // the display form.
                    field.set_Headings(FFieldedText.HeadingLineIndex, FEditData.get_Cells(FFieldedText.ActiveItemIndex, FFieldedText.HeadingLineIndex).ValueAsString);
                }

                catch (FormatException E)
                {
                    // A FormatException from the field's heading setter is reported through
                    // ErrorEvent and stops generation; other exceptions propagate out of the
                    // generate call.
                    FErrorEvent?.Invoke("Field Heading Format Error: " + E.Message);
                    stop = true;
                }
            }
        }

        /// <summary>
        /// While generating, stops once the record count passes the number of data rows in
        /// FEditData. Data rows are the rows after the headings: 7 rows with 2 headings give 5 data
        /// rows, so generation stops when RecordCount reaches 6.
        /// </summary>
        private void HandleRecordFieldsBeginEvent(TFieldedText sender, ref bool stop)
        {
            if (FFieldedText.Generating)
            {
                // generating
                if (FFieldedText.RecordCount > checked(FEditData.RowCount - FEditData.HeadingCount))
                {
                    stop = true;
                }
            }
        }

        /// <summary>
        /// While generating, fills each field from its data cell. The row skips the heading rows
        /// and turns the one-based record count into a row index: with 2 headings, RecordCount 1
        /// reads row 2, the first data row. The column is the active item index.
        /// </summary>
        private void HandleFieldValueEvent(TFieldedText sender, TFieldedTextField field, ref bool stop)
        {
            if (FFieldedText.Generating)
            {
                try
                {
                    // The cell's stored Value object is assigned, not its display string, so the
                    // field's own setter does any conversion.
                    field.AsObject = FEditData.get_Cells(FFieldedText.ActiveItemIndex, checked(FEditData.HeadingCount + FFieldedText.RecordCount - 1)).Value;
                }

                catch (FormatException E)
                {
                    // As for headings, a FormatException is reported and stops generation.
                    FErrorEvent?.Invoke("Field Value Format Error: " + E.Message);
                    stop = true;
                }
            }
        }

        /// <summary>
        /// Builds the message first, then marks the cell in the active item's column through
        /// SetError, then tells the listeners.
        /// </summary>
        private void HandleErrorEvent(TFieldedText sender, TFieldedTextErrorCode errorCode, TFieldedTextField field)
        {
            string ErrorStr = CalculateFieldedTextErrorText(errorCode);
            FEditData.SetError(FFieldedText.ActiveItemIndex);
            FErrorEvent?.Invoke(ErrorStr);
        }

        /// <summary>
        /// Runs on each configuration UpdatedEvent, subscribed in the constructor, and copies the
        /// embedded layout options into FFieldedText.
        /// </summary>
        private void HandleConfigurationUpdatedEvent()
        {
            FFieldedText.EmbeddedMetaMargin = Configuration.Self.EmbeddedMetaMargin;
            FFieldedText.EmbeddedMetaIncludeDesignOnly = Configuration.Self.SaveDesignOnlyMeta;
            FFieldedText.EmbeddedMetaExplicitIndices = Configuration.Self.SaveMetaWithExplicitIndices;
       }

        #endregion
        #region Event Triggers
        /// <summary>
        /// Each trigger checks for listeners first, because invoking a null delegate throws
        /// NullReferenceException.
        /// </summary>
        private void TriggerRefreshMainControlsEvent()
        {
            if (FRefreshMainControlsEvent != null)
            {
                FRefreshMainControlsEvent();
            }
        }

        private void TriggerRefreshFieldsControlsEvent()
        {
            if (FRefreshFieldsControlsEvent != null)
            {
                FRefreshFieldsControlsEvent();
            }
        }

        private void TriggerRefreshSequencesControlsEvent()
        {
            if (FRefreshSequencesControlsEvent != null)
            {
                FRefreshSequencesControlsEvent();
            }
        }

        /// <summary>
        /// Passes the field that TFieldedText has just removed.
        /// </summary>
        private void TriggerFieldRemovedEvent(TFieldedTextField field)
        {
            if (FFieldRemovedEvent != null)
            {
                FFieldRemovedEvent(field);
            }
        }

        private void TriggerSequencesChangeEvent()
        {
            if (FSequencesChangeEvent != null)
            {
                FSequencesChangeEvent();
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Starts with the error code's enum name. For declaration and meta load errors only, it
        /// appends TFieldedText's description, giving "Code: ftecMetaLoad: " followed by that
        /// description; any other code gives the name alone.
        /// </summary>
        private string CalculateFieldedTextErrorText(TFieldedTextErrorCode errorCode)
        {
            string Result = "Code: " + errorCode.ToString();
            switch (errorCode)
            {
                case TFieldedTextErrorCode.ftecDeclaration:
                    {
                        Result += ": " + FFieldedText.DeclarationErrorDescription;
                        break;
                    }

                case TFieldedTextErrorCode.ftecMetaLoad:
                    {
                        Result += ": " + FFieldedText.MetaLoadErrorDescription;
                        break;
                    }
            }
            return Result;
        }

        private string GetDataTypeAbbr(TFieldedTextFieldDataType type)
        {
            // A type whose numeric value lies outside 0 to 6 throws IndexOutOfRangeException here.
            return DataTypeAbbrs[(int)type].Abbr;
        }

        private Encoding GetCharEncoding()
        {
            return FFieldedText.CharEncoding;
        }

        private CultureInfo GetCulture()
        {
            return FFieldedText.Culture;
        }

        private TFieldedTextField GetFields(int idx)
        {
            return FFieldedText.get_Fields(idx);
        }

        private int GetFieldCount()
        {
            return FFieldedText.FieldCount;
        }

        private int GetHeadingLineCount()
        {
            return FFieldedText.HeadingLineCount;
        }

        /// <summary>
        /// Reads a TFieldedText property by name through reflection. The name must match a public
        /// instance property of FFieldedText's runtime type, case included; otherwise GetProperty
        /// returns null and the next line throws NullReferenceException.
        /// </summary>
        private object GetMainProperties(string name)
        {
            PropertyInfo PropertyInfo = FFieldedText.GetType().GetProperty(name);
            return (PropertyInfo.GetValue(FFieldedText, null));
        }

        /// <summary>
        /// Write counterpart. The value must be assignable to the property's type, or SetValue
        /// throws ArgumentException.
        /// </summary>
        private void SetMainProperties(string name, [In] object Value)
        {
            PropertyInfo PropertyInfo = FFieldedText.GetType().GetProperty(name);
            PropertyInfo.SetValue(FFieldedText, Value, null);
        }

        /// <summary>
        /// Same lookup on the field at idx; the field is fetched once for its type and again as the
        /// target.
        /// </summary>
        private object GetFieldProperties(string name, int idx)
        {
            PropertyInfo PropertyInfo = FFieldedText.get_Fields(idx).GetType().GetProperty(name);
            return (PropertyInfo.GetValue(FFieldedText.get_Fields(idx), null));
        }

        private void SetFieldProperties(string name, int idx, [In] object Value)
        {
            PropertyInfo PropertyInfo = FFieldedText.get_Fields(idx).GetType().GetProperty(name);
            PropertyInfo.SetValue(FFieldedText.get_Fields(idx), Value, null);
        }

        /// <summary>
        /// Substitution properties are indexed members of TFieldedText itself (get_Name(idx) and
        /// set_Name(idx, value)), so idx is passed as the index argument rather than used to pick
        /// an object.
        /// </summary>
        private object GetSubstitutionProperties(string name, int idx)
        {
            // GetMethod by name alone throws AmbiguousMatchException if TFieldedText has more than
            // one public method of that name, and returns null if it has none.
            MethodInfo MethodInfo = FFieldedText.GetType().GetMethod("get_" + name);
            // The argument array must match the method's parameter list, here the index alone;
            // Invoke receives idx boxed as an int.
            object[] ParamsArray = new object[1];
            ParamsArray[0] = idx;
            return (MethodInfo.Invoke(FFieldedText, ParamsArray));
        }

        private void SetSubstitutionProperties(string name, int idx, [In] object Value)
        {
            // The setter takes the index first and the value second, which is how the array is
            // filled.
            MethodInfo MethodInfo = FFieldedText.GetType().GetMethod("set_" + name);
            object[] ParamsArray = new object[2];
            ParamsArray[0] = idx;
            ParamsArray[1] = Value;
            MethodInfo.Invoke(FFieldedText, ParamsArray);
        }

        /// <summary>
        /// Same reflection pattern on the sequence at idx.
        /// </summary>
        private object GetSequenceProperties(string name, int idx)
        {
            PropertyInfo PropertyInfo = FFieldedText.get_Sequences(idx).GetType().GetProperty(name);
            return (PropertyInfo.GetValue(FFieldedText.get_Sequences(idx), null));
        }

        private void SetSequenceProperties(string name, int idx, [In] object Value)
        {
            PropertyInfo PropertyInfo = FFieldedText.get_Sequences(idx).GetType().GetProperty(name);
            PropertyInfo.SetValue(FFieldedText.get_Sequences(idx), Value, null);
        }

        /// <summary>
        /// Takes the sequence item object itself, because items are reached through their sequence
        /// and not by an index on TFieldedText.
        /// </summary>
        private object GetSequenceItemProperties(string name, TFieldedTextSequenceItem sequenceItem)
        {
            PropertyInfo PropertyInfo = sequenceItem.GetType().GetProperty(name);
            return (PropertyInfo.GetValue(sequenceItem, null));
        }

        private void SetSequenceItemProperties(string name, TFieldedTextSequenceItem sequenceItem, [In] object Value)
        {
            PropertyInfo PropertyInfo = sequenceItem.GetType().GetProperty(name);
            PropertyInfo.SetValue(sequenceItem, Value, null);
        }

        /// <summary>
        /// Same pattern for a redirect belonging to a sequence item.
        /// </summary>
        private object GetRedirectProperties(string name, TFieldedTextSequenceRedirect redirect)
        {
            PropertyInfo PropertyInfo = redirect.GetType().GetProperty(name);
            return (PropertyInfo.GetValue(redirect, null));
        }

        private void SetRedirectProperties(string name, TFieldedTextSequenceRedirect redirect, [In] object Value)
        {
            PropertyInfo PropertyInfo = redirect.GetType().GetProperty(name);
            PropertyInfo.SetValue(redirect, Value, null);
        }

        private int GetSequenceCount()
        {
            return FFieldedText.SequenceCount;
        }

        private TFieldedTextSequence GetSequences(int idx)
        {
            return FFieldedText.get_Sequences(idx);
        }

        private int GetSubstitutionCount()
        {
            return FFieldedText.SubstitutionCount;
        }

        private char GetSubstitutionToken(int idx)
        {
            return FFieldedText.get_SubstitutionToken(idx);
        }

        private TFieldedTextSubstitutionType GetSubstitutionType(int idx)
        {
            return FFieldedText.get_SubstitutionType(idx);
        }

        private string GetSubstitutionValue(int idx)
        {
            return FFieldedText.get_SubstitutionValue(idx);
        }

        /// <summary>
        /// Dispatches by category. Per-item categories (pcField and after) read the field,
        /// substitution or sequence at idx, while the two main categories read a property of
        /// TFieldedText itself and ignore idx. A per-item value with no case asserts in debug
        /// builds and returns null.
        /// </summary>
        private object GetProperties(string name, int idx, TEditEngine.TPropertyCategory cat)
        {
            if (cat >= TEditEngine.TPropertyCategory.pcField)
            {
                switch (cat)
                {
                    case TEditEngine.TPropertyCategory.pcField:
                        return get_FieldProperties(name, idx);
                    case TEditEngine.TPropertyCategory.pcSubstitution:
                        return get_SubstitutionProperties(name, idx);
                    case TEditEngine.TPropertyCategory.pcSequence:
                        return get_SequenceProperties(name, idx);
                    default:
                        {
                            object Result = null;
                            Debug.Assert(false, "Assertion failure");
                            return Result;
                        }
                }
            }
            else
            {
                return this[name];
            }
        }

        /// <summary>
        /// Write counterpart of GetProperties, with the same split by category.
        /// </summary>
        private void SetProperties(string name, int idx, TEditEngine.TPropertyCategory cat, [In] object Value)
        {
            if (cat >= TEditEngine.TPropertyCategory.pcField)
            {
                switch (cat)
                {
                    case TEditEngine.TPropertyCategory.pcField:
                        set_FieldProperties(name, idx, Value);
                        break;
                    case TEditEngine.TPropertyCategory.pcSubstitution:
                        set_SubstitutionProperties(name, idx, Value);
                        break;
                    case TEditEngine.TPropertyCategory.pcSequence:
                        set_SequenceProperties(name, idx, Value);
                        break;
                    default:
                        Debug.Assert(false, "Assertion failure");
                        break;
                }
            }
            else
            {
                this[name] = Value;
            }
        }

        private TFieldedTextMetaReferenceType GetMetaReferenceType()
        {
            return FFieldedText.MetaReferenceType;
        }

        private string GetMetaReference()
        {
            return FFieldedText.MetaReference;
        }

        private string GetMetaLoadErrorDescription()
        {
            return FFieldedText.MetaLoadErrorDescription;
        }


        /// <summary>
        /// Number of the current line, derived from the line count: after 10 lines it shows 10 with
        /// one-based numbering and 9 with zero-based numbering.
        /// </summary>
        private int GetLineNumber()
        {
            return CountToNumber(FFieldedText.LineCount);
        }

        private int GetLineCount()
        {
            return FFieldedText.LineCount;
        }

        /// <summary>
        /// The character count comes from FEditData, not from the parser.
        /// </summary>
        private long GetCharCount()
        {
            return FEditData.CharCount;
        }

        private long GetPosition()
        {
            // The parser position, shifted up by one under one-based numbering.
            return IndexToNumber(FFieldedText.Position);
        }

        private int GetCellsInRowCount(int aRow)
        {
            return FEditData.get_CellsInRowCount(aRow);
        }

        private int GetLinePos()
        {
            // Same shift for the position within the current line.
            return IndexToNumber(FFieldedText.LinePos);
        }

        private int GetRecordCount()
        {
            return FFieldedText.RecordCount;
        }

        private int GetTableCount()
        {
            return FFieldedText.TableCount;
        }

        /// <summary>
        /// Table and record numbers come from their counts, in the same way as the line number.
        /// </summary>
        private int GetTableNumber()
        {
            return CountToNumber(FFieldedText.TableCount);
        }

        private int GetRecordNumber()
        {
            return CountToNumber(FFieldedText.RecordCount);
        }

        /// <summary>
        /// Column index of the item in progress, shown as a number.
        /// </summary>
        private int GetActiveItemNumber()
        {
            return IndexToNumber(FFieldedText.ActiveItemIndex);
        }

        private TFieldedTextField GetCurrentField()
        {
            return FFieldedText.CurrentField;
        }

        /// <summary>
        /// Owner of the current sequence item. It needs a current item, because CurrentSequenceItem
        /// is dereferenced.
        /// </summary>
        private TFieldedTextSequence GetCurrentSequence()
        {
            return CurrentSequenceItem.Owner;
        }

        private TFieldedTextSequenceItem GetCurrentSequenceItem()
        {
            return FFieldedText.CurrentSequenceItem;
        }

        private string GetText()
        {
            return FEditData.Text;
        }

        private string GetTextFilePath()
        {
            return FFieldedText.FilePath;
        }

        private int GetRowCount()
        {
            return FEditData.RowCount;
        }

        private int GetHeadingCount()
        {
            return FEditData.HeadingCount;
        }

        /// <summary>
        /// Heading text for column aCol, read through FEditData's default indexer.
        /// </summary>
        private string GetHeading(int aCol)
        {
            return FEditData[aCol];
        }

        private int GetMaxCellsInRowCount()
        {
            return FEditData.MaxCellsInRowCount;
        }

        private TCell GetCells(int aCol, int aRow)
        {
            return FEditData.get_Cells(aCol, aRow);
        }

        private TRow GetRows(int aRow)
        {
            return FEditData.get_Rows(aRow);
        }

        /// <summary>
        /// Notifies only on a real change, so setting the same value twice raises one event.
        /// </summary>
        private void SetTextModified([In] bool Value)
        {
            if (Value != FTextModified)
            {
                FTextModified = Value;
                FTextModifiedChangeEvent();
            }
        }

        /// <summary>
        /// The change event fires only on a real change. However, each call with true, even when
        /// the flag was already true, unsynchronises and raises MetaChangeEvent, so every layout
        /// edit is announced.
        /// </summary>
        private void SetMetaModified([In] bool Value)
        {
            if (Value != FMetaModified)
            {
                FMetaModified = Value;
                FMetaModifiedChangeEvent();
            }
            if (FMetaModified)
            {
                SetSynchronised(false);
                FMetaChangeEvent?.Invoke();
            }
        }

        /// <summary>
        /// Notifies only on a real change.
        /// </summary>
        private void SetSynchronised([In] bool Value)
        {
            if (Value != FSynchronised)
            {
                FSynchronised = Value;
                FSynchronisedChangeEvent();
            }
        }
        #endregion
        #region Indexed Properties
        /// <summary>
        /// Indexer over TFieldedText's own properties by name. IndexerName makes the generated
        /// property MainProperties instead of Item.
        /// </summary>
        [IndexerName("MainProperties")]
        private object this[string name] {
            get {
                return this.GetMainProperties(name);
            }
            [param: In] set {
                this.SetMainProperties(name, value);
            }
        }

        /// <summary>
        /// These get_ and set_ pairs only forward to the reflection helpers for each category.
        /// </summary>
        private object get_FieldProperties(string name, int idx)
        {
            return this.GetFieldProperties(name, idx);
        }

        private void set_FieldProperties(string name, int idx, [In] object Value)
        {
            this.SetFieldProperties(name, idx, Value);
        }

        private object get_SubstitutionProperties(string name, int idx)
        {
            return this.GetSubstitutionProperties(name, idx);
        }

        private void set_SubstitutionProperties(string name, int idx, [In] object Value)
        {
            this.SetSubstitutionProperties(name, idx, Value);
        }

        private object get_SequenceProperties(string name, int idx)
        {
            return this.GetSequenceProperties(name, idx);
        }

        private void set_SequenceProperties(string name, int idx, [In] object Value)
        {
            this.SetSequenceProperties(name, idx, Value);
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Binds the handlers before any parse can run, because Parse relies on HandleParseEvent to
        /// fill FEditData. The display culture is chosen before TEditData is built, since its
        /// constructor receives it.
        /// </summary>
        public TEditEngine()
        {
            FFieldedText = new TFieldedText();
  
            // bind to events
            FFieldedText.ParseEvent += new TFieldedTextParseEvent(HandleParseEvent);
            FFieldedText.FieldHeadingEvent += new TFieldedTextValueHeadingEvent(HandleFieldHeadingEvent);
            FFieldedText.RecordFieldsBeginEvent += new TFieldedTextRecordFieldsBeginEvent(HandleRecordFieldsBeginEvent);
            FFieldedText.FieldValueEvent += new TFieldedTextValueHeadingEvent(HandleFieldValueEvent);
            FFieldedText.ErrorEvent += new TFieldedTextErrorEvent(HandleErrorEvent);
            // Later configuration changes reach FFieldedText's embedded layout options through
            // HandleConfigurationUpdatedEvent.
            Configuration.Self.UpdatedEvent += new TConfigurationUpdatedEvent(HandleConfigurationUpdatedEvent);

            // prepare display fields
            UpdateDisplayCulture();
            FEditData = new TEditData(FDisplayCulture);
         }
        #endregion
        #region Public Functions

        /// <summary>
        /// Three-letter label for a data type; ftdtFloat, for example, gives "Flt".
        /// </summary>
        public string get_DataTypeAbbr(TFieldedTextFieldDataType type)
        {
            return GetDataTypeAbbr(type);
        }

        /// <summary>
        /// Picks the display culture from the configuration and reports whether it changed. dcFile
        /// uses the culture declared on FFieldedText, which is why it runs again after a layout
        /// loads. On the constructor's call FDisplayCulture is still null, so any non-null culture
        /// counts as a change.
        /// </summary>
        public bool UpdateDisplayCulture()
        {
            CultureInfo NewDisplayCulture;
            switch (Configuration.Self.DisplayCultureType)
            {
                case TDisplayCultureType.dcInvariant:
                    {
                        NewDisplayCulture = System.Globalization.CultureInfo.InvariantCulture;
                        break;
                    }

                case TDisplayCultureType.dcLocal:
                    {
                        NewDisplayCulture = System.Globalization.CultureInfo.CurrentCulture;
                        break;
                    }

                case TDisplayCultureType.dcNamed:
                    {
                        NewDisplayCulture = Configuration.Self.NamedDisplayCulture;
                        break;
                    }

                case TDisplayCultureType.dcFile:
                    {
                        NewDisplayCulture = Culture;
                        break;
                    }

                default:
                    {
                        // An unknown setting asserts in debug builds and falls back to the
                        // invariant culture.
                        Debug.Assert(false, "Assertion failure");
                        NewDisplayCulture = System.Globalization.CultureInfo.InvariantCulture;
                        break;
                    }
            }
            // This is the static object.Equals, which copes with null on either side and otherwise
            // uses CultureInfo's own equality.
            bool Result = (!(System.Globalization.CultureInfo.Equals(FDisplayCulture, NewDisplayCulture)));
            if (Result)
            {
                FDisplayCulture = NewDisplayCulture;
            }
            return Result;
        }

        /// <summary>
        /// Browsable(false) hides this and the other runtime-only properties from design-time
        /// property grids.
        /// </summary>
        [Browsable(false)]
        public CultureInfo DisplayCulture
        {
            get
            {
                return FDisplayCulture;
            }
        }

        [Browsable(false)]
        public CultureInfo Culture
        {
            get
            {
                return GetCulture();
            }
        }

        [Browsable(false)]
        public Encoding CharEncoding
        {
            get
            {
                return GetCharEncoding();
            }
        }

        public TFieldedTextField get_Fields(int idx)
        {
            return GetFields(idx);
        }

        [BrowsableAttribute(false)]
        public int FieldCount
        {
            get
            {
                return GetFieldCount();
            }
        }

        [Browsable(false)]
        public int HeadingLineCount
        {
            get
            {
                return GetHeadingLineCount();
            }
        }

        [Browsable(false)]
        public long CharCount
        {
            get
            {
                return GetCharCount();
            }
        }

        /// <summary>
        /// LineNumber follows the numbering option, while LineCount is the raw count.
        /// </summary>
        [Browsable(false)]
        public int LineNumber
        {
            get
            {
                return GetLineNumber();
            }
        }

        [Browsable(false)]
        public int LineCount
        {
            get
            {
                return GetLineCount();
            }
        }

        [Browsable(false)]
        public int LinePos
        {
            get
            {
                return GetLinePos();
            }
        }

        [Browsable(false)]
        public long Position
        {
            get
            {
                return GetPosition();
            }
        }

        [Browsable(false)]
        public int ActiveItemNumber
        {
            get
            {
                return GetActiveItemNumber();
            }
        }

        [Browsable(false)]
        public int RecordNumber
        {
            get
            {
                return GetRecordNumber();
            }
        }

        [Browsable(false)]
        public int RecordCount
        {
            get
            {
                return GetRecordCount();
            }
        }

        [Browsable(false)]
        public int TableNumber
        {
            get
            {
                return GetTableNumber();
            }
        }

        [Browsable(false)]
        public int TableCount
        {
            get
            {
                return GetTableCount();
            }
        }

        [Browsable(false)]
        public TFieldedTextField CurrentField
        {
            get
            {
                return GetCurrentField();
            }
        }

        [Browsable(false)]
        public TFieldedTextSequence CurrentSequence
        {
            get
            {
                return GetCurrentSequence();
            }
        }

        [Browsable(false)]
        public TFieldedTextSequenceItem CurrentSequenceItem
        {
            get
            {
                return GetCurrentSequenceItem();
            }
        }

        /// <summary>
        /// Each layout edit below changes TFieldedText and then sets MetaModified, which
        /// unsynchronises and raises MetaChangeEvent. Returns the new field's index as TFieldedText
        /// gives it.
        /// </summary>
        public int AddField(TFieldedTextFieldDataType dataType)
        {
            int Result = FFieldedText.AddField(dataType);
            MetaModified = true;
            return Result;
        }

        /// <summary>
        /// Listeners are told only after TFieldedText has removed the field and the layout is
        /// marked modified.
        /// </summary>
        public void RemoveField(TFieldedTextField field)
        {
            FFieldedText.RemoveField(field);
            MetaModified = true;
            TriggerFieldRemovedEvent(field);
        }

        public void MoveField(int oldIndex, int newIndex)
        {
            FFieldedText.MoveField(oldIndex, newIndex);
            MetaModified = true;
        }

        /// <summary>
        /// True only when two or more fields share the name; a name used once or not at all gives
        /// false.
        /// </summary>
        public bool IsFieldNameDuplicated(string name)
        {
            bool Result = (FFieldedText.GetFieldNameCount(name) > 1);
            return Result;
        }

        [Browsable(false)]
        public int SequenceCount
        {
            get
            {
                return GetSequenceCount();
            }
        }

        public TFieldedTextSequence get_Sequences(int idx)
        {
            return GetSequences(idx);
        }

        /// <summary>
        /// Returns the sequence TFieldedText creates at idx.
        /// </summary>
        public TFieldedTextSequence InsertSequence(int idx)
        {
            TFieldedTextSequence Result = FFieldedText.InsertSequence(idx);
            TriggerSequencesChangeEvent();
            MetaModified = true; // set after TriggerSequencesChangeEvent because event causes FFieldedText.RootSequence refresh which unsets MetaModified flag
            return Result;
        }

        /// <summary>
        /// Inserts through the sequence object itself; TFieldedText is not called, but the layout
        /// is still marked modified.
        /// </summary>
        public TFieldedTextSequenceItem InsertSequenceItem(TFieldedTextSequence sequence, int idx, TFieldedTextField field)
        {
            TFieldedTextSequenceItem Result = sequence.InsertField(idx, field);
            MetaModified = true;
            return Result;
        }

        public TFieldedTextSequenceRedirect InsertRedirect(TFieldedTextSequenceItem sequenceItem, int idx, TFieldedTextSequenceRedirectType redirectType)
        {
            TFieldedTextSequenceRedirect Result = sequenceItem.InsertRedirect(idx, redirectType);
            MetaModified = true;
            return Result;
        }

        /// <summary>
        /// Sequence controls refresh first, then SequencesChangeEvent fires, and MetaModified is
        /// set last, the same order as InsertSequence.
        /// </summary>
        public void RemoveSequence(int idx)
        {
            FFieldedText.RemoveSequence(idx);
            TriggerRefreshSequencesControlsEvent();
            TriggerSequencesChangeEvent();
            MetaModified = true;
        }

        /// <summary>
        /// Item and redirect removals refresh the sequence controls without raising
        /// SequencesChangeEvent.
        /// </summary>
        public void RemoveSequenceItem(TFieldedTextSequence sequence, int idx)
        {
            sequence.RemoveItem(idx);
            TriggerRefreshSequencesControlsEvent();
            MetaModified = true;
        }

        public void RemoveSequenceRedirect(TFieldedTextSequenceItem sequenceItem, int idx)
        {
            sequenceItem.RemoveRedirect(idx);
            TriggerRefreshSequencesControlsEvent();
            MetaModified = true;
        }

        /// <summary>
        /// Moves set MetaModified and trigger no refresh of their own.
        /// </summary>
        public void MoveSequence(int oldIndex, int newIndex)
        {
            FFieldedText.MoveSequence(oldIndex, newIndex);
            MetaModified = true;
        }

        public void MoveSequenceItem(TFieldedTextSequence sequence, int oldIndex, int newIndex)
        {
            sequence.MoveItem(oldIndex, newIndex);
            MetaModified = true;
        }

        public void MoveSequenceRedirect(TFieldedTextSequenceItem sequenceItem, int oldIndex, int newIndex)
        {
            sequenceItem.MoveRedirect(oldIndex, newIndex);
            MetaModified = true;
        }

        [Browsable(false)]
        public int SubstitutionCount
        {
            get
            {
                return GetSubstitutionCount();
            }
        }

        public char get_SubstitutionToken(int idx)
        {
            return GetSubstitutionToken(idx);
        }

        public TFieldedTextSubstitutionType get_SubstitutionType(int idx)
        {
            return GetSubstitutionType(idx);
        }

        public string get_SubstitutionValue(int idx)
        {
            return GetSubstitutionValue(idx);
        }

        /// <summary>
        /// Returns the new substitution's index.
        /// </summary>
        public int AddSubstitution()
        {
            int Result = FFieldedText.AddSubstitution();
            MetaModified = true;
            return Result;
        }

        public void DeleteSubstitution(int idx)
        {
            FFieldedText.DeleteSubstitution(idx);
            MetaModified = true;
        }

        public object get_Properties(string name, int idx, TEditEngine.TPropertyCategory cat)
        {
            return GetProperties(name, idx, cat);
        }

        public void set_Properties(string name, int idx, TEditEngine.TPropertyCategory cat, [In] object Value)
        {
            SetProperties(name, idx, cat, Value);
        }

        /// <summary>
        /// Reads the old value, writes the new one, and reports whether they differ; MetaModified
        /// is set only then, so writing back the same value leaves the layout unmarked. Comparison
        /// is by Equals on the boxed values, so boxed 5 equals boxed 5. Value must not be null,
        /// because Equals is called on it.
        /// </summary>
        public void SetPropertyValue(string name, int idx, TEditEngine.TPropertyCategory cat, [In] object Value, out bool modified)
        {
            // The old value must be read before the write, or the comparison would see the new
            // value.
            object ItemValue = get_Properties(name, idx, cat);
            set_Properties(name, idx, cat, Value);
            modified = (!(Value.Equals(ItemValue)));
            if (modified)
            {
                MetaModified = true;
            }
        }

        public object get_SequenceItemProperties(string name, TFieldedTextSequenceItem sequenceItem)
        {
            return GetSequenceItemProperties(name, sequenceItem);
        }

        public void set_SequenceItemProperties(string name, TFieldedTextSequenceItem sequenceItem, [In] object Value)
        {
            SetSequenceItemProperties(name, sequenceItem, Value);
        }

        /// <summary>
        /// Same read, write and compare as SetPropertyValue, on a sequence item.
        /// </summary>
        public void SetSequenceItemPropertyValue(string name, TFieldedTextSequenceItem sequenceItem, [In] object Value, out bool modified)
        {
            object ItemValue = get_SequenceItemProperties(name, sequenceItem);
            set_SequenceItemProperties(name, sequenceItem, Value);
            modified = (!(Value.Equals(ItemValue)));
            if (modified)
            {
            MetaModified = true;
            }
        }

        public object get_RedirectProperties(string name, TFieldedTextSequenceRedirect redirect)
        {
            return GetRedirectProperties(name, redirect);
        }

        public void set_RedirectProperties(string name, TFieldedTextSequenceRedirect redirect, [In] object Value)
        {
            SetRedirectProperties(name, redirect, Value);
        }

        /// <summary>
        /// Same read, write and compare, on a redirect.
        /// </summary>
        public void SetRedirectPropertyValue(string name, TFieldedTextSequenceRedirect redirect, [In] object Value, out bool modified)
        {
            object ItemValue = get_RedirectProperties(name, redirect);
            set_RedirectProperties(name, redirect, Value);
            modified = (!(Value.Equals(ItemValue)));
            if (modified)
            {
                MetaModified = true;
            }
        }

        /// <summary>
        /// Refreshes main, field and sequence controls, in that order.
        /// </summary>
        public void RefreshControls()
        {
            TriggerRefreshMainControlsEvent();
            TriggerRefreshFieldsControlsEvent();
            TriggerRefreshSequencesControlsEvent();
        }

        /// <summary>
        /// Main categories refresh the main controls; pcField and pcSequence each refresh only
        /// their own kind.
        /// </summary>
        public void RefreshControls(TEditEngine.TPropertyCategory cat)
        {
            if (cat >= TEditEngine.TPropertyCategory.pcField)
            {
                switch (cat)
                {
                    case TEditEngine.TPropertyCategory.pcField:
                        TriggerRefreshFieldsControlsEvent();
                        break;
                    case TEditEngine.TPropertyCategory.pcSequence:
                        TriggerRefreshSequencesControlsEvent();
                        break;
                }
            }
            else
            {
                TriggerRefreshMainControlsEvent();
            }
        }

        /// <summary>
        /// Does nothing when the text is unchanged, so there is no modified flag and no event. A
        /// non-null source means the change came from a frame, and the grid no longer matches the
        /// text, so sync is dropped. Engine-made changes pass null and leave sync to the caller.
        /// TextChangeEvent receives the source.
        /// </summary>
        public void SetText(TFrame source, string textValue)
        {
            if (FEditData.Text != textValue)
            {
                FEditData.Text = textValue;
                TextModified = true;
                if (source != null)
                {
                    SetSynchronised(false);
                }
                if (FTextChangeEvent != null)
                {
                    FTextChangeEvent(source);
                }
            }
        }

        /// <summary>
        /// Parses newText, or the current text when newText is null. Synchronising stays true for
        /// the whole run and is cleared in finally even if parsing throws. ParseEvent and
        /// SuccessEvent fire only after it is cleared, and SuccessEvent only when
        /// TFieldedText.Parse returned true.
        /// </summary>
        public void Parse(TFrame source, string newText)
        {
            bool Result;
            FSynchronising = true;
            try
            {
                if (newText != null)
                {
                    SetText(source, newText);
                }

                // FEditData is emptied with the current display culture before parsing, because
                // HandleParseEvent appends to it as the parser reports each line, record and cell.
                FEditData.ResetParsing(FDisplayCulture);

                StringReader TextReader = new StringReader(FEditData.Text);
                try
                {
                    Result = FFieldedText.Parse(TextReader);
                }
                finally { TextReader.Close(); }

                // Resolve runs once the whole text has been read. The grid then counts as
                // synchronised even when Parse returned false; errors are instead marked on cells
                // by HandleErrorEvent.
                FEditData.Resolve();
                SetSynchronised(true);
            }
            finally
            {
                FSynchronising = false;
            }
            FParseEvent?.Invoke();
            if (Result)
            {
                FSuccessEvent?.Invoke();
            }
        }

        /// <summary>
        /// Builds the text from the grid. TFieldedText.Generate calls back into the heading, record
        /// and value handlers, which read FEditData cells. The result replaces the edit text with
        /// source null, and sync is then dropped explicitly, because the grid still comes from the
        /// text it was last parsed from.
        /// </summary>
        public void Generate(TFrame source)
        {
            bool Result;
            FSynchronising = true;
            try
            {
                StringWriter TextWriter = new StringWriter();
                try
                {
                    Result = FFieldedText.Generate(TextWriter);
                    SetText(null, TextWriter.ToString());
                }
                finally { TextWriter.Close(); }
            }
            finally
            {
                FSynchronising = false;
            }
            // This runs after Synchronising is cleared, so SynchronisedChangeEvent listeners see
            // Synchronising false.
            SetSynchronised(false);
            FGenerateEvent?.Invoke();
            if (Result)
            {
                FSuccessEvent?.Invoke();
            }
        }

        [Browsable(false)]
        public TFieldedTextMetaReferenceType MetaReferenceType
        {
            get
            {
                return GetMetaReferenceType();
            }
        }

        [Browsable(false)]
        public string MetaReference
        {
            get
            {
                return GetMetaReference();
            }
        }

        [Browsable(false)]
        public string MetaLoadErrorDescription
        {
            get
            {
                return GetMetaLoadErrorDescription();
            }
        }

        /// <summary>
        /// Sets the layout properties back through TFieldedText, marks the layout modified, then
        /// refreshes the controls and announces the sequence change.
        /// </summary>
        public void ResetMeta()
        {
            FFieldedText.ResetMetaProperties();
            MetaModified = true;
            RefreshControls();
            TriggerSequencesChangeEvent();
        }

        /// <summary>
        /// A freshly loaded layout counts as unmodified. The display culture is recomputed because
        /// dcFile follows the layout's culture, and the controls refresh after that.
        /// </summary>
        public void OpenMeta(string filePath)
        {
            FFieldedText.LoadMeta(filePath);
            MetaModified = false;
            TriggerSequencesChangeEvent();
            UpdateDisplayCulture();
            RefreshControls();
        }

        /// <summary>
        /// Same steps as OpenMeta, with the layout read from a URL.
        /// </summary>
        public void OpenMetaFromUrl(string url)
        {
            FFieldedText.LoadMetaFromUrl(url);
            MetaModified = false;
            TriggerSequencesChangeEvent();
            UpdateDisplayCulture();
            RefreshControls();
        }

        public void SaveMetaAs(string filePath)
        {
            // A relative path (a MetaFile reference) goes to the text file's folder, where the
            // parse reads it.
            if (!Path.IsPathRooted(filePath) && !string.IsNullOrEmpty(FFieldedText.FilePath))
            {
                filePath = Path.Combine(Path.GetDirectoryName(FFieldedText.FilePath), filePath);
            }
            // The design-only and explicit-index options are read from the configuration at save
            // time.
            FFieldedText.SaveMeta(filePath, Configuration.Self.SaveDesignOnlyMeta, Configuration.Self.SaveMetaWithExplicitIndices);
        }

        [Browsable(false)]
        public string Text
        {
            get
            {
                return GetText();
            }
        }

        [Browsable(false)]
        public string TextFilePath
        {
            get
            {
                return GetTextFilePath();
            }
        }

        /// <summary>
        /// A new text has no cells until it is parsed: the mouse-over and cursor cells are dropped,
        /// their views are told, and the text is out of sync.
        /// </summary>
        private void DropCells()
        {
            FMouseOverCell = null;
            FCursorActiveCell = null;
            SetSynchronised(false);
            FMouseOverChangedEvent?.Invoke();
            FCursorActiveChangedEvent?.Invoke(false, true);
        }

        /// <summary>
        /// Clears the file path, resets the grid, drops the mouse-over and cursor cells, then
        /// empties the text. TextModified is cleared after SetText, which sets it whenever the old
        /// text was not empty.
        /// </summary>
        public void NewText()
        {
            FFieldedText.FilePath = "";
            FFieldedTextFilePathSetEvent();
            FEditData.Reset();
            DropCells();
            FNewOpenTextEvent?.Invoke();
            SetText(null, "");
            TextModified = false;
            UpdateDisplayCulture();
            RefreshControls();
        }

        /// <summary>
        /// Reads the file, capped at MaxOpenTextLines lines when that setting is above 0, and
        /// resets the editor to the new text only on success. An out-of-memory read returns false
        /// with a description. Other read errors, including a missing file when the reader is
        /// created, propagate as exceptions before any editor state changes.
        /// </summary>
        public bool OpenText(string filePath, out string errorDescription)
        {
            bool Result = false;
            errorDescription = "";
            string textLines = null;

            // read file
            StreamReader Reader = new StreamReader(filePath);
            try
            {
                int lineIdx;
                int highLineIdx;
                try
                {
                    // Zero or less means no cap, and the whole file is read as is.
                    if (Configuration.Self.MaxOpenTextLines <= 0)
                    {
                        textLines = Reader.ReadToEnd();
                    }
                    else
                    {
                        textLines = "";
                        int startLineIdx = 1; // start at 1 as using 1 based line indices here
                        string lineStr;
                        long maxOpenTextLinesLongValue = Configuration.Self.MaxOpenTextLines;
                        // checked makes a cap above int.MaxValue throw OverflowException.
                        highLineIdx = checked((int)maxOpenTextLinesLongValue);
                        lineIdx = startLineIdx;
                        if (lineIdx <= highLineIdx)
                        {
                            highLineIdx++;

                            do
                            {
                                lineStr = Reader.ReadLine();
                                // Reaching the end of the file before the cap ends the read early.
                                if (lineStr == null)
                                {
                                    break;
                                }

                                // Lines are joined with CRLF whatever the file used, and the text
                                // gets no trailing line break.
                                textLines = lineIdx == startLineIdx ? lineStr : textLines + "\r\n" + lineStr;

                                lineIdx++;
                            } while (lineIdx != highLineIdx);
                        }
                    }

                    Result = true;
                }
                catch (OutOfMemoryException)
                {
                    // Result stays false here, so the editor reset below is skipped.
                    FEditData.Text = null;
                    errorDescription = "Out of Memory";
                }
            }
            finally { Reader.Close(); }

            // reset editor
            if (Result)
            {
                // The path is only taken after a successful read.
                FFieldedText.FilePath = filePath;
                FFieldedTextFilePathSetEvent();

                FEditData.Reset();
                DropCells();
                if (FNewOpenTextEvent != null)
                {
                    FNewOpenTextEvent();
                }

                // Sync was already dropped by DropCells, so a null source is enough. TextModified
                // is then cleared, because a text just loaded is unmodified.
                SetText(null, textLines);
                TextModified = false;
                UpdateDisplayCulture();
                RefreshControls();
            }
            return Result;
        }

        /// <summary>
        /// Fetches text through WebRequest, which handles file and http URLs, and always decodes it
        /// as UTF-8. It then resets the editor as NewText does, with an empty file path. A bad URL
        /// or a failed request throws before any editor state changes.
        /// </summary>
        public void OpenTextFromUrl(string url)
        {
            Uri UriUrl = new Uri(url);
            WebRequest WebRequestAny = WebRequest.Create(UriUrl); // can be 'file://' or 'http://'

            string TextContents;
            WebResponse WebResponseAny = WebRequestAny.GetResponse();
            try
            {
                Stream WebStream = WebResponseAny.GetResponseStream();
                Encoding WebEncoding = Encoding.UTF8;
                StreamReader Reader = new StreamReader(WebStream, WebEncoding);
                TextContents = Reader.ReadToEnd();
            }
            finally { WebResponseAny.Close(); }

            FFieldedText.FilePath = "";
            FFieldedTextFilePathSetEvent();
            FEditData.Reset();
            DropCells();
            FNewOpenTextEvent?.Invoke();
            SetText(null, TextContents);
            TextModified = false;
            UpdateDisplayCulture();
            RefreshControls();
        }

        /// <summary>
        /// Saves to the current path; with an empty path the StreamWriter constructor throws.
        /// </summary>
        public void SaveText()
        {
            SaveTextAs(FFieldedText.FilePath);
        }

        /// <summary>
        /// Overwrites the file in the layout's character encoding. The new path, its event and the
        /// cleared modified flag follow only a successful write, and the writer is closed in
        /// finally either way.
        /// </summary>
        public void SaveTextAs(string filePath)
        {
            StreamWriter Writer = new StreamWriter(filePath, false, FFieldedText.CharEncoding);
            try
            {
                Writer.Write(FEditData.Text);
                FFieldedText.FilePath = filePath;
                FFieldedTextFilePathSetEvent();
                TextModified = false;
            }
            finally { Writer.Close(); }
        }

        public void GenerateToFile()
        {
            GenerateAsToFile(FFieldedText.FilePath);
        }

        /// <summary>
        /// Generates straight to a file, and the value handlers still read FEditData cells. Unlike
        /// Generate, it leaves the edit text, the sync state and the events untouched.
        /// </summary>
        public void GenerateAsToFile(string filePath)
        {
            FSynchronising = true;
            try
            {
                FFieldedText.Generate(filePath);
            }
            finally
            {
                FSynchronising = false;
            }
        }

        [Browsable(false)]
        public bool MetaModified
        {
            get
            {
                return FMetaModified;
            }
            [param: In] set
            {
                SetMetaModified(value);
            }
        }

        [Browsable(false)]
        public bool TextModified
        {
            get
            {
                return FTextModified;
            }
            [param: In] set
            {
                SetTextModified(value);
            }
        }

        [Browsable(false)]
        public bool Synchronised
        {
            get
            {
                return FSynchronised;
            }
        }

        /// <summary>
        /// True while Parse, Generate or GenerateAsToFile runs.
        /// </summary>
        [Browsable(false)]
        public bool Synchronising
        {
            get
            {
                return FSynchronising;
            }
        }

        [Browsable(false)]
        public int RowCount
        {
            get
            {
                return GetRowCount();
            }
        }

        [Browsable(false)]
        public int HeadingCount
        {
            get
            {
                return GetHeadingCount();
            }
        }

        [Browsable(false)]
        public int MaxCellsInRowCount
        {
            get
            {
                return GetMaxCellsInRowCount();
            }
        }

        public int get_CellsInRowCount(int aRow)
        {
            return GetCellsInRowCount(aRow);
        }

        public TCell get_Cells(int aCol, int aRow)
        {
            return GetCells(aCol, aRow);
        }

        public TRow get_Rows(int aRow)
        {
            return GetRows(aRow);
        }

        public string get_Heading(int aCol)
        {
            return GetHeading(aCol);
        }

        /// <summary>
        /// Gives field names in record order: in field list order when sequences are off, otherwise
        /// in root sequence order with one name per root item. Math.Max keeps the array size from
        /// going negative, and a count of 0 gives an empty array.
        /// </summary>
        public string[] GetOrderedRootFieldNames()
        {
            string[] result;

            if (FFieldedText.SequencesActive == false)
            {
                result = new string[Math.Max(FFieldedText.FieldCount, 0)];
                int lowIdx;
                int highIdx;
                int fieldIdx;
                lowIdx = 0;
                // highIdx starts as the last index, and the increment turns it into an end marker,
                // so 3 fields fill indices 0, 1 and 2.
                highIdx = checked(FFieldedText.FieldCount - 1);
                fieldIdx = lowIdx;
                if (fieldIdx <= highIdx)
                {
                    highIdx++;
                    do
                    {
                        result[fieldIdx] = FFieldedText.get_Fields(fieldIdx).Name;
                        fieldIdx++;
                    } while (fieldIdx != highIdx);
                }
            }
            else
            {
                result = new string[Math.Max(FFieldedText.RootSequence.Count, 0)];
                int lowIdx;
                int highIdx;
                int itemIdx;
                lowIdx = 0;
                highIdx = checked(FFieldedText.RootSequence.Count - 1);
                itemIdx = lowIdx;
                if (itemIdx <= highIdx)
                {
                    highIdx++;
                    do
                    {
                        result[itemIdx] = FFieldedText.RootSequence[itemIdx].Field.Name;
                        itemIdx++;
                    } while (itemIdx != highIdx);
                }
            }
            return result;
        }
        public bool CanSelectCell(int ACol, int ARow)
        {
            bool Result = FEditData.CanSelectCell(ACol, ARow);
            return Result;
        }

        /// <summary>
        /// Records the hovered frame, column and row, and fires MouseOverChangedEvent only when the
        /// frame or the cell differs; the column and row are updated silently. A negative row means
        /// no row, but the cell lookup still runs with it.
        /// </summary>
        public void SetMouseOverCell(TFrame overFrame, int aCol, int aRow)
        {
            bool Change;
            if (System.Object.Equals(overFrame, FMouseOverFrame))
            {
                Change = false;
            }
            else
            {
                FMouseOverFrame = overFrame;
                Change = true;
            }
            FMouseOverColIdx = aCol;
            if (aRow >= 0)
            {
                FMouseOverRow = FEditData.CheckGetRow(aRow);
            }
            else
            {
                FMouseOverRow = null;
            }
            TCell Cell = FEditData.get_Cells(aCol, aRow);
            if (!(System.Object.Equals(Cell, FMouseOverCell)))
            {
                FMouseOverCell = Cell;
                Change = true;
            }
            if (Change)
            {
                FMouseOverChangedEvent();
            }
        }

        /// <summary>
        /// Finds the cell at a rich position. FindCellAtRichPos writes the column straight into
        /// FMouseOverColIdx; the row is taken from the cell itself, or null when there is none. The
        /// record index it returns is not kept.
        /// </summary>
        public void SetMouseOverRichPos(TFrame overFrame, int Pos)
        {
            bool Change;
            if (System.Object.Equals(overFrame, FMouseOverFrame))
            {
                Change = false;
            }
            else
            {
                FMouseOverFrame = overFrame;
                Change = true;
            }
            TCell Cell;
            int RecIdx;
            FEditData.FindCellAtRichPos(Pos, out Cell, out FMouseOverColIdx, out RecIdx);
            if (Cell != null)
            {
                FMouseOverRow = Cell.Row;
            }
            else
            {
                FMouseOverRow = null;
            }
            if (!(System.Object.Equals(Cell, FMouseOverCell)))
            {
                FMouseOverCell = Cell;
                Change = true;
            }
            if (Change)
            {
                FMouseOverChangedEvent();
            }
        }

        /// <summary>
        /// A null cell never counts as hovered, even when nothing is hovered.
        /// </summary>
        public bool IsMouseOverCell(TCell cell)
        {
            return (!(FMouseOverCell == null) && System.Object.Equals(cell, FMouseOverCell));
        }

        public bool IsMouseOverRow(TRow row)
        {
            bool Result = System.Object.Equals(row, FMouseOverRow);
            return Result;
        }

        [Browsable(false)]
        public int MouseOverColIdx
        {
            get
            {
                return FMouseOverColIdx;
            }
        }

        [Browsable(false)]
        public TCell MouseOverCell
        {
            get
            {
                return FMouseOverCell;
            }
        }

        [Browsable(false)]
        public TFrame MouseOverFrame
        {
            get
            {
                return FMouseOverFrame;
            }
        }

        /// <summary>
        /// Stores the cursor frame, column and row and looks up the cell. On a new cell it takes
        /// that cell's rich position, or -1 when there is no cell. Unlike mouse-over,
        /// CursorActiveChangedEvent fires on every call, with flags saying whether the frame and
        /// the cell changed.
        /// </summary>
        public void SetCursorCell(TFrame activeFrame, int aCol, int aRow)
        {
            TCell ActiveCell;
            bool ActiveFrameChanged;
            if (System.Object.Equals(activeFrame, FCursorActiveFrame))
            {
                ActiveFrameChanged = false;
            }
            else
            {
                FCursorActiveFrame = activeFrame;
                ActiveFrameChanged = true;
            }
            FCursorActiveColIdx = aCol;
            FCursorActiveRowIdx = aRow;
            ActiveCell = FEditData.get_Cells(aCol, aRow);
            bool ActiveCellChanged;
            if (System.Object.Equals(ActiveCell, FCursorActiveCell))
            {
                ActiveCellChanged = false;
            }
            else
            {
                FCursorActiveCell = ActiveCell;
                ActiveCellChanged = true;
                if (FCursorActiveCell != null)
                {
                    FCursorActiveRichPos = FCursorActiveCell.RichPos;
                }
                else
                {
                    FCursorActiveRichPos = -1;
                }
            }
            FCursorActiveChangedEvent(ActiveFrameChanged, ActiveCellChanged);
        }

        /// <summary>
        /// Position-based counterpart: the cell, column and row come from FindCellAtRichPos, and
        /// the rich position is kept as given even when it lies in no cell.
        /// </summary>
        public void SetCursorRichPos(TFrame activeFrame, int pos)
        {
            bool ActiveFrameChanged;
            if (System.Object.Equals(activeFrame, FCursorActiveFrame))
            {
                ActiveFrameChanged = false;
            }
            else
            {
                FCursorActiveFrame = activeFrame;
                ActiveFrameChanged = true;
            }
            TCell ActiveCell;
            bool ActiveCellChanged;
            FEditData.FindCellAtRichPos(pos, out ActiveCell, out FCursorActiveColIdx, out FCursorActiveRowIdx);
            FCursorActiveRichPos = pos;
            if (System.Object.Equals(ActiveCell, FCursorActiveCell))
            {
                ActiveCellChanged = false;
            }
            else
            {
                FCursorActiveCell = ActiveCell;
                ActiveCellChanged = true;
            }
            FCursorActiveChangedEvent(ActiveFrameChanged, ActiveCellChanged);
        }

        [Browsable(false)]
        public int CursorActiveColIdx
        {
            get
            {
                return FCursorActiveColIdx;
            }
        }

        [Browsable(false)]
        public int CursorActiveRowIdx
        {
            get
            {
                return FCursorActiveRowIdx;
            }
        }

        [Browsable(false)]
        public TCell CursorActiveCell
        {
            get
            {
                return FCursorActiveCell;
            }
        }

        [Browsable(false)]
        public int CursorActiveRichPos
        {
            get
            {
                return FCursorActiveRichPos;
            }
        }

        [Browsable(false)]
        public TFrame CursorActiveFrame
        {
            get
            {
                return FCursorActiveFrame;
            }
        }

        /// <summary>
        /// A null cell never counts as the cursor cell.
        /// </summary>
        public bool IsCursorActiveCell(TCell cell)
        {
            return (!(FCursorActiveCell == null) && System.Object.Equals(cell, FCursorActiveCell));
        }
        #endregion

        #region Events
        /// <summary>
        /// Each accessor is Synchronized, so add and remove lock the instance while combining or
        /// removing. The delegate becomes null again once its last listener is removed, which the
        /// triggers check for.
        /// </summary>
        [Browsable(false)]
        public event TMetaRefreshControlsEvent RefreshMainControlsEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FRefreshMainControlsEvent = Delegate.Combine(FRefreshMainControlsEvent, value) as TMetaRefreshControlsEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FRefreshMainControlsEvent = 
            Delegate.Remove(FRefreshMainControlsEvent, value) as TMetaRefreshControlsEvent;
        }
    }

        [Browsable(false)]
        public event TMetaRefreshControlsEvent RefreshFieldsControlsEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FRefreshFieldsControlsEvent = Delegate.Combine(FRefreshFieldsControlsEvent, value) as TMetaRefreshControlsEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FRefreshFieldsControlsEvent = 
            Delegate.Remove(FRefreshFieldsControlsEvent, value) as TMetaRefreshControlsEvent;
        }
    }

        [Browsable(false)]
        public event TMetaRefreshControlsEvent RefreshSequencesControlsEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FRefreshSequencesControlsEvent = Delegate.Combine(FRefreshSequencesControlsEvent, value) as TMetaRefreshControlsEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FRefreshSequencesControlsEvent = 
            Delegate.Remove(FRefreshSequencesControlsEvent, value) as TMetaRefreshControlsEvent;
        }
    }

        [Browsable(false)]
        public event TFieldRemovedEvent FieldRemovedEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FFieldRemovedEvent = Delegate.Combine(FFieldRemovedEvent, value) as TFieldRemovedEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FFieldRemovedEvent = Delegate.Remove(FFieldRemovedEvent, value) as TFieldRemovedEvent;
        }
    }

        [Browsable(false)]
        public event TErrorEvent ErrorEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FErrorEvent = Delegate.Combine(FErrorEvent, value) as TErrorEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FErrorEvent = Delegate.Remove(FErrorEvent, value) as TErrorEvent;
        }
    }

        /// <summary>
        /// Raised after ParseEvent or GenerateEvent, only when that operation returned true.
        /// </summary>
        [Browsable(false)]
        public event TSuccessEvent SuccessEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FSuccessEvent = Delegate.Combine(FSuccessEvent, value) as TSuccessEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FSuccessEvent = Delegate.Remove(FSuccessEvent, value) as TSuccessEvent;
        }
    }

        [Browsable(false)]
        public event TParseEvent ParseEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FParseEvent = Delegate.Combine(FParseEvent, value) as TParseEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FParseEvent = Delegate.Remove(FParseEvent, value) as TParseEvent;
        }
    }

        [Browsable(false)]
        public event TGenerateEvent GenerateEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FGenerateEvent = Delegate.Combine(FGenerateEvent, value) as TGenerateEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FGenerateEvent = Delegate.Remove(FGenerateEvent, value) as TGenerateEvent;
        }
    }

        [Browsable(false)]
        public event TTextChangeEvent TextChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FTextChangeEvent = Delegate.Combine(FTextChangeEvent, value) as TTextChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FTextChangeEvent = Delegate.Remove(FTextChangeEvent, value) as TTextChangeEvent;
        }
    }

        [Browsable(false)]
        public event TTextModifiedChangeEvent TextModifiedChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FTextModifiedChangeEvent = Delegate.Combine(FTextModifiedChangeEvent, value) as TTextModifiedChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FTextModifiedChangeEvent = Delegate.Remove(FTextModifiedChangeEvent, value) as TTextModifiedChangeEvent;
        }
    }

        /// <summary>
        /// Raised on every SetMetaModified(true), not only on the first one.
        /// </summary>
        [Browsable(false)]
        public event TMetaChangeEvent MetaChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FMetaChangeEvent = Delegate.Combine(FMetaChangeEvent, value) as TMetaChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FMetaChangeEvent = Delegate.Remove(FMetaChangeEvent, value) as TMetaChangeEvent;
        }
    }

        [Browsable(false)]
        public event TMetaModifiedChangeEvent MetaModifiedChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FMetaModifiedChangeEvent = Delegate.Combine(FMetaModifiedChangeEvent, value) as TMetaModifiedChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FMetaModifiedChangeEvent = Delegate.Remove(FMetaModifiedChangeEvent, value) as TMetaModifiedChangeEvent;
        }
    }

        /// <summary>
        /// Raised whenever Synchronised flips in either direction.
        /// </summary>
        [Browsable(false)]
        public event TSynchronisedChangeEvent SynchronisedChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FSynchronisedChangeEvent = Delegate.Combine(FSynchronisedChangeEvent, value) as TSynchronisedChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FSynchronisedChangeEvent = Delegate.Remove(FSynchronisedChangeEvent, value) as TSynchronisedChangeEvent;
        }
    }

        [Browsable(false)]
        public event TSequencesChangeEvent SequencesChangeEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FSequencesChangeEvent = Delegate.Combine(FSequencesChangeEvent, value) as TSequencesChangeEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FSequencesChangeEvent = 
            Delegate.Remove(FSequencesChangeEvent, value) as TSequencesChangeEvent;
        }
    }

        [Browsable(false)]
        public event TMouseOverChangedEvent MouseOverChangedEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FMouseOverChangedEvent = Delegate.Combine(FMouseOverChangedEvent, value) as TMouseOverChangedEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FMouseOverChangedEvent = 
            Delegate.Remove(FMouseOverChangedEvent, value) as TMouseOverChangedEvent;
        }
    }

        /// <summary>
        /// Listeners get two flags, whether the frame changed and whether the cell changed;
        /// DropCells passes false and true.
        /// </summary>
        [Browsable(false)]
        public event TCursorActiveChangedEvent CursorActiveChangedEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FCursorActiveChangedEvent = Delegate.Combine(FCursorActiveChangedEvent, value) as TCursorActiveChangedEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FCursorActiveChangedEvent = 
            Delegate.Remove(FCursorActiveChangedEvent, value) as TCursorActiveChangedEvent;
        }
    }

        /// <summary>
        /// Raised after each change of the text file path: new text, open from a file or a URL, and
        /// save as.
        /// </summary>
        [Browsable(false)]
        public event TFieldedTextFilePathSetEvent FieldedTextFilePathSetEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FFieldedTextFilePathSetEvent = Delegate.Combine(FFieldedTextFilePathSetEvent, value) as TFieldedTextFilePathSetEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FFieldedTextFilePathSetEvent = 
            Delegate.Remove(FFieldedTextFilePathSetEvent, value) as TFieldedTextFilePathSetEvent;
        }
    }

        /// <summary>
        /// Raised by new and open, after the grid is reset and the cells are dropped, and before
        /// the new text is set.
        /// </summary>
        [Browsable(false)]
        public event TNewOpenTextEvent NewOpenTextEvent {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
            FNewOpenTextEvent = Delegate.Combine(FNewOpenTextEvent, value) as TNewOpenTextEvent;
        }

            [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            FNewOpenTextEvent = Delegate.Remove(FNewOpenTextEvent, value) as TNewOpenTextEvent;
        }
    }
        #endregion
    }
}
