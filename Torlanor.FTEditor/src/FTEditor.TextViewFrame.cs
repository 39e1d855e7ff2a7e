/*
 * Shows the edit engine's text in a rich edit control, sends the user's edits and mouse and caret
 * positions back to the engine, and colours the text by cell. Prepare subscribes the frame's
 * handlers to the engine's events and loads the engine text; Unprepare removes the same handlers.
 * FUpdating is raised around every programmatic text or colour change so that TextEditChange
 * returns early and does not echo the change back to the engine. Every colouring pass runs
 * PrepColor, then clear or paint steps, then RestoreColor in a finally block, so the user's
 * selection survives. Depending on synchronisation and configuration, either every cell is painted
 * or only the tracked mouse-over and cursor cells are highlighted.
 */
namespace Torlanor.FTEditor
{
    using Borland.Vcl;
    using System;

    /// <summary>
    /// Frame showing text.
    /// </summary>
    public partial class TTextViewFrame : TSourceFrame
    {
        /// <summary>
        /// Posted by TextEditKeyDown to this frame's own handle and dispatched to WMCellSelected,
        /// so SelStart is read only when the queued message is handled rather than inside the
        /// key-down handler.
        /// </summary>
        internal const int WM_CELL_SELECTED = 0x0800;

        /// <summary>
        /// Lower bound of the key range checked in TextEditKeyDown; with standard Windows
        /// virtual-key codes, 0x21 to 0x28 covers Page Up, Page Down, End, Home and the four arrow
        /// keys.
        /// </summary>
        private const ushort VK_PRIOR = 0x21;

        private const ushort VK_DOWN = 0x28;

        public TRichEdit TextEdit;

        public TSplitter TopSplitter;

        public TButton ParseButton;

        // Cursor Tracking Fields
        internal bool FCursorActive;

        /// <summary>
        /// True while the mouse is over TextEdit; while true, DetermineMouseOverCell returns null,
        /// so this frame does not paint its own mouse-over highlight.
        /// </summary>
        internal bool FHasMouse;

        /// <summary>
        /// Set by DoColor after every cell has been painted and cleared by ClearAllColors, so it
        /// tells DoColorText whether full colouring must be removed or repainted.
        /// </summary>
        internal bool FColored;

        /// <summary>
        /// Cells that currently carry a highlight colour on screen, or null; ColorCell sets them
        /// and ClearAllColors resets them, letting DoColorText skip a repaint when nothing changed.
        /// </summary>
        internal TCell FColoredMouseOverCell;

        internal TCell FColoredCursorActiveCell;

        /// <summary>
        /// Guard raised while the frame changes the text or selection itself, so TextEditChange
        /// ignores those changes.
        /// </summary>
        internal bool FUpdating;

        // Event Handlers

        public void TextEditChange(object Sender)
        {
            if (FUpdating)
            {
            }
            else if (CheckDoAutoParse(true))
            {
            }
            else
            {
                // Only reached when auto-parse did not run, so the engine still receives the
                // edited text.
                FEditEngine.SetText(this, TextEdit.Text);
            }
        }

        public void ParseButtonClick(object Sender)
        {
            // Passes null as the text, as CheckDoAutoParse does when passText is false.
            FEditEngine.Parse(this, null);
        }

        public void FrameComponentClick(object Sender)
        {
            TextEdit.SetFocus();
        }

        public void TextEditKeyDown(object Sender, ref ushort Key, TShiftState Shift)
        {
            // Only navigation keys can move the caret to another cell without changing the text,
            // so only they trigger a cell-selection update.
            if (Key >= VK_PRIOR && Key <= VK_DOWN)
                Borland.Vcl.Units.Windows.PostMessage(this.Handle, WM_CELL_SELECTED, System.IntPtr.Zero, System.IntPtr.Zero);
        }

        public void TextEditMouseEnter(object Sender)
        {
            FHasMouse = true;
        }

        public void TextEditMouseLeave(object Sender)
        {
            // Reports no position to the engine before the flag is cleared, so no mouse-over cell
            // is left over from this frame.
            FEditEngine.SetMouseOverCell(this, -1, -1);
            FHasMouse = false;
        }

        public void TextEditMouseMove(object Sender, TShiftState Shift, int X, int Y)
        {
            ProcessMousePos(X, Y);
        }

        public void TextEditMouseDown(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            // Character positions only map to cells while the engine is synchronised, so clicks
            // are ignored otherwise.
            if (FEditEngine.Synchronised)
            {
                int RichPos = CharFromPos(X, Y);
                FEditEngine.SetCursorRichPos(this, RichPos);
            }
        }

        public void TextEditEnter(object Sender)
        {
            FCursorActive = true;
            // Focus changes what DetermineCursorActiveCell returns, so the highlight is recomputed
            // with a forced refresh.
            if (Units.Configuration.Self.TextTrackCursor)
                DoColorText(true);
        }

        public void TextEditExit(object Sender)
        {
            FCursorActive = false;
            if (Units.Configuration.Self.TextTrackCursor)
                DoColorText(true);
        }

        internal void HandleEditEngineNewOpenTextEvent()
        {
            FUpdating = true;
            try
            {
                // Cleared under FUpdating so the empty text is not sent back to the engine; the
                // tracking fields are reset because no colouring remains on the empty text.
                TextEdit.Text = "";
                FColored = false;
                FColoredMouseOverCell = null;
                FColoredCursorActiveCell = null;
            }
            finally
            {
                FUpdating = false;
            }
        }

        internal void HandleEditEngineTextChangeEvent(TFrame source)
        {
            // Skips changes this frame sent itself, since its control already holds that text.
            if (!Equals(source, this))
            {
                FUpdating = true;
                try
                {
                    TextEdit.Text = FEditEngine.Text;
                }
                finally
                {
                    FUpdating = false;
                }
                // The engine already has the text, so nothing is passed to the parse.
                CheckDoAutoParse(false);
            }
        }

        internal void HandleEditEngineMetaChangeEvent()
        {
            CheckDoAutoParse(false);
        }

        internal void HandleEditEngineSynchronisedChangeEvent()
        {
            // Without a refresh this only clears colours when unsynchronised, or paints them when
            // synchronised but not yet coloured.
            DoColorText(false);
            if (FHasMouse && !FEditEngine.Synchronised)
                FEditEngine.SetMouseOverCell(this, -1, -1);
        }

        internal void HandleEditEngineParseEvent()
        {
            // A parse replaces the cells, so colours are repainted and the mouse position is
            // mapped again against the new cells.
            DoColorText(true);
            if (FHasMouse)
            {
                // Mouse.CursorPos is in screen coordinates; CharFromPos needs coordinates relative
                // to TextEdit.
                TPoint MousePos = TextEdit.ScreenToClient(Borland.Vcl.Units.Controls.Mouse.CursorPos);
                ProcessMousePos(MousePos.X, MousePos.Y);
            }
        }

        internal void HandleMouseOverChangedEvent()
        {
            // When the mouse is over this frame, DetermineMouseOverCell yields null anyway, so no
            // repaint is needed.
            if (!FHasMouse && Units.Configuration.Self.TextTrackMouse)
                DoColorText(true);
        }

        internal void HandleCursorActiveChangedEvent(bool frameChanged, bool cellChanged)
        {
            PopulateActiveCursorInfo(frameChanged, cellChanged);
            // Moves the caret to the cursor cell only when the frame or cell actually changed, the
            // user is not typing here, tracking is on and the engine has a valid position.
            if ((frameChanged || cellChanged) && !FCursorActive && Units.Configuration.Self.TextTrackCursor && FEditEngine.CursorActiveRichPos >= 0)
            {
                TextEdit.SelStart = FEditEngine.CursorActiveRichPos;
                DoColorText(true);
            }
        }

        internal void ProcessMousePos(int X, int Y)
        {
            if (FEditEngine.Synchronised)
            {
                int RichPos = CharFromPos(X, Y);
                FEditEngine.SetMouseOverRichPos(this, RichPos);
            }
        }

        /// <summary>
        /// Sends EM_CHARFROMPOS with the boxed client point and returns the character index it
        /// yields; the checked cast throws an OverflowException if the result does not fit an int.
        /// </summary>
        internal int CharFromPos(int x, int y)
        {
            TPoint tPoint;
            tPoint.X = x;
            tPoint.Y = y;
            object PointObj = tPoint;
            System.IntPtr CharPos = TextEdit.Perform(Borland.Vcl.Units.Messages.EM_CHARFROMPOS, System.IntPtr.Zero, ref PointObj);
            return checked((int)CharPos.ToInt64());
        }

        /// <summary>
        /// Auto-parse only when this frame is the active source, auto-parse is enabled and no
        /// synchronisation is running. Returns true if a parse was requested, so callers can skip
        /// their own text or colour update.
        /// </summary>
        internal bool CheckDoAutoParse(bool passText)
        {
            if (FEditEngine.Synchronising || SourceState != TSourceState.ssActive || !Units.Configuration.Self.AutoParse)
                return false;
            else
            {
                string Text;
                // TextEditChange passes true because its edit has not been sent to the engine yet;
                // other callers pass false and null is sent.
                if (passText)
                    Text = TextEdit.Text;
                else
                    Text = null;
                FEditEngine.Parse(this, Text);
                return true;
            }
        }

        internal void DoColorText(bool refreshColor)
        {
            // Does nothing while synchronisation runs; otherwise picks one of three modes: clear
            // when unsynchronised, full colouring when ColorText is on, or highlight-only.
            if (FEditEngine.Synchronising)
            {
            }
            else if (!FEditEngine.Synchronised)
            {
                // Clears only if something was painted, avoiding a select-all pass on already
                // plain text.
                if (FColored || !ReferenceEquals(FColoredMouseOverCell, null) || !ReferenceEquals(FColoredCursorActiveCell, null))
                {
                    ViewStateLocals Params = new ViewStateLocals();
                    PrepColor(ref Params, this);
                    try
                    {
                        ClearAllColors(this, ref Params);
                    }
                    finally
                    {
                        RestoreColor(this, ref Params);
                    }
                }
            }
            else if (Units.Configuration.Self.ColorText)
            {
                if (FColored == false)
                {
                    ViewStateLocals Params = new ViewStateLocals();
                    PrepColor(ref Params, this);
                    try
                    {
                        // Highlight-only painting may have left marks, so they are wiped before
                        // every cell is painted.
                        if ((!ReferenceEquals(FColoredMouseOverCell, null) || !ReferenceEquals(FColoredCursorActiveCell, null)))
                            ClearAllColors(this, ref Params);
                        DoColor(this, ref Params);
                    }
                    finally
                    {
                        RestoreColor(this, ref Params);
                    }
                }
                else
                if (refreshColor)
                {
                    ViewStateLocals Params = new ViewStateLocals();
                    PrepColor(ref Params, this);
                    try
                    {
                        ClearAllColors(this, ref Params);
                        DoColor(this, ref Params);
                    }
                    finally
                    {
                        RestoreColor(this, ref Params);
                    }
                }
            }
            else
            {
                ViewStateLocals Params = new ViewStateLocals();
                Params.MouseOverCell = DetermineMouseOverCell(this);
                // For example, if mouse-over cell A is unchanged, the cursor cell is still B and
                // no full colouring exists, both comparisons are false and nothing is repainted.
                bool mouseOverCellChanged = !Equals(Params.MouseOverCell, FColoredMouseOverCell);
                Params.CursorActiveCell = DetermineCursorActiveCell(this);
                bool cursorActiveCellChanged = !Equals(Params.CursorActiveCell, FColoredCursorActiveCell);
                if (FColored || mouseOverCellChanged || cursorActiveCellChanged)
                {
                    PrepColor(ref Params, this);
                    try
                    {
                        ClearAllColors(this, ref Params);
                        // If the cursor cell is also the mouse-over cell, ColorCell gives it the
                        // mouse-over colour, and the second call is skipped.
                        if (!ReferenceEquals(Params.CursorActiveCell, null))
                            ColorCell(this, ref Params, Params.CursorActiveCell);
                        if (!ReferenceEquals(Params.MouseOverCell, null) && !Equals(Params.MouseOverCell, Params.CursorActiveCell))
                            ColorCell(this, ref Params, Params.MouseOverCell);
                    }
                    finally
                    {
                        RestoreColor(this, ref Params);
                    }
                }
            }
        }

        protected internal override int GetInitialHeight()
        {
            // Default frame height and width used by the base frame's layout.
            return 150;
        }

        protected internal override int GetInitialWidth()
        {
            return 300;
        }

        protected internal override void ProcessConfigurationChange()
        {
            base.ProcessConfigurationChange();
            // Control background, font and wrapping all follow the text view entry of the colour
            // configuration.
            TextEdit.Color = Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].Background;
            TextEdit.Font = Units.Configuration.Self.TextFont;
            TextEdit.Font.Color = Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].Font;
            TextEdit.Font.Style = Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].FontStyles;
            TextEdit.WordWrap = Units.Configuration.Self.WrapText;
            // If no auto-parse was requested, colour state is brought in line with the new
            // settings without a forced repaint.
            if (!CheckDoAutoParse(false))
                DoColorText(false);
        }

        protected internal override void SetActive(bool value)
        {
            // Only the active frame may be edited; on activation its text is sent to the engine so
            // both hold the same text.
            TextEdit.ReadOnly = !value;
            if (value)
            {
                FEditEngine.SetText(this, TextEdit.Text);
            }
        }

        protected internal override void PopulateActiveCursorInfo(bool frameChanged, bool cellChanged)
        {
            base.PopulateActiveCursorInfo(frameChanged, cellChanged);
            // The position boxes show where the cursor cell lies in the text.
            if (FEditEngine.Synchronised && FEditEngine.CursorActiveCell != null)
            {
                LineNrEdit.Text = FEditEngine.CursorActiveCell.LineNumber.ToString();
                LinePosEdit.Text = FEditEngine.CursorActiveCell.LinePos.ToString();
                FilePosEdit.Text = FEditEngine.CursorActiveCell.FilePos.ToString();
            }
        }

        [Borland.Delphi.MessageMethodAttribute(WM_CELL_SELECTED)]
        public virtual void WMCellSelected(ref TMessage Msg)
        {
            // By now the key has been processed, so SelStart is the caret's new position.
            if (FEditEngine.Synchronised)
                FEditEngine.SetCursorRichPos(this, TextEdit.SelStart);
        }

        // Operations
        public override void Prepare(TEditEngine myEditEngine, TBinder myBinder)
        {
            base.Prepare(myEditEngine, myBinder);
            FEditEngine.NewOpenTextEvent += new TNewOpenTextEvent(HandleEditEngineNewOpenTextEvent);
            FEditEngine.TextChangeEvent += new TTextChangeEvent(HandleEditEngineTextChangeEvent);
            FEditEngine.MetaChangeEvent += new TMetaChangeEvent(HandleEditEngineMetaChangeEvent);
            FEditEngine.SynchronisedChangeEvent += new TSynchronisedChangeEvent(HandleEditEngineSynchronisedChangeEvent);
            FEditEngine.ParseEvent += new TParseEvent(HandleEditEngineParseEvent);
            FEditEngine.MouseOverChangedEvent += new TMouseOverChangedEvent(HandleMouseOverChangedEvent);
            FEditEngine.CursorActiveChangedEvent += new TCursorActiveChangedEvent(HandleCursorActiveChangedEvent);

            // Loaded under FUpdating so the initial text is not echoed back;
            // ProcessConfigurationChange then applies fonts and colours and may auto-parse.
            FUpdating = true;
            try
            {
                TextEdit.Text = FEditEngine.Text;
            }
            finally
            {
                FUpdating = false;
            }
            ProcessConfigurationChange();
        }

        public override void Unprepare()
        {
            // Removing a newly built delegate works because C# delegate equality compares target
            // and method, so it matches the one added in Prepare.
            FEditEngine.NewOpenTextEvent -= new TNewOpenTextEvent(HandleEditEngineNewOpenTextEvent);
            FEditEngine.TextChangeEvent -= new TTextChangeEvent(HandleEditEngineTextChangeEvent);
            FEditEngine.MetaChangeEvent -= new TMetaChangeEvent(HandleEditEngineMetaChangeEvent);
            FEditEngine.SynchronisedChangeEvent -= new TSynchronisedChangeEvent(HandleEditEngineSynchronisedChangeEvent);
            FEditEngine.ParseEvent -= new TParseEvent(HandleEditEngineParseEvent);
            FEditEngine.MouseOverChangedEvent -= new TMouseOverChangedEvent(HandleMouseOverChangedEvent);
            FEditEngine.CursorActiveChangedEvent -= new TCursorActiveChangedEvent(HandleCursorActiveChangedEvent);
            base.Unprepare();
        }

        public TTextViewFrame(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        // Gui Methods

        private static TCell DetermineMouseOverCell(TTextViewFrame Self)
        {
            // No mouse-over highlight while the pointer is over this frame or when mouse tracking
            // is off.
            if (Self.FHasMouse || !Units.Configuration.Self.TextTrackMouse)
                return null;
            return Self.FEditEngine.MouseOverCell;
        }

        private static TCell DetermineCursorActiveCell(TTextViewFrame Self)
        {
            // No cursor highlight while this frame has focus, when cursor tracking is off, or when
            // the engine has no valid position.
            if (Self.FCursorActive || !Units.Configuration.Self.TextTrackCursor || Self.FEditEngine.CursorActiveRichPos < 0)
                return null;
            return Self.FEditEngine.CursorActiveCell;
        }

        private static void PrepColor(ref ViewStateLocals Params, TTextViewFrame Self)
        {
            // Raising FUpdating before touching the selection keeps the attribute changes from
            // reaching TextEditChange; the selection is saved so RestoreColor can put it back.
            Self.FUpdating = true;
            Params.SelStart = Self.TextEdit.SelStart;
            Params.SelLength = Self.TextEdit.SelLength;
            Params.WasFocused = Self.Focused();
        }

        private static void RestoreColor(TTextViewFrame Self, ref ViewStateLocals Params)
        {
            // Called in finally blocks, so the selection and the FUpdating flag are restored even
            // if colouring throws.
            Self.TextEdit.SelStart = Params.SelStart;
            Self.TextEdit.SelLength = Params.SelLength;
            Self.FUpdating = false;
        }

        /// <summary>
        /// Resets the whole text to the text view colours and forgets which cells were painted,
        /// so the tracking fields match the screen.
        /// </summary>
        private static void ClearAllColors(TTextViewFrame Self, ref ViewStateLocals Params)
        {
            Params.Attributes = new TTextAttributes2();
            Params.Attributes.SetBackgroundColor(Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].Background);
            Params.Attributes.SetFontColor(Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].Font);
            Params.Attributes.SetFontStyles(Units.Configuration.Self.Colors[Convert.ToInt32(TResolvedColorId.rcTextView)].FontStyles);
            // Selecting all makes Save apply the plain text view attributes to the whole text.
            Self.TextEdit.SelectAll();
            Params.Attributes.Save(Self.TextEdit);
            Self.FColored = false;
            Self.FColoredMouseOverCell = null;
            Self.FColoredCursorActiveCell = null;
        }

        private static void ColorCell(TTextViewFrame Self, ref ViewStateLocals Params, TCell Cell)
        {
            TResolvedColorId ResolvedColorId;
            // Mouse-over wins over cursor highlight, which wins over the cell's own colour; error
            // cells get the error variant of each highlight.
            if (Equals(Cell, Params.MouseOverCell))
            {
                if (Cell.Error)
                    ResolvedColorId = TResolvedColorId.rcGridMouseOverCellError;
                else
                    ResolvedColorId = TResolvedColorId.rcGridMouseOverCell;
                Self.FColoredMouseOverCell = Cell;
            }
            else if (Equals(Cell, Params.CursorActiveCell))
            {
                if (Cell.Error)
                    ResolvedColorId = TResolvedColorId.rcGridFocusedCellError;
                else
                    ResolvedColorId = TResolvedColorId.rcGridFocusedCell;
                Self.FColoredCursorActiveCell = Cell;
            }
            else
                ResolvedColorId = Cell.TextResolvedColorId;
            Params.Attributes.SetBackgroundColor(Units.Configuration.Self.Colors[Convert.ToInt32(ResolvedColorId)].Background);
            Params.Attributes.SetFontColor(Units.Configuration.Self.Colors[Convert.ToInt32(ResolvedColorId)].Font);
            Params.Attributes.SetFontStyles(Units.Configuration.Self.Colors[Convert.ToInt32(ResolvedColorId)].FontStyles);
            // The cell's span is selected so Save applies the attributes only to that range.
            Self.TextEdit.SelStart = Cell.RichPos;
            Self.TextEdit.SelLength = Cell.RichLength;
            Params.Attributes.Save(Self.TextEdit);
        }

        private static void ColorRow(ref ViewStateLocals Params, TTextViewFrame Self, TRow row)
        {
            for (int c = 0; c < row.Cells.Count; c++)
            {
                ColorCell(Self, ref Params, row.Cells[c]);
            }
        }

        private static void DoColor(TTextViewFrame Self, ref ViewStateLocals Params)
        {
            // Highlights are fixed before the loop, so tracked cells are painted with highlight
            // colours in the same pass as all others.
            Params.Attributes = new TTextAttributes2();
            Params.MouseOverCell = DetermineMouseOverCell(Self);
            Params.CursorActiveCell = DetermineCursorActiveCell(Self);
            for (int r = 0; r < Self.FEditEngine.RowCount; r++)
            {
                ColorRow(ref Params, Self, Self.FEditEngine.get_Rows(r));
            }
            Self.FColored = true;
        }
    }
}
