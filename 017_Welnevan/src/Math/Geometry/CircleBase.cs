/*
 * Holds the center and radius shared by Circle and the arc type, declares the curve and
 * intersection members each must supply, and derives points on the curve from an angle. Center and
 * Radius write the fields without checks, so a zero or negative radius is accepted.
 */
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// What circles and arcs share: a center and a radius.
    /// </summary>
    public abstract class CircleBase : GeometricObject2, ICurve2
    {
        protected Vect2 mCenter;
        protected double mRadius;

        /// <summary>
        /// Leaves center and radius at their default values until they are set through the
        /// properties.
        /// </summary>
        protected CircleBase() { }

        protected CircleBase(Vect2 center, double radius)
        {
            mCenter = center;
            mRadius = radius;
        }

        public Vect2 Center { get { return mCenter; } set { mCenter = value; } }

        public double Radius { get { return mRadius; } set { mRadius = value; } }

        public abstract bool CurveContainsPoint(Vect2 point, ref ApproximateComparer apx);

        public abstract Intersection Intersect(ICurve2 other, ref ApproximateComparer apx);

        public abstract Intersection Intersect(LineSegment2 segment, ref ApproximateComparer apx);

        public abstract Intersection Intersect(Line2 line, ref ApproximateComparer apx);

        public abstract Intersection Intersect(Ray2 ray, ref ApproximateComparer apx);

        public abstract Intersection Intersect(Circle circle, ref ApproximateComparer apx);

        public abstract Intersection Intersect(Arc arc, ref ApproximateComparer apx);

        public abstract bool ApproximateEquals(ICurve2 other);

        public abstract bool ApproximateEquals(ICurve2 other, ref ApproximateComparer apx);

        /// <summary>
        /// The point of the circle at the angle (radians, counterclockwise from the x-axis).
        /// </summary>
        public Vect2 PointAtAngle(double angle)
        {
            // Example: center (1,1), radius 2 and angle π/2 give the point (1,3).
            return mCenter + new PolarCoords(angle, mRadius).ToCartesian();
        }
    }
}
