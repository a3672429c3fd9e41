using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// The base of the geometric objects in the plane: lines, segments, rays, circles, arcs and
    /// polygons.
    /// </summary>
    public abstract class GeometricObject2 : AGeometricObject<Vect2>
    {
        public abstract AABB2 BoundingBox { get; }

        public abstract double SquaredDistance(Vect2 point);

        public abstract GeometricObject2 Clone();

        /// <summary>
        /// Transforms the object in place.
        /// </summary>
        public abstract void Transform(ref Matrix3x3 trans);
    }
}
