using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// The base of the geometric objects in space: lines, segments, planes and planar polygons.
    /// Distance and Snap are defined by the objects that have a closest point.
    /// </summary>
    public abstract class GeometricObject3 : AGeometricObject<Vect3>
    {
        public abstract AABB3 BoundingBox { get; }

        public abstract GeometricObject3 Clone();

        public override double Distance(Vect3 point)
        {
            throw new NotSupportedException(GetType().Name + " has no distance to a point.");
        }

        public virtual double SquaredDistance(Vect3 point)
        {
            double d = Distance(point);
            return d * d;
        }

        public override bool Snap(Vect3 point, double eps, out Vect3 snapPoint)
        {
            throw new NotSupportedException(GetType().Name + " has no snap point.");
        }
    }
}
