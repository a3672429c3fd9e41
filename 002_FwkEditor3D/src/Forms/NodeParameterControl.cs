/*
 * Supplies the rows shown for one node: the LabelClass string as given, the node type, and the
 * three HCoords components. Node must be set before FillParameters runs, or no rows appear.
 */
using Framework3D.Geometry;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The parameters of the selected node: its structural class, its type and its coordinates.
    /// </summary>
    public class NodeParameterControl : ParameterControl
    {
        public NodeParameterControl(MainForm mainForm)
            : base(mainForm)
        {
        }

        public string LabelClass { get; set; }

        public HydroWireframeVertex Node { get; set; }

        protected override void FillParameters()
        {
            if (Node == null)
            {
                return;
            }
            AddParameter("Class", LabelClass);
            AddParameter("Node", Node.NodeTypeName);
            // "0.#" keeps at most one decimal and drops it when it is zero. For example, 1234.56
            // shows as "1234.6" and 1200 shows as "1200".
            AddParameter("X", Node.HCoords.x.ToString("0.#"));
            AddParameter("Y", Node.HCoords.y.ToString("0.#"));
            AddParameter("Z", Node.HCoords.z.ToString("0.#"));
        }
    }
}
