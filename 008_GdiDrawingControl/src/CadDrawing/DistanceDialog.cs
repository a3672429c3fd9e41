using System.Windows.Forms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace GdiDrawingControl.CadDrawing
{
    /// <summary>
    /// Asks for the signed distance of a bending point from a segment. Point is the point at that
    /// distance on the perpendicular through the segment's center, on the side that
    /// CDBendingTool.GetDistance counts as positive (left of the direction from Start to End).
    /// </summary>
    public class DistanceDialog : Form
    {
        private readonly LineSegment2 _segment;
        private readonly DoubleTextBox _distance = new DoubleTextBox();

        public DistanceDialog(LineSegment2 segment, double distance)
        {
            _segment = segment;
            Text = CultureData.DistanceDialogTitle;
            PositioningDialogLayout.AddRow(this, CultureData.Distance, _distance, 0);
            PositioningDialogLayout.AddButtons(this, 1);
            _distance.DoubleValue = distance;
        }

        private double Distance => _distance.DoubleValue;

        public Vect2 Point
        {
            get
            {
                Vect2 dir = _segment.End - _segment.Start;
                Vect2 left = Vect2.Normalize(new Vect2(-dir.y, dir.x));
                return _segment.Center + Distance * left;
            }
        }
    }
}
