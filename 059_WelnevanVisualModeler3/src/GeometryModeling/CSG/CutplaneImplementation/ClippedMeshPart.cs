/*
 * Clips one triangle range of a mesh against a cut surface plane, building a new index list plus
 * the extra vertices created on the plane. CutTriangles loads each triangle's indices and vertices
 * into fields, then hands the triangle to Intersection.Triangle2Plane with a handler built around
 * this part. The Handle methods and KeepCurrentTriangle read those fields, so they only make sense
 * for the triangle currently being processed. Vertices behind the plane are the ones kept. New
 * vertices are numbered from the base index given to CutTriangles plus their position in
 * AdditionalVertices.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils.Intersection;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    internal class ClippedMeshPart
    {
        private readonly Mesh _originalMesh;
        private readonly TriangleList _originalMeshPart;

        /// <summary>
        /// Mixes original mesh indices with indices at or above the base, which point into
        /// AdditionalVertices.
        /// </summary>
        internal List<int> Indices { get; } = new List<int>();
        internal List<VertexPNT> AdditionalVertices { get; } = new List<VertexPNT>();

        public ClippedMeshPart(Mesh originalMesh, TriangleList originalMeshPart)
        {
            _originalMesh = originalMesh;
            _originalMeshPart = originalMeshPart;
        }

        public void CutTriangles(CutSurface cutSurface, int baseIdxForAddtionalVertices, ref ApproximateComparerF apx)
        {
            // Must be stored before any triangle is processed, since the handlers compute new
            // indices from it.
            _baseIdxForAdditionalVertices = baseIdxForAddtionalVertices;
            IntersectionHandler h = new IntersectionHandler(cutSurface, this);

            // Exclusive end of the range; the loop steps by three, one triangle at a time.
            int lastTriIndex = _originalMeshPart.SupremumTriIndex;

            PlaneF pl = cutSurface._plane;

            for (int idxTri = _originalMeshPart.FirstTriangleIndex; idxTri < lastTriIndex; idxTri += 3)
            {
                IDX0 = _originalMesh.Indices[idxTri+0];
                IDX1 = _originalMesh.Indices[idxTri+1];
                IDX2 = _originalMesh.Indices[idxTri+2];

                V0 = _originalMesh.Vertices[IDX0];
                V1 = _originalMesh.Vertices[IDX1];
                V2 = _originalMesh.Vertices[IDX2];
                
                Intersection.Triangle2Plane(V0.Position, V1.Position, V2.Position, ref pl, h, ref apx);
            }
        }

        /// <summary>
        /// Mesh indices and vertices of the triangle being processed, overwritten for each
        /// triangle.
        /// </summary>
        private int IDX0;
        private int IDX1;
        private int IDX2;

        internal VertexPNT V0;
        internal VertexPNT V1;
        internal VertexPNT V2;

        private int _baseIdxForAdditionalVertices;

        internal void HandleLineTwoApexesBehind(ref Vect3F ip1, ref Vect3F ip2, int frontApexIdx)
        {
            VertexPNT intersection1;
            VertexPNT intersection2;
            int bIdx;
            int cIdx;

            // Indices the two vertices will get once appended, e.g. base 100 with 4 already added
            // gives 104 and 105.
            int idx1 = _baseIdxForAdditionalVertices + AdditionalVertices.Count;
            int idx2 = _baseIdxForAdditionalVertices + AdditionalVertices.Count+1;

            // The front apex is dropped. ip1 lies on the edge coming into it and ip2 on the edge
            // leaving it, and the two remaining apexes plus both points form the kept quad.
            if (frontApexIdx == 0) // v0
            {
                intersection1 = Interpolate(ref V2, ref V0, ref ip1);
                intersection2 = Interpolate(ref V0, ref V1, ref ip2);
                bIdx = IDX2;
                cIdx = IDX1;
            }
            else if (frontApexIdx == 1) // v1
            {
                intersection1 = Interpolate(ref V0, ref V1, ref ip1);
                intersection2 = Interpolate(ref V1, ref V2, ref ip2);
                bIdx = IDX0;
                cIdx = IDX2;
            }
            else // v2
            {
                intersection1 = Interpolate(ref V1, ref V2, ref ip1);
                intersection2 = Interpolate(ref V2, ref V0, ref ip2);
                bIdx =  IDX1;
                cIdx =  IDX0;
            }

            AdditionalVertices.Add(intersection1);
            AdditionalVertices.Add(intersection2);

            // The quad is split into two triangles listed in the original cyclic order, so the
            // winding is preserved.
            AddTriangle(cIdx, bIdx, idx2);
            AddTriangle(idx1, idx2, bIdx);
        }

        /// <summary>
        /// Only the apex behind the plane survives, cut down to a triangle with the two points
        /// where the plane crosses its edges.
        /// </summary>
        internal void HandleLineOneApexBehind(ref Vect3F ip1, ref Vect3F ip2, int apexIdxBehind)
        {
            VertexPNT intersection1;
            VertexPNT intersection2;
            int idx1 = _baseIdxForAdditionalVertices + AdditionalVertices.Count;
            int idx2 = _baseIdxForAdditionalVertices + AdditionalVertices.Count + 1;
            int bIdx;
            if (apexIdxBehind == 0) // v0
            {
                intersection1 = Interpolate(ref V2, ref V0, ref ip1);
                intersection2 = Interpolate(ref V0, ref V1, ref ip2);
                bIdx = IDX0;
            }
            else if (apexIdxBehind == 1) // v1
            {
                intersection1 = Interpolate(ref V0, ref V1, ref ip1);
                intersection2 = Interpolate(ref V1, ref V2, ref ip2);
                bIdx = IDX1;
            }
            else // v2
            {
                intersection1 = Interpolate(ref V1, ref V2, ref ip1);
                intersection2 = Interpolate(ref V2, ref V0, ref ip2);
                bIdx = IDX2;
            }
            AdditionalVertices.Add(intersection1);
            AdditionalVertices.Add(intersection2);

           
            // Apex, then the point on its outgoing edge, then the point on its incoming edge keeps
            // the original winding.
            AddTriangle(bIdx, idx2, idx1);
        }

        internal void KeepCurrentTriangle()
        {
            // The whole triangle is kept with its original indices; no vertices are added.
            AddTriangle(IDX0, IDX1, IDX2);
        }

        private void AddTriangle(int idx0, int idx1, int idx2)
        {
            Indices.Add(idx0);
            Indices.Add(idx1);
            Indices.Add(idx2);
        }

        /// <summary>
        /// The position is the exact intersection point. The interpolation factor is taken as a
        /// ratio along the axis GetMaxCoordAxis picks for ab, e.g. a.x=0, b.x=10, mid.x=2.5 gives
        /// 0.25. Normal and texture coordinates are then blended with that factor.
        /// </summary>
        private static VertexPNT Interpolate(ref VertexPNT a, ref VertexPNT b, ref Vect3F midPos)
        {
            Vect3F ab = b.Position - a.Position;
            Axis minAxis = MathX.GetMaxCoordAxis(ref ab);

            float f = (midPos.GetCoord(minAxis) - a.Position.GetCoord(minAxis)) / ab.GetCoord(minAxis);

            return new VertexPNT
            {
                Position = midPos,
                Normal = Vect3F.Lerp(ref a.Normal, ref b.Normal, f),
                Texture = Vect2F.Lerp(ref a.Texture, ref b.Texture, f)
            };
        }

        /// <summary>
        /// The plane passes through one apex and crosses the opposite edge at ip, splitting the
        /// triangle in two. v1 is the apex on the plane, v2 the next apex and v3 the one after, and
        /// the new vertex lies on edge v2–v3.
        /// </summary>
        internal void HandleLineThroughApex(ref Vect3F ip, int apexIdxOnPlane, bool previousApexBehind)
        {
            int idx = _baseIdxForAdditionalVertices + AdditionalVertices.Count;
            bool apexIsInBehind = !previousApexBehind;

            VertexPNT newV;
            int v1Idx;
            int v2Idx;
            int v3Idx;

            if (apexIdxOnPlane == 0)
            {
                v1Idx = IDX0;
                v2Idx = IDX1;
                v3Idx = IDX2;
                newV = Interpolate(ref V1, ref V2, ref ip);
            }
            else if (apexIdxOnPlane == 1)
            {
                v1Idx = IDX1;
                v2Idx = IDX2;
                v3Idx = IDX0;
                newV = Interpolate(ref V2, ref V0, ref ip);
            }
            else
            {
                v1Idx = IDX2;
                v2Idx = IDX0;
                v3Idx = IDX1;
                newV = Interpolate(ref V0, ref V1, ref ip);
            }
            AdditionalVertices.Add(newV);

            // When the apex before the on-plane apex is not behind, the half toward v2 is kept;
            // otherwise the half toward v3 is. Both keep the original winding.
            if (apexIsInBehind)
            {
                AddTriangle(v1Idx, v2Idx, idx);
            }
            else
            {
                AddTriangle(v1Idx, idx, v3Idx);
            }
        }
    }
}
