using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ImportExport
{
    /// <summary>
    /// A Collada mesh: its sources (positions, normals, texture coordinates), the vertices element
    /// and the triangle groups; ContourVertices are the distinct vertices written so far, in the
    /// order of the sources, so that triangles can index them.
    /// </summary>
    public class LibraryMesh
    {
        private readonly List<MeshSource> mMeshSources = new List<MeshSource>();
        private readonly List<MeshVertices> mVertices = new List<MeshVertices>();
        private readonly List<MeshTriangles> mTriangleGroups = new List<MeshTriangles>();
        private readonly List<VertexPNT> mContourVertices = new List<VertexPNT>();

        public List<MeshSource> MeshSources
        {
            get { return mMeshSources; }
        }

        public IEnumerable<MeshVertices> VerticesNode
        {
            get { return mVertices; }
        }

        public List<MeshTriangles> TriangleGroups
        {
            get { return mTriangleGroups; }
        }

        public IList<VertexPNT> ContourVertices
        {
            get { return mContourVertices; }
        }

        public void AddMeshSource(MeshSource pMeshSource)
        {
            mMeshSources.Add(pMeshSource);
        }

        public void AddMeshVertices(MeshVertices pMeshVertices)
        {
            mVertices.Add(pMeshVertices);
        }

        public void AddMeshTriangles(MeshTriangles pMeshTriangles)
        {
            mTriangleGroups.Add(pMeshTriangles);
        }

        public void AddVertex(VertexPNT pVertex)
        {
            mContourVertices.Add(pVertex);
        }
    }
}
