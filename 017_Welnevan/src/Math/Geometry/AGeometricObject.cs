using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// The base of the geometric objects of a space whose points are V (Vect2 or Vect3).
    /// </summary>
    public abstract class AGeometricObject<V> : IGeometricObject<V>
    {
        public abstract double Distance(V point);

        public abstract bool Snap(V point, double eps, out V snapPoint);

        public abstract bool ContainsPoint(V point);
    }
}
