using System;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// The angles an edge makes between its first two faces. The inner angle is measured on the
    /// side the face normals point away from: a straight angle (pi) for coplanar faces, less than
    /// pi where the faces fold back behind their normals. An edge with fewer than two faces counts
    /// as straight. The outer angle is the rest of the full turn.
    /// </summary>
    public class EdgeCategory
    {
        public double InnerEnclosingAngle { get; }

        public double OuterEnclosingAngle => 2 * System.Math.PI - InnerEnclosingAngle;

        public EdgeCategory(WireframeEdge pEdge)
        {
            InnerEnclosingAngle = System.Math.PI;
            if (pEdge.FaceCount < 2)
                return;
            Vect3 d1 = DirectionInto(pEdge, pEdge.FirstFace);
            Vect3 d2 = DirectionInto(pEdge, pEdge.SecondFace);
            double angle = System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, Vect3.Dot(d1, d2))));
            InnerEnclosingAngle = Vect3.Dot(d2, pEdge.FirstFace.Normal) <= 0 ? angle : 2 * System.Math.PI - angle;
        }

        /// <summary>
        /// The unit direction from the edge into the face, square to the edge in the face's plane.
        /// </summary>
        private static Vect3 DirectionInto(WireframeEdge pEdge, WireframeFace pFace)
        {
            Vect3 u = pEdge.Direction;
            Vect3 toCenter = pFace.Center - pEdge.StartVertex.Coords;
            return Vect3.Normalize(toCenter - Vect3.Dot(toCenter, u) * u);
        }
    }
}
