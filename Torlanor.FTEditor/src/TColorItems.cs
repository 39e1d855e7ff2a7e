/*
 * Holds the editor's editable colour settings as one entry per colour item, and turns them into a
 * table of resolved colours. Three static tables describe the items, each indexed by casting an id
 * to Byte. Constants gives each item's name, example resolved id and ignore flags. DefaultValues
 * gives each item's default value. Resolvers maps each resolved id to a surface and to the item
 * that feeds it. The static constructor checks once that every row sits at the index of its own
 * id. Each instance keeps its current values in FValues, which is filled by Reset, LoadFromScheme
 * or the Values setter and edited per item through the get_ and set_ accessors. Resolve reads
 * FValues and applies defaults where an item holds either of two marker values.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Torlanor.FTEditor {
    /// <summary>
    /// Per-instance state lives only in FValues; every other table here is static and shared by all
    /// instances.
    /// </summary>
    [TUnitNameAttribute("Torlanor.FTEditor.Colors")]
    public class TColorItems {
        /// <summary>
        /// Sizes FValues, Constants and DefaultValues and bounds every loop over TColorItemId. A
        /// new item needs this count raised and a row at the matching index in both static tables,
        /// or the static constructor throws.
        /// </summary>
        private const Int32 ColorItemCount = 39;
        /// <summary>
        /// Sizes Resolvers and the array that Resolve returns. It equals ColorItemCount, but the
        /// two id orders differ for the record column entries, so an item index cannot be used as a
        /// resolved index.
        /// </summary>
        private const Int32 ResolvedColorCount = 39;

        /// <summary>
        /// Indexed by (Byte)TColorItemId and created at full length. Reset, LoadFromScheme and the
        /// Values setter overwrite its entries in place and never replace the array.
        /// </summary>
        private TColorItemValue[] FValues = new TColorItemValue[ColorItemCount];

        /// <summary>
        /// Fixed description of one item, read through get_Names, get_ExampleResolvedColorIds, the
        /// IgnoreBackgrounds indexer and get_IgnoreFonts.
        /// </summary>
        private struct TColorItemConstant {
            public TColorItemId Id;
            public String Name;
            /// <summary>
            /// Resolved id used to illustrate this item. It is stored rather than computed because
            /// its position can differ from the item's position.
            /// </summary>
            public TResolvedColorId Example;
            /// <summary>
            /// No row in Constants sets this flag, so it stays false for every item.
            /// </summary>
            public Boolean IgnoreBackground;
            /// <summary>
            /// Set true only for the three frame header items; every other row leaves it false.
            /// </summary>
            public Boolean IgnoreFont;
        }

        /// <summary>
        /// Picks how Resolve treats a resolved id. sfGrid rows take their defaults from the already
        /// resolved grid view colours. sfOther rows match no case in the loop in Resolve and are
        /// filled only by its explicit calls.
        /// </summary>
        private enum TSurface : byte { sfText, sfGrid, sfOther };

        private struct TResolver {
            /// <summary>
            /// Must equal this row's index in Resolvers; the static constructor checks this.
            /// </summary>
            public TResolvedColorId Id;
            public TSurface Surface;
            /// <summary>
            /// The link to the source item is by value, not by position. TColorItemId interleaves
            /// the record columns as Mod0, Mod0Alt, Mod1 and so on, while the resolved ids run Mod0
            /// to Mod3 and then the four Alt entries.
            /// </summary>
            public TColorItemId ItemId;
        }

        /// <summary>
        /// Row i must describe TColorItemId i. For example, ciRecordColumnMod0Alt is item 26, but
        /// its Example rcGridRecordColumnMod0Alt is resolved entry 29 because of the different
        /// ordering.
        /// </summary>
        private static readonly TColorItemConstant[] Constants = new TColorItemConstant[ColorItemCount] {
            new TColorItemConstant() {Id = TColorItemId.ciActiveFrameHeader, Name = "Active Frame Header", Example = TResolvedColorId.rcActiveFrameHeader, IgnoreFont = true},
            new TColorItemConstant() {Id = TColorItemId.ciSelectableFrameHeader, Name = "Selectable Frame Header", Example = TResolvedColorId.rcSelectableFrameHeader, IgnoreFont = true},
            new TColorItemConstant() {Id = TColorItemId.ciReadOnlyFrameHeader, Name = "Read Only Frame Header", Example = TResolvedColorId.rcReadOnlyFrameHeader, IgnoreFont = true},
            new TColorItemConstant() {Id = TColorItemId.ciControlOk, Name = "Control Ok", Example = TResolvedColorId.rcControlOk},
            new TColorItemConstant() {Id = TColorItemId.ciControlWarning, Name = "Control Warning", Example = TResolvedColorId.rcControlWarning},
            new TColorItemConstant() {Id = TColorItemId.ciControlError, Name = "Control Error", Example = TResolvedColorId.rcControlError},
            new TColorItemConstant() {Id = TColorItemId.ciTextView, Name = "Text View", Example = TResolvedColorId.rcTextView},
            new TColorItemConstant() {Id = TColorItemId.ciGridView, Name = "Grid View", Example = TResolvedColorId.rcGridView},
            new TColorItemConstant() {Id = TColorItemId.ciFieldNamesRow, Name = "Field Names Marker", Example = TResolvedColorId.rcGridFieldNamesRow},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingRow, Name = "Heading Marker", Example = TResolvedColorId.rcGridHeadingRow},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingRowError, Name = "Heading Error Marker", Example = TResolvedColorId.rcGridHeadingRowError},
            new TColorItemConstant() {Id = TColorItemId.ciNewTableRecordRow, Name = "New Table Marker", Example = TResolvedColorId.rcGridNewTableRecordRow},
            new TColorItemConstant() {Id = TColorItemId.ciNewTableRecordRowAlt, Name = "New Table Alt Marker", Example = TResolvedColorId.rcGridNewTableRecordRowAlt},
            new TColorItemConstant() {Id = TColorItemId.ciNewTableRecordRowError, Name = "New Table Error Marker", Example = TResolvedColorId.rcGridNewTableRecordRowError},
            new TColorItemConstant() {Id = TColorItemId.ciRecordRow, Name = "Record Marker", Example = TResolvedColorId.rcGridRecordRow},
            new TColorItemConstant() {Id = TColorItemId.ciRecordRowAlt, Name = "Record Alt Marker", Example = TResolvedColorId.rcGridRecordRowAlt},
            new TColorItemConstant() {Id = TColorItemId.ciRecordRowError, Name = "Record Error Marker", Example = TResolvedColorId.rcGridRecordRowError},
            new TColorItemConstant() {Id = TColorItemId.ciMouseOverRow, Name = "Mouse Over Heading Marker", Example = TResolvedColorId.rcGridMouseOverRow},
            new TColorItemConstant() {Id = TColorItemId.ciMouseOverRowError, Name = "Mouse Over Heading Error Marker", Example = TResolvedColorId.rcGridMouseOverRowError},
            new TColorItemConstant() {Id = TColorItemId.ciFieldNamesColumn, Name = "Field Names Column", Example = TResolvedColorId.rcGridFieldNamesColumn},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingColumnMod0, Name = "Heading Column Mod 0", Example = TResolvedColorId.rcGridHeadingColumnMod0},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingColumnMod1, Name = "Heading Column Mod 1", Example = TResolvedColorId.rcGridHeadingColumnMod1},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingColumnMod2, Name = "Heading Column Mod 2", Example = TResolvedColorId.rcGridHeadingColumnMod2},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingColumnMod3, Name = "Heading Column Mod 3", Example = TResolvedColorId.rcGridHeadingColumnMod3},
            new TColorItemConstant() {Id = TColorItemId.ciHeadingColumnError, Name = "Heading Column Error", Example = TResolvedColorId.rcGridHeadingColumnError},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod0, Name = "Record Column Mod 0", Example = TResolvedColorId.rcGridRecordColumnMod0},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod0Alt, Name = "Record Column Mod 0 Alt", Example = TResolvedColorId.rcGridRecordColumnMod0Alt},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod1, Name = "Record Column Mod 1", Example = TResolvedColorId.rcGridRecordColumnMod1},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod1Alt, Name = "Record Column Mod 1 Alt", Example = TResolvedColorId.rcGridRecordColumnMod1Alt},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod2, Name = "Record Column Mod 2", Example = TResolvedColorId.rcGridRecordColumnMod2},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod2Alt, Name = "Record Column Mod 2 Alt", Example = TResolvedColorId.rcGridRecordColumnMod2Alt},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod3, Name = "Record Column Mod 3", Example = TResolvedColorId.rcGridRecordColumnMod3},
            new TColorItemConstant() {Id = TColorItemId.ciRecordColumnMod3Alt, Name = "Record Column Mod 3 Alt", Example = TResolvedColorId.rcGridRecordColumnMod3Alt},
            new TColorItemConstant() {Id = TColorItemId.ciRecordCellError, Name = "Record Cell Error", Example = TResolvedColorId.rcGridRecordCellError},
            new TColorItemConstant() {Id = TColorItemId.ciMouseOverCell, Name = "Mouse Over Cell", Example = TResolvedColorId.rcGridMouseOverCell},
            new TColorItemConstant() {Id = TColorItemId.ciMouseOverCellError, Name = "Mouse Over Cell Error", Example = TResolvedColorId.rcGridMouseOverCellError},
            new TColorItemConstant() {Id = TColorItemId.ciFocusedCell, Name = "Focused Cell", Example = TResolvedColorId.rcGridFocusedCell},
            new TColorItemConstant() {Id = TColorItemId.ciFocusedCellError, Name = "Focused Cell Error", Example = TResolvedColorId.rcGridFocusedCellError},
            new TColorItemConstant() {Id = TColorItemId.ciBeyondBoundary, Name = "BeyondBoundary", Example = TResolvedColorId.rcGridBeyondBoundary}
        };

        /// <summary>
        /// Factory values in TColorItemId order, copied into FValues by Reset. Only the three
        /// new-table row items set FontStyles. A Background or Font of 0x20000000 is one of the two
        /// values that Resolve replaces, so items holding it follow the grid view's resolved
        /// colours.
        /// </summary>
        private static readonly TColorItemValue[] DefaultValues = new TColorItemValue[ColorItemCount] {
            new TColorItemValue() {Id = TColorItemId.ciActiveFrameHeader, Background = (TColor)12639424, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciSelectableFrameHeader, Background = unchecked((TColor)0xff00000f), Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciReadOnlyFrameHeader, Background = (TColor)14871797, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciControlOk, Background = (TColor)16777215, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciControlWarning, Background = (TColor)65535, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciControlError, Background = (TColor)255, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciTextView, Background = (TColor)16777215, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciGridView, Background = (TColor)16777215, Font = (TColor)0},
            new TColorItemValue() {Id = TColorItemId.ciFieldNamesRow, Background = unchecked((TColor)0xff00000f), Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingRow, Background = (TColor)10463662, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingRowError, Background = (TColor)10463662, Font = (TColor)255},
            new TColorItemValue() {Id = TColorItemId.ciNewTableRecordRow, Background = (TColor)13620954, Font = (TColor)0x20000000, FontStyles = (TFontStyles)4},
            new TColorItemValue() {Id = TColorItemId.ciNewTableRecordRowAlt, Background = (TColor)12766159, Font = (TColor)0x20000000, FontStyles = (TFontStyles)4},
            new TColorItemValue() {Id = TColorItemId.ciNewTableRecordRowError, Background = (TColor)13159893, Font = (TColor)255, FontStyles = (TFontStyles)4},
            new TColorItemValue() {Id = TColorItemId.ciRecordRow, Background = (TColor)13620954, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordRowAlt, Background = (TColor)12766159, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordRowError, Background = (TColor)13159893, Font = (TColor)255},
            new TColorItemValue() {Id = TColorItemId.ciMouseOverRow, Background = (TColor)10789024, Font = (TColor)16777215},
            new TColorItemValue() {Id = TColorItemId.ciMouseOverRowError, Background = (TColor)10789024, Font = (TColor)255},
            new TColorItemValue() {Id = TColorItemId.ciFieldNamesColumn, Background = unchecked((TColor)0xff00000f), Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingColumnMod0, Background = (TColor)10141374, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingColumnMod1, Background = (TColor)11192506, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingColumnMod2, Background = (TColor)12502683, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingColumnMod3, Background = (TColor)12231884, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciHeadingColumnError, Background = (TColor)255, Font = (TColor)16777215},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod0, Background = (TColor)15400959, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod0Alt, Background = (TColor)14286847, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod1, Background = (TColor)15138803, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod1Alt, Background = (TColor)14286829, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod2, Background = (TColor)16646132, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod2Alt, Background = (TColor)16449507, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod3, Background = (TColor)16446719, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordColumnMod3Alt, Background = (TColor)15919359, Font = (TColor)0x20000000},
            new TColorItemValue() {Id = TColorItemId.ciRecordCellError, Background = (TColor)255, Font = (TColor)16777215},
            new TColorItemValue() {Id = TColorItemId.ciMouseOverCell, Background = (TColor)12632256, Font = (TColor)16777215},
            new TColorItemValue() {Id = TColorItemId.ciMouseOverCellError, Background = (TColor)12632256, Font = (TColor)255},
            new TColorItemValue() {Id = TColorItemId.ciFocusedCell, Background = (TColor)16711680, Font = (TColor)16777215},
            new TColorItemValue() {Id = TColorItemId.ciFocusedCellError, Background = (TColor)16711680, Font = (TColor)255},
            new TColorItemValue() {Id = TColorItemId.ciBeyondBoundary, Background = (TColor)8421504, Font = (TColor)0x20000000}
        };

        /// <summary>
        /// Row i must carry TResolvedColorId i, because Resolve walks the ids and reads
        /// Resolvers[(Byte)id] directly. The first eight rows are sfOther and the remaining 31 are
        /// sfGrid.
        /// </summary>
        private static readonly TResolver[] Resolvers = new TResolver[ResolvedColorCount] {
            new TResolver() {Id = TResolvedColorId.rcActiveFrameHeader, Surface = TSurface.sfOther, ItemId = TColorItemId.ciActiveFrameHeader},
            new TResolver() {Id = TResolvedColorId.rcSelectableFrameHeader, Surface = TSurface.sfOther, ItemId = TColorItemId.ciSelectableFrameHeader},
            new TResolver() {Id = TResolvedColorId.rcReadOnlyFrameHeader, Surface = TSurface.sfOther, ItemId = TColorItemId.ciReadOnlyFrameHeader},
            new TResolver() {Id = TResolvedColorId.rcControlOk, Surface = TSurface.sfOther, ItemId = TColorItemId.ciControlOk},
            new TResolver() {Id = TResolvedColorId.rcControlWarning, Surface = TSurface.sfOther, ItemId = TColorItemId.ciControlWarning},
            new TResolver() {Id = TResolvedColorId.rcControlError, Surface = TSurface.sfOther, ItemId = TColorItemId.ciControlError},
            new TResolver() {Id = TResolvedColorId.rcTextView, Surface = TSurface.sfOther, ItemId = TColorItemId.ciTextView},
            new TResolver() {Id = TResolvedColorId.rcGridView, Surface = TSurface.sfOther, ItemId = TColorItemId.ciGridView},
            new TResolver() {Id = TResolvedColorId.rcGridFieldNamesRow, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciFieldNamesRow},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingRow, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingRow},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingRowError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingRowError},
            new TResolver() {Id = TResolvedColorId.rcGridNewTableRecordRow, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciNewTableRecordRow},
            new TResolver() {Id = TResolvedColorId.rcGridNewTableRecordRowAlt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciNewTableRecordRowAlt},
            new TResolver() {Id = TResolvedColorId.rcGridNewTableRecordRowError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciNewTableRecordRowError},
            new TResolver() {Id = TResolvedColorId.rcGridRecordRow, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordRow},
            new TResolver() {Id = TResolvedColorId.rcGridRecordRowAlt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordRowAlt},
            new TResolver() {Id = TResolvedColorId.rcGridRecordRowError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordRowError},
            new TResolver() {Id = TResolvedColorId.rcGridMouseOverRow, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciMouseOverRow},
            new TResolver() {Id = TResolvedColorId.rcGridMouseOverRowError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciMouseOverRowError},
            new TResolver() {Id = TResolvedColorId.rcGridFieldNamesColumn, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciFieldNamesColumn},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingColumnMod0, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingColumnMod0},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingColumnMod1, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingColumnMod1},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingColumnMod2, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingColumnMod2},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingColumnMod3, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingColumnMod3},
            new TResolver() {Id = TResolvedColorId.rcGridHeadingColumnError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciHeadingColumnError},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod0, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod0},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod1, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod1},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod2, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod2},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod3, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod3},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod0Alt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod0Alt},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod1Alt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod1Alt},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod2Alt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod2Alt},
            new TResolver() {Id = TResolvedColorId.rcGridRecordColumnMod3Alt, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordColumnMod3Alt},
            new TResolver() {Id = TResolvedColorId.rcGridRecordCellError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciRecordCellError},
            new TResolver() {Id = TResolvedColorId.rcGridMouseOverCell, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciMouseOverCell},
            new TResolver() {Id = TResolvedColorId.rcGridMouseOverCellError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciMouseOverCellError},
            new TResolver() {Id = TResolvedColorId.rcGridFocusedCell, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciFocusedCell},
            new TResolver() {Id = TResolvedColorId.rcGridFocusedCellError, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciFocusedCellError},
            new TResolver() {Id = TResolvedColorId.rcGridBeyondBoundary, Surface = TSurface.sfGrid, ItemId = TColorItemId.ciBeyondBoundary}
        };

        /// <summary>
        /// Runs once before the type is first used. Every lookup in the class indexes by (Byte)id
        /// without searching, so a misordered row would silently return another item's data.
        /// Throwing here makes the type fail to initialise instead, and any later use raises
        /// TypeInitializationException.
        /// </summary>
        static TColorItems() {
            for (TColorItemId id = TColorItemId.ciActiveFrameHeader; (Int32)id < ColorItemCount; id++) {
                // The ids come from incrementing from ciActiveFrameHeader, so this passes only if
                // the named members used in DefaultValues have the values 0 to 38, in row order.
                if (id != DefaultValues[(Byte)id].Id) throw new Exception("Color Values our of order");
            }

            for (TColorItemId id = TColorItemId.ciActiveFrameHeader; (Int32)id < ColorItemCount; id++) {
                // Same check for Constants, whose rows must follow exactly the same item order as
                // DefaultValues.
                if (id != Constants[(Byte)id].Id) throw new Exception("Color Constants our of order");
            }

            for (TResolvedColorId id = TResolvedColorId.rcActiveFrameHeader; (Int32)id < ResolvedColorCount; id++) {
                // Resolved ids are checked against Resolvers separately, because their order
                // differs from the item order for the record column entries.
                if (id != Resolvers[(Byte)id].Id) throw new Exception("Surfaces our of order");
            }
        }

        /// <summary>
        /// Restores every item to DefaultValues, copying into the existing FValues array rather
        /// than replacing it.
        /// </summary>
        public void Reset() {
            CopyDefaultValues(ref FValues);
        }

        public void LoadFromScheme(TColorScheme scheme) {
            // Takes the first 39 entries of scheme.Values; Array.Copy throws if that array is null
            // or has fewer entries.
            Array.Copy(scheme.Values, FValues, ColorItemCount);
        }

        public void PrepareForSerialize() {
            // Calls ColorsToStrings on each of the 39 entries in id order; ProcessDeserialize
            // makes the matching StringsToColors pass.
            for (TColorItemId id = TColorItemId.ciActiveFrameHeader; (Int32)id < ColorItemCount; id++) {
                FValues[(Byte)id].ColorsToStrings();
            }
        }

        public void ProcessDeserialize() {
            for (TColorItemId id = TColorItemId.ciActiveFrameHeader; (Int32)id < ColorItemCount; id++) {
                FValues[(Byte)id].StringsToColors();
            }
        }

        /// <summary>
        /// Like the other private accessors below, this does no range check, so an id outside 0 to
        /// 38 throws IndexOutOfRangeException.
        /// </summary>
        private bool GetIgnoreBackgrounds(TColorItemId id) {
            return Constants[(Byte)id].IgnoreBackground;
        }

        private Boolean GetIgnoreFonts(TColorItemId id) {
            return Constants[(Byte)id].IgnoreFont;
        }

        /// <summary>
        /// Returns the stored value, which may still be one of the two marker values that Resolve
        /// replaces.
        /// </summary>
        private TColor GetBackgrounds(TColorItemId id) {
            return FValues[(Byte)id].Background;
        }

        private void SetBackgrounds(TColorItemId id, [In] TColor Value) {
            // Writes only FValues; a table returned earlier by Resolve keeps its old colour until
            // Resolve runs again.
            FValues[(Byte)id].Background = Value;
        }

        private TColor GetFonts(TColorItemId id) {
            return FValues[(Byte)id].Font;
        }

        private void SetFonts(TColorItemId id, [In] TColor Value) {
            FValues[(Byte)id].Font = Value;
        }

        private TFontStyles GetFontStyles(TColorItemId id) {
            return FValues[(Byte)id].FontStyles;
        }

        private void SetFontStyles(TColorItemId id, [In] TFontStyles Value) {
            FValues[(Byte)id].FontStyles = Value;
        }

        /// <summary>
        /// For example, ciRecordColumnMod0Alt (item 26) gives rcGridRecordColumnMod0Alt, which is
        /// resolved entry 29.
        /// </summary>
        private TResolvedColorId GetExampleResolvedColorIds(TColorItemId id) {
            return Constants[(Byte)id].Example;
        }

        /// <summary>
        /// Fills only the resolvedId slot of ResolvedColors from one item. Background and Font are
        /// checked independently, and FontStyles is copied unchanged.
        /// </summary>
        private void ResolveColor(TResolvedColorId resolvedId, TColorItemId itemId, TColor defaultBackgroundColor, TColor defaultFontColor, ref TResolvedColor[] ResolvedColors) {
            TColor color = FValues[(Byte)itemId].Background;
            // If the stored background is 0x1FFFFFFF or 0x20000000, the caller's default is used.
            // For example, ciFieldNamesRow's default Background 0xff00000f matches neither and is
            // kept.
            if ((Int32)color == 0x1FFFFFFF || (Int32)color == 0x20000000) {
                ResolvedColors[(Byte)resolvedId].Background = defaultBackgroundColor;
            } else {
                ResolvedColors[(Byte)resolvedId].Background = color;
            }

            TColor font = FValues[(Byte)itemId].Font;
            // Same rule for the font, so an item can keep its own background and take only the
            // default font. ciHeadingRow does this by default: 10463662 is kept and Font
            // 0x20000000 is replaced.
            if ((Int32)font == 0x1FFFFFFF || (Int32)font == 0x20000000) {
                ResolvedColors[(Byte)resolvedId].Font = defaultFontColor;
            } else {
                ResolvedColors[(Byte)resolvedId].Font = font;
            }
            // Styles have no marker values and are never defaulted.
            ResolvedColors[(Byte)resolvedId].FontStyles = FValues[(Byte)itemId].FontStyles;
        }

        /// <summary>
        /// Builds a fresh 39-entry table on each call. Every slot is written, either by the
        /// explicit calls below or by the sfGrid loop.
        /// </summary>
        public TResolvedColor[] Resolve() {
            TResolvedColor[] result = new TResolvedColor[ResolvedColorCount];

            // The eight sfOther entries are resolved first, with fixed defaults. Every grid entry
            // later reads rcGridView's resolved Background and Font as its own defaults.
            ResolveColor(TResolvedColorId.rcActiveFrameHeader, TColorItemId.ciActiveFrameHeader, unchecked((TColor)0xff00001b), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcSelectableFrameHeader, TColorItemId.ciSelectableFrameHeader, unchecked((TColor)0xff00000f), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcReadOnlyFrameHeader, TColorItemId.ciReadOnlyFrameHeader, unchecked((TColor)0xff00000f), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcControlOk, TColorItemId.ciControlOk, unchecked((TColor)0xff000005), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcControlWarning, TColorItemId.ciControlWarning, unchecked((TColor)0xff000005), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcControlError, TColorItemId.ciControlError, unchecked((TColor)0xff000005), unchecked((TColor)0xff000008), ref result);
            ResolveColor(TResolvedColorId.rcTextView, TColorItemId.ciTextView, unchecked((TColor)0xff000005), unchecked((TColor)0xff000008), ref result);
            // rcGridView must be filled before the loop below, because each sfGrid entry takes its
            // defaults from this slot.
            ResolveColor(TResolvedColorId.rcGridView, TColorItemId.ciGridView, unchecked((TColor)0xff000005), unchecked((TColor)0xff000008), ref result);

            // Walks all 39 resolved ids. sfOther rows match no case and keep what the calls above
            // wrote. Each sfGrid row is fed by the item named in Resolvers, not by the item at the
            // same index; for example, id 29 reads item 26.
            for (TResolvedColorId id = TResolvedColorId.rcActiveFrameHeader; (Int32)id < ResolvedColorCount; id++) {
                switch (Resolvers[(Byte)id].Surface) {
                    case TSurface.sfGrid: ResolveGridColor(id, Resolvers[(Byte)id].ItemId, ref result); break;
                    case TSurface.sfText: ResolveGridColor(id, Resolvers[(Byte)id].ItemId, ref result); break;
                }
            }

            ResolveGridColor(TResolvedColorId.rcGridHeadingRow, TColorItemId.ciHeadingRow, ref result);
            return result;
        }

        /// <summary>
        /// Reads the rcGridView slot of the same table it writes, so it relies on Resolve having
        /// filled that slot already. With default values, ciGridView keeps Background 16777215 and
        /// Font 0, so a grid item whose font is 0x20000000 resolves to font 0.
        /// </summary>
        private void ResolveGridColor(TResolvedColorId resolvedId, TColorItemId itemId, ref TResolvedColor[] ResolvedColors) {
            ResolveColor(resolvedId, itemId, ResolvedColors[(Byte)TResolvedColorId.rcGridView].Background, ResolvedColors[(Byte)TResolvedColorId.rcGridView].Font, ref ResolvedColors);
        }

        /// <summary>
        /// Display name from the shared Constants table; for example, ciFieldNamesRow gives "Field
        /// Names Marker".
        /// </summary>
        private static String GetNames(TColorItemId id) {
            return Constants[(Byte)id].Name;
        }

        /// <summary>
        /// Browsable(false) keeps this out of the designer's property grid. As a public read/write
        /// property without XmlIgnore, it is the member that XmlSerializer reads and writes for the
        /// item values.
        /// </summary>
        [Browsable(false)]
        public TColorItemValue[] Values {
            get {
                // Returns a new array each time, so replacing an entry in it has no effect on
                // FValues until the array is assigned back through the setter.
                TColorItemValue[] dest = new TColorItemValue[ColorItemCount];
                Array.Copy(FValues, dest, ColorItemCount);
                return dest;
            }
            set {
                // The incoming array is cloned before the copy. A null value skips the clone, and
                // Array.Copy then throws ArgumentNullException, leaving FValues unchanged. An
                // array shorter than 39 entries also makes Array.Copy throw.
                if (value != null) value = (TColorItemValue[])value.Clone();
                Array.Copy(value, FValues, ColorItemCount);
            }
        }

        /// <summary>
        /// IndexerName exposes the indexer as a property named IgnoreBackgrounds rather than Item,
        /// and XmlIgnore keeps it out of XML output. It returns false for every item with the
        /// current Constants table.
        /// </summary>
        [IndexerName("IgnoreBackgrounds")]
        [Browsable(false)]
        [XmlIgnore]
        public bool this[TColorItemId id] => GetIgnoreBackgrounds(id);

        /// <summary>
        /// True only for the three frame header items.
        /// </summary>
        public bool get_IgnoreFonts(TColorItemId id) => GetIgnoreFonts(id);

        /// <summary>
        /// Raw stored background; Resolve gives the value with defaults applied.
        /// </summary>
        public TColor get_Backgrounds(TColorItemId id) => GetBackgrounds(id);

        public void set_Backgrounds(TColorItemId id, [In] TColor Value) => SetBackgrounds(id, Value);

        public TColor get_Fonts(TColorItemId id) => GetFonts(id);

        /// <summary>
        /// Like set_Backgrounds, this changes only FValues and not any table already returned by
        /// Resolve.
        /// </summary>
        public void set_Fonts(TColorItemId id, [In] TColor Value) => SetFonts(id, Value);

        public TFontStyles get_FontStyles(TColorItemId id) => GetFontStyles(id);

        public void set_FontStyles(TColorItemId id, [In] TFontStyles Value) => SetFontStyles(id, Value);

        /// <summary>
        /// Gives the resolved slot to preview for an item; its index can differ from the item's own
        /// index.
        /// </summary>
        public TResolvedColorId get_ExampleResolvedColorIds(TColorItemId id) => GetExampleResolvedColorIds(id);

        /// <summary>
        /// Copies the first 39 entries of src into the existing dest array. dest is passed by ref
        /// but never reassigned, so it must already hold at least 39 slots or Array.Copy throws.
        /// </summary>
        public static void CopyValues([In] TColorItemValue[] src, ref TColorItemValue[] dest) => Array.Copy(src, dest, ColorItemCount);

        /// <summary>
        /// Writes DefaultValues into dest; Reset uses it on FValues.
        /// </summary>
        public static void CopyDefaultValues(ref TColorItemValue[] dest) => CopyValues(DefaultValues, ref dest);

        /// <summary>
        /// Needs no instance because names come from the shared Constants table.
        /// </summary>
        public static String get_Names(TColorItemId id) => GetNames(id);
    }
}
