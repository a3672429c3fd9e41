using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.CalculatedObjects
{
    /// <summary>
    /// The outline of a straight segment's profile: the segment offset by the profile width of its
    /// left and right chain sections, closed at the segment's ends. Only the two long edges are
    /// drawn; the ends meet the neighbouring profiles.
    /// </summary>
    public class SegmentProfileViewData
    {
        public SegmentProfileViewData(Segment segment)
        {
            Segment = segment;
            var straight = segment as StraightSegment;
            if (straight == null || segment.LeftChainSection == null || segment.RightChainSection == null)
                return;

            double left = segment.LeftChainSection.Dimensions.ProfileWidth;
            double right = segment.RightChainSection.Dimensions.ProfileWidth;
            // A section without segments has no widths, and a profile without width has no area.
            if (double.IsInfinity(left) || double.IsInfinity(right) || ApproximateComparer.Default.IsZero(left + right))
                return;

            Vect2 start = straight.Start;
            Vect2 end = straight.End;
            Vect2 normal = Vect2.RotateCounterClockwise90(end - start);
            normal.Normalize();

            Contour = new[] { start - normal * right, end - normal * right, end + normal * left, start + normal * left, start - normal * right };
            Mask = new[] { true, false, true, false };
            IsValid = true;
        }

        public Segment Segment { get; private set; }

        public bool IsValid { get; private set; }

        /// <summary>
        /// The outline with its first vertex repeated at the end; null when not valid.
        /// </summary>
        public Vect2[] Contour { get; private set; }

        /// <summary>
        /// One flag per outline edge: whether the edge is drawn.
        /// </summary>
        public bool[] Mask { get; private set; }
    }
}
