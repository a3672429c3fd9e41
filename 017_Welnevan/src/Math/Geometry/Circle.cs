/*
 * Supplies CircleBase's abstract geometry and curve members for a full circle, working on the
 * inherited mCenter and mRadius. Intersections use double dispatch: Intersect(ICurve2) hands this
 * circle to the other curve, which calls back the overload for its own type. The concrete
 * overloads delegate to IntersectionUtil, and the arc overload filters the full-circle result by
 * the arc's sweep. Two static factories build circles from points. Equality comes in two forms:
 * exact through Equals and GetHashCode, and within an ApproximateComparer tolerance.
 */
using System;
using System.Globalization;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A full circle in the plane.
    /// </summary>
    public class Circle : CircleBase, IEquatable<Circle>, IClosedCurve2
    {
        public Circle(Vect2 center, double radius) : base(center, radius) { }

        public double Area { get { return System.Math.PI * mRadius * mRadius; } }

        public double Circumference { get { return 2 * System.Math.PI * mRadius; } }

        #region Construction from points

        /// <summary>
        /// The two circles of the radius through p1 and p2, or null when the points are more than
        /// two radii apart.
        /// </summary>
        public static Circle[] FromRadiusAndPoints(double radius, Vect2 p1, Vect2 p2)
        {
            // Example: p1 (0,0), p2 (2,0), radius 2 gives mid (1,0), halfChord 1, h = √3 and n =
            // (0,1), so the centers are (1, 1.732) and (1, -1.732). A halfChord equal to the
            // radius gives h = 0 and two identical circles.
            Vect2 mid = Vect2.MiddleBetween(p1, p2);
            double halfChord = Vect2.Distance(p1, p2) / 2;
            if (halfChord > radius)
                return null;
            double h = System.Math.Sqrt(radius * radius - halfChord * halfChord);
            Vect2 n = Vect2.Normalize(Vect2.RotateCounterClockwise90(p2 - p1));
            return new[] { new Circle(mid + n * h, radius), new Circle(mid - n * h, radius) };
        }

        /// <summary>
        /// The circle through p1 and p2 whose center lies on centerLine, or null when the line
        /// is parallel to the perpendicular bisector of p1 and p2.
        /// </summary>
        public static Circle FromCenterLineAndPoints(Line2 centerLine, Vect2 p1, Vect2 p2)
        {
            Vect2 mid = Vect2.MiddleBetween(p1, p2);
            // The center must be equidistant from p1 and p2, so it lies where centerLine meets the
            // perpendicular bisector through mid.
            var bisector = new Line2(mid, Vect2.RotateCounterClockwise90(p2 - p1));
            var isec = IntersectionUtil.Intersect(centerLine, bisector);
            // Any result other than a single point, such as parallel lines, yields null.
            if (isec.IntersectionType != IntersectionType.Point)
                return null;
            Vect2 center = isec.GetVect2();
            return new Circle(center, Vect2.Distance(center, p1));
        }

        #endregion

        #region GeometricObject2

        public override AABB2 BoundingBox
        {
            get { return new AABB2(mCenter - new Vect2(mRadius), mCenter + new Vect2(mRadius)); }
        }

        /// <summary>
        /// This is the distance to the circle line, not to the disk: the center is radius away, and
        /// a point 1 from the center of a radius-3 circle is 2 away.
        /// </summary>
        public override double Distance(Vect2 point) { return System.Math.Abs(Vect2.Distance(point, mCenter) - mRadius); }

        public override double SquaredDistance(Vect2 point)
        {
            double d = Distance(point);
            return d * d;
        }

        /// <summary>
        /// The nearest point of the circle; true when it is within eps. The center has no nearest
        /// point and gives false.
        /// </summary>
        public override bool Snap(Vect2 point, double eps, out Vect2 snapPoint)
        {
            Vect2 d = point - mCenter;
            // At the center every point of the circle is equally near, and d has no direction to
            // normalize.
            if (ApproximateComparer.Default.IsZero(d))
            {
                snapPoint = default(Vect2);
                return false;
            }
            snapPoint = mCenter + Vect2.Normalize(d) * mRadius;
            return Vect2.Distance(snapPoint, point) <= eps;
        }

        /// <summary>
        /// Containment here means lying on the circle line within the default tolerance, not lying
        /// inside the disk.
        /// </summary>
        public override bool ContainsPoint(Vect2 point) { return CurveContainsPoint(point, ref ApproximateComparer.Default); }

        public override bool CurveContainsPoint(Vect2 point, ref ApproximateComparer apx)
        {
            return apx.Equals(mRadius, Vect2.Distance(point, mCenter));
        }

        public override GeometricObject2 Clone() { return new Circle(mCenter, mRadius); }

        /// <summary>
        /// Moves the center and scales the radius by the mean scale of the transform.
        /// </summary>
        public override void Transform(ref Matrix3x3 trans)
        {
            // Example: a trans.Scale of (2, 4) multiplies the radius by 3; the result stays a
            // circle even when x and y scale differently.
            Vect2 scale = trans.Scale;
            mCenter = trans.HomogeneTransform(mCenter);
            mRadius *= (scale.x + scale.y) / 2;
        }

        #endregion

        #region ICurve2

        public Vect2 GetNormal(Vect2 pointOnCurve, PlaneRegionKind kind)
        {
            Vect2 n = Vect2.Normalize(pointOnCurve - mCenter);
            // Exterior gives the outward unit normal, pointing away from the center; any other
            // kind gives the inward one.
            return kind == PlaneRegionKind.Exterior ? n : -n;
        }

        public override Intersection Intersect(ICurve2 other, ref ApproximateComparer apx) { return other.Intersect(this, ref apx); }

        public override Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx) { return IntersectionUtil.Intersect(this, segment, ref apx); }

        public override Intersection Intersect(Line2 line, ref ApproximateComparer apx) { return IntersectionUtil.Intersect(this, line, ref apx); }

        public override Intersection Intersect(Ray2 ray, ref ApproximateComparer apx) { return IntersectionUtil.Intersect(this, ray); }

        public override Intersection Intersect(Circle circle, ref ApproximateComparer apx) { return IntersectionUtil.Intersect(this, circle); }

        /// <summary>
        /// The intersection with the arc's circle, kept where it lies in the arc's sweep.
        /// </summary>
        public override Intersection Intersect(Arc arc, ref ApproximateComparer apx)
        {
            var ci = IntersectionUtil.Intersect(this, arc.Circle);
            switch (ci.IntersectionType)
            {
                case IntersectionType.Circle:
                    return Intersection.Arc(arc);
                case IntersectionType.Point:
                    // A single touching point counts only when it lies inside the arc's sweep.
                    return arc.IsInSweepAngle(ci.GetVect2()) ? ci : Intersection.None;
                case IntersectionType.LineSegment:
                    var both = ci.GetLineSegment2();
                    bool first = arc.IsInSweepAngle(both.Start), second = arc.IsInSweepAngle(both.End);
                    // Each crossing is kept only inside the sweep; if just one survives, it is
                    // returned as a lone point.
                    if (first && second)
                        return ci;
                    if (first)
                        return Intersection.Point(both.Start);
                    return second ? Intersection.Point(both.End) : Intersection.None;
                default:
                    return Intersection.None;
            }
        }

        public override bool ApproximateEquals(ICurve2 other) { return ApproximateEquals(other, ref ApproximateComparer.Default); }

        public override bool ApproximateEquals(ICurve2 other, ref ApproximateComparer apx)
        {
            var c = other as Circle;
            // Only a Circle qualifies, so an Arc on the same circle compares false; center and
            // radius are compared within apx.
            return c != null && apx.Equals(ref mCenter, ref c.mCenter) && apx.Equals(mRadius, c.mRadius);
        }

        #endregion

        /// <summary>
        /// Exact comparison of the same two fields that GetHashCode combines, so equal circles hash
        /// alike.
        /// </summary>
        public bool Equals(Circle other) { return other != null && mCenter == other.mCenter && mRadius == other.mRadius; }

        public override bool Equals(object obj) { return Equals(obj as Circle); }

        public override int GetHashCode() { return unchecked(mCenter.GetHashCode() * 397 ^ mRadius.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Circle({0}, {1})", mCenter, mRadius);
        }
    }
}
