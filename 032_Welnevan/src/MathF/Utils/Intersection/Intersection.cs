using System;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Utils.Intersection
{
    /// <summary>
    /// Methods to calculate the intersection of two geometric primitives.
    /// </summary>
    public static class Intersection
    {
        /// <summary>
        /// Calculates the intersection of a line and a plane. The return value
        /// determines if and where an intersection point exists.
        /// </summary>
        /// <param name="v0">First apex of the line.</param>
        /// <param name="v1">Second apex of the line.</param>
        /// <param name="plane">The plane instance to intersect the line with.</param>
        /// <param name="ip">Here the intersection point is stored, if one exists. Otherwise Vect3F.NaN.</param>
        /// <param name="apx">An approximate comparer to resolve numerical unstability issues.</param>
        /// <returns>An enum encoding the case of how the line and plane intersect.</returns>
        public static Line2PlaneIntersectionType Line2Plane(Vect3F v0, Vect3F v1, ref PlaneF plane, out Vect3F ip, ref ApproximateComparerF apx)
        {
            return Line2Plane(ref v0, ref v1, ref plane, out ip, ref apx);
        }

        internal static Line2PlaneIntersectionType Line2Plane(ref Vect3F v0, ref Vect3F v1, ref PlaneF plane, out Vect3F ip, ref ApproximateComparerF apx)
        {
            // Signed distances are kept raw for interpolation, while the tolerant signs decide the
            // case, so a vertex within tolerance of the plane counts as lying on it.
            float d0 = plane.SignedDistance(ref v0);
            float d1 = plane.SignedDistance(ref v1);
            int s0 = apx.Sign(d0);
            int s1 = apx.Sign(d1);

            // Equal tolerant signs mean both ends lie on the same side, or both on the plane, so
            // no single crossing point exists.
            if (s0 == s1)
            {
                ip = Vect3F.NaN;
                if (s0 == 0)
                {
                    return Line2PlaneIntersectionType.LineOnPlane;
                }
                // Only the positive sign reaches this ternary, because a zero sign returned above.
                return s0 >= 0 ? Line2PlaneIntersectionType.NoIntersectionLineInFront : Line2PlaneIntersectionType.NoIntersectionLineBehind;
            }

            // Here the signs differ, so at least one end is off the plane. If one end has sign
            // zero, the crossing point lies at or near that end.
            ip = GetLine2PlaneIntersectionPoint(ref v0, ref v1, d0, d1);
            // The end with the smaller sign is reported as behind, so an end on the plane counts
            // as behind only when the other end is in front.
            return s0 > s1 ? Line2PlaneIntersectionType.PointApex1Behind : Line2PlaneIntersectionType.PointApex0Behind;
        }

        private static Vect3F GetLine2PlaneIntersectionPoint(ref Vect3F v0, ref Vect3F v1, float d0, float d1)
        {
            Vect3F diff = v1 - v0;

            // The interpolation parameter is the fraction of the way from v0 to v1 at which the
            // distance falls to zero. For example, d0 = 2 and d1 = -6 give t = 2 / 8 = 0.25.
            // Callers pass only differing signs, so d0 - d1 is not zero.
            float t = d0 / (d0 - d1);
            float resX = diff.x * t + v0.x;
            float resY = diff.y * t + v0.y;
            float resZ = diff.z * t + v0.z;

            return new Vect3F(resX, resY, resZ);
        }

        /// <summary>
        /// Calculates the intersection of an infinite plane with a finite triangle
        /// and gets the result through the methods of a handler. However, some kind of post-processing is
        /// performed before the handler is called! Hence, it is garanteed that:
        /// - NoIntersection is only called if the triangle is completely in front or behind the plane
        /// - LineOneApexBehind receives the intersection points of the two edges crossing the plane. The third parameter
        /// is the index of the only apex behind the plane.
        /// - LineTwoApexesBehind receives the intersection points of the two edges crossing the plane. The third parameter
        /// is the index of the only apex in front of the plane.
        /// - Apex(apexIdx, behind): apexIdx marks the apex located ON the plane, the other two apexes are both behind (true)
        /// or both in front (false) of the plane.
        /// - LineThroughApex: the line runs through the apex located ON the plane and the intersection point on its opposite edge.
        /// - EdgeIsOnPlane(apexIdx, behind): apexIdx marks the apex NOT located on the plane and whether it is behind the plane.
        /// </summary>
        public static void Triangle2Plane(Vect3F v0, Vect3F v1, Vect3F v2, ref PlaneF plane, ITriangle2PlaneIntersectionHandler handler, ref ApproximateComparerF apx)
        {
            new Triangle2PlaneExecutor(ref v0, ref v1, ref v2, ref plane, handler, ref apx).Execute();
        }

        /// <summary>
        /// The struct holds each vertex's distance and tolerant sign once, so the rotated copies
        /// below can reuse them without computing them again.
        /// </summary>
        private struct Triangle2PlaneExecutor
        {
            private PlaneF plane;
            private Vect3F v0;
            private Vect3F v1;
            private Vect3F v2;
            private readonly float d0;
            private readonly float d1;
            private readonly float d2;
            private readonly int s0;
            private readonly int s1;
            private readonly int s2;
            private readonly ITriangle2PlaneIntersectionHandler handler;
            private ApproximateComparerF apx;

            public Triangle2PlaneExecutor(ref Vect3F v0, ref Vect3F v1, ref Vect3F v2, ref PlaneF plane,
                ITriangle2PlaneIntersectionHandler handler, ref ApproximateComparerF apx)
            {
                this.apx = apx;
                this.plane = plane;
                this.v0 = v0;
                this.v1 = v1;
                this.v2 = v2;
                this.handler = handler;
                d0 = plane.SignedDistance(ref v0);
                d1 = plane.SignedDistance(ref v1);
                d2 = plane.SignedDistance(ref v2);
                s0 = apx.Sign(d0);
                s1 = apx.Sign(d1);
                s2 = apx.Sign(d2);
            }

            /// <summary>
            /// This constructor takes already computed distances and signs, so a rotated copy gives
            /// the same classification as the original.
            /// </summary>
            private Triangle2PlaneExecutor(ref Vect3F v0, ref Vect3F v1, ref Vect3F v2, float d0, float d1, float d2, int s0, int s1, int s2,
                ref PlaneF plane, ITriangle2PlaneIntersectionHandler handler, ref ApproximateComparerF apx)
            {
                this.apx = apx;
                this.plane = plane;
                this.v0 = v0;
                this.v1 = v1;
                this.v2 = v2;
                this.handler = handler;
                this.d0 = d0;
                this.d1 = d1;
                this.d2 = d2;
                this.s0 = s0;
                this.s1 = s1;
                this.s2 = s2;
            }

            public void Execute()
            {
                // The all-equal case must be checked first. It is the only place where a triangle
                // fully on one side reports NoIntersection, which the summary guarantees.
                if (s0 == s1 && s1 == s2)
                {
                    if (s0 == 0)
                    {
                        handler.Coplanar();
                    }
                    else
                    {
                        handler.NoIntersection(s0 < 0);
                    }
                    return;
                }
                // The apexes are tested for zero in order 0, 1, 2, and the first one on the plane
                // is rotated into slot 0. The original indices are passed along, so the handler
                // still receives indices from the caller's numbering.
                if (s0 == 0)
                {
                    HandleApex0IsOnPlane(0, 1, 2);
                    return;
                }
                if (s1 == 0)
                {
                    // The rotation keeps the cyclic order (1, 2, 0), so the orientation of the
                    // triangle is preserved.
                    var exec = new Triangle2PlaneExecutor(ref v1, ref v2, ref v0, d1, d2, d0, s1, s2, s0, ref plane, handler, ref apx);
                    exec.HandleApex0IsOnPlane(1, 2, 0);
                    return;
                }
                if (s2 == 0)
                {
                    var exec = new Triangle2PlaneExecutor(ref v2, ref v0, ref v1, d2, d0, d1, s2, s0, s1, ref plane, handler, ref apx);
                    exec.HandleApex0IsOnPlane(2, 0, 1);
                    return;
                }
                // At this point no sign is zero and the signs are not all equal. So exactly one
                // apex is alone on its side, and the index passed is that lone apex.
                if (s0 > 0)
                {
                    if (s1 > 0)
                    {
                        // In each branch ip1 and ip0 are the crossings on the two edges that meet
                        // at the lone apex.
                        var ip1 = GetLine2PlaneIntersectionPoint(ref v1, ref v2, d1, d2);
                        var ip0 = GetLine2PlaneIntersectionPoint(ref v0, ref v2, d0, d2);
                        handler.LineOneApexBehind(ip1, ip0, 2);
                    }
                    else if (s2 > 0)
                    {
                        var ip1 = GetLine2PlaneIntersectionPoint(ref v0, ref v1, d0, d1);
                        var ip0 = GetLine2PlaneIntersectionPoint(ref v1, ref v2, d1, d2);
                        handler.LineOneApexBehind(ip1, ip0, 1);
                    }
                    else
                    {
                        var ip1 = GetLine2PlaneIntersectionPoint(ref v0, ref v2, d0, d2);
                        var ip0 = GetLine2PlaneIntersectionPoint(ref v0, ref v1, d0, d1);
                        handler.LineTwoApexesBehind(ip1, ip0, 0);
                    }
                }
                else if (s1 > 0)
                {
                    if (s2 > 0)
                    {
                        var ip1 = GetLine2PlaneIntersectionPoint(ref v0, ref v2, d0, d2);
                        var ip0 = GetLine2PlaneIntersectionPoint(ref v0, ref v1, d0, d1);
                        handler.LineOneApexBehind(ip1, ip0, 0);
                    }
                    else
                    {
                        var ip1 = GetLine2PlaneIntersectionPoint(ref v0, ref v1, d0, d1);
                        var ip0 = GetLine2PlaneIntersectionPoint(ref v1, ref v2, d1, d2);
                        handler.LineTwoApexesBehind(ip1, ip0, 1);
                    }
                }
                else
                {
                    var ip1 = GetLine2PlaneIntersectionPoint(ref v1, ref v2, d1, d2);
                    var ip0 = GetLine2PlaneIntersectionPoint(ref v0, ref v2, d0, d2);
                    handler.LineTwoApexesBehind(ip1, ip0, 2);
                }
            }

            /// <summary>
            /// i0, i1 and i2 are the original indices of local apexes 0, 1 and 2. Local apex 0
            /// always lies on the plane.
            /// </summary>
            private void HandleApex0IsOnPlane(int i0, int i1, int i2)
            {
                // Local apexes 0 and 1 on the plane make edge 0-1 lie in it, so i2 is reported as
                // the apex off the plane.
                if (s1 == 0)
                {
                    // Execute has already handled the case of all three signs zero, so this branch
                    // is not reached from there.
                    if (s2 == 0)
                    {
                        handler.Coplanar();
                    }
                    else
                    {
                        handler.EdgeIsOnPlane(i2, s2 < 0);
                    }
                }
                else if (s1 > 0)
                {
                    if (s2 == 0)
                    {
                        handler.EdgeIsOnPlane(i1, false);
                    }
                    else if (s2 > 0)
                    {
                        handler.Apex(i0, false);
                    }
                    else
                    {
                        // The other two apexes lie on opposite sides, so the line runs from apex
                        // i0 to the crossing on the opposite edge 1-2. The flag passed is whether
                        // the second of these apexes lies behind the plane.
                        var ip = GetLine2PlaneIntersectionPoint(ref v2, ref v1, d2, d1);
                        handler.LineThroughApex(ip, i0, true);
                    }
                }
                else
                {
                    if (s2 == 0)
                    {
                        handler.EdgeIsOnPlane(i1, true);
                    }
                    else if (s2 > 0)
                    {
                        var ip = GetLine2PlaneIntersectionPoint(ref v1, ref v2, d1, d2);
                        handler.LineThroughApex(ip, i0, false);
                    }
                    else
                    {
                        handler.Apex(i0, true);
                    }
                }
            }
        }
    }
}
