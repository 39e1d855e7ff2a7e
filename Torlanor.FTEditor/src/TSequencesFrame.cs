/*
 * Hosts a sequence list frame that fills the client area while the page control stays hidden.
 * Prepare passes the engine and binder down to the list frame and subscribes to the engine's
 * sequence-refresh and field-removed events, which are forwarded to that list frame. Unprepare
 * removes both subscriptions before unpreparing the list frame, and it relies on FEditEngine still
 * holding the engine that Prepare subscribed to. Layout XML stores one flag of the list frame.
 */
namespace Torlanor.FTEditor
{
    using Borland.Delphi;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Borland.Vcl;
    using Torlanor.FieldedText.Units;


    using Torlanor.FTEditor.Units;

    [Borland.Delphi.TUnitName("Torlanor.FTEditor.SequencesFrame")]
    public partial class TSequencesFrame : TEditorFrame
    {
        static TSequencesFrame()
        {
            #pragma warning disable 162
            // Runs the static constructor of the unit class SequencesFrame before this frame type
            // is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Torlanor.FTEditor.Units.SequencesFrame).TypeHandle);
            #pragma warning restore 162
        }

        public TPageControl PageControl;

        public TTabSheet ListTabSheet;

        public TTabSheet TreeTabSheet;

        internal TSequenceListFrame FListFrame;

        internal void HandleRefreshSequencesControlsEvent()
        {
            // When the engine asks for a sequence refresh, the list frame reloads.
            Refresh();
        }

        internal void HandleFieldRemovedEvent(global::Torlanor.FieldedText.TFieldedTextField field)
        {
            // Forwards the removed field to the list frame.
            FListFrame.NotifyFieldRemoved(field);
        }

        protected internal override int GetInitialHeight()
        {
            // Initial height and width are both 150.
            return 150;
        }

        protected internal override int GetInitialWidth()
        {
            return 150;
        }

        public TSequencesFrame(Component AOwner) : base (AOwner)
        {
            PageControl.ActivePage = ListTabSheet;
            // The tabbed page control is hidden; the list frame created next takes the whole
            // client area instead.
            PageControl.Visible = false;
            // Created with this frame as owner and parent, so it is shown inside it.
            FListFrame = new TSequenceListFrame(this);
            FListFrame.Parent = this;
            FListFrame.Align = TAlign.alClient;
        }

        public void Refresh()
        {
            FListFrame.Refresh();
        }

        public override void LoadFromXml(global::System.Xml.XmlElement config)
        {
            bool SequenceItemFieldSelectorSorted = default(bool);
            base.LoadFromXml(config);
            // The attribute is optional; when it is absent, the list frame keeps its current
            // sorting setting.
            if (config.HasAttribute("SequenceItemFieldSelectorSorted"))
            {
                SequenceItemFieldSelectorSorted = TLayoutConfiguration.XmlValueToBoolean(config.GetAttribute("SequenceItemFieldSelectorSorted"));
                FListFrame.SequenceItemFieldSelectorSorted = SequenceItemFieldSelectorSorted;
            }
        }

        public override void SaveToXml(global::System.Xml.XmlElement config)
        {
            base.SaveToXml(config);
            // Always written, so the next load finds the attribute.
            config.SetAttribute("SequenceItemFieldSelectorSorted", TLayoutConfiguration.BooleanToXmlValue(FListFrame.SequenceItemFieldSelectorSorted));
        }

        public override void Prepare([global::System.Runtime.InteropServices.In] TEditEngine myEditEngine, TBinder myBinder)
        {
            base.Prepare(myEditEngine, myBinder);
            // The list frame is prepared before the event subscriptions, so an event raised after
            // this point reaches a ready list frame.
            FListFrame.Prepare(myEditEngine, myBinder);
            FEditEngine.RefreshSequencesControlsEvent += new TMetaRefreshControlsEvent(HandleRefreshSequencesControlsEvent);
            FEditEngine.FieldRemovedEvent += new TFieldRemovedEvent(HandleFieldRemovedEvent);
        }

        public override void Unprepare()
        {
            // Removing a fresh delegate works because delegate equality compares target and
            // method, so this removes the handler added in Prepare.
            FEditEngine.RefreshSequencesControlsEvent -= new TMetaRefreshControlsEvent(HandleRefreshSequencesControlsEvent);
            FEditEngine.FieldRemovedEvent -= new TFieldRemovedEvent(HandleFieldRemovedEvent);
            // Teardown runs in reverse order of Prepare: events are detached first, so none
            // reaches an unprepared list frame.
            FListFrame.Unprepare();
            base.Unprepare();
        }
    }  // class Torlanor.FTEditor.TSequencesFrame - END
}  // namespace Torlanor.FTEditor - END
