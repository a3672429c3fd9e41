/*
 * Evaluates a RectangleShape into an unsmoothed four-vertex loop whose placement relative to the
 * origin is chosen by the shape's anchor.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.MathF.Extrusion
{
    public class RectProfileManager : ProfileDefinition<RectangleShape>
    {
        public static readonly RectProfileManager Instance = new RectProfileManager();

        protected override ProfileShape CreateProductObject(RectangleShape parameters)
        {
            double w = parameters.Width, h = parameters.Height;
            double x0, y0;
            // Sets (x0, y0), the bottom-left corner, so that the anchor point lands on the origin.
            // For TopRight with w = 4 and h = 2, this gives x0 = −4 and y0 = −2, and the corners
            // become (−4, −2), (0, −2), (0, 0) and (−4, 0). Any anchor not listed, including a
            // centered one, falls to the default and centers the rectangle.
            switch (parameters.Anchor)
            {
                case AnchorType.BottomLeft: x0 = 0; y0 = 0; break;
                case AnchorType.BottomRight: x0 = -w; y0 = 0; break;
                case AnchorType.TopRight: x0 = -w; y0 = -h; break;
                case AnchorType.TopLeft: x0 = 0; y0 = -h; break;
                case AnchorType.BottomCenter: x0 = -w / 2; y0 = 0; break;
                case AnchorType.CenterRight: x0 = -w; y0 = -h / 2; break;
                default: x0 = -w / 2; y0 = -h / 2; break;
            }
            // Lists the corners bottom-left, bottom-right, top-right and top-left, which is
            // counterclockwise when w and h are positive. No smoothing argument is passed to the
            // Loop.
            return new ProfileShape(new Loop(new[]
            {
                new Vect2(x0, y0), new Vect2(x0 + w, y0), new Vect2(x0 + w, y0 + h), new Vect2(x0, y0 + h)
            }));
        }
    }
}
