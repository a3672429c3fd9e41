using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation
{
    /// <summary>
    /// Cuts a mesh with one plane: keeps what lies behind the plane, part by part, and closes the
    /// cut with a cap, added as one more mesh part (empty when the plane misses the mesh or the cap
    /// can not be made). The tolerance is the relative epsilon times the size of the mesh.
    /// </summary>
    internal class Cutplane2MeshExecutor
    {
        private readonly Mesh _mesh;
        private readonly PlaneF _plane;
        private readonly float _relativeEpsilon;

        public Mesh ResultMesh { get; private set; }

        public Cutplane2MeshExecutor(Mesh mesh, PlaneF plane, float relativeEpsilon)
        {
            _mesh = mesh;
            _plane = plane;
            _relativeEpsilon = relativeEpsilon;
        }

        public void Execute()
        {
            var bb = _mesh.BoundingBox;
            var size = System.Math.Max(bb.SizeX, System.Math.Max(bb.SizeY, bb.SizeZ));
            var eps = _relativeEpsilon * (size > 0 ? size : 1f);
            var apx = new ApproximateComparerF(eps);
            var cutSurface = new CutSurface(_plane, new ApproximateComparer(eps));

            var vertices = new List<VertexPNT>(_mesh.Vertices);
            var indices = new List<int>();
            var parts = new List<TriangleList>();
            var additionalVertices = new List<VertexPNT>();
            var partIndices = new List<List<int>>();
            foreach (var meshPart in _mesh.MeshParts)
            {
                var clipped = new ClippedMeshPart(_mesh, meshPart);
                clipped.CutTriangles(cutSurface, _mesh.Vertices.Length + additionalVertices.Count, ref apx);
                additionalVertices.AddRange(clipped.AdditionalVertices);
                partIndices.Add(clipped.Indices);
            }
            vertices.AddRange(additionalVertices);
            foreach (var part in partIndices)
            {
                parts.Add(new TriangleList(indices.Count, part.Count / 3));
                indices.AddRange(part);
            }

            var capStart = indices.Count;
            if (cutSurface.CreateIslandsAndTriangulate())
                cutSurface.CopyResultInto(indices, vertices);
            parts.Add(new TriangleList(capStart, (indices.Count - capStart) / 3));

            var box = indices.Count > 0 ? new AABB3F(indices.Select(i => vertices[i].Position)) : AABB3F.Zero;
            ResultMesh = new Mesh(vertices.ToArray(), indices.ToArray(), parts.ToArray(), box);
        }
    }
}
