using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching
{
    /// <summary>
    /// A point in the world and where it should appear on the screen (in viewport pixels).
    /// </summary>
    public struct PointPair
    {
        public Vect3 WorldPosition { get; }
        public Vect2 ScreenPosition { get; }

        public PointPair(Vect3 worldPosition, Vect2 screenPosition)
        {
            WorldPosition = worldPosition;
            ScreenPosition = screenPosition;
        }

        /// <summary>
        /// The pair of a world point and where the canvas' camera shows it now.
        /// </summary>
        public static PointPair CreateProjected(Vect3 worldPosition, ICameraCanvas canvas)
        {
            return new PointPair(worldPosition, canvas.ProjectToViewport((Vect3F) worldPosition));
        }
    }
}
