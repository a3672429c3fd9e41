using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A sphere in space, given by its center and radius.
    /// </summary>
    [Serializable]
    public class Sphere
    {
        public Vect3 Center;
        public double Radius;

        public Sphere(Vect3 center, double radius)
        {
            Center = center;
            Radius = radius;
        }

        public bool ContainsPoint(Vect3 p) { return Vect3.SquaredDistance(ref p, ref Center) <= Radius * Radius; }
    }
}
