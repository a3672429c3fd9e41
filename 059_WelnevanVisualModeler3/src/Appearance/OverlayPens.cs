/*
 * Ready-made overlay pens in widths 1, 2, 3, 5 and 15, each solid and dashed.
 */
namespace Welnevan.VisualModeler3.Appearance
{
    public static class OverlayPens
    {
        /// <summary>
        /// Each getter builds a new OverlayPen on every access, so no instance is shared between
        /// callers.
        /// </summary>
        public static OverlayPen PrimitiveSolid { get { return new OverlayPen(1); } }
        public static OverlayPen ThinSolid { get { return new OverlayPen(5); } }
        public static OverlayPen ThickSolid { get { return new OverlayPen(15); } }

        /// <summary>
        /// Dash variants pass the width a second time as the other constructor argument.
        /// </summary>
        public static OverlayPen PrimitiveDash { get { return new OverlayPen(1, 1); } }
        public static OverlayPen ThinDash { get { return new OverlayPen(5, 5); } }
        public static OverlayPen ThickDash { get { return new OverlayPen(15, 15); } }

        public static OverlayPen TwoPxSolid { get { return new OverlayPen(2); } }
        public static OverlayPen TwoPxDash { get { return new OverlayPen(2, 2); } }

        public static OverlayPen ThreePxSolid { get { return new OverlayPen(3); } }
        public static OverlayPen ThreePxDash { get { return new OverlayPen(3, 3); } }
    }
}
