/*
 * Holds an editor layout made of two halves, A and B, each with up to three frames (left, middle,
 * right), and reduces it to the arrangement that is actually shown. Each THalf keeps a stored
 * arrangement, fill flags and explicit sizes, and its setters keep the fill flags consistent. The
 * configuration's Calculate picks the half for each side and calls that half's Calculate. A half
 * skips frames whose type is ftNone and picks a smaller arrangement to match how many frames
 * remain; callers read the results from the Calculated* properties. Load and Save move everything
 * to and from XML attributes and child elements, and Load ends with Check, which normalizes
 * arrangements, fills and sizes.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Torlanor.FTEditor
{
    /// <summary>
    /// The layout has two levels: the configuration places up to two THalf objects beside or above
    /// each other, and each half arranges up to three frames. Slots are numbered across both
    /// halves, A's three then B's three. That is the index order of the arrays passed to
    /// AssignFrameSlotConfigs and AssignExplicitSizes.
    /// </summary>
    [Borland.Delphi.TUnitNameAttribute("Torlanor.FTEditor.LayoutConfiguration")]
    public class TLayoutConfiguration
    {
        /// <summary>
        /// These values serve both as stored choices and as calculated results. SetArrangement
        /// keeps a half's stored value to la3Vertical, la3Horizontal, la2Left1Right or
        /// la2Top1Bottom, and SetHalvesArrangement keeps the configuration's value to la2Vertical
        /// or la2Horizontal. The XML form drops the two-letter prefix, so la2Top1Bottom is written
        /// as 2Top1Bottom.
        /// </summary>
        public enum TArrangement : byte { laNone, laSingle, la2Vertical, la2Horizontal,
                                          la2Left1Right, la2Top1Bottom, la3Vertical, la3Horizontal };

        // halves
        public enum THalfId : byte { lhNone, lhA, lhB };

        // frame slots
        public enum TFrameSlot : byte { fsALeft, fsAMiddle, fsARight, fsBLeft, fsBMiddle, fsBRight };

        /// <summary>
        /// One half of the layout, with three frame positions. The stored fields come from the user
        /// or from XML. The calculated fields are rebuilt by Calculate and describe only frames
        /// whose type is not ftNone, in left, middle, right order.
        /// </summary>
        public class THalf
        {
            /// <summary>
            /// Fixed at construction. It decides which three of the six slot indexes this half
            /// reads in the Assign* methods, and Save writes it as HalfId.
            /// </summary>
            private THalfId FId;                         // not persisted

            /// <summary>
            /// Stored arrangement; once SetArrangement has run it holds a three-frame or a 2+1
            /// value.
            /// </summary>
            private TArrangement FArrangement;
            private bool FTabbed;
            /// <summary>
            /// -1 is both the default and the value XmlValueToInteger returns for unreadable text.
            /// CheckExplicitSize leaves negative values alone and raises 0 to 3 up to 4.
            /// </summary>
            private int FExplicitSize;
            /// <summary>
            /// A frame whose type is ftNone counts as empty, and the calculation skips it.
            /// </summary>
            private TLayoutableFrame.TTypeId FLeftFrameTypeId;
            /// <summary>
            /// The SetXxxFrameFill setters and CheckSufficientFills keep the three fill flags
            /// consistent with each other.
            /// </summary>
            private bool FLeftFrameFill;
            private int FLeftFrameExplicitSize;
            /// <summary>
            /// Derived from FId in the constructor: fsALeft for half A, fsBLeft for any other id.
            /// </summary>
            private TFrameSlot FLeftFrameSlot;           // not persisted
            /// <summary>
            /// Holds the XML element itself; Save appends this same element under the half's
            /// element.
            /// </summary>
            private XmlElement FLeftFrameConfiguration;  // not calculated, does not need to be cloned
            private TLayoutableFrame.TTypeId FMiddleFrameTypeId;
            private bool FMiddleFrameFill;
            private int FMiddleFrameExplicitSize;
            private TFrameSlot FMiddleFrameSlot;         // not persisted
            private XmlElement FMiddleFrameConfiguration;  // not calculated, does not need to be cloned
            private TLayoutableFrame.TTypeId FRightFrameTypeId;
            private bool FRightFrameFill;
            private int FRightFrameExplicitSize;
            private TFrameSlot FRightFrameSlot;          // not persisted
            private XmlElement FRightFrameConfiguration; // not calculated, does not need to be cloned
            /// <summary>
            /// Result of Calculate, reduced to match the number of non-empty frames.
            /// </summary>
            private TArrangement FCalculatedArrangement; // not persisted
            /// <summary>
            /// Has entries only for non-empty frames, in left, middle, right order. It is null when
            /// there are none or before Calculate has run.
            /// </summary>
            private TFrameTypeAndFillRec[] FCalculatedFrameTypeAndFills;  // not persisted
            /// <summary>
            /// True only when the calculated stack has more than one frame and FTabbed is set.
            /// </summary>
            private bool FCalculatedTabbed;              // not persisted

            /// <summary>
            /// Appends one entry by allocating an array one longer, copying the old entries across
            /// and writing the new entry at the end. Starting from null, this produces a
            /// one-element array. The fields are written through the array index because the
            /// entries are structs, so the stored element itself is changed.
            /// </summary>
            private void AddFrameTypeAndFill(TLayoutableFrame.TTypeId frameTypeId, bool fill, int explicitSize, TFrameSlot slot,
                                             XmlElement config)
            {
                TFrameTypeAndFillRec[] updatedFrameTypeAndFills = FCalculatedFrameTypeAndFills;
                int index = updatedFrameTypeAndFills == null ? 0 : updatedFrameTypeAndFills.Length;
                FCalculatedFrameTypeAndFills = new TFrameTypeAndFillRec[index + 1];
                if (updatedFrameTypeAndFills != null) Array.Copy(updatedFrameTypeAndFills, FCalculatedFrameTypeAndFills, updatedFrameTypeAndFills.Length);
                updatedFrameTypeAndFills = FCalculatedFrameTypeAndFills;
                updatedFrameTypeAndFills[index].FrameTypeId = frameTypeId;
                updatedFrameTypeAndFills[index].Fill = fill;
                updatedFrameTypeAndFills[index].ExplicitSize = explicitSize;
                updatedFrameTypeAndFills[index].Slot = slot;
                updatedFrameTypeAndFills[index].Config = config;
            }

            private void CalculateHorizontalVertical()
            {
                // Frames are added in left, middle, right order and empty ones are skipped. For
                // example, left and right set with middle ftNone gives two entries, left then
                // right.
                if (FLeftFrameTypeId != TLayoutableFrame.TTypeId.ftNone)
                    AddFrameTypeAndFill(FLeftFrameTypeId, FLeftFrameFill, FLeftFrameExplicitSize, FLeftFrameSlot, FLeftFrameConfiguration);
                if (FMiddleFrameTypeId != TLayoutableFrame.TTypeId.ftNone)
                    AddFrameTypeAndFill(FMiddleFrameTypeId, FMiddleFrameFill, FMiddleFrameExplicitSize, FMiddleFrameSlot, FMiddleFrameConfiguration);
                if (FRightFrameTypeId != TLayoutableFrame.TTypeId.ftNone)
                    AddFrameTypeAndFill(FRightFrameTypeId, FRightFrameFill, FRightFrameExplicitSize, FRightFrameSlot, FRightFrameConfiguration);

                // Calculate clears the list before calling here, so count is between 0 and 3.
                int count;
                TFrameTypeAndFillRec[] currentFrameTypeAndFills = FCalculatedFrameTypeAndFills;
                count = currentFrameTypeAndFills == null ? 0 : currentFrameTypeAndFills.Length;
                // Only la3Vertical maps to the vertical names; every other arrangement routed here
                // uses the horizontal ones. Example: two non-empty frames give la2Vertical under
                // la3Vertical and la2Horizontal under la3Horizontal.
                if (FArrangement == TArrangement.la3Vertical)
                {
                    switch (count)
                    {
                        case 0: FCalculatedArrangement = TArrangement.laNone; break;
                        case 1: FCalculatedArrangement = TArrangement.laSingle; break;
                        case 2: FCalculatedArrangement = TArrangement.la2Vertical; break;
                        case 3: FCalculatedArrangement = TArrangement.la3Vertical; break;
                        default: FCalculatedArrangement = TArrangement.laNone; break;
                    }
                }
                else
                {
                    switch (count)
                    {
                        case 0: FCalculatedArrangement = TArrangement.laNone; break;
                        case 1: FCalculatedArrangement = TArrangement.laSingle; break;
                        case 2: FCalculatedArrangement = TArrangement.la2Horizontal; break;
                        case 3: FCalculatedArrangement = TArrangement.la3Horizontal; break;
                        default: FCalculatedArrangement = TArrangement.laNone; break;
                    }
                }
                // One frame or none cannot be tabbed, whatever FTabbed says.
                if (count <= 1) FCalculatedTabbed = false;
                else FCalculatedTabbed = FTabbed;
            }

            /// <summary>
            /// Handles the 2+1 layouts, where left and middle form the pair and right is the single
            /// frame. Each count starts at its maximum and drops by one for each empty frame. They
            /// end as the number of pair frames left (0 to 2) and of single frames left (0 or 1).
            /// </summary>
            private void CalculateDoubleSingle()
            {
                int topFrameCount = 2;
                int bottomFrameCount = 1;

                if (FLeftFrameTypeId == TLayoutableFrame.TTypeId.ftNone) topFrameCount--;
                else AddFrameTypeAndFill(LeftFrameTypeId, LeftFrameFill, FLeftFrameExplicitSize, FLeftFrameSlot, FLeftFrameConfiguration);

                if (FMiddleFrameTypeId == TLayoutableFrame.TTypeId.ftNone) topFrameCount--;
                else AddFrameTypeAndFill(MiddleFrameTypeId, MiddleFrameFill, FMiddleFrameExplicitSize, FMiddleFrameSlot, FMiddleFrameConfiguration);

                if (FRightFrameTypeId == TLayoutableFrame.TTypeId.ftNone) bottomFrameCount--;
                else AddFrameTypeAndFill(RightFrameTypeId, RightFrameFill, FRightFrameExplicitSize, FRightFrameSlot, FRightFrameConfiguration);

                // For la2Left1Right with the single frame empty, the pair is stacked: a count of 2
                // gives la2Vertical, 1 gives laSingle and 0 gives laNone. With the single frame
                // present, one pair frame gives la2Horizontal and none gives laSingle. Example:
                // left set, middle ftNone and right set give topFrameCount 1 and bottomFrameCount
                // 1, so la2Horizontal.
                if (FArrangement == TArrangement.la2Left1Right)
                    if (bottomFrameCount == 0)
                    {
                        switch (topFrameCount)
                        {
                            case 0: FCalculatedArrangement = TArrangement.laNone; break;
                            case 1: FCalculatedArrangement = TArrangement.laSingle; break;
                            case 2: FCalculatedArrangement = TArrangement.la2Vertical; break;
                            default: FCalculatedArrangement = TArrangement.laNone; break;
                        }
                    }
                    else
                    {
                        switch (topFrameCount)
                        {
                            case 0: FCalculatedArrangement = TArrangement.laSingle; break;
                            case 1: FCalculatedArrangement = TArrangement.la2Horizontal; break;
                            case 2: FCalculatedArrangement = TArrangement.la2Left1Right; break;
                            default: FCalculatedArrangement = TArrangement.laSingle; break;
                        }
                    }
                else
                    if (bottomFrameCount == 0)
                    switch (topFrameCount)
                    {
                        // For la2Top1Bottom the pair sits side by side, so the directions swap. A
                        // full pair without the single frame gives la2Horizontal, and one pair
                        // frame plus the single gives la2Vertical. Both pair frames plus the
                        // single give la2Top1Bottom.
                        case 0: FCalculatedArrangement = TArrangement.laNone; break;
                        case 1: FCalculatedArrangement = TArrangement.laSingle; break;
                        case 2: FCalculatedArrangement = TArrangement.la2Horizontal; break;
                        default: FCalculatedArrangement = TArrangement.laNone; break;
                    }
                else
                    switch (topFrameCount)
                    {
                        case 0: FCalculatedArrangement = TArrangement.laSingle; break;
                        case 1: FCalculatedArrangement = TArrangement.la2Vertical; break;
                        case 2: FCalculatedArrangement = TArrangement.la2Top1Bottom; break;
                        default: FCalculatedArrangement = TArrangement.laSingle; break;
                    }

                // Tabbing applies only to the pair, so it needs both left and middle to be
                // non-empty.
                if (topFrameCount < 2) FCalculatedTabbed = false;
                else FCalculatedTabbed = FTabbed;
            }

            // helper methods

            private void CheckSufficientFills()
            {
                // Makes sure at least one frame that takes part in filling has its fill flag set,
                // and picks left when none does. In the 2+1 layouts only left and middle take
                // part, because right is the single frame and keeps its own flag. Example:
                // la3Vertical with all three flags false sets FLeftFrameFill to true.
                switch (FArrangement)
                {
                    case TArrangement.laNone:
                        break;
                    case TArrangement.laSingle:
                    case TArrangement.la3Vertical:
                    case TArrangement.la3Horizontal:
                    case TArrangement.la2Vertical:
                    case TArrangement.la2Horizontal:
                        if ((!FLeftFrameFill) && (!FMiddleFrameFill) && (!FRightFrameFill)) FLeftFrameFill = true;
                        break;
                    case TArrangement.la2Left1Right:
                    case TArrangement.la2Top1Bottom:
                        if ((!FLeftFrameFill) && (!FMiddleFrameFill)) FLeftFrameFill = true;
                        break;
                    default:
                        // Reached only for a value outside the enum.
                        System.Diagnostics.Debug.Assert(false);
                        break;
                }
            }

            ////////////////////////
            // constructor

            public THalf(THalfId myId)
            {

                // set non-persisted info
                FId = myId;
                // Any id other than lhA, including lhNone, gets the B slots.
                FLeftFrameSlot = myId == THalfId.lhA ? TFrameSlot.fsALeft : TFrameSlot.fsBLeft;
                FMiddleFrameSlot = myId == THalfId.lhA ? TFrameSlot.fsAMiddle : TFrameSlot.fsBMiddle;
                FRightFrameSlot = myId == THalfId.lhA ? TFrameSlot.fsARight : TFrameSlot.fsBRight;

                // set initial values
                FArrangement = TArrangement.la3Vertical;
                FTabbed = false;
                FExplicitSize = -1;
                // All three frames start empty, so a new half calculates to laNone until frame
                // types are set.
                FLeftFrameTypeId = TLayoutableFrame.TTypeId.ftNone;
                FLeftFrameFill = false;
                FLeftFrameExplicitSize = -1;
                FMiddleFrameTypeId = TLayoutableFrame.TTypeId.ftNone;
                FMiddleFrameFill = false;
                FMiddleFrameExplicitSize = -1;
                FRightFrameTypeId = TLayoutableFrame.TTypeId.ftNone;
                FRightFrameFill = false;
                FRightFrameExplicitSize = -1;

                // initialize calculated items
                FCalculatedArrangement = TArrangement.laNone;
                // Null means there are no calculated frames; Calculate rebuilds it.
                FCalculatedFrameTypeAndFills = null;
                FCalculatedTabbed = false;
            }

            // access to properties
            [Browsable(false)]
            public THalfId Id { get { return FId; } }

            /// <summary>
            /// The setter goes through SetArrangement, so the stored value can differ from the one
            /// assigned; for example, la2Vertical is stored as la3Vertical.
            /// </summary>
            [Browsable(false)]
            public TArrangement Arrangement { get { return FArrangement; } set { SetArrangement(value); } }
            [Browsable(false)]
            public bool Tabbed { get { return FTabbed; } set { FTabbed = value; } }
            /// <summary>
            /// Changed only by AssignExplicitSizes, ResetExplicitSizes, Load and Check.
            /// </summary>
            [Browsable(false)]
            public int ExplicitSize { get { return FExplicitSize; } }

            [Browsable(false)]
            public TLayoutableFrame.TTypeId LeftFrameTypeId { get { return FLeftFrameTypeId; } set { FLeftFrameTypeId = value; } }
            /// <summary>
            /// The setter may change the other fill flags or turn this one back on; see
            /// SetLeftFrameFill.
            /// </summary>
            [Browsable(false)]
            public bool LeftFrameFill { get { return FLeftFrameFill; } set { SetLeftFrameFill(value); } }
            [Browsable(false)]
            public int LeftFrameExplicitSize { get { return FLeftFrameExplicitSize; } }
            /// <summary>
            /// Set by AssignFrameSlotConfigs or Load; it stays null if neither supplied an element.
            /// </summary>
            [Browsable(false)]
            public XmlElement LeftFrameConfiguration { get { return FLeftFrameConfiguration; } }

            [Browsable(false)]
            public TLayoutableFrame.TTypeId MiddleFrameTypeId { get { return FMiddleFrameTypeId; } set { FMiddleFrameTypeId = value; } }
            [Browsable(false)]
            public bool MiddleFrameFill { get { return FMiddleFrameFill; } set { SetMiddleFrameFill(value); } }
            [Browsable(false)]
            public int MiddleFrameExplicitSize { get { return FMiddleFrameExplicitSize; } }
            [Browsable(false)]
            public XmlElement MiddleFrameConfiguration { get { return FMiddleFrameConfiguration; } }

            [Browsable(false)]
            public TLayoutableFrame.TTypeId RightFrameTypeId { get { return FRightFrameTypeId; } set { FRightFrameTypeId = value; } }
            [Browsable(false)]
            public bool RightFrameFill { get { return FRightFrameFill; } set { SetRightFrameFill(value); } }
            [Browsable(false)]
            public int RightFrameExplicitSize { get { return FRightFrameExplicitSize; } }
            [Browsable(false)]
            public XmlElement RightFrameConfiguration { get { return FRightFrameConfiguration; } }

            //////////////////////////
            // calculation methods

            public void Calculate()
            {
                // clear calculated items
                FCalculatedArrangement = TArrangement.laNone;
                // Clearing first matters because both calculation helpers append to
                // FCalculatedFrameTypeAndFills, so a stale list would add to the count.
                FCalculatedFrameTypeAndFills = null;
                FCalculatedTabbed = false;

                switch (FArrangement)
                {
                    case TArrangement.la2Vertical:
                    case TArrangement.la2Horizontal:
                    case TArrangement.la3Vertical:
                    case TArrangement.la3Horizontal:
                        CalculateHorizontalVertical();
                        break;
                    case TArrangement.la2Left1Right:
                    case TArrangement.la2Top1Bottom:
                        CalculateDoubleSingle();
                        break;
                    // these cannot be calculated (laNone cannot be calculated)
                    case TArrangement.laNone:
                    // laNone and laSingle leave the cleared results, so the half calculates to
                    // laNone. SetArrangement converts both to la3Vertical, but Load can store them
                    // directly until Check runs.
                    case TArrangement.laSingle:
                        break;
                    default:
                        break;
                }
            }

            // checks and fixes any invalid explicit sizes
            public void Check()
            {
                SetArrangement(FArrangement);  // forces hidden legacy 2Vert and 2Horz to be converted to 3 frame layout
                CheckSufficientFills();
                // Sizes of 0 to 3 are raised to 4, and negative values keep meaning unset.
                CheckExplicitSize(ref FExplicitSize);
                CheckExplicitSize(ref FLeftFrameExplicitSize);
                CheckExplicitSize(ref FMiddleFrameExplicitSize);
                CheckExplicitSize(ref FRightFrameExplicitSize);
            }

            // read-only access to calculated items
            [Browsable(false)]
            public TArrangement CalculatedArrangement { get { return FCalculatedArrangement; } }
            /// <summary>
            /// The array is returned as is, not copied. The next Calculate replaces it rather than
            /// changing it.
            /// </summary>
            [Browsable(false)]
            public TFrameTypeAndFillRec[] CalculatedIdFills { get { return FCalculatedFrameTypeAndFills; } }
            [Browsable(false)]
            public bool CalculatedTabbed { get { return FCalculatedTabbed; } }

            //////////////////
            // assignment methods

            public void AssignFrameSlotConfigs(XmlElement[] configs)
            {
                // configs is indexed by TFrameSlot and must have all six entries, as
                // GenerateBlankFrameSlotConfigs builds it. Half A takes indexes 0 to 2 and half B
                // takes 3 to 5. The clone copies only the array, so the elements are shared with
                // the caller. A half with id lhNone keeps its current configurations.
                if (configs != null) configs = (XmlElement[])configs.Clone();
                switch (Id)
                {
                    case THalfId.lhA:
                        FLeftFrameConfiguration = configs[(int)(TFrameSlot.fsALeft)];
                        FMiddleFrameConfiguration = configs[(int)(TFrameSlot.fsAMiddle)];
                        FRightFrameConfiguration = configs[(int)(TFrameSlot.fsARight)];
                        break;
                    case THalfId.lhB:
                        FLeftFrameConfiguration = configs[(int)(TFrameSlot.fsBLeft)];
                        FMiddleFrameConfiguration = configs[(int)(TFrameSlot.fsBMiddle)];
                        FRightFrameConfiguration = configs[(int)(TFrameSlot.fsBRight)];
                        break;
                }
            }

            /// <summary>
            /// Takes this half's own size from myExplicitSize and its three frame sizes from the
            /// slot-indexed array, split the same way as in AssignFrameSlotConfigs. The values are
            /// stored as given; the minimum of 4 is applied only by Check or ResetExplicitSizes.
            /// Example: half B with {10, 20, 30, 40, 50, 60} gets 40, 50 and 60.
            /// </summary>
            public void AssignExplicitSizes(int myExplicitSize, int[] frameSlotExplicitSizes)
            {
                if (frameSlotExplicitSizes != null) frameSlotExplicitSizes = (int[])frameSlotExplicitSizes.Clone();
                FExplicitSize = myExplicitSize;
                switch (FId)
                {
                    case THalfId.lhA:
                        FLeftFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsALeft)];
                        FMiddleFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsAMiddle)];
                        FRightFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsARight)];
                        break;
                    case THalfId.lhB:
                        FLeftFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsBLeft)];
                        FMiddleFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsBMiddle)];
                        FRightFrameExplicitSize = frameSlotExplicitSizes[(int)(TFrameSlot.fsBRight)];
                        break;
                    // A half with id lhNone gets -1 for every frame but still takes
                    // myExplicitSize.
                    default:
                        FLeftFrameExplicitSize = -1;
                        FMiddleFrameExplicitSize = -1;
                        FRightFrameExplicitSize = -1;
                        break;
                }
            }

            /// <summary>
            /// Sets every size to -1 and then runs Check, which also normalizes the arrangement and
            /// fill flags again.
            /// </summary>
            public void ResetExplicitSizes()
            {
                FExplicitSize = -1;
                FLeftFrameExplicitSize = -1;
                FMiddleFrameExplicitSize = -1;
                FRightFrameExplicitSize = -1;
                Check();
            }

            ///////////////////
            // persistance methods

            public void Load(XmlElement element)
            {
                // Each attribute overwrites its field only when present, so missing attributes
                // keep the current values, which start as the constructor defaults. Unreadable
                // text becomes laNone, false, -1 or ftNone through the converters. No
                // normalization happens here; the configuration's Load runs Check afterwards.
                if (element.HasAttribute("Arrangement")) FArrangement = XmlValueToArrangement(element.GetAttribute("Arrangement"));
                if (element.HasAttribute("Tabbed")) FTabbed = XmlValueToBoolean(element.GetAttribute("Tabbed"));

                if (element.HasAttribute("ExplicitSize")) FExplicitSize = XmlValueToInteger(element.GetAttribute("ExplicitSize"));

                if (element.HasAttribute("LeftFrameTypeId")) FLeftFrameTypeId = XmlValueToLayoutableFrameTypeId(element.GetAttribute("LeftFrameTypeId"));
                if (element.HasAttribute("LeftFrameFill")) FLeftFrameFill = XmlValueToBoolean(element.GetAttribute("LeftFrameFill"));
                if (element.HasAttribute("LeftFrameExplicitSize")) FLeftFrameExplicitSize = XmlValueToInteger(element.GetAttribute("LeftFrameExplicitSize"));
                // GetElementsByTagName searches all descendants, not only direct children. The
                // first match is stored as the element itself, still part of the loaded document.
                XmlNodeList leftFrameConfigurations = element.GetElementsByTagName("LeftFrameConfiguration");
                if (leftFrameConfigurations.Count > 0)
                {
                    FLeftFrameConfiguration = (XmlElement)leftFrameConfigurations[0];
                }

                if (element.HasAttribute("MiddleFrameTypeId")) FMiddleFrameTypeId = XmlValueToLayoutableFrameTypeId(element.GetAttribute("MiddleFrameTypeId"));
                if (element.HasAttribute("MiddleFrameFill")) FMiddleFrameFill = XmlValueToBoolean(element.GetAttribute("MiddleFrameFill"));
                if (element.HasAttribute("MiddleFrameExplicitSize")) FMiddleFrameExplicitSize = XmlValueToInteger(element.GetAttribute("MiddleFrameExplicitSize"));
                XmlNodeList middleFrameConfigurations = element.GetElementsByTagName("MiddleFrameConfiguration");
                if (middleFrameConfigurations.Count > 0)
                {
                    FMiddleFrameConfiguration = (XmlElement)middleFrameConfigurations[0];
                }

                if (element.HasAttribute("RightFrameTypeId")) FRightFrameTypeId = XmlValueToLayoutableFrameTypeId(element.GetAttribute("RightFrameTypeId"));
                if (element.HasAttribute("RightFrameFill")) FRightFrameFill = XmlValueToBoolean(element.GetAttribute("RightFrameFill"));
                if (element.HasAttribute("RightFrameExplicitSize")) FRightFrameExplicitSize = XmlValueToInteger(element.GetAttribute("RightFrameExplicitSize"));
                XmlNodeList rightFrameConfigurations = element.GetElementsByTagName("RightFrameConfiguration");
                if (rightFrameConfigurations.Count > 0)
                {
                    FRightFrameConfiguration = (XmlElement)rightFrameConfigurations[0];
                }
            }

            /// <summary>
            /// Writes HalfId first so that the configuration's Load can route this element to the
            /// right half. Every value is written as an attribute, even when it equals the default.
            /// Each configuration element is appended as a child only when it is set.
            /// </summary>
            public void Save(XmlElement element)
            {
                element.SetAttribute("HalfId", HalfIdToXmlValue(Id));

                element.SetAttribute("Arrangement", ArrangementToXmlValue(Arrangement));
                element.SetAttribute("Tabbed", BooleanToXmlValue(Tabbed));

                element.SetAttribute("ExplicitSize", IntegerToXmlValue(ExplicitSize));

                element.SetAttribute("LeftFrameTypeId", LayoutableFrameTypeIdToXmlValue(LeftFrameTypeId));
                element.SetAttribute("LeftFrameFill", BooleanToXmlValue(LeftFrameFill));
                element.SetAttribute("LeftFrameExplicitSize", IntegerToXmlValue(LeftFrameExplicitSize));
                // AppendChild receives the stored element itself, so that element becomes a child
                // of this one.
                if (LeftFrameConfiguration != null) element.AppendChild(LeftFrameConfiguration);

                element.SetAttribute("MiddleFrameTypeId", LayoutableFrameTypeIdToXmlValue(MiddleFrameTypeId));
                element.SetAttribute("MiddleFrameFill", BooleanToXmlValue(MiddleFrameFill));
                element.SetAttribute("MiddleFrameExplicitSize", IntegerToXmlValue(MiddleFrameExplicitSize));
                if (MiddleFrameConfiguration != null) element.AppendChild(MiddleFrameConfiguration);

                element.SetAttribute("RightFrameTypeId", LayoutableFrameTypeIdToXmlValue(RightFrameTypeId));
                element.SetAttribute("RightFrameFill", BooleanToXmlValue(RightFrameFill));
                element.SetAttribute("RightFrameExplicitSize", IntegerToXmlValue(RightFrameExplicitSize));
                if (RightFrameConfiguration != null) element.AppendChild(RightFrameConfiguration);
            }

            // static methods

            public static string HalfIdToXmlValue(THalfId value)
            {
                // Drops the two-letter prefix: lhA becomes "A" and lhNone becomes "None".
                return value.ToString().Substring(2);
            }

            public static THalfId XmlValueToHalfId(string value)
            {
                THalfId result;
                try
                {
                    // Puts the prefix back and parses ignoring case, so "a" and "A" both give lhA.
                    // Text that names no member throws ArgumentException, which gives lhNone.
                    result = (THalfId)Enum.Parse(typeof(THalfId), "lh" + value, true);
                }
                catch (ArgumentException)
                {
                    result = THalfId.lhNone;
                }
                return result;
            }


            public static string LayoutableFrameTypeIdToXmlValue(TLayoutableFrame.TTypeId typeId)
            {
                // Uses the same prefix scheme as the other converters, with "ft"; ftNone is
                // written as "None".
                return typeId.ToString().Substring(2);
            }

            public static TLayoutableFrame.TTypeId XmlValueToLayoutableFrameTypeId(string value)
            {
                TLayoutableFrame.TTypeId result;
                try
                {
                    // Unknown names fall back to ftNone, which makes that frame empty in the
                    // calculation.
                    result = (TLayoutableFrame.TTypeId)Enum.Parse(typeof(TLayoutableFrame.TTypeId), "ft" + value, true);
                }
                catch (ArgumentException)
                {
                    result = TLayoutableFrame.TTypeId.ftNone;
                }
                return result;
            }

            public static void CheckExplicitSize(ref int value)
            {
                // Only values from 0 to 3 are raised to 4; negative values and values of 4 or more
                // are kept. Example: 2 becomes 4, and -1 stays -1.
                if (value >= 0 && value < 4) value = 4;
            }


            /// <summary>
            /// Normalizes the stored arrangement. laNone, laSingle and the two-frame values become
            /// three-frame ones by assignment through the Arrangement property. That re-enters this
            /// method with la3Vertical or la3Horizontal, so the fill fix-ups still run. The 2+1
            /// values are kept and only checked for a fill.
            /// </summary>
            private void SetArrangement(TArrangement value)
            {
                switch (value)
                {
                    case TArrangement.laNone:
                    case TArrangement.laSingle:
                        Arrangement = TArrangement.la3Vertical;  // makes sure no restrictions on frames
                        break;
                    case TArrangement.la2Vertical:
                        Arrangement = TArrangement.la3Vertical;
                        break;
                    case TArrangement.la2Horizontal:
                        Arrangement = TArrangement.la3Horizontal;
                        break;
                    case TArrangement.la2Left1Right:
                    case TArrangement.la2Top1Bottom:
                        FArrangement = value;
                        CheckSufficientFills();
                        break;
                    case TArrangement.la3Vertical:
                    case TArrangement.la3Horizontal:
                        FArrangement = value;
                        // Example: with right and left both filling under la3Vertical, only left
                        // keeps filling; right filling alone is kept.
                        if ((FRightFrameFill) && (FLeftFrameFill || FMiddleFrameFill))
                        {
                            FRightFrameFill = false;  // right frame fill is dominated by left or middle on left stacked layouts
                        }
                        CheckSufficientFills();
                        break;
                    default:
                        Arrangement = TArrangement.la3Vertical;  // makes sure no restrictions on frames
                        break;
                }
            }

            /// <summary>
            /// Setting a fill makes it exclusive among the frames that share the stack. Middle is
            /// always cleared, and right is cleared too unless the layout is 2+1, where right is
            /// the separate single frame. Clearing a fill runs CheckSufficientFills, which can turn
            /// left back on: clearing left when it is the only fill under la3Vertical leaves it
            /// true.
            /// </summary>
            private void SetLeftFrameFill(bool value)
            {
                FLeftFrameFill = value;
                if (!FLeftFrameFill)
                    CheckSufficientFills();
                else
                {
                    FMiddleFrameFill = false;

                    switch (FArrangement)
                    {
                        case TArrangement.la2Left1Right:
                        case TArrangement.la2Top1Bottom:
                            break;
                        default:
                            FRightFrameFill = false;
                            break;
                    }
                }
            }

            /// <summary>
            /// Works like SetLeftFrameFill, with middle as the filling frame. Example: under
            /// la3Horizontal with left filling, setting middle to true clears left and right.
            /// Clearing middle when no other frame fills makes left fill instead.
            /// </summary>
            private void SetMiddleFrameFill(bool value)
            {
                FMiddleFrameFill = value;
                if (!FMiddleFrameFill)
                    CheckSufficientFills();
                else
                {
                    FLeftFrameFill = false;

                    switch (FArrangement)
                    {
                        case TArrangement.la2Left1Right:
                        case TArrangement.la2Top1Bottom:
                            break;
                        default:
                            FRightFrameFill = false;
                            break;
                    }
                }
            }

            /// <summary>
            /// In the 2+1 layouts right stands apart from the pair and leaves left and middle
            /// alone; in the other layouts setting it clears both. Clearing it may set left through
            /// CheckSufficientFills.
            /// </summary>
            private void SetRightFrameFill(bool value)
            {
                FRightFrameFill = value;
                if (!FRightFrameFill)
                    CheckSufficientFills();
                else
                {
                    switch (FArrangement)
                    {
                        case TArrangement.la2Left1Right:
                        case TArrangement.la2Top1Bottom:
                            break;
                        default:
                            FLeftFrameFill = false;
                            FMiddleFrameFill = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// One calculated frame entry, copied from one of the three field groups of a THalf. Slot
        /// keeps the frame's position in the six-slot numbering, which the entry's index no longer
        /// shows once empty frames are skipped.
        /// </summary>
        public struct TFrameTypeAndFillRec
        {
            public TLayoutableFrame.TTypeId FrameTypeId;
            public bool Fill;
            public int ExplicitSize;
            public TFrameSlot Slot;                     // not persisted
            public XmlElement Config;  // not calculated, does not need to be cloned
        }

        /// <summary>
        /// Explicit sizes for a whole configuration: Main is the configuration's own size, Halves
        /// is indexed by THalfId and Frames by TFrameSlot. Halves and Frames start null and must be
        /// allocated, for example by __Initialize__, before AssignExplicitSizes reads them.
        /// </summary>
        public struct TExplicitSizesRec
        {
            public int Main;
            public int[] Halves;
            public int[] Frames;

            /// <summary>
            /// Allocates the arrays: Halves indexed by THalfId, Frames by TFrameSlot.
            /// </summary>
            public void __Initialize__()
            {
                // Three entries for lhNone, lhA and lhB, and six for the slots;
                // AssignExplicitSizes never reads the lhNone entry.
                Halves = new int[(int)THalfId.lhB + 1];
                Frames = new int[(int)TFrameSlot.fsBRight + 1];
            }
        }

        /// <summary>
        /// One calculated half entry. Half refers to the configuration's THalf object, and Fill
        /// comes from LeftHalfFill or its opposite.
        /// </summary>
        public struct THalfAndFillRec
        {
            public THalf Half;
            public bool Fill;
        }

        private string FName;
        /// <summary>
        /// Stored arrangement of the two halves. SetHalvesArrangement keeps it to la2Horizontal or
        /// la2Vertical, but Load writes it directly, and it is normalized only when Check runs.
        /// </summary>
        private TArrangement FHalvesArrangement;
        private bool FTabbed;
        /// <summary>
        /// Chooses which half comes first and which second; either id may be lhNone to leave that
        /// side out.
        /// </summary>
        private THalfId FLeftHalfId;
        private THalfId FRightHalfId;
        /// <summary>
        /// Fill flag of the first half; Calculate gives the second half the opposite value.
        /// </summary>
        private bool FLeftHalfFill;
        private int FExplicitSize;
        private THalf FHalfA;
        private THalf FHalfB;
        private TArrangement FCalculatedHalvesArrangement;  // not persisted
        /// <summary>
        /// Null when no half has a non-empty calculated arrangement.
        /// </summary>
        private THalfAndFillRec[] FCalculatedHalfAndFillRecs;    // not persisted

        private static string ArrangementToXmlValue(TArrangement value)
        {
            // Drops the "la" prefix, so la2Left1Right is written as "2Left1Right".
            return value.ToString().Substring(2);
        }

        private static TArrangement XmlValueToArrangement(string value)
        {
            TArrangement result;
            try
            {
                // Parses ignoring case. An unknown name gives laNone, which Check later maps to a
                // valid value through SetHalvesArrangement or THalf.SetArrangement.
                result = (TArrangement)Enum.Parse(typeof(TArrangement), "la" + value, true);
            }
            catch (ArgumentException)
            {
                result = TArrangement.laNone;
            }
            return result;
        }

        /// <summary>
        /// Maps every value onto a two-half arrangement. la2Top1Bottom and la3Vertical give
        /// la2Vertical; laNone, laSingle, la2Left1Right and la3Horizontal give la2Horizontal.
        /// la2Vertical and la2Horizontal pass through the default branch unchanged.
        /// </summary>
        private void SetHalvesArrangement(TArrangement Value)
        {
            switch (Value)
            {
                case TArrangement.laNone:
                case TArrangement.laSingle:
                case TArrangement.la2Left1Right:
                case TArrangement.la3Horizontal:
                    FHalvesArrangement = TArrangement.la2Horizontal;
                    break;
                case TArrangement.la2Top1Bottom:
                case TArrangement.la3Vertical:
                    FHalvesArrangement = TArrangement.la2Vertical;
                    break;
                default:
                    FHalvesArrangement = Value;
                    break;
            }
        }

        /// <summary>
        /// Starts with half A first and half B second, neither half filling and both halves empty,
        /// so Calculate gives laNone until frame types are set.
        /// </summary>
        public TLayoutConfiguration()
            : base()
        {
            FName = "";
            FHalvesArrangement = TArrangement.la2Horizontal;
            FTabbed = false;
            FLeftHalfId = THalfId.lhA;
            FRightHalfId = THalfId.lhB;
            FLeftHalfFill = false;
            FExplicitSize = -1;
            FHalfA = new THalf(THalfId.lhA);
            FHalfB = new THalf(THalfId.lhB);
            FCalculatedHalvesArrangement = TArrangement.laNone;
            FCalculatedHalfAndFillRecs = null;
        }

        // access to properties

        [Browsable(false)]
        public string Name { get { return FName; } set { FName = value; } }
        /// <summary>
        /// The halves are created once and never replaced; LeftHalfId and RightHalfId only choose
        /// where each one is shown.
        /// </summary>
        [Browsable(false)]
        public THalf HalfA { get { return FHalfA; } }
        [Browsable(false)]
        public THalf HalfB { get { return FHalfB; } }
        /// <summary>
        /// Assigning may store a different value; see SetHalvesArrangement.
        /// </summary>
        [Browsable(false)]
        public TArrangement Arrangement { get { return FHalvesArrangement; } set { SetHalvesArrangement(value); } }
        [Browsable(false)]
        public bool Tabbed { get { return FTabbed; } set { FTabbed = value; } }
        [Browsable(false)]
        public THalfId LeftHalfId { get { return FLeftHalfId; } set { FLeftHalfId = value; } }
        [Browsable(false)]
        public THalfId RightHalfId { get { return FRightHalfId; } set { FRightHalfId = value; } }
        [Browsable(false)]
        public bool LeftHalfFill { get { return FLeftHalfFill; } set { FLeftHalfFill = value; } }
        [Browsable(false)]
        public int ExplicitSize { get { return FExplicitSize; } }

        // checks and fixes any invalid values in current configuration
        public void Check()
        {
            // The configuration's own size and arrangement are normalized first, then each half
            // normalizes itself.
            THalf.CheckExplicitSize(ref FExplicitSize);
            // Reassigning through the setter maps any stored value, including one set by Load,
            // onto la2Horizontal or la2Vertical.
            Arrangement = Arrangement;  // check arrangement
            HalfA.Check();
            HalfB.Check();
        }

        // read-only access to calculated items
        [Browsable(false)]
        public TArrangement CalculatedHalvesArrangement
        {
            get { return FCalculatedHalvesArrangement; }
        }

        [Browsable(false)]
        public THalfAndFillRec[] CalculatedHalfAndFillRecs
        {
            // Returned as is; the next Calculate replaces the array rather than changing it.
            get { return FCalculatedHalfAndFillRecs; }
        }

        /////////////////////
        // methods

        // calculate a LayoutConfiguration
        public void Calculate()
        {
            // initialize calculated items
            FCalculatedHalvesArrangement = TArrangement.laNone;
            // The results are rebuilt from scratch and each selected half is recalculated, so
            // callers only need to call this method and then read the results.
            FCalculatedHalfAndFillRecs = null;

            THalf leftHalf;
            // LeftHalfId picks the first half. A half whose own calculation gives laNone is left
            // out entirely.
            switch (LeftHalfId)
            {
                case THalfId.lhNone:
                    leftHalf = null;
                    break;
                case THalfId.lhA:
                    leftHalf = FHalfA;
                    break;
                case THalfId.lhB:
                    leftHalf = FHalfB;
                    break;
                default:
                    leftHalf = null;
                    break;
            }
            if (leftHalf != null)
            {
                leftHalf.Calculate();
                if (leftHalf.CalculatedArrangement != TArrangement.laNone)
                {
                    // The list was cleared above, so nothing is copied and the first half lands at
                    // index 0.
                    THalfAndFillRec[] updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    FCalculatedHalfAndFillRecs = new THalfAndFillRec[1];
                    if (updatedHalfAndFillRecs != null) Array.Copy(updatedHalfAndFillRecs, FCalculatedHalfAndFillRecs, Math.Min(updatedHalfAndFillRecs.Length, 1));
                    updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    updatedHalfAndFillRecs[0].Half = leftHalf;
                    updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    updatedHalfAndFillRecs[0].Fill = LeftHalfFill;
                }
            }

            // The same variable is reused for the second half. If both ids name the same half, it
            // is calculated twice and listed twice, once with each fill value.
            switch (RightHalfId)
            {
                case THalfId.lhNone:
                    leftHalf = null;
                    break;
                case THalfId.lhA:
                    leftHalf = FHalfA;
                    break;
                case THalfId.lhB:
                    leftHalf = FHalfB;
                    break;
            }
            if (leftHalf != null)
            {
                leftHalf.Calculate();
                if (leftHalf.CalculatedArrangement != TArrangement.laNone)
                {
                    THalfAndFillRec[] updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    int index = updatedHalfAndFillRecs== null ? 0 : updatedHalfAndFillRecs.Length;
                    FCalculatedHalfAndFillRecs = new THalfAndFillRec[index + 1];
                    if (updatedHalfAndFillRecs != null) Array.Copy(updatedHalfAndFillRecs, FCalculatedHalfAndFillRecs, updatedHalfAndFillRecs.Length);
                    updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    updatedHalfAndFillRecs[index].Half = leftHalf;
                    updatedHalfAndFillRecs = FCalculatedHalfAndFillRecs;
                    // The second half's fill is the opposite of LeftHalfFill, so when both halves
                    // are listed exactly one of them fills.
                    updatedHalfAndFillRecs[index].Fill = !FLeftHalfFill;
                }
            }

            // Example: if the first half A has frames and the second half B has none, only A is
            // listed, so the count is 1 and the result is laSingle. With both halves listed,
            // la2Vertical is kept and any other stored value gives la2Horizontal.
            switch (this.FCalculatedHalfAndFillRecs == null ? 0 : this.FCalculatedHalfAndFillRecs.Length)
            {
                case 0:
                    FCalculatedHalvesArrangement = TArrangement.laNone;
                    break;
                case 1:
                    FCalculatedHalvesArrangement = TArrangement.laSingle;
                    break;
                case 2:
                    if (FHalvesArrangement == TArrangement.la2Vertical) FCalculatedHalvesArrangement = TArrangement.la2Vertical;
                    else FCalculatedHalvesArrangement = TArrangement.la2Horizontal;
                    break;
                default:
                    FCalculatedHalvesArrangement = TArrangement.laNone;
                    break;
            }
        }

        /// <summary>
        /// Passes the same slot-indexed array of six elements to both halves, and each half takes
        /// its own three entries.
        /// </summary>
        public void AssignFrameSlotConfigs(XmlElement[] configs)
        {
            if (configs != null) configs = (XmlElement[])configs.Clone();
            FHalfA.AssignFrameSlotConfigs(configs);
            FHalfB.AssignFrameSlotConfigs(configs);
        }

        /// <summary>
        /// Halves and Frames must be non-null. Half A reads Halves[1] and half B reads Halves[2],
        /// and both read the shared Frames array. No minimum size is applied here.
        /// </summary>
        public void AssignExplicitSizes(TExplicitSizesRec explicitSizes)
        {
            FExplicitSize = explicitSizes.Main;
            FHalfA.AssignExplicitSizes(explicitSizes.Halves[(int)THalfId.lhA], explicitSizes.Frames);
            FHalfB.AssignExplicitSizes(explicitSizes.Halves[(int)THalfId.lhB], explicitSizes.Frames);
        }

        /// <summary>
        /// Each half's ResetExplicitSizes also runs that half's Check, but the configuration's own
        /// Check is not run.
        /// </summary>
        public void ResetExplicitSizes()
        {
            FExplicitSize = -1;
            FHalfA.ResetExplicitSizes();
            FHalfB.ResetExplicitSizes();
        }

        /// <summary>
        /// Writes the configuration's attributes, then two child elements named Half, A first and B
        /// second, each tagged with its HalfId. The element must belong to a document, because
        /// OwnerDocument creates the children.
        /// </summary>
        public void Save(XmlElement element)
        {
            element.SetAttribute("Name", Name);

            element.SetAttribute("Arrangement", ArrangementToXmlValue(Arrangement));
            element.SetAttribute("Tabbed", BooleanToXmlValue(Tabbed));
            element.SetAttribute("LeftHalfId", THalf.HalfIdToXmlValue(LeftHalfId));
            element.SetAttribute("RightHalfId", THalf.HalfIdToXmlValue(RightHalfId));
            element.SetAttribute("LeftHalfFill", BooleanToXmlValue(LeftHalfFill));

            element.SetAttribute("ExplicitSize", IntegerToXmlValue(ExplicitSize));

            XmlElement elementHalfA = element.OwnerDocument.CreateElement("Half");
            element.AppendChild(elementHalfA);
            HalfA.Save(elementHalfA);
            elementHalfA = element.OwnerDocument.CreateElement("Half");
            element.AppendChild(elementHalfA);
            HalfB.Save(elementHalfA);
        }

        /// <summary>
        /// Attributes overwrite fields only when present. Half elements are found among all
        /// descendants and routed by their HalfId, so their order does not matter. Elements with a
        /// missing or unknown id are ignored, and a second element for the same half is loaded on
        /// top of the first.
        /// </summary>
        public void Load(XmlElement element)
        {
            if (element.HasAttribute("Name")) FName = element.GetAttribute("Name");

            if (element.HasAttribute("Arrangement")) FHalvesArrangement = XmlValueToArrangement(element.GetAttribute("Arrangement"));
            if (element.HasAttribute("Tabbed")) FTabbed = XmlValueToBoolean(element.GetAttribute("Tabbed"));
            if (element.HasAttribute("LeftHalfId")) FLeftHalfId = THalf.XmlValueToHalfId(element.GetAttribute("LeftHalfId"));
            if (element.HasAttribute("RightHalfId")) FRightHalfId = THalf.XmlValueToHalfId(element.GetAttribute("RightHalfId"));
            if (element.HasAttribute("LeftHalfFill")) FLeftHalfFill = XmlValueToBoolean(element.GetAttribute("LeftHalfFill"));
            
            if (element.HasAttribute("ExplicitSize")) FExplicitSize = XmlValueToInteger(element.GetAttribute("ExplicitSize"));

            XmlNodeList halfConfigurations = element.GetElementsByTagName("Half");
            int halfConfigurationCount = halfConfigurations.Count;
            for (int i=0; i<halfConfigurationCount; i++)
            {
                XmlElement halfElement = (XmlElement)halfConfigurations[i];
                if (halfElement.HasAttribute("HalfId"))
                {
                    switch (THalf.XmlValueToHalfId(halfElement.GetAttribute("HalfId")))
                    {
                        case THalfId.lhA:
                            FHalfA.Load(halfElement);
                            break;
                        case THalfId.lhB:
                            FHalfB.Load(halfElement);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Check runs last so that the arrangements, fills and explicit sizes read directly
            // into fields are normalized.
            Check();
        }

        /////////////////
        // static methods

        // integer string conversion functions
        public static string IntegerToXmlValue(int value)
        {
            // The invariant culture keeps the written form independent of the machine's locale.
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Empty, non-numeric or out-of-range text gives -1, the same value used for an unset
        /// explicit size. Example: "12" gives 12, while "abc" and "99999999999" give -1.
        /// </summary>
        public static int XmlValueToInteger(string value)
        {
            int result;
            try
            {
                result = Int32.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                result = -1;
            }
            catch (OverflowException)
            {
                result = -1;
            }
            return result;
        }

        // boolean string conversion functions
        public static string BooleanToXmlValue(bool value)
        {
            // Writes "True" or "False".
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only text equal to "True", ignoring case, gives true; anything else, including empty
        /// text, gives false.
        /// </summary>
        public static bool XmlValueToBoolean(string value)
        {
            return String.Compare(value, Boolean.TrueString, true, System.Globalization.CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// Returns six empty elements in TFrameSlot order: A's left, middle and right, then B's.
        /// They carry the names THalf.Load looks for, and the array is suitable input for
        /// AssignFrameSlotConfigs.
        /// </summary>
        public static XmlElement[] GenerateBlankFrameSlotConfigs(XmlDocument doc)
        {
            XmlElement[] result = new XmlElement[] {
                doc.CreateElement("LeftFrameConfiguration"),
                doc.CreateElement("MiddleFrameConfiguration"),
                doc.CreateElement("RightFrameConfiguration"),
                doc.CreateElement("LeftFrameConfiguration"),
                doc.CreateElement("MiddleFrameConfiguration"),
                doc.CreateElement("RightFrameConfiguration")
            };
            return result;
        }

        /// <summary>
        /// The name depends only on the position within a half, so A and B slots share names; the
        /// enclosing Half element tells them apart.
        /// </summary>
        public static string GetFrameSlotConfigElementName(TFrameSlot slot)
        {
            string result;
            switch (slot)
            {
                case TFrameSlot.fsALeft:
                    result = "LeftFrameConfiguration";
                    break;
                case TFrameSlot.fsAMiddle:
                    result = "MiddleFrameConfiguration";
                    break;
                case TFrameSlot.fsARight:
                    result = "RightFrameConfiguration";
                    break;
                case TFrameSlot.fsBLeft:
                    result = "LeftFrameConfiguration";
                    break;
                case TFrameSlot.fsBMiddle:
                    result = "MiddleFrameConfiguration";
                    break;
                case TFrameSlot.fsBRight:
                    result = "RightFrameConfiguration";
                    break;
                default:
                    result = "";
                    System.Diagnostics.Debug.Assert(false);
                    break;
            }
            return result;
        }
    }
}
