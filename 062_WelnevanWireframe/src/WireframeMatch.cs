/*
 * Holds the vertices, edges and faces of one match result in three lists that assembly and
 * subclass code fill directly, and exposes them publicly as read-only sequences with their counts.
 */
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe {
    public class WireframeMatch {
        protected internal List<WireframeVertex> mVerts = new List<WireframeVertex>();
        protected internal List<WireframeEdge> mEdges = new List<WireframeEdge>();
        protected internal List<WireframeFace> mFaces = new List<WireframeFace>();

        public IEnumerable<WireframeVertex> Verts { get { return mVerts; } }
        public IEnumerable<WireframeEdge> Edges { get { return mEdges; } }
        public IEnumerable<WireframeFace> Faces { get { return mFaces; } }

        public int VertCount { get { return mVerts.Count; } }
        public int EdgeCount { get { return mEdges.Count; } }
        public int FaceCount { get { return mFaces.Count; } }
    }
}
