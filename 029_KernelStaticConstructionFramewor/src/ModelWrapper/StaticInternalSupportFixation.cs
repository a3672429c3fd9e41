using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// One row of supports across a panel: every member running up the panel gets a support of
    /// this type at Distance from the panel's lower edge.
    /// </summary>
    public class StaticInternalSupportFixation
    {
        private BeamLoadSupportType _type;
        private double _distance;
        private int _rowId;

        public StaticInternalSupportFixation(BeamLoadSupportType type, double distance, int rowId)
        {
            _type = type;
            _distance = distance;
            _rowId = rowId;
        }

        /// <summary>
        /// A row at the height of the highest node above the lowest one; without nodes, at the
        /// lower edge.
        /// </summary>
        public StaticInternalSupportFixation(BeamLoadSupportType type, StaticNode highestNode, StaticNode lowestNode, int rowId)
            : this(type, highestNode == null || lowestNode == null ? 0.0 : highestNode.y - lowestNode.y, rowId)
        {
        }

        public BeamLoadSupportType Type { get { return _type; } set { _type = value; } }
        public double Distance { get { return _distance; } set { _distance = value; } }
        public int RowId { get { return _rowId; } set { _rowId = value; } }
    }
}
