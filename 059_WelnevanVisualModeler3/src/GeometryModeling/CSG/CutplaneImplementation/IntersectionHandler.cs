/*
 * Receives the case-by-case results of intersecting the current mesh triangle with the cutting
 * plane and routes each to two consumers. The ClippedMeshPart clips or keeps the triangle, and the
 * CutSurface collects the segment or edges lying in the plane. Cases where a single point touches
 * the plane add nothing to the surface.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils.Intersection;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    internal class IntersectionHandler : ITriangle2PlaneIntersectionHandler
    {
        readonly CutSurface _cutplaneSurface;
        readonly ClippedMeshPart _meshPart;

        public IntersectionHandler(
            CutSurface cutplaneSurface, ClippedMeshPart meshPart)
        {
            _cutplaneSurface = cutplaneSurface;
            _meshPart = meshPart;
        }

        #region ITriangle2PlaneIntersectionHandler Members

        /// <summary>
        /// The intersection points are copied to double precision before the mesh part receives
        /// them by ref, so the cut edge uses the values as reported; in LineOneApexBehind the copy
        /// is taken after the call, so any change the mesh part makes reaches the surface.
        /// </summary>
        public void LineTwoApexesBehind(Vect3F ip1, Vect3F ip2, int frontApexIdx)
        {
            Vect3 p1 = ip1;
            Vect3 p2 = ip2;
            _meshPart.HandleLineTwoApexesBehind(ref ip1, ref ip2, frontApexIdx);
            _cutplaneSurface.TryAddEdge(ref p1, ref p2);
        }

        public void LineOneApexBehind(Vect3F ip1, Vect3F ip2, int apexIdxBehind)
        {
            _meshPart.HandleLineOneApexBehind(ref ip1, ref ip2, apexIdxBehind);
            Vect3 p1 = ip1;
            Vect3 p2 = ip2;
            _cutplaneSurface.TryAddEdge(ref p1, ref p2);
        }

        /// <summary>
        /// A single touching apex gives no segment; the triangle is kept only when the other two
        /// apexes are behind the plane.
        /// </summary>
        public void Apex(int apexIdx, bool othersBehind)
        {
            if (othersBehind)
            {
                _meshPart.KeepCurrentTriangle();
            }
        }

        /// <summary>
        /// The edge on the plane is the one not touching the opposite apex: index 0 gives V1–V2, 1
        /// gives V0–V2, and any other value gives V0–V1.
        /// </summary>
        public void EdgeIsOnPlane(int oppositeApexIdx, bool oppositeApexBehind)
        {
            if (oppositeApexBehind)
            {
                _meshPart.KeepCurrentTriangle();
            }
            if (oppositeApexIdx == 0)
            {
                Vect3 l1 = _meshPart.V1.Position;
                Vect3 l2 = _meshPart.V2.Position;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
            else if (oppositeApexIdx == 1)
            {
                Vect3 l1 = _meshPart.V0.Position;
                Vect3 l2 = _meshPart.V2.Position;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
            else
            {
                Vect3 l1 = _meshPart.V0.Position;
                Vect3 l2 = _meshPart.V1.Position;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
        }

        /// <summary>
        /// The segment runs from the apex lying on the plane to the crossing point ip.
        /// </summary>
        public void LineThroughApex(Vect3F ip, int apexIdxOnPlane, bool previousApexBehind)
        {
            _meshPart.HandleLineThroughApex(ref ip, apexIdxOnPlane, previousApexBehind);
            if (apexIdxOnPlane == 0)
            {
                Vect3 l1 = _meshPart.V0.Position;
                Vect3 l2 = ip;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
            else if (apexIdxOnPlane == 1)
            {
                Vect3 l1 = _meshPart.V1.Position;
                Vect3 l2 = ip;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
            else
            {
                Vect3 l1 = _meshPart.V2.Position;
                Vect3 l2 = ip;
                _cutplaneSurface.TryAddEdge(ref l1, ref l2);
            }
        }

        /// <summary>
        /// All three sides are added, and in this case the mesh part is not told to keep the
        /// triangle.
        /// </summary>
        public void Coplanar()
        {
            Vect3 l1 = _meshPart.V0.Position;
            Vect3 l2 = _meshPart.V1.Position;
            Vect3 l3 = _meshPart.V2.Position;
            _cutplaneSurface.TryAddTriangleEdges(ref l1, ref l2, ref l3);
        }

        public void NoIntersection(bool triangleBehind)
        {
            if (triangleBehind)
            {
                _meshPart.KeepCurrentTriangle();
            }
        }

        #endregion
    }
}
