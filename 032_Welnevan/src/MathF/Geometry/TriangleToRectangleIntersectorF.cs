/*
 * Tests whether a 2D triangle and an axis-aligned rectangle overlap, using the separating axis
 * test with both shapes placed in the z = 0 plane. The rectangle's corners are lifted to 3D once,
 * at construction. Overlap projects both shapes onto a set of candidate axes and reports overlap
 * only if their intervals intersect on every axis.
 */
namespace Welnevan.MathF.Geometry
{
    using System;
    using System.Collections.Generic;

    using Welnevan.MathF.LinearAlgebra;
    using System.Linq;


    public class TriangleToRectangleIntersectorF
    {
        /// <summary>
        /// This field is not readonly because it is passed by ref to DoesIntersect.
        /// </summary>
        private ApproximateComparerF _apx;

        private readonly Vect3F[] _aabbCorners;

        public TriangleToRectangleIntersectorF(AABB2F aabb)
            : this(aabb, ref ApproximateComparerF.Default)
        { }

        public TriangleToRectangleIntersectorF(AABB2F aabb, ref ApproximateComparerF apx)
        {
            _aabbCorners = aabb.Corners.Select(v => v.ToVect3F()).ToArray();
            _apx = apx;
        }

        public bool Overlap(Triangle2F t)
        {
            // Triangle edges, lifted to 3D with z = 0, so they can be crossed with the unit axes.
            var f0 = new Vect3F(t.B - t.A, 0F);
            var f1 = new Vect3F(t.C - t.B, 0F);
            var f2 = new Vect3F(t.A - t.C, 0F);

            // The && chain stops at the first axis whose intervals do not intersect, and the
            // method then returns false.
            if (OverlapOnAxis(t, Vect3F.UnitX) &&
                OverlapOnAxis(t, Vect3F.UnitY) &&
                OverlapOnAxis(t, Vect3F.UnitZ) &&
                OverlapOnAxis(t, f0.Cross(f1)) &&
                OverlapOnAxis(t, Vect3F.UnitX.Cross(f0)) &&
                OverlapOnAxis(t, Vect3F.UnitX.Cross(f1)) &&
                OverlapOnAxis(t, Vect3F.UnitX.Cross(f2)) &&
                OverlapOnAxis(t, Vect3F.UnitY.Cross(f0)) &&
                OverlapOnAxis(t, Vect3F.UnitY.Cross(f1)) &&
                OverlapOnAxis(t, Vect3F.UnitY.Cross(f2)) &&
                OverlapOnAxis(t, Vect3F.UnitZ.Cross(f0)) &&
                OverlapOnAxis(t, Vect3F.UnitZ.Cross(f1)) &&
                OverlapOnAxis(t, Vect3F.UnitZ.Cross(f2)))
                return true;
            return false;
        }

        private bool OverlapOnAxis(Triangle2F triangle, Vect3F axis)
        {
            // The intervals are compared through the approximate comparer, so a near-touch can
            // count as overlap.
            return GetIntervalOfAABBOnAxis(axis).DoesIntersect(GetIntervalOfTriangleOnAxis(triangle, axis), ref _apx);
        }

        private static IntervalF GetIntervalOfTriangleOnAxis(Triangle2F triangle, Vect3F axis)
        {
            return GetInterval(triangle.Points, axis);
        }

        private IntervalF GetIntervalOfAABBOnAxis(Vect3F axis)
        {
            return GetInterval(_aabbCorners, axis);
        }

        private static IntervalF GetInterval(IEnumerable<Vect3F> points, Vect3F axis)
        {
            // Each point's projection widens the interval, so it ends at the smallest and largest
            // projections.
            IntervalF interval = IntervalF.Empty;
            foreach (var point in points)
            {
                var dotProduct = axis*point;
                interval.Min = Math.Min(dotProduct, interval.Min);
                interval.Max = Math.Max(dotProduct, interval.Max);
            }
            return interval;
        }
    }
}
