using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A planar polygon in space, given as a polygon in the plane and the transform that places
    /// that plane in space.
    /// </summary>
    public class SimplePolygon3
    {
        public SimplePolygon2 Polygon2 { get; private set; }
        public Vect3 Origin { get; private set; }
        public Vect3 Normal { get; private set; }

        /// <summary>
        /// From the polygon's plane coordinates into space.
        /// </summary>
        public Matrix4x4 Transformation { get; private set; }

        /// <summary>
        /// From space into the polygon's plane coordinates.
        /// </summary>
        public Matrix4x4 InverseTransformation { get; private set; }

        /// <summary>
        /// True when p lies in the polygon's plane (within the default tolerance) and inside the
        /// polygon or on its border.
        /// </summary>
        public bool ContainsPoint(Vect3 p)
        {
            Vect3 local = InverseTransformation.HomogeneTransform(p);
            return ApproximateComparer.Default.IsZero(local.z) && Polygon2.ContainsPoint(local.XY);
        }

        public SimplePolygon3(SimplePolygon2 polygon2, Vect3 origin, Vect3 normal, Matrix4x4 transformation)
        {
            Polygon2 = polygon2;
            Origin = origin;
            Normal = normal;
            Transformation = transformation;
            InverseTransformation = Matrix4x4.Invert(transformation);
        }
    }
}
