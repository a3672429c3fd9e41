/*
 * Holds an immutable 2D triangle with three vertices, offering its bounding box, its vertices
 * lifted to 3D, and equality by vertices in matching positions.
 */
using System;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
    public class Triangle2F : IEquatable<Triangle2F>
    {
        public Vect2F A { get; }
        public Vect2F B { get; }
        public Vect2F C { get; }

        public AABB2F BoundingBox
        {
            // A new box and array are built on every read.
            get { return new AABB2F(new[] { A, B, C }); }
        }

        public Vect3F[] Points
        {
            get
            {
                return new[]
                           {
                               A.ToVect3F(), B.ToVect3F(), C.ToVect3F()
                           };
            }
        }

        public Triangle2F(Vect2F a, Vect2F b, Vect2F c)
        {
            A = a;
            B = b;
            C = c;
        }

        public bool Equals(Triangle2F other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // Vertices are compared in position, so the same corners listed in another order are
            // not equal.
            if (A.Equals(other.A) && B.Equals(other.B)) { return C.Equals(other.C); }
            return false;
        }
    }
}
