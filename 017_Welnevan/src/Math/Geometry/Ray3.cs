using System;
using System.Globalization;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A half-line in space: the points Start + t * Direction for t ≥ 0.
    /// </summary>
    [Serializable]
    public struct Ray3
    {
        public Vect3 Start;
        public Vect3 Direction;

        public Ray3(Vect3 start, Vect3 direction)
        {
            Start = start;
            Direction = direction;
        }

        public Vect3 GetPointFromParameter(double t) { return Start + Direction * t; }

        /// <summary>
        /// The parameter of the projection of p on the ray's line.
        /// </summary>
        public double GetParameterFromPoint(Vect3 p)
        {
            return Vect3.Dot(p - Start, Direction) / Direction.LengthSquared;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Ray3({0}, {1})", Start, Direction);
        }
    }
}
