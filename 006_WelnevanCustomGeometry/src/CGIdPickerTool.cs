/*
 * Shows, as the mouse moves, a tooltip with the kind and custom id of the wireframe element under
 * the cursor.
 */
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.CustomGeometry
{
    public class CGIdPickerTool : CustomGeometryTool
    {
        readonly ToolTip _toolTip;

        public CGIdPickerTool(WireframeModel model, CustomGeometryManager mgr) : base(model, mgr)
        {
            _toolTip = new ToolTip();
        }

        protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
        {
            var hit = this.Pick(pMousepos);

            // With nothing picked, the tooltip is left as it was.
            if (hit != null)
            {
                // Elements other than a vertex, edge or face leave the first tooltip line empty.
                var elementType = "";

                if (hit is WireframeVertex)
                {
                    elementType = "Vertex";
                }
                else if (hit is WireframeEdge)
                {
                    elementType = "Edge";
                }
                else if (hit is WireframeFace)
                {
                    elementType = "Face";
                }

                this._toolTip.SetToolTip(this.Control, $"{elementType}\n{hit.CustomId}");
            }

            // Returns true on every move without calling the base handler.
            return true;
        }
    }
}
