/*
 * Abstract editor frame that shows a source's mode and state. While the edit engine is
 * synchronised, it also shows the engine's line, character and record counts and details of the
 * cell under the cursor. The mode is picked in a combo box whose items carry TSourceMode values in
 * their Data, and picking one raises SourceModeChangeEvent with the previous mode. The state
 * decides what the abstract SetActive receives and which header color TopFlowPanel gets. Mode,
 * state and the top panel height are saved to and loaded from XML attributes. Prepare hooks the
 * engine's SynchronisedChangeEvent and Unprepare unhooks it, so the counts refresh only between
 * those two calls.
 */
namespace Torlanor.FTEditor {
    
    
    [global::Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.SourceFrame")]
    public abstract class TSourceFrame : TEditorFrame {
        
        public Borland.Vcl.TFlowPanel TopFlowPanel;
        
        public Borland.Vcl.TPanel SourcePanel;
        
        public Borland.Vcl.TComboBoxEx SourceModeComboBox;
        
        public Borland.Vcl.TPanel CharsPanel;
        
        public Borland.Vcl.TLabel CharsLabel;
        
        public Borland.Vcl.TEdit CharsEdit;
        
        public Borland.Vcl.TPanel FilePosPanel;
        
        public Borland.Vcl.TLabel FilePosLabel;
        
        public Borland.Vcl.TEdit FilePosEdit;
        
        public Borland.Vcl.TPanel LineCountPanel;
        
        public Borland.Vcl.TLabel LineCountLabel;
        
        public Borland.Vcl.TEdit LineCountEdit;
        
        public Borland.Vcl.TPanel LineNrPanel;
        
        public Borland.Vcl.TLabel LineNrLabel;
        
        public Borland.Vcl.TEdit LineNrEdit;
        
        public Borland.Vcl.TPanel LinePosPanel;
        
        public Borland.Vcl.TLabel LinePosLabel;
        
        public Borland.Vcl.TEdit LinePosEdit;
        
        public Borland.Vcl.TPanel FieldHeadingPanel;
        
        public Borland.Vcl.TLabel FieldHeadingLabel;
        
        public Borland.Vcl.TEdit FieldHeadingEdit;
        
        public Borland.Vcl.TPanel FieldIndexPanel;
        
        public Borland.Vcl.TLabel FieldIndexLabel;
        
        public Borland.Vcl.TEdit FieldIndexEdit;
        
        public Borland.Vcl.TPanel FieldNamePanel;
        
        public Borland.Vcl.TLabel FieldNameLabel;
        
        public Borland.Vcl.TEdit FieldNameEdit;
        
        public Borland.Vcl.TPanel FieldPosPanel;
        
        public Borland.Vcl.TLabel FieldPosLabel;
        
        public Borland.Vcl.TEdit FieldPosEdit;
        
        public Borland.Vcl.TPanel FieldTextPanel;
        
        public Borland.Vcl.TLabel FieldTextLabel;
        
        public Borland.Vcl.TEdit FieldTextEdit;
        
        public Borland.Vcl.TPanel FieldValuePanel;
        
        public Borland.Vcl.TLabel FieldValueLabel;
        
        public Borland.Vcl.TEdit FieldValueEdit;
        
        public Borland.Vcl.TPanel ItemIndexPanel;
        
        public Borland.Vcl.TLabel ItemIndexLabel;
        
        public Borland.Vcl.TEdit ItemIndexEdit;
        
        public Borland.Vcl.TPanel RecordNrPanel;
        
        public Borland.Vcl.TLabel RecordNrLabel;
        
        public Borland.Vcl.TEdit RecordNrEdit;
        
        public Borland.Vcl.TPanel SeqNamePanel;
        
        public Borland.Vcl.TLabel SeqNameLabel;
        
        public Borland.Vcl.TEdit SeqNameEdit;
        
        public Borland.Vcl.TPanel TableNrPanel;
        
        public Borland.Vcl.TLabel TableNrLabel;
        
        public Borland.Vcl.TEdit TableNrEdit;
        
        public Borland.Vcl.TPanel RecordsPanel;
        
        public Borland.Vcl.TLabel RecordsLabel;
        
        public Borland.Vcl.TEdit RecordsEdit;
        
        /// <summary>
        /// Backing value of SourceMode. SetSourceMode writes it and moves the combo selection to
        /// match, while SourceModeComboBoxChange writes it directly because the combo already shows
        /// the new value.
        /// </summary>
        internal TSourceMode FSourceMode;
        
        /// <summary>
        /// Backing value of SourceState. Setting it through SetSourceState also calls SetActive and
        /// recolors the header, and writing the field directly skips both.
        /// </summary>
        internal TSourceState FSourceState;
        
        /// <summary>
        /// Multicast delegate built by the RequestActiveSourceEvent add and remove accessors with
        /// Delegate.Combine and Delegate.Remove.
        /// </summary>
        internal TRequestActiveSourceEvent FRequestActiveSourceEvent;
        
        /// <summary>
        /// Multicast delegate built by the SourceModeChangeEvent accessors, and invoked with the
        /// mode that was in force before a combo change.
        /// </summary>
        internal TSourceModeChangeEvent FSourceModeChangeEvent;
        
        /// <summary>
        /// Implemented by subclasses. SetSourceState calls it with true only for ssActive and with
        /// false for every other known state.
        /// </summary>
        protected internal abstract void SetActive(bool value);
        
        /// <summary>
        /// Only a frame in selectable mode asks to become the active source when it gains focus,
        /// while latched and read-only frames stay as they are.
        /// </summary>
        public void FrameEnter(object Sender) {
            if ((SourceMode 
                        == TSourceMode.smSelectable)) {
                FRequestActiveSourceEvent(this);
            }
        }
        
        /// <summary>
        /// Reads the mode from the Data of the selected item, which the constructor fills with a
        /// TSourceMode. The old value is kept first so listeners learn both the previous and the
        /// new mode.
        /// </summary>
        public void SourceModeComboBoxChange(object Sender) {
            TSourceMode Last;
            Last = FSourceMode;
            FSourceMode = ((TSourceMode)(SourceModeComboBox.ItemsEx.get_Items(SourceModeComboBox.ItemIndex).Data));
            FSourceModeChangeEvent(this, Last);
        }
        
        /// <summary>
        /// Called by the engine when its synchronised flag changes. The counts are blanked when it
        /// is false and filled from the engine when it is true.
        /// </summary>
        internal void HandleSynchronisedChangeEvent() {
            if ((FEditEngine.Synchronised == false)) {
                LineCountEdit.Text = "";
                CharsEdit.Text = "";
                RecordsEdit.Text = "";
            }
            else {
                LineCountEdit.Text = FEditEngine.LineCount.ToString();
                CharsEdit.Text = FEditEngine.CharCount.ToString();
                RecordsEdit.Text = FEditEngine.RecordCount.ToString();
            }
            // Both flags are passed as true so PopulateActiveCursorInfo refreshes the cursor
            // fields, because it leaves them alone when both flags are false.
            PopulateActiveCursorInfo(true, true);
        }
        
        /// <summary>
        /// Maps the state to a color id and uses the id's ordinal as the index into the configured
        /// color table. An unknown state fails the assert and falls back to the read-only header
        /// color.
        /// </summary>
        internal void SetTopPanelColor() {
            TResolvedColorId Id;
            switch (FSourceState) {
                case TSourceState.ssActive:
                    Id = TResolvedColorId.rcActiveFrameHeader;
                    break;
                case TSourceState.ssSelectable:
                    Id = TResolvedColorId.rcSelectableFrameHeader;
                    break;
                case TSourceState.ssReadOnly:
                    Id = TResolvedColorId.rcReadOnlyFrameHeader;
                    break;
                default:
                    Id = TResolvedColorId.rcReadOnlyFrameHeader;
                    global::Borland.Delphi.Units.System.Assert(false, "TSourceFrame.SetTopPanelColor: Invalid SourceState");
                    break;
            }
            TopFlowPanel.Color = global::Torlanor.FTEditor.Units.Configuration.Self.Colors[((int)(Id))].Background;
        }
        
        /// <summary>
        /// True only for ssActive, so selectable and read-only frames both report inactive.
        /// </summary>
        internal bool GetActive() {
            return (FSourceState == TSourceState.ssActive);
        }
        
        /// <summary>
        /// Stores the mode and then searches the combo items for the one whose Data equals it. With
        /// the constructor's order, smLatched gives index 1, and a mode with no item gives -1,
        /// which leaves the combo without a selection. No SourceModeChangeEvent is raised on this
        /// path.
        /// </summary>
        internal void SetSourceMode([global::System.Runtime.InteropServices.In] TSourceMode Value) {
            int Ind;
            int i;
            FSourceMode = Value;
            Ind = -1;
            for (i = 0; (i 
                        <= (SourceModeComboBox.ItemsEx.Count - 1)); i++) {
                if ((((TSourceMode)(SourceModeComboBox.ItemsEx.get_Items(i).Data)) 
                            == FSourceMode)) {
                    Ind = i;
                    break;
                }
            }
            SourceModeComboBox.ItemIndex = Ind;
        }
        
        /// <summary>
        /// Only ssActive passes true to SetActive. Both ssSelectable and ssReadOnly pass false.
        /// </summary>
        internal void SetSourceState([global::System.Runtime.InteropServices.In] TSourceState Value) {
            FSourceState = Value;
            switch (FSourceState) {
                case TSourceState.ssSelectable:
                    SetActive(false);
                    break;
                case TSourceState.ssActive:
                    SetActive(true);
                    break;
                case TSourceState.ssReadOnly:
                    SetActive(false);
                    break;
                default:
                    global::Borland.Delphi.Units.System.Assert(false, "TSourceFrame.SetSourceState: Invalid State");
                    break;
            }
            SetTopPanelColor();
        }
        
        /// <summary>
        /// Returns the text that SetSourceModeAsXmlValue reads back. An invalid mode fails the
        /// assert and yields an empty string.
        /// </summary>
        internal string GetSourceModeAsXmlValue() {
            string _Result;
            switch (FSourceMode) {
                case TSourceMode.smSelectable:
                    _Result = "Selectable";
                    break;
                case TSourceMode.smLatched:
                    _Result = "Latched";
                    break;
                case TSourceMode.smReadOnly:
                    _Result = "ReadOnly";
                    break;
                default:
                    _Result = "";
                    global::Borland.Delphi.Units.System.Assert(false, "TSourceFrame.GetSourceModeAsXmlValue: SourceMode invalid");
                    break;
            }
            return _Result;
        }
        
        /// <summary>
        /// Returns the text that SetSourceStateAsXmlValue reads back. An invalid state fails the
        /// assert and yields an empty string.
        /// </summary>
        internal string GetSourceStateAsXmlValue() {
            string _Result;
            switch (FSourceState) {
                case TSourceState.ssSelectable:
                    _Result = "Selectable";
                    break;
                case TSourceState.ssActive:
                    _Result = "Active";
                    break;
                case TSourceState.ssReadOnly:
                    _Result = "ReadOnly";
                    break;
                default:
                    _Result = "";
                    global::Borland.Delphi.Units.System.Assert(false, "TSourceFrame.GetSourceStateAsXmlValue: SourceState invalid");
                    break;
            }
            return _Result;
        }
        
        /// <summary>
        /// Matching ignores case and uses the invariant culture, so "latched" and "LATCHED" both
        /// give smLatched. Any unmatched text, including an empty string, falls back to
        /// smSelectable. The value is assigned through the SourceMode property so the combo
        /// follows.
        /// </summary>
        internal void SetSourceModeAsXmlValue(
                    [global::System.Runtime.InteropServices.In] string Value) {
            if ((global::System.String.Compare(Value, "Latched", true, global::System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                SourceMode = TSourceMode.smLatched;
            }
            else {
                if ((global::System.String.Compare(Value, "ReadOnly", true, global::System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                    SourceMode = TSourceMode.smReadOnly;
                }
                else {
                    SourceMode = TSourceMode.smSelectable;
                }
            }
        }
        
        /// <summary>
        /// Matching ignores case and uses the invariant culture, and any text other than Active or
        /// ReadOnly gives ssSelectable. The value is assigned through the SourceState property so
        /// SetActive and the header color follow.
        /// </summary>
        internal void SetSourceStateAsXmlValue(
                    [global::System.Runtime.InteropServices.In] string Value) {
            if ((global::System.String.Compare(Value, "Active", true, global::System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                SourceState = TSourceState.ssActive;
            }
            else {
                if ((global::System.String.Compare(Value, "ReadOnly", true, global::System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                    SourceState = TSourceState.ssReadOnly;
                }
                else {
                    SourceState = TSourceState.ssSelectable;
                }
            }
        }
        
        internal string SourceModeAsXmlValue {
            get {
                return this.GetSourceModeAsXmlValue();
            }
            set {
                this.SetSourceModeAsXmlValue(value);
            }
        }
        
        internal string SourceStateAsXmlValue {
            get {
                return this.GetSourceStateAsXmlValue();
            }
            set {
                this.SetSourceStateAsXmlValue(value);
            }
        }
        
        /// <summary>
        /// Recolors the header after the base has handled the change, so a new color configuration
        /// reaches TopFlowPanel.
        /// </summary>
        protected internal override void ProcessConfigurationChange() {
            base.ProcessConfigurationChange();
            SetTopPanelColor();
        }
        
        /// <summary>
        /// When the engine is not synchronised, every cursor field is blanked whatever the flags
        /// say. When it is synchronised and both flags are false, the fields keep their old text.
        /// </summary>
        protected internal virtual void PopulateActiveCursorInfo(bool frameChanged, bool cellChanged) {
            TCell Cell;
            if ((FEditEngine.Synchronised == false)) {
                LineNrEdit.Text = "";
                LinePosEdit.Text = "";
                FilePosEdit.Text = "";
                RecordNrEdit.Text = "";
                FieldPosEdit.Text = "";
                FieldNameEdit.Text = "";
                FieldIndexEdit.Text = "";
                FieldValueEdit.Text = "";
                TableNrEdit.Text = "";
                SeqNameEdit.Text = "";
                ItemIndexEdit.Text = "";
                FieldTextEdit.Text = "";
                FieldHeadingEdit.Text = "";
            }
            else {
                // Any change of frame or cell reloads the fields from the engine's current active
                // cell, and a null cell blanks them all.
                if ((frameChanged || cellChanged)) {
                    Cell = FEditEngine.CursorActiveCell;
                    if ((Cell == null)) {
                        LineNrEdit.Text = "";
                        LinePosEdit.Text = "";
                        FilePosEdit.Text = "";
                        RecordNrEdit.Text = "";
                        FieldPosEdit.Text = "";
                        FieldNameEdit.Text = "";
                        FieldIndexEdit.Text = "";
                        FieldValueEdit.Text = "";
                        TableNrEdit.Text = "";
                        SeqNameEdit.Text = "";
                        ItemIndexEdit.Text = "";
                        FieldTextEdit.Text = "";
                        FieldHeadingEdit.Text = "";
                    }
                    else {
                        FieldPosEdit.Text = Cell.ActiveIndex.ToString();
                        FieldValueEdit.Text = Cell.ValueAsString;
                        // Shows the raw source text of the cell, taken from the engine text at
                        // Cell.FilePos for Cell.TextLength characters. The checked cast throws
                        // OverflowException if FilePos exceeds int.MaxValue, and Substring throws
                        // if the range runs past the end of the text.
                        FieldTextEdit.Text = FEditEngine.Text.Substring(checked((int)(Cell.FilePos)), Cell.TextLength);
                        FieldHeadingEdit.Text = FEditEngine.get_Heading(FEditEngine.CursorActiveColIdx);
                        // Heading rows show their number with an H prefix, so heading row 3 shows
                        // H3, and they leave the table number blank. Other rows show the plain
                        // number and their TableNr.
                        if (Cell.Row.Heading) {
                            RecordNrEdit.Text = ("H" + Cell.Row.Number.ToString());
                            FieldNameEdit.Text = Cell.SequenceItem.Field.Name;
                            FieldIndexEdit.Text = Cell.SequenceItem.Field.Index.ToString();
                            TableNrEdit.Text = "";
                            SeqNameEdit.Text = Cell.SequenceItem.Owner.Name;
                            ItemIndexEdit.Text = Cell.SequenceItem.Index.ToString();
                        }
                        else {
                            RecordNrEdit.Text = Cell.Row.Number.ToString();
                            FieldNameEdit.Text = Cell.SequenceItem.Field.Name;
                            FieldIndexEdit.Text = Cell.SequenceItem.Field.Index.ToString();
                            TableNrEdit.Text = Cell.Row.TableNr.ToString();
                            SeqNameEdit.Text = Cell.SequenceItem.Owner.Name;
                            ItemIndexEdit.Text = Cell.SequenceItem.Index.ToString();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Item order sets the initial selection: index 0 is Selectable. A new frame is selectable,
        /// not active, until its saved state is loaded or it is chosen as the source, so Prepare
        /// neither parses nor generates from it.
        /// </summary>
        public TSourceFrame(global::System.ComponentModel.Component AOwner) : 
                base(AOwner) {
            SourceModeComboBox.ItemsEx.AddItem("Selectable", -1, -1, -1, -1, TSourceMode.smSelectable);
            SourceModeComboBox.ItemsEx.AddItem("Latched", -1, -1, -1, -1, TSourceMode.smLatched);
            SourceModeComboBox.ItemsEx.AddItem("Read Only", -1, -1, -1, -1, TSourceMode.smReadOnly);
            SourceModeComboBox.ItemIndex = 0;
            SourceState = TSourceState.ssSelectable;
        }
        
        /// <summary>
        /// Each attribute is optional, and a missing one leaves the current value unchanged. Mode
        /// is applied before state, and both go through the XML value setters, so unknown text
        /// becomes the selectable value.
        /// </summary>
        public override void LoadFromXml(global::System.Xml.XmlElement config) {
            base.LoadFromXml(config);
            if (config.HasAttribute("TopFlowPanelHeight")) {
                TopFlowPanel.Height = TLayoutConfiguration.XmlValueToInteger(config.GetAttribute("TopFlowPanelHeight"));
            }
            if (config.HasAttribute("SourceMode")) {
                this.SourceModeAsXmlValue = config.GetAttribute("SourceMode");
            }
            if (config.HasAttribute("SourceState")) {
                this.SourceStateAsXmlValue = config.GetAttribute("SourceState");
            }
        }
        
        /// <summary>
        /// Always writes all three attributes, in the form that LoadFromXml reads back.
        /// </summary>
        public override void SaveToXml(global::System.Xml.XmlElement config) {
            base.SaveToXml(config);
            config.SetAttribute("TopFlowPanelHeight", TLayoutConfiguration.IntegerToXmlValue(TopFlowPanel.Height));
            config.SetAttribute("SourceMode", this.SourceModeAsXmlValue);
            config.SetAttribute("SourceState", this.SourceStateAsXmlValue);
        }
        
        /// <summary>
        /// The handler is attached to FEditEngine only after base.Prepare has received
        /// myEditEngine.
        /// </summary>
        public override void Prepare([global::System.Runtime.InteropServices.In] TEditEngine myEditEngine, TBinder myBinder) {
            base.Prepare(myEditEngine, myBinder);
            FEditEngine.SynchronisedChangeEvent += HandleSynchronisedChangeEvent;
        }
        
        /// <summary>
        /// Detaches from FEditEngine before base.Unprepare runs, the reverse of the order in
        /// Prepare.
        /// </summary>
        public override void Unprepare() {
            FEditEngine.SynchronisedChangeEvent -= HandleSynchronisedChangeEvent;
            base.Unprepare();
        }
        
        /// <summary>
        /// Writes go through SetSourceMode, which keeps the combo selection in step.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public TSourceMode SourceMode {
            get {
                return FSourceMode;
            }
            set {
                this.SetSourceMode(value);
            }
        }
        
        /// <summary>
        /// Writes go through SetSourceState, which calls SetActive and recolors the header.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public TSourceState SourceState {
            get {
                return FSourceState;
            }
            set {
                this.SetSourceState(value);
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        public bool Active {
            get {
                return this.GetActive();
            }
        }
        
        /// <summary>
        /// Add and remove are synchronized and combine into FRequestActiveSourceEvent, which
        /// FrameEnter invokes with this frame as the argument.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public event TRequestActiveSourceEvent RequestActiveSourceEvent {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                FRequestActiveSourceEvent = ((TRequestActiveSourceEvent)(global::System.Delegate.Combine(FRequestActiveSourceEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                FRequestActiveSourceEvent = ((TRequestActiveSourceEvent)(global::System.Delegate.Remove(FRequestActiveSourceEvent, value)));
            }
        }
        
        /// <summary>
        /// Add and remove are synchronized and combine into FSourceModeChangeEvent, which the combo
        /// change handler invokes.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public event TSourceModeChangeEvent SourceModeChangeEvent {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                FSourceModeChangeEvent = ((TSourceModeChangeEvent)(global::System.Delegate.Combine(FSourceModeChangeEvent, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                FSourceModeChangeEvent = ((TSourceModeChangeEvent)(global::System.Delegate.Remove(FSourceModeChangeEvent, value)));
            }
        }
    }
}
