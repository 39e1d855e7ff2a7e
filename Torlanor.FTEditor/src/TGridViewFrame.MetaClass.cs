namespace Torlanor.FTEditor {
    /// <summary>
    /// Source view showing the file as a grid.
    /// </summary>
    public partial class TGridViewFrame : TSourceFrame {
        /// <summary>
        /// Class reference of TGridViewFrame; its class methods give the frame type details.
        /// </summary>
        public new class TMetaClass : TLayoutableFrame.TMetaClass {
        public static new readonly TMetaClass Instance = new TMetaClass();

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
}
