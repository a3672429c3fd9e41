/*
 * Helpers for photo calibration: they measure a camera's look-at distance, turn world positions
 * into point pairs by projecting them through a render data, and print point pairs as C#
 * initializer code. The params overload only forwards to the enumerable one, so both return one
 * pair per input position, in input order.
 */
using System.Linq;
using System.Text;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public static class Calibrator17Extensions
    {
        public static double GetLookAtDistance(this PerspectiveCamera cam)
        {
            return Vect3.Distance(cam.LookAtPoint, cam.EyeLocation);
        }
        
        public static PointPair[] ProjectAllToPointPairs(this IRenderData canvasData, System.Collections.Generic.IEnumerable<Vect3> worldPositions)
        {
            return worldPositions.Select(p => PointPair.CreateProjected(p, canvasData)).ToArray();
        }

        public static PointPair[] ProjectAllToPointPairs(this IRenderData canvasData, params Vect3[] worldPositions)
        {
            return ProjectAllToPointPairs(canvasData, (System.Collections.Generic.IEnumerable<Vect3>)worldPositions );
        }

        public static string PrintToCodeString(this System.Collections.Generic.IEnumerable<PointPair> pointPairs)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("new PointPair[] {");
            foreach (var pointPair in pointPairs)
            {
                Vect3 v = pointPair.WorldPosition;
                Vect2 v2 = pointPair.ScreenPosition;
                // World coordinates are printed with two decimals and screen coordinates rounded
                // to whole numbers, so pasting the output back gives pairs only to that precision.
                sb.AppendLine($"    new PointPair(new Vect3({v.x:F2}, {v.y:F2}, {v.z:F2}), new Vect2({v2.x:F0}, {v2.y:F0})),");
            }
            sb.AppendLine("}");

            return sb.ToString();
        }
    }
}
