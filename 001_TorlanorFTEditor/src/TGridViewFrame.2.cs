namespace Torlanor.FTEditor {
    /// <summary>
    /// Source view showing the file as a grid.
    /// </summary>
    public class TGridViewFrame : TSourceFrame {
        public override TTypeId GetTypeId() {
            return TTypeId.ftGridView;
        }

        public override string GetTypeName() {
            return "GridView";
        }

        /// <summary>
        /// Caption carries a space; the type name above does not, so the two are not
        /// interchangeable.
        /// </summary>
        public override string GetTypeCaption() {
            return "Grid View";
        }
    }
}
