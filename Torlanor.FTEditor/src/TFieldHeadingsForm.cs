/*
 * Modal grid dialog for editing a field's headings, one row per heading line. Row 0 holds
 * captions. Column 0 shows each line's zero-based index and column 1 holds the heading text, so
 * grid row r stands for heading line r-1. Callers set HeadingLineCount first to size the grid,
 * then CommaText, which is split into column 1. After ShowModal they read Ok and CommaText back.
 * CommaText joins column 1 again with TCommaText's default separators.
 */
namespace Torlanor.FTEditor
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Torlanor.FieldedText;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.FieldHeadingsForm")]
    public class TFieldHeadingsForm: TForm
    {
        public TPanel BottomPanel;
        public TStringGrid Grid;
        public TButton OkButton;
        public TButton CancelButton;
        public TButton ClearButton;

        /// <summary>
        /// Becomes true only in OkButtonClick and is never reset, so Ok stays false for every other
        /// way the dialog closes.
        /// </summary>
        internal bool FOk;

        public void OkButtonClick(System.Object Sender)
        {
            FOk = true;
        }

        /// <summary>
        /// Column 1 takes the grid width left over after column 0, less 2 pixels, and never goes
        /// below zero. A 300-pixel grid with a 35-pixel column 0 gives 263.
        /// </summary>
        public void FormResize(System.Object Sender)
        {
            int w;
            w = checked((Grid.Width - Grid.get_ColWidths(0)) - 2);
            if (w < 0)
                w = 0;
            Grid.set_ColWidths(1, w);
        }

        public void FormCreate(System.Object Sender)
        {
            Grid.set_Cells(0, 0, "Index");
            Grid.set_Cells(1, 0, "Heading");
            Grid.set_ColWidths(0, 35);
        }

        /// <summary>
        /// Blanks the heading column from row 1 down but leaves the row count and the index column
        /// as they are.
        /// </summary>
        public void ClearButtonClick(System.Object Sender)
        {
            int i;
            for (i = 1; i <= Grid.RowCount - 1; i++)
            {
                Grid.set_Cells(1, i, "");
            }
        }

        internal string GetCommaText()
        {
            string Result = default;
            int i;
            string[] headings;
            // One entry per heading row. Row 0 is excluded, and the Max guard keeps the length at
            // zero if the grid has no rows.
            headings = new string[System.Math.Max(checked((Grid.RowCount - 1)), 0)];
            for (i = 0; i <= Grid.RowCount - 2; i++)
            {
                headings[i] = Grid.get_Cells(1, checked((i + 1)));
            }
            Result = TCommaText.From(TCommaText.DefaultSeparatorChars, headings);
            return Result;
        }

        internal void SetCommaText([In] string Value)
        {
            int i;
            string[] values;
            values = TCommaText.ToStringArray(TCommaText.DefaultSeparatorChars, Value);
            // Rows with no matching value are set to empty. Values beyond the grid's row count are
            // dropped, and a null array counts as having no values.
            for (i = 0; i <= Grid.RowCount - 2; i++)
            {
                if (i < (values != null ? values.Length : 0))
                    Grid.set_Cells(1, checked((i + 1)), values[i]);
                else
                    Grid.set_Cells(1, checked((i + 1)), "");
            }
        }

        internal int GetHeadingLineCount()
        {
            int Result = default;
            Result = checked((Grid.RowCount - 1));
            return Result;
        }

        internal void SetHeadingLineCount([In] int Value)
        {
            int i;
            // One extra row for the caption row. A value of 3 gives RowCount 4, with index cells
            // "0", "1" and "2" in rows 1 to 3.
            Grid.RowCount = checked((Value + 1));
            for (i = 0; i <= checked(Value - 1); i++)
            {
                Grid.set_Cells(0, checked((i + 1)), i.ToString());
            }
        }

        [Browsable(false)]
        public int HeadingLineCount
        {
            get
            {
                return GetHeadingLineCount();
            }

            [param: In]
            set
            {
                SetHeadingLineCount(value);
            }

        }

        [Browsable(false)]
        public string CommaText
        {
            get
            {
                return GetCommaText();
            }

            [param: In]
            set
            {
                SetCommaText(value);
            }

        }

        [Browsable(false)]
        public bool Ok
        {
            get
            {
                return FOk;
            }

        }

        static TFieldHeadingsForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Torlanor.FTEditor.Units.FieldHeadingsForm).TypeHandle);
        }

        public TFieldHeadingsForm(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        [TIdentifier("CreateNew")]
        public TFieldHeadingsForm(System.ComponentModel.Component AOwner, int Dummy = 0, [In] TCustomForm.TCreateNewKind c = default) : base(AOwner, Dummy, c)
        {
        }

    }

}
