/*
 * Builds a VCL editor layout of panels, splitters, page controls and layoutable frames from a
 * TLayoutConfiguration, and later reads back the sizes those controls have. ConfigureLayout first
 * tears down the previous layout with Clear. It then lets the configuration calculate itself and
 * passes the halves to CreateHalves, which places one or two halves and hands each one to
 * CreateHalf. CreateHalf chooses a single frame, a tabbed page control, or a split built by
 * CreateSplitHalf, CreateVerticalSplit or CreateHorizontalSplit. While building, the code records
 * in FMainExplicitSizeControl, FHalfExplicitSizeControls and FFrameSlotInfos which control's width
 * or height stands for each saved size, and SaveFrameConfigurations turns those records into a
 * TExplicitSizesRec. Every created control is owned by this frame, which is how Clear finds and
 * frees it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using Borland.Delphi;
using Borland.Vcl;

namespace Torlanor.FTEditor;

/// <summary>
/// Host frame whose owned child controls make up the current layout; ConfigureLayout replaces them
/// as a whole, and LayoutableFrames exposes the created frames in creation order.
/// </summary>
public class TLayoutFrame : TFrame
{
    #region ExplicitSizeControlRec Record
    /// <summary>
    /// Says which dimension of a recorded control is saved: esdNone saves -1, esdHorizontal saves
    /// its Width and esdVertical its Height, as CalculateExplicitSize shows.
    /// </summary>
    private enum TExplicitSizeOrientation : byte
    {
        esdNone,
        esdHorizontal,
        esdVertical
    }

    /// <summary>
    /// Pairs a control with the dimension of it that is saved as an explicit size; the default
    /// value (null, esdNone) means nothing is saved.
    /// </summary>
    private struct TExplicitSizeControlRec
    {
        public TWinControl Control;
        public TExplicitSizeOrientation ExplicitSizeOrientation;
    }

    /// <summary>
    /// Per-slot record of the frame placed in that slot and which of its dimensions is saved; Clear
    /// resets every entry to null and esdNone.
    /// </summary>
    private struct TFrameSlotInfo
    {
        public TLayoutableFrame Frame;
        public TExplicitSizeOrientation ExplicitSizeOrientation;
    }

    /// <summary>
    /// Bundles the inputs of CalculateExplicitOrImplicitHeight; Frames is indexed like
    /// typeAndFills, and Splitters holds one fewer entry, splitter i sitting between frames i and
    /// i+1.
    /// </summary>
    private struct AImplicitOrExplicitHeightRec
    {
        public TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills;
        public TLayoutableFrame[] Frames;
        public TSplitter[] Splitters;
    }

    /// <summary>
    /// Width counterpart of AImplicitOrExplicitHeightRec, used by CreateHorizontalSplit.
    /// </summary>
    private struct AExplicitOrImplicitWidthRec
    {
        public TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills;
        public TLayoutableFrame[] Frames;
        public TSplitter[] Splitters;
    }

    /// <summary>
    /// Carries the saved size of the halves splitter; a negative value means none was saved and the
    /// half's implicit size is used instead.
    /// </summary>
    private struct AImplicitOrExplicitSizeRec
    {
        public int explicitSize;
    }

    #endregion
    public TLayoutFrame(Component AOwner) : base(AOwner)
    {
    }

    #region LayoutableFrame Properties
    /// <summary>
    /// Number of frames created since the last Clear, or 0 before any layout has been built.
    /// </summary>
    [Browsable(false)]
    public int LayoutableFrameCount => GetLayoutableFrameCount();

    /// <summary>
    /// Returns frames in creation order; idx must lie in 0..LayoutableFrameCount-1.
    /// </summary>
    [IndexerName("LayoutableFrames")]
    [Browsable(false)]
    public TLayoutableFrame this[int idx]  => GetLayoutableFrames(idx);

    #endregion
    #region Events Implementation
    /// <summary>
    /// Raised once for each frame placed while a layout is built, after the frame has its parent,
    /// together with the XML config for its slot.
    /// </summary>
    [Browsable(false)]
    public event TLayoutableFrameAddEvent AddFrameEvent
    {
        // Combining with a null current value yields just the new handler; removing the last
        // handler leaves the field null.
        add { FAddFrameEvent = Delegate.Combine(FAddFrameEvent, value) as TLayoutableFrameAddEvent; }
        remove { FAddFrameEvent = Delegate.Remove(FAddFrameEvent, value) as TLayoutableFrameAddEvent; }
    }

    /// <summary>
    /// Raised by Clear for each frame of the outgoing layout, newest first, before any control is
    /// freed.
    /// </summary>
    [Browsable(false)]
    public event TLayoutableFrameRemoveEvent RemoveFrameEvent
    {
        add { FRemoveFrameEvent = Delegate.Combine(FRemoveFrameEvent, value) as TLayoutableFrameRemoveEvent; }
        remove { FRemoveFrameEvent = Delegate.Remove(FRemoveFrameEvent, value) as TLayoutableFrameRemoveEvent; }
    }

    #endregion
    #region public Methods
    /// <summary>
    /// Rebuilds the whole layout; frames handed out by an earlier call are freed here and must not
    /// be used afterwards.
    /// </summary>
    public void ConfigureLayout(TLayoutConfiguration layoutConfiguration)
    {
        // Clear also resets every size record, so sizes read after this call describe only the new
        // layout.
        Clear();
        layoutConfiguration.Calculate();

        // A null array makes the lifted comparison false, so a configuration without halves leaves
        // the frame empty.
        if (layoutConfiguration.CalculatedHalfAndFillRecs?.Length > 0)
        {
            // ExplicitSize is the saved size of the halves splitter; a negative value lets the
            // half's implicit size decide.
            CreateHalves(layoutConfiguration.CalculatedHalfAndFillRecs, layoutConfiguration.CalculatedHalvesArrangement, layoutConfiguration.Tabbed,
                layoutConfiguration.ExplicitSize);
        }
    }

    /// <summary>
    /// FrameSlotConfigs must not be null and needs an entry for every slot up to fsBRight. Slots
    /// without a config element or without a frame are skipped.
    /// </summary>
    public void SaveFrameConfigurations(XmlElement[] FrameSlotConfigs, out TLayoutConfiguration.TExplicitSizesRec ExplicitSizes)
    {
        // Array.Clone is shallow: the XmlElement objects are still the caller's, so SaveToXml
        // writes into the elements the caller passed.
        FrameSlotConfigs = (XmlElement[])FrameSlotConfigs?.Clone();
        // Slots are walked by enum value, so FrameSlotConfigs is indexed by (int)slot exactly like
        // FFrameSlotInfos.
        for (TLayoutConfiguration.TFrameSlot slot = TLayoutConfiguration.TFrameSlot.fsALeft; slot <= TLayoutConfiguration.TFrameSlot.fsBRight; slot++)
        {
            if (FrameSlotConfigs[(int)slot] != null && FFrameSlotInfos[(int)slot].Frame != null)
                FFrameSlotInfos[(int)slot].Frame.SaveToXml(FrameSlotConfigs[(int)slot]);
        }

        // Sizes are read from the controls as they are now, so splitter drags made since
        // ConfigureLayout are included.
        ExplicitSizes = GetExplicitSizesRec();
    }
    #endregion
    /// <summary>
    /// Indexed by THalfId from lhNone to lhB.
    /// </summary>
    private readonly TExplicitSizeControlRec[] FHalfExplicitSizeControls = new TExplicitSizeControlRec[3];
    /// <summary>
    /// Indexed by TFrameSlot from fsALeft to fsBRight.
    /// </summary>
    private readonly TFrameSlotInfo[] FFrameSlotInfos = new TFrameSlotInfo[6];

    /// <summary>
    /// Every frame created by CreateLayoutableFrame, in creation order; it grows one element at a
    /// time and Clear sets it to null.
    /// </summary>
    private TLayoutableFrame[] FLayoutableFrames;
    private TLayoutableFrameAddEvent FAddFrameEvent;
    private TLayoutableFrameRemoveEvent FRemoveFrameEvent;
    /// <summary>
    /// The panel beside the halves splitter whose width or height is saved as the main explicit
    /// size; it stays (null, esdNone) for a single half and for tabbed halves.
    /// </summary>
    private TExplicitSizeControlRec FMainExplicitSizeControl;

    #region ConfigureLayout Support
    
    /// <summary>
    /// Fill frames and frames without a saved size (negative) use their implicit height, and all
    /// others use the saved one. Example: Fill false with ExplicitSize 120 gives 120, while
    /// ExplicitSize -1 gives the frame's ImplicitHeight.
    /// </summary>
    private static int CalculateExplicitOrImplicitHeight(in AImplicitOrExplicitHeightRec c, int idx)
    {
        if (c.typeAndFills[idx].Fill || c.typeAndFills[idx].ExplicitSize < 0)
            return c.Frames[idx].ImplicitHeight;
        else
            return c.typeAndFills[idx].ExplicitSize;
    }

    /// <summary>
    /// Turns a recorded orientation into a saved size. control is read only for esdHorizontal and
    /// esdVertical, so a null control goes with esdNone.
    /// </summary>
    private static void CalculateExplicitSize(in TExplicitSizeOrientation orientation, TWinControl control, ref int explicitSize)
    {
        switch (orientation)
        {
            case TExplicitSizeOrientation.esdNone:
                explicitSize = -1;
                break;
            case TExplicitSizeOrientation.esdHorizontal:
                explicitSize = control.Width;
                break;
            case TExplicitSizeOrientation.esdVertical:
                explicitSize = control.Height;
                break;
            default:
                // Reached only for a value outside the three enum members.
                throw new InvalidOperationException("Assertion failure");
        }
    }

    /// <summary>
    /// Example: explicitSize 250 gives 250 whatever implicitSize is, while explicitSize -1 with
    /// implicitSize 300 gives 300.
    /// </summary>
    private static int CalculateImplicitOrExplicitSize(in AImplicitOrExplicitSizeRec c, int implicitSize)
    {
        if (c.explicitSize < 0)
            return implicitSize;
        else
            return c.explicitSize;
    }

    /// <summary>
    /// Width counterpart of CalculateExplicitOrImplicitHeight: Fill or a negative ExplicitSize
    /// gives the frame's ImplicitWidth, and otherwise the saved width is used.
    /// </summary>
    private static int CalculateExplicitOrImplicitWidth(in AExplicitOrImplicitWidthRec c, int idx)
    {
        if (c.typeAndFills[idx].Fill || c.typeAndFills[idx].ExplicitSize < 0)
            return c.Frames[idx].ImplicitWidth;
        else
            return c.typeAndFills[idx].ExplicitSize;
    }

    /// <summary>
    /// Builds one half inside parentControl and reports its implicit width and height, or -1 for
    /// both when the arrangement builds nothing. CreateHalves uses these values to size the panel
    /// around the half.
    /// </summary>
    private void CreateHalf(TLayoutConfiguration.THalf half, TWinControl parentControl, out int implicitWidth, out int implicitHeight)
    {
        switch (half.CalculatedArrangement)
        {
            case TLayoutConfiguration.TArrangement.laNone:
                implicitWidth = -1;
                implicitHeight = -1;
                break;
            case TLayoutConfiguration.TArrangement.laSingle:
            {
                // A single frame fills its half, so its slot reports no saved size.
                var frame = CreateLayoutableFrame(half.CalculatedIdFills[0].FrameTypeId, $"{parentControl.Name}_");

                frame.Align = TAlign.alClient;
                frame.Parent = parentControl;
                // The slot entry lets SaveFrameConfigurations find this frame and write it to XML.
                FFrameSlotInfos[(int)half.CalculatedIdFills[0].Slot].Frame = frame;

                // The delegate is invoked directly, so an AddFrameEvent handler must be attached
                // before a layout is built.
                FAddFrameEvent(this, frame, half.CalculatedIdFills[0].Config);

                implicitWidth = frame.ImplicitWidth;
                implicitHeight = frame.ImplicitHeight;
                break;
            }
            case TLayoutConfiguration.TArrangement.la2Vertical:
            case TLayoutConfiguration.TArrangement.la2Horizontal:
            case TLayoutConfiguration.TArrangement.la3Vertical:
            case TLayoutConfiguration.TArrangement.la3Horizontal:
                // Two- and three-part halves may be tabbed; the mixed arrangements below handle
                // tabbing of their two-frame part inside CreateSplitHalf.
                if (half.CalculatedTabbed)
                    CreateTabbedLayoutableFrames(half.CalculatedIdFills, half.CalculatedArrangement, parentControl, out implicitWidth, out implicitHeight);
                else
                    CreateSplitHalf(half, parentControl, out implicitWidth, out implicitHeight);
                break;
            case TLayoutConfiguration.TArrangement.la2Left1Right:
            case TLayoutConfiguration.TArrangement.la2Top1Bottom:
                CreateSplitHalf(half, parentControl, out implicitWidth, out implicitHeight);
                break;
            default:
                implicitWidth = -1;
                implicitHeight = -1;
                break;
        }
    }

    /// <summary>
    /// Builds non-tabbed splits. For la2Left1Right and la2Top1Bottom, entries 0 and 1 of
    /// CalculatedIdFills form the paired part and entry 2 is the single frame, so that array needs
    /// at least three entries.
    /// </summary>
    private void CreateSplitHalf(TLayoutConfiguration.THalf half, TWinControl parentControl, out int implicitWidth, out int implicitHeight)
    {
        switch (half.CalculatedArrangement)
        {
            case TLayoutConfiguration.TArrangement.la2Vertical:
            case TLayoutConfiguration.TArrangement.la3Vertical:
                CreateVerticalSplit(half.CalculatedIdFills, half.CalculatedArrangement, parentControl, out implicitWidth, out implicitHeight);
                break;
            case TLayoutConfiguration.TArrangement.la2Horizontal:
            case TLayoutConfiguration.TArrangement.la3Horizontal:
                CreateHorizontalSplit(half.CalculatedIdFills, half.CalculatedArrangement, parentControl, out implicitWidth, out implicitHeight);
                break;
            case TLayoutConfiguration.TArrangement.la2Left1Right:
            {
                // The left panel starts at half the parent's width only as a placeholder; its
                // final width is set below once the frames' implicit sizes are known.
                var leftPanel = CreatePanel($"{parentControl.Name}_LeftPanel");

                leftPanel.Parent = parentControl;
                // Left is set before Align because VCL orders controls sharing an alignment by
                // their position, so the splitter placed next lands to the panel's right.
                leftPanel.Left = 0;
                leftPanel.Width = parentControl.Width / 2;
                leftPanel.Align = TAlign.alLeft;

                // Only the first two entries are copied. CreateVerticalSplit may set Fill on index
                // 0 of the array it gets, and working on a copy leaves half.CalculatedIdFills
                // unchanged.
                var idFills = new TLayoutConfiguration.TFrameTypeAndFillRec[2];
                Array.Copy(half.CalculatedIdFills, idFills, 2);

                int implicitLeftWidth;
                int implicitLeftHeight;
                // When the half is tabbed, only the two left frames share a page control; the
                // right frame always stays separate.
                if (half.CalculatedTabbed)
                    CreateTabbedLayoutableFrames(idFills, TLayoutConfiguration.TArrangement.la2Vertical, leftPanel, out implicitLeftWidth, out implicitLeftHeight);
                else
                    CreateVerticalSplit(idFills, TLayoutConfiguration.TArrangement.la2Vertical, leftPanel, out implicitLeftWidth, out implicitLeftHeight);

                var splitter = CreateSplitter($"{parentControl.Name}_Splitter");

                splitter.Left = leftPanel.Left + leftPanel.Width;
                splitter.Align = TAlign.alLeft;
                splitter.Parent = parentControl;

                var right = CreateLayoutableFrame(half.CalculatedIdFills[2].FrameTypeId, $"{parentControl.Name}_Right");
                var rightConfig = half.CalculatedIdFills[2].Config;
                right.Parent = parentControl;
                right.Left = splitter.Left + splitter.Width;
                right.Align = TAlign.alClient;

                int width;
                int explicitWidth;
                // A Fill right frame takes the leftover space. The left panel gets the half's
                // saved width, or its implicit width when none is saved, and the left panel
                // becomes the half's explicit-size control.
                if (half.CalculatedIdFills[2].Fill)
                {
                    // Here explicitWidth only feeds the implicit total; the right frame's actual
                    // width follows the client area.
                    explicitWidth = right.ImplicitWidth;
                    if (half.ExplicitSize >= 0)
                        width = half.ExplicitSize;
                    else
                        width = implicitLeftWidth;
                    leftPanel.Width = width;
                    FHalfExplicitSizeControls[(int)half.Id].Control = leftPanel;
                    FHalfExplicitSizeControls[(int)half.Id].ExplicitSizeOrientation = TExplicitSizeOrientation.esdHorizontal;
                }
                else
                {
                    // A non-Fill right frame keeps a fixed width that is saved per slot, while the
                    // left panel takes the rest of the space.
                    width = implicitLeftWidth;
                    right.Align = TAlign.alRight; // the idea here is to make the splitter appear aligned with the other splitter below it if any

                    if (half.CalculatedIdFills[2].ExplicitSize >= 0)
                        explicitWidth = half.CalculatedIdFills[2].ExplicitSize;
                    else
                        explicitWidth = right.ImplicitWidth;
                    right.Width = explicitWidth;
                    // The right frame's own slot now saves its width, whereas in the Fill branch
                    // the half saves the left panel's width.
                    FFrameSlotInfos[(int)half.CalculatedIdFills[2].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdHorizontal;

                    splitter.Align = TAlign.alRight;
                    leftPanel.Align = TAlign.alClient;
                }

                FFrameSlotInfos[(int)half.CalculatedIdFills[2].Slot].Frame = right;
                FAddFrameEvent(this, right, rightConfig);

                // Example: implicit left width 300 and right ImplicitWidth 200 with Fill and no
                // saved half size gives 300 + 200 = 500. Without Fill and with entry 2
                // ExplicitSize 150 it gives 300 + 150 = 450. The splitter's width is not counted.
                implicitWidth = width + explicitWidth;
                // The two sides sit next to each other, so the taller of them sets the implicit
                // height.
                if (implicitLeftHeight > right.ImplicitHeight)
                    implicitHeight = implicitLeftHeight;
                else
                    implicitHeight = right.ImplicitHeight;
                break;
            }
            // Rotation of la2Left1Right: the two paired frames sit side by side in a top panel and
            // the third frame sits below. Heights add up, and the width is the larger of the two
            // parts.
            case TLayoutConfiguration.TArrangement.la2Top1Bottom:
            {
                var topPanel = CreatePanel($"{parentControl.Name}_TopPanel");

                topPanel.Parent = parentControl;
                topPanel.Top = 0;
                // Half the parent's height is only a placeholder; the final height is set below.
                topPanel.Height = parentControl.Height / 2;
                topPanel.Align = TAlign.alTop;

                // As above, the copy keeps CreateHorizontalSplit's change to Fill away from
                // half.CalculatedIdFills.
                var idFills = new TLayoutConfiguration.TFrameTypeAndFillRec[2];
                Array.Copy(half.CalculatedIdFills, idFills, 2);

                int implicitTopWidth;
                int implicitTopHeight;
                if (half.CalculatedTabbed)
                    CreateTabbedLayoutableFrames(idFills, TLayoutConfiguration.TArrangement.la2Horizontal, topPanel, out implicitTopWidth, out implicitTopHeight);
                else
                    CreateHorizontalSplit(idFills, TLayoutConfiguration.TArrangement.la2Horizontal, topPanel, out implicitTopWidth, out implicitTopHeight);

                var splitter = CreateSplitter($"{parentControl.Name}_Splitter");

                // Top is set before Align so that, among alTop controls, the splitter sits below
                // the top panel.
                splitter.Top = topPanel.Top + topPanel.Height;
                splitter.Align = TAlign.alTop;
                splitter.Parent = parentControl;

                var bottom = CreateLayoutableFrame(half.CalculatedIdFills[2].FrameTypeId, $"{parentControl.Name}_Bottom");
                var bottomConfig = half.CalculatedIdFills[2].Config;
                bottom.Parent = parentControl;
                bottom.Top = splitter.Top + splitter.Height;
                bottom.Align = TAlign.alClient;

                int height;
                int explicitHeight;
                // A Fill bottom frame takes the leftover space, and the top panel's height is
                // saved for the half.
                if (half.CalculatedIdFills[2].Fill)
                {
                    explicitHeight = bottom.ImplicitHeight;
                    if (half.ExplicitSize >= 0)
                        height = half.ExplicitSize;
                    else
                        height = implicitTopHeight;
                    topPanel.Height = height;
                    FHalfExplicitSizeControls[(int)half.Id].Control = topPanel;
                    FHalfExplicitSizeControls[(int)half.Id].ExplicitSizeOrientation = TExplicitSizeOrientation.esdVertical;
                }
                else
                {
                    // A non-Fill bottom frame keeps a fixed height that is saved per slot, while
                    // the top panel fills the rest.
                    height = implicitTopHeight;
                    bottom.Align = TAlign.alBottom; // the idea here is to make the splitter appear aligned with the other splitter to the right

                    if (half.CalculatedIdFills[2].ExplicitSize >= 0)
                        explicitHeight = half.CalculatedIdFills[2].ExplicitSize;
                    else
                        explicitHeight = bottom.ImplicitHeight;
                    bottom.Height = explicitHeight;
                    FFrameSlotInfos[(int)half.CalculatedIdFills[2].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdVertical;

                    splitter.Align = TAlign.alBottom;
                    topPanel.Align = TAlign.alClient;
                }

                FFrameSlotInfos[(int)half.CalculatedIdFills[2].Slot].Frame = bottom;
                FAddFrameEvent(this, bottom, bottomConfig);

                // Example: implicit top height 200 and bottom ImplicitHeight 150 with Fill and a
                // saved half size of 180 gives a 180-pixel top panel and an implicit height of
                // 330. The splitter is not counted.
                implicitHeight = height + explicitHeight;
                if (implicitTopWidth > bottom.ImplicitWidth)
                    implicitWidth = implicitTopWidth;
                else
                    implicitWidth = bottom.ImplicitWidth;
                break;
            }
            default:
                implicitWidth = -1;
                implicitHeight = -1;
                break;
        }
    }

    /// <summary>
    /// Puts one tab per entry in a page control, with tabs on the left for vertical arrangements.
    /// Only one frame shows at a time, so the implicit size is the largest width and height over
    /// all frames, not their sum. A null or empty array gives an empty page control and 0, 0. These
    /// frames save no size.
    /// </summary>
    private void CreateTabbedLayoutableFrames(TLayoutConfiguration.TFrameTypeAndFillRec[] idFills, TLayoutConfiguration.TArrangement arrangement, TWinControl parentControl, out int implicitWidth, out int implicitHeight)
    {
        implicitWidth = 0;
        implicitHeight = 0;

        var pageControl = CreatePageControl($"{parentControl.Name}_PageControl");
        pageControl.Align = TAlign.alClient;
        pageControl.Parent = parentControl;
        if (arrangement == TLayoutConfiguration.TArrangement.la2Vertical || arrangement == TLayoutConfiguration.TArrangement.la3Vertical)
            pageControl.TabPosition = TTabPosition.tpLeft;
        else
            pageControl.TabPosition = TTabPosition.tpTop;

        // The loop runs zero times for a null array, so idFills is never indexed then.
        for (int i = 0; i <= (idFills?.Length ?? 0) - 1; i++)
        {
            var frame = CreateLayoutableFrame(idFills[i].FrameTypeId, $"{parentControl.Name}_");

            // The tab sheet name combines the parent's name with the frame's type name.
            var tabSheet = CreateTabSheet($"{parentControl.Name}_{frame.GetTypeName()}TabSheet");
            tabSheet.Caption = frame.InstanceCaption;
            tabSheet.PageControl = pageControl;

            frame.Parent = tabSheet;
            frame.Align = TAlign.alClient;
            // The slot records the frame for saving, but its orientation stays esdNone as set by
            // Clear.
            FFrameSlotInfos[(int)idFills[i].Slot].Frame = frame;

            FAddFrameEvent(this, frame, idFills[i].Config);

            // Example: frames of 300×200 and 250×400 give an implicit size of 300 by 400.
            if (frame.ImplicitWidth > implicitWidth)
                implicitWidth = frame.ImplicitWidth;
            if (frame.ImplicitHeight > implicitHeight)
                implicitHeight = frame.ImplicitHeight;
        }
    }

    /// <summary>
    /// Stacks frames top to bottom with a splitter between each pair, in two passes. The first pass
    /// places every frame top-aligned at its explicit-or-implicit height. The second walks up from
    /// the last frame: trailing non-Fill frames and their splitters switch to alBottom, the first
    /// Fill frame met becomes alClient, and frames above it stay top-aligned. Frame 0 is made Fill
    /// when no later frame is, which writes into the caller's typeAndFills array.
    /// </summary>
    private void CreateVerticalSplit(TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills, TLayoutConfiguration.TArrangement arrangement, TWinControl parentControl, out int implicitWidth, out int implicitHeight)
    {
        AImplicitOrExplicitHeightRec c = default(AImplicitOrExplicitHeightRec);
        c.typeAndFills = typeAndFills;
        c.Frames = new TLayoutableFrame[typeAndFills.Length];
        // One splitter for each gap between frames; an empty array gets none.
        c.Splitters = new TSplitter[typeAndFills.Length > 0 ? typeAndFills.Length - 1 : 0];

        for (int i = 0; i <= typeAndFills.Length - 1; i++)
        {
            if (i != 0)
            {
                c.Splitters[i - 1] = CreateSplitter($"{parentControl.Name}_Splitter{(i - 1).ToString()}");
                c.Splitters[i - 1].Parent = parentControl;
                // Placing the splitter just below the previous frame before aligning it orders it
                // after that frame among the alTop controls.
                c.Splitters[i - 1].Top = c.Frames[i - 1].Top + c.Frames[i - 1].Height;
                c.Splitters[i - 1].Align = TAlign.alTop;
            }
            {
                c.Frames[i] = CreateLayoutableFrame(typeAndFills[i].FrameTypeId, $"{parentControl.Name}_");
                // Top is likewise set before Align so each frame follows the splitter above it.
                if (i == 0)
                    c.Frames[i].Top = 0;
                else
                    c.Frames[i].Top = c.Splitters[i - 1].Top + c.Splitters[i - 1].Height;
                c.Frames[i].Parent = parentControl;
                c.Frames[i].Align = TAlign.alTop;
                // c already holds frames 0..i at this point, so CalculateExplicitOrImplicitHeight
                // can read frame i's implicit height.
                c.Frames[i].Height = CalculateExplicitOrImplicitHeight(c, i);
            }
        }
        implicitWidth = 0;
        implicitHeight = 0;

        var fillFound = false;
        for (int i = typeAndFills.Length - 1; i >= 0; i--)
        {
            int implicitOrExplicitHeight;
            if (fillFound)
            {
                implicitOrExplicitHeight = CalculateExplicitOrImplicitHeight(c, i);
            }
            else
            {
                // Guarantees one client-aligned frame to take the leftover space: frame 0 becomes
                // Fill when no frame below it was.
                if (i == 0)
                    typeAndFills[i].Fill = true;

                implicitOrExplicitHeight = CalculateExplicitOrImplicitHeight(c, i);
                if (typeAndFills[i].Fill)
                {
                    c.Frames[i].Align = TAlign.alClient;
                    fillFound = true;
                }
                else
                {
                    // Align is cleared so Top can be set freely; re-aligning to alBottom just
                    // above the already bottom-aligned splitter keeps the stack in order. i is at
                    // least 1 here, because frame 0 is always Fill by this point.
                    c.Frames[i].Align = TAlign.alNone;
                    c.Frames[i].Height = implicitOrExplicitHeight;
                    // The last frame has no splitter below it, so it keeps its current Top.
                    if (i < typeAndFills.Length - 1)
                        c.Frames[i].Top = c.Splitters[i].Top - c.Frames[i].Height;
                    c.Frames[i].Align = TAlign.alBottom;
                    // The splitter above this frame moves up against it in the same way, so it
                    // stays between this frame and the one above.
                    c.Splitters[i - 1].Align = TAlign.alNone;
                    c.Splitters[i - 1].Top = c.Frames[i].Top - c.Splitters[i - 1].Height;
                    c.Splitters[i - 1].Align = TAlign.alBottom;
                }
            }

            if (c.Frames[i].ImplicitWidth > implicitWidth)
                implicitWidth = c.Frames[i].ImplicitWidth;

            // Example: three frames, none Fill, ExplicitSize [-1, 100, -1], ImplicitHeight [80,
            // 90, 70]. Frame 2 goes to the bottom at 70, frame 1 goes above it at 100, and frame 0
            // is forced Fill and client-aligned, counting its implicit 80. The total is 250, with
            // splitters excluded.
            implicitHeight += implicitOrExplicitHeight;
            FFrameSlotInfos[(int)typeAndFills[i].Slot].Frame = c.Frames[i];
            // Fill frames record esdNone because their size follows the leftover space; the others
            // save their height.
            if (typeAndFills[i].Fill)
                FFrameSlotInfos[(int)typeAndFills[i].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdNone;
            else
                FFrameSlotInfos[(int)typeAndFills[i].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdVertical;
            // Frames are announced in reverse order, the last one first.
            FAddFrameEvent(this, c.Frames[i], typeAndFills[i].Config);
        }
    }

    /// <summary>
    /// Horizontal counterpart of CreateVerticalSplit: frames are placed left to right, trailing
    /// non-Fill frames become right-aligned, and the first Fill frame from the right becomes
    /// alClient. Widths are summed and the height is the largest ImplicitHeight. Frame 0 may be
    /// made Fill in the caller's array.
    /// </summary>
    private void CreateHorizontalSplit(TLayoutConfiguration.TFrameTypeAndFillRec[] typeAndFills, TLayoutConfiguration.TArrangement arrangement, TWinControl parentControl, out int implicitWidth, out int implicitHeight)
    {
        AExplicitOrImplicitWidthRec c = default(AExplicitOrImplicitWidthRec);
        c.typeAndFills = typeAndFills;
        c.Frames = new TLayoutableFrame[typeAndFills.Length];
        c.Splitters = new TSplitter[typeAndFills.Length > 0 ? typeAndFills.Length - 1 : 0];

        for (int i = 0; i <= typeAndFills.Length - 1; i++)
        {
            if (i != 0)
            {
                c.Splitters[i - 1] = CreateSplitter($"{parentControl.Name}_Splitter{(i - 1).ToString()}");
                c.Splitters[i - 1].Parent = parentControl;
                // The splitter is placed at the previous frame's right edge before being aligned,
                // so it follows that frame among the alLeft controls.
                c.Splitters[i - 1].Left = c.Frames[i - 1].Left + c.Frames[i - 1].Width;
                c.Splitters[i - 1].Align = TAlign.alLeft;
            }
            {
                c.Frames[i] = CreateLayoutableFrame(typeAndFills[i].FrameTypeId, $"{parentControl.Name}_");
                c.Frames[i].Parent = parentControl;
                if (i == 0)
                    c.Frames[i].Left = 0;
                else
                    c.Frames[i].Left = c.Splitters[i - 1].Left + c.Splitters[i - 1].Width;
                c.Frames[i].Align = TAlign.alLeft;
                // c already holds frames 0..i, so this reads frame i's implicit width when no
                // saved width applies.
                c.Frames[i].Width = CalculateExplicitOrImplicitWidth(c, i);
            }
        }
        implicitWidth = 0;
        implicitHeight = 0;

        bool fillFound = false;
        for (int i = typeAndFills.Length - 1; i >= 0; i--)
        {
            int implicitOrExplicitWidth;
            if (fillFound)
            {
                implicitOrExplicitWidth = CalculateExplicitOrImplicitWidth(c, i);
            }
            else
            {
                // As in the vertical case, frame 0 becomes Fill when no frame to its right was.
                if (i == 0)
                    typeAndFills[i].Fill = true;

                implicitOrExplicitWidth = CalculateExplicitOrImplicitWidth(c, i);

                if (typeAndFills[i].Fill)
                {
                    c.Frames[i].Align = TAlign.alClient;
                    fillFound = true;
                }
                else
                {
                    // Align is cleared so Left can be set freely, and the frame is then
                    // right-aligned just left of the splitter already aligned to its right. i is
                    // at least 1 here.
                    c.Frames[i].Align = TAlign.alNone;
                    c.Frames[i].Width = implicitOrExplicitWidth;
                    if (i < typeAndFills.Length - 1)
                        c.Frames[i].Left = c.Splitters[i].Left - c.Frames[i].Width;
                    c.Frames[i].Align = TAlign.alRight;
                    // The splitter to the left of this frame moves against it and is right-aligned
                    // as well.
                    c.Splitters[i - 1].Align = TAlign.alNone;
                    c.Splitters[i - 1].Left = c.Frames[i].Left - c.Splitters[i - 1].Width;
                    c.Splitters[i - 1].Align = TAlign.alRight;
                }
            }

            if (c.Frames[i].ImplicitHeight > implicitHeight)
                implicitHeight = c.Frames[i].ImplicitHeight;

            // Example: two frames, no saved sizes, ImplicitWidth [200, 150], neither Fill. Frame 1
            // is right-aligned at 150 and frame 0 is forced Fill at 200, giving 350 without the
            // splitter.
            implicitWidth += implicitOrExplicitWidth;
            FFrameSlotInfos[(int)typeAndFills[i].Slot].Frame = c.Frames[i];
            // Fill frames save no size; right-aligned and left-aligned non-Fill frames save their
            // width.
            if (typeAndFills[i].Fill)
                FFrameSlotInfos[(int)typeAndFills[i].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdNone;
            else
                FFrameSlotInfos[(int)typeAndFills[i].Slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdHorizontal;
            FAddFrameEvent(this, c.Frames[i], typeAndFills[i].Config);
        }
    }

    /// <summary>
    /// Puts the first two halves on the "Meta" and "Text" tabs of one page control, so halves needs
    /// at least two entries. The implicit sizes are discarded and no main control is recorded, so
    /// Main is saved as -1.
    /// </summary>
    private void CreateTabbedHalves(TLayoutConfiguration.THalfAndFillRec[] halves, TLayoutConfiguration.TArrangement halvesArrangement)
    {
        var pageControl = CreatePageControl("HalvesPageControl");
        pageControl.Align = TAlign.alClient;
        pageControl.Parent = this;

        TTabSheet tabSheet = CreateTabSheet("Half1TabSheet");
        tabSheet.Caption = "Meta";
        tabSheet.PageControl = pageControl;
        CreateHalf(halves[0].Half, tabSheet, out _, out _);

        tabSheet = CreateTabSheet("Half2TabSheet");
        tabSheet.Caption = "Text";
        tabSheet.PageControl = pageControl;
        CreateHalf(halves[1].Half, tabSheet, out _, out _);

        // Any other arrangement keeps the page control's default tab position.
        if (halvesArrangement == TLayoutConfiguration.TArrangement.la2Vertical)
            pageControl.TabPosition = TTabPosition.tpLeft;
    }

    /// <summary>
    /// Places the halves on this frame. Only non-tabbed la2Vertical and la2Horizontal record a main
    /// explicit-size control; laNone and unknown values create nothing.
    /// </summary>
    private void CreateHalves(TLayoutConfiguration.THalfAndFillRec[] halves, TLayoutConfiguration.TArrangement arrangement, bool tabbed, int explicitSize)
    {
        AImplicitOrExplicitSizeRec c = default(AImplicitOrExplicitSizeRec);
        c.explicitSize = explicitSize;

        switch (arrangement)
        {
            case TLayoutConfiguration.TArrangement.laNone:
                break;
            case TLayoutConfiguration.TArrangement.laSingle:
            {
                var panel = CreatePanel("SingleHalfPanel");

                panel.Align = TAlign.alClient;
                panel.Parent = this;

                // A single half fills the whole frame, so its implicit size is not needed.
                CreateHalf(halves[0].Half, panel, out _, out _);
                break;
            }
            case TLayoutConfiguration.TArrangement.la2Vertical:
                if (tabbed)
                {
                    CreateTabbedHalves(halves, arrangement);
                }
                else
                {
                    var topHalfPanel = CreatePanel("TopHalfPanel");

                    topHalfPanel.Parent = this;
                    // Top is set before Align so that, among alTop controls, the splitter added
                    // next sits below this panel.
                    topHalfPanel.Top = 0;
                    topHalfPanel.Align = TAlign.alTop;

                    // Only the height matters in a top/bottom split.
                    CreateHalf(halves[0].Half, topHalfPanel, out _, out int topImplicitHeight);

                    TSplitter splitter = CreateSplitter("HalvesSplitter");
                    splitter.Parent = this;
                    // The splitter goes below the top panel's current height, so it follows the
                    // panel among the alTop controls.
                    splitter.Top = topHalfPanel.Top + topHalfPanel.Height;
                    splitter.Align = TAlign.alTop;

                    TPanel bottomHalfPanel = CreatePanel("BottomHalfPanel");
                    bottomHalfPanel.Parent = this;
                    bottomHalfPanel.Top = splitter.Top + splitter.Height;
                    bottomHalfPanel.Align = TAlign.alClient;

                    CreateHalf(halves[1].Half, bottomHalfPanel, out _, out int bottomImplicitHeight);

                    // Only when the first half fills and the second does not does the second
                    // half's panel get the fixed, saved size. In every other case the first panel
                    // is sized and saved. Example: explicitSize -1 with topImplicitHeight 300
                    // gives a 300-pixel top panel; explicitSize 250 gives 250.
                    if (halves[0].Fill && !halves[1].Fill)
                    {
                        // The bottom panel and the splitter move to the bottom, and the top panel
                        // takes the rest.
                        bottomHalfPanel.Align = TAlign.alBottom;
                        bottomHalfPanel.Height = CalculateImplicitOrExplicitSize(c, bottomImplicitHeight);
                        FMainExplicitSizeControl.Control = bottomHalfPanel;
                        splitter.Align = TAlign.alBottom;
                        topHalfPanel.Align = TAlign.alClient;
                    }
                    else
                    {
                        topHalfPanel.Height = CalculateImplicitOrExplicitSize(c, topImplicitHeight);
                        FMainExplicitSizeControl.Control = topHalfPanel;
                    }
                    // In both branches it is the panel's height that is saved.
                    FMainExplicitSizeControl.ExplicitSizeOrientation = TExplicitSizeOrientation.esdVertical;
                }
                break;
            case TLayoutConfiguration.TArrangement.la2Horizontal:
                if (tabbed)
                {
                    CreateTabbedHalves(halves, arrangement);
                }
                else
                {
                    var leftHalfPanel = CreatePanel("LeftHalfPanel");

                    leftHalfPanel.Parent = this;
                    leftHalfPanel.Left = 0;
                    leftHalfPanel.Align = TAlign.alLeft;

                    // Only the width matters in a left/right split.
                    CreateHalf(halves[0].Half, leftHalfPanel, out int leftImplicitWidth, out _);

                    TSplitter splitter = CreateSplitter("HalvesSplitter");
                    splitter.Parent = this;
                    // Left is set before Align so the splitter follows the left panel among the
                    // alLeft controls.
                    splitter.Left = leftHalfPanel.Left + leftHalfPanel.Width;
                    splitter.Align = TAlign.alLeft;

                    TPanel rightHalfPanel = CreatePanel("RightHalfPanel");
                    rightHalfPanel.Parent = this;
                    rightHalfPanel.Left = splitter.Left + splitter.Width;
                    rightHalfPanel.Align = TAlign.alClient;

                    CreateHalf(halves[1].Half, rightHalfPanel, out int rightImplicitWidth, out _);

                    // Same rule as the vertical case, with widths: the right panel is fixed and
                    // saved only when the left half fills and the right half does not.
                    if (halves[0].Fill && !halves[1].Fill)
                    {
                        rightHalfPanel.Align = TAlign.alRight;
                        rightHalfPanel.Width = CalculateImplicitOrExplicitSize(c, rightImplicitWidth);
                        FMainExplicitSizeControl.Control = rightHalfPanel;
                        splitter.Align = TAlign.alRight;
                        leftHalfPanel.Align = TAlign.alClient;
                    }
                    else
                    {
                        leftHalfPanel.Width = CalculateImplicitOrExplicitSize(c, leftImplicitWidth);
                        FMainExplicitSizeControl.Control = leftHalfPanel;
                    }

                    FMainExplicitSizeControl.ExplicitSizeOrientation = TExplicitSizeOrientation.esdHorizontal;
                }
                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// Builds the saved sizes from the recorded controls' current dimensions; every entry recorded
    /// as esdNone comes out as -1.
    /// </summary>
    private TLayoutConfiguration.TExplicitSizesRec GetExplicitSizesRec()
    {
        var result = new TLayoutConfiguration.TExplicitSizesRec();
        // Called before the Halves and Frames arrays are indexed below.
        result.__Initialize__();
        CalculateExplicitSize(FMainExplicitSizeControl.ExplicitSizeOrientation, FMainExplicitSizeControl.Control, ref result.Main);

        // Walks all three half ids, lhNone included, matching the three entries of
        // FHalfExplicitSizeControls.
        for (TLayoutConfiguration.THalfId halfId = TLayoutConfiguration.THalfId.lhNone; halfId <= TLayoutConfiguration.THalfId.lhB; halfId++)
        {
            CalculateExplicitSize(FHalfExplicitSizeControls[(int)halfId].ExplicitSizeOrientation, FHalfExplicitSizeControls[(int)halfId].Control, ref result.Halves[(int)halfId]);
        }

        for (TLayoutConfiguration.TFrameSlot slot = TLayoutConfiguration.TFrameSlot.fsALeft; slot <= TLayoutConfiguration.TFrameSlot.fsBRight; slot++)
        {
            CalculateExplicitSize(FFrameSlotInfos[(int)slot].ExplicitSizeOrientation, FFrameSlotInfos[(int)slot].Frame, ref result.Frames[(int)slot]);
        }
        return result;
    }

    #region Private Methods
    /// <summary>
    /// 0 when no layout has been built since the last Clear.
    /// </summary>
    private int GetLayoutableFrameCount() => FLayoutableFrames?.Length ?? 0;

    private TLayoutableFrame GetLayoutableFrames(int idx) => FLayoutableFrames[idx];

    /// <summary>
    /// Tears down the layout in three steps: it notifies the handlers, frees the layout controls,
    /// then resets every size record.
    /// </summary>
    private void Clear()
    {
        // Frames are announced newest first, and because freeing comes later, handlers still
        // receive live frames.
        for (int i = (FLayoutableFrames?.Length ?? 0) - 1; i >= 0; i--)
        {
            FRemoveFrameEvent(this, FLayoutableFrames[i]);
        }
        FLayoutableFrames = null;

        bool removedSomething;
        do
        {
            removedSomething = false;
            // Freeing a component removes it from Components and shifts the indices, and a freed
            // parent control can take its children with it. The scan therefore restarts after each
            // free until a full pass frees nothing.
            for (int i = TComponentHelper.get_ComponentCount(this) - 1; i >= 0; i--)
            {
                var component = TComponentHelper.get_Components(this, i);
                // Only the layout's component types are freed; any other component owned by this
                // frame remains.
                if (component is TPanel || component is TSplitter || component is TPageControl || component is TTabSheet || component is TLayoutableFrame)
                {
                    TObjectHelper.Free(component);
                    removedSomething = true;
                    break;
                }
            }
        } while (removedSomething);

        // These resets make GetExplicitSizesRec return -1 for everything until a new layout
        // records controls.
        FMainExplicitSizeControl.Control = null;
        FMainExplicitSizeControl.ExplicitSizeOrientation = TExplicitSizeOrientation.esdNone;

        for (TLayoutConfiguration.THalfId halfId = TLayoutConfiguration.THalfId.lhNone; halfId <= TLayoutConfiguration.THalfId.lhB; halfId++)
        {
            FHalfExplicitSizeControls[(int)halfId].Control = null;
            FHalfExplicitSizeControls[(int)halfId].ExplicitSizeOrientation = TExplicitSizeOrientation.esdNone;
        }

        for (TLayoutConfiguration.TFrameSlot slot = TLayoutConfiguration.TFrameSlot.fsALeft; slot <= TLayoutConfiguration.TFrameSlot.fsBRight; slot++)
        {
            FFrameSlotInfos[(int)slot].Frame = null;
            FFrameSlotInfos[(int)slot].ExplicitSizeOrientation = TExplicitSizeOrientation.esdNone;
        }
    }

    /// <summary>
    /// The panel is owned by this frame so Clear can find it, and it has no caption, border or
    /// bevels so only the controls it hosts show.
    /// </summary>
    private TPanel CreatePanel(string panelName)
    {
        TPanel panel = new TPanel(this);
        panel.Name = panelName;
        panel.Caption = "";
        panel.BorderWidth = 0;
        panel.BevelInner = TBevelCut.bvNone;
        panel.BevelOuter = TBevelCut.bvNone;
        panel.BevelKind = TBevelKind.bkNone;

        return panel;
    }

    /// <summary>
    /// Width and Height are both 4, so the same splitter works when aligned left/right or
    /// top/bottom. rsUpdate resizes the neighbours live during a drag, and turning AutoSnap off
    /// stops a drag below MinSize from hiding the neighbour.
    /// </summary>
    private TSplitter CreateSplitter(string splitterName)
    {
        var result = new TSplitter(this);
        result.Name = splitterName;
        result.Align = TAlign.alNone;
        result.ResizeStyle = TResizeStyle.rsUpdate;
        result.Beveled = true;
        result.Width = 4;
        result.Height = result.Width;
        result.Hint = splitterName;
        result.AutoSnap = false;

        return result;
    }

    /// <summary>
    /// Owned by this frame and only named; callers set its alignment, parent and tab position.
    /// </summary>
    private TPageControl CreatePageControl(string pageControlName)
    {
        TPageControl result = new TPageControl(this);
        result.Name = pageControlName;

        return result;
    }

    /// <summary>
    /// Owned by this frame; callers attach it through its PageControl property.
    /// </summary>
    private TTabSheet CreateTabSheet(string tabSheetName)
    {
        TTabSheet tabSheet = new TTabSheet(this);
        tabSheet.Name = tabSheetName;

        return tabSheet;
    }

    /// <summary>
    /// Creates the frame for a type id, or null for ftNone and unknown ids. Instance numbers 1, 2,
    /// … are tried until CalculateName yields a name no owned component has yet. Every frame created
    /// is appended to FLayoutableFrames.
    /// </summary>
    private TLayoutableFrame CreateLayoutableFrame(TLayoutableFrame.TTypeId id, string namePrefix)
    {
        // Frame instances are owned by this frame, which lets Clear free them and lets
        // FindComponent see their names.
        TLayoutableFrame result = id switch
        {
            TLayoutableFrame.TTypeId.ftNone => null,
            TLayoutableFrame.TTypeId.ftTextView => new TTextViewFrame(this),
            TLayoutableFrame.TTypeId.ftGridView => new TGridViewFrame(this),
            TLayoutableFrame.TTypeId.ftErrors => new TErrorsFrame(this),
            TLayoutableFrame.TTypeId.ftMainProperties => new TMainPropertiesFrame(this),
            TLayoutableFrame.TTypeId.ftFields => new TFieldsFrame(this),
            TLayoutableFrame.TTypeId.ftSequences => new TSequencesFrame(this),
            _ => null,
        };
        if (result != null)
        {
            result.NamePrefix = namePrefix;
            var unique = false;
            int instanceId = 1;
            while (!unique)
            {
                string candidateName = result.CalculateName(instanceId);
                // FindComponent searches only the components owned by this frame, so names need to
                // be unique only within this layout.
                var component = FindComponent(candidateName);
                unique = component == null;
                if (!unique)
                    instanceId++;
                else
                    result.TypeInstance = instanceId;
            }

            int count = FLayoutableFrames?.Length ?? 0;
            // Array.Resize on a null array creates one of the new length, so the first frame after
            // Clear starts a fresh one-element array.
            Array.Resize(ref FLayoutableFrames, count + 1);
            FLayoutableFrames[count] = result;
        }
        return result;
    }
    #endregion

}
