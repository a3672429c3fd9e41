using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A polyline with an inner and an outer side: LeftIsExterior tells which side of the walking
    /// direction is outside.
    /// </summary>
    public class OrientablePolyline2 : Polyline2
    {
        public bool LeftIsExterior { get; private set; }

        public OrientablePolyline2(IEnumerable<Vect2> vertices, bool leftIsExterior) : base(vertices)
        {
            LeftIsExterior = leftIsExterior;
        }

        /// <summary>
        /// The unit normal of segment i that points to the exterior side.
        /// </summary>
        public Vect2 GetExteriorNormal(int segmentIndex)
        {
            Vect2 d = Vect2.Normalize(mVertices[segmentIndex + 1] - mVertices[segmentIndex]);
            Vect2 left = Vect2.RotateCounterClockwise90(d);
            return LeftIsExterior ? left : -left;
        }
    }
}
