/*
 * Holds one parsed field of a fielded-text file for display in an editor grid, with the field's
 * value and its position in the file, in the rich text and by line. Resolve derives grid and text
 * color ids from the owning row, the error flag and the column index. The row's Heading and Number
 * and the cell's Error must be set before Resolve is called, because the color ids are stored and
 * only recomputed by another Resolve call.
 */
namespace Torlanor.FTEditor
{
	public class TCell
	{
		private int activeIndex_;
		private object value_;
		private string valueAsString_;
		private Torlanor.FieldedText.TFieldedTextSequenceItem sequenceItem_;
		private long filePos_;
		private int richPos_;
		private int lineNumber_;
		private int linePos_;
		private int textLength_;
		private int richLength_;
		private TRow row_;
		System.Globalization.CultureInfo displayCulture;
		private bool error_;
		private TResolvedColorId gridResolvedColorId_;
		private TResolvedColorId textResolvedColorId_;

		/// <summary>
		/// Formats once and caches the result, so later reads reuse the same string; a null value
		/// shows the configured grid null text instead of an empty string.
		/// </summary>
		private string GetValueAsString()
		{
			if (valueAsString_ == null)
			{
				if (value_ == null) valueAsString_ = Torlanor.FTEditor.Units.Configuration.Self.GridNullText; else valueAsString_ = System.Convert.ToString(value_, displayCulture);
			}
			return valueAsString_;
		}

		/// <summary>
		/// The display string starts uncached, so the first ValueAsString read formats Value using
		/// the given culture.
		/// </summary>
		public TCell(int myActiveIndex, object myValue, Torlanor.FieldedText.TFieldedTextSequenceItem mySequenceItem, long myFilePos, int myRichPos, int myLineNumber, int myLinePos, int myTextLength, int myRichLength, TRow myRow, System.Globalization.CultureInfo myDisplayCulture)
		{
			activeIndex_ = myActiveIndex;
			value_ = myValue;
			sequenceItem_ = mySequenceItem;
			filePos_ = myFilePos;
			richPos_ = myRichPos;
			lineNumber_ = myLineNumber;
			linePos_ = myLinePos;
			textLength_ = myTextLength;
			richLength_ = myRichLength;
			row_ = myRow;
			displayCulture = myDisplayCulture;
			valueAsString_ = null;
		}

		[System.ComponentModel.Browsable(false)]
		public int ActiveIndex { get { return activeIndex_; } }
		[System.ComponentModel.Browsable(false)]
		public Torlanor.FieldedText.TFieldedTextSequenceItem SequenceItem { get { return sequenceItem_; } }
		[System.ComponentModel.Browsable(false)]
		public long FilePos { get { return filePos_; } }
		[System.ComponentModel.Browsable(false)]
		public int RichPos { get { return richPos_; } }
		[System.ComponentModel.Browsable(false)]
		public int LineNumber { get { return lineNumber_; } }
		[System.ComponentModel.Browsable(false)]
		public int LinePos { get { return linePos_; } }
		[System.ComponentModel.Browsable(false)]
		public int TextLength { get { return textLength_; } }
		[System.ComponentModel.Browsable(false)]
		public int RichLength { get { return richLength_; } }
		[System.ComponentModel.Browsable(false)]
		public object Value { get { return value_; } }
		[System.ComponentModel.Browsable(false)]
		public string ValueAsString { get { return GetValueAsString(); } }
		[System.ComponentModel.Browsable(false)]
		public bool Error { get { return error_; } set { error_ = value; } }
		[System.ComponentModel.Browsable(false)]
		public TRow Row { get { return row_; } }

		/// <summary>
		/// Picks colors that cycle every four columns. For example, activeIndex 6 gives 6 % 4 = 2,
		/// so a heading cell gets rcGridHeadingColumnMod2. A negative index gives a negative
		/// remainder and falls to the default branches.
		/// </summary>
		public void Resolve()
		{
			int c;
			if (row_.Heading)
			{
				if (error_) gridResolvedColorId_ = TResolvedColorId.rcGridHeadingColumnError;
				else
				{
					c = activeIndex_ % 4;
					switch (c)
					{
						case 0: gridResolvedColorId_ = TResolvedColorId.rcGridHeadingColumnMod0; break;
						case 1: gridResolvedColorId_ = TResolvedColorId.rcGridHeadingColumnMod1; break;
						case 2: gridResolvedColorId_ = TResolvedColorId.rcGridHeadingColumnMod2; break;
						case 3: gridResolvedColorId_ = TResolvedColorId.rcGridHeadingColumnMod3; break;
						default: System.Diagnostics.Debug.Assert(false); break;
					}
				}
				// Heading cells use the same id for grid and text.
				textResolvedColorId_ = gridResolvedColorId_;
			}
			else if (error_)
			{
				// In a record row an error overrides column cycling for both grid and text.
				gridResolvedColorId_ = TResolvedColorId.rcGridRecordCellError;
				textResolvedColorId_ = TResolvedColorId.rcGridRecordCellError;
			}
			else
			{
				c = activeIndex_ % 4;
				switch (c)
				{
					case 0: textResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod0Alt; break;
					case 1: textResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod1Alt; break;
					case 2: textResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod2Alt; break;
					case 3: textResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod3Alt; break;
					default:
						textResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod0Alt;
						System.Diagnostics.Debug.Assert(false);
						break;
				}
				// Rows alternate by parity. For row 3 at index 5, the text id is Mod1Alt and the
				// grid id is also Mod1Alt; for row 4 the grid id becomes the plain Mod1 while the
				// text id stays Mod1Alt.
				if (row_.Number % 2 == 1) gridResolvedColorId_ = textResolvedColorId_;
				else
				{
					switch (c)
					{
						case 0: gridResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod0; break;
						case 1: gridResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod1; break;
						case 2: gridResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod2; break;
						case 3: gridResolvedColorId_ = TResolvedColorId.rcGridRecordColumnMod3; break;
						// An unexpected remainder leaves the grid id at its previous value.
						default: System.Diagnostics.Debug.Assert(false); break;
					}
				}
			}
		}

		[System.ComponentModel.Browsable(false)]
		public TResolvedColorId GridResolvedColorId { get { return gridResolvedColorId_; } set { gridResolvedColorId_ = value; } }
		[System.ComponentModel.Browsable(false)]
		public TResolvedColorId TextResolvedColorId { get { return textResolvedColorId_; } set { textResolvedColorId_ = value; } }
	}
}
