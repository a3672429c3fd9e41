/*
 * Stores a half-line as two points, Start and End. End only fixes the direction End - Start, so a
 * Start equal to End leaves no direction. Distance, Snap and containment all go through
 * GetClosestPointTo, which projects onto the carrier line and clamps points behind Start to Start.
 * Intersections use double dispatch: the generic overload hands this ray to the other curve, which
 * calls back the overload for its own type. Most overloads delegate to IntersectionUtil.
 */
using System;
using System.Globalization;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A half-line in the plane: it starts at Start and runs through End and beyond.
    /// </summary>
    public class Ray2 : LineBase2
    {
        private Vect2 mStart;
        private Vect2 mEnd;

        public Vect2 Start { get { return mStart; } set { mStart = value; } }

        /// <summary>
        /// A second point of the ray, which gives its direction.
        /// </summary>
        public Vect2 End { get { return mEnd; } set { mEnd = value; } }

        public Ray2(Vect2 start, Vect2 end)
        {
            mStart = start;
            mEnd = end;
        }

        public static Ray2 FromStartDir(Vect2 start, Vect2 direction)
        {
            return new Ray2(start, start + direction);
        }

        /// <summary>
        /// The segment from Start to End.
        /// </summary>
        public static explicit operator LineSegment2(Ray2 ray)
        {
            // Explicit, because the segment keeps only the part between the two points and drops
            // the rest of the ray.
            return new LineSegment2(ray.mStart, ray.mEnd);
        }

        /// <summary>
        /// A vertical ray divides by zero and gives an infinite slope, or NaN when Start equals
        /// End; RevSlope does the same for horizontal rays.
        /// </summary>
        public override double Slope { get { return (mEnd.y - mStart.y) / (mEnd.x - mStart.x); } }

        public override double RevSlope { get { return (mEnd.x - mStart.x) / (mEnd.y - mStart.y); } }

        public override Vect2 DirectionVector { get { return mEnd - mStart; } }

        public override Vect2 NormalVector
        {
            get
            {
                Vect2 dir = mEnd - mStart;
                // (-dir.y, dir.x) is the direction turned 90° counterclockwise, so direction (1,0)
                // gives the normal (0,1).
                return Vect2.Normalize(new Vect2(-dir.y, dir.x));
            }
        }

        internal override Vect2 GetAPoint() { return mStart; }

        /// <summary>
        /// The parameter t of the projection of p, where Start + t * DirectionVector is the
        /// projection.
        /// </summary>
        private double Parameter(Vect2 p)
        {
            Vect2 d = DirectionVector;
            // Example: Start (0,0), End (2,0) and p (3,5) give d = (2,0), dot 6 and length squared
            // 4, so t = 1.5 and the projection is (3,0).
            return Vect2.Dot(p - mStart, d) / d.LengthSquared;
        }

        public Vect2 GetClosestPointTo(Vect2 p)
        {
            // A negative t means p projects behind Start, so t is clamped to 0: p (-1,5) gives t =
            // -0.5, and the closest point is Start.
            return mStart + DirectionVector * System.Math.Max(0, Parameter(p));
        }

        public override AABB2 BoundingBox
        {
            get
            {
                Vect2 d = DirectionVector;
                // Each axis is unbounded in the direction the ray heads and stops at Start the
                // other way. Example: Start (2,3) with direction (1,-1) gives min (2, -∞) and max
                // (+∞, 3). A zero component pins both bounds at Start.
                var min = new Vect2(d.x < 0 ? double.NegativeInfinity : mStart.x, d.y < 0 ? double.NegativeInfinity : mStart.y);
                var max = new Vect2(d.x > 0 ? double.PositiveInfinity : mStart.x, d.y > 0 ? double.PositiveInfinity : mStart.y);
                return new AABB2(min, max);
            }
        }

        public override double Distance(Vect2 point) { return Vect2.Distance(GetClosestPointTo(point), point); }

        public override double SquaredDistance(Vect2 point) { return Vect2.SquaredDistance(GetClosestPointTo(point), point); }

        public override bool Snap(Vect2 point, double eps, out Vect2 snapPoint)
        {
            snapPoint = GetClosestPointTo(point);
            return Vect2.Distance(snapPoint, point) <= eps;
        }

        public override bool ContainsPoint(Vect2 point) { return CurveContainsPoint(point, ref ApproximateComparer.Default); }

        public override bool CurveContainsPoint(Vect2 point, ref ApproximateComparer apx)
        {
            // Points on the carrier line behind Start fail, because distance is measured to the
            // clamped closest point.
            return apx.IsZero(Distance(point));
        }

        public override GeometricObject2 Clone() { return new Ray2(mStart, mEnd); }

        public override void Transform(ref Matrix3x3 trans)
        {
            mStart = trans.HomogeneTransform(mStart);
            mEnd = trans.HomogeneTransform(mEnd);
        }

        #region Intersection

        public override Intersection Intersect(ICurve2 other, ref ApproximateComparer apx)
        {
            // Double dispatch: the other curve picks the overload matching this Ray2.
            return other.Intersect(this, ref apx);
        }

        public override Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, segment, ref apx);
        }

        public override Intersection Intersect(Line2 line, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, line, ref apx);
        }

        /// <summary>
        /// The intersection of the two carrier lines, kept where it lies on both rays.
        /// </summary>
        public override Intersection Intersect(Ray2 ray, ref ApproximateComparer apx)
        {
            // The other ray is intersected with the infinite line through this ray's two points; a
            // single point is then kept only if it also lies on this ray.
            var ci = IntersectionUtil.Intersect(ray, new Line2((LineSegment2)this), ref apx);
            if (ci.IntersectionType != IntersectionType.Point)
                return ci;
            var p = ci.GetVect2();
            return CurveContainsPoint(p, ref apx) ? ci : Intersection.None;
        }

        public override Intersection Intersect(Circle circle, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, circle);
        }

        public override Intersection Intersect(Arc arc, ref ApproximateComparer apx)
        {
            return IntersectionUtil.Intersect(this, arc);
        }

        #endregion

        public override bool ApproximateEquals(ICurve2 other) { return ApproximateEquals(other, ref ApproximateComparer.Default); }

        public override bool ApproximateEquals(ICurve2 other, ref ApproximateComparer apx)
        {
            var ray = other as Ray2;
            // Start must match and the unit directions must match, so End may differ: (0,0)–(1,0)
            // equals (0,0)–(5,0).
            return ray != null && apx.Equals(ref mStart, ref ray.mStart)
                && apx.Equals(Vect2.Normalize(DirectionVector), Vect2.Normalize(ray.DirectionVector));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Ray2({0}, {1})", mStart, mEnd);
        }
    }
}
