/*
 * Models a wireframe point that keeps its coordinates and adjacency lists of the edges and faces
 * linked to it. Incoming, outgoing, visible and neighbour views are derived from those lists on
 * each access. Links are added or removed one at a time, and a duplicate add or a missing remove
 * throws a consistency exception, so these methods never put the same edge or face in a list
 * twice. Setting Coords requires an attached vertex and invalidates the category of every
 * connected edge. A merge-delay counter, counted down by DecreaseMergeDelay, decides when auto
 * merge and vertex-based merge apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace Welnevan.Wireframe
{
    [Serializable]
    public class WireframeVertex : WireframeElement, IWireframeVertex, IVertex3
    {
        #region props

        /// <summary>
        /// Edge adjacency list; Degree, EdgeCount, the neighbour lists and every edge view read it
        /// directly.
        /// </summary>
        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected internal List<WireframeEdge> mEdges = new List<WireframeEdge>();

        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected internal List<WireframeFace> mFaces = new List<WireframeFace>();

        /// <summary>
        /// Position used by the in/out edge tests, the bounding box and ToString.
        /// </summary>
        protected Vect3 mCoords;

        /// <summary>
        /// Returns all Edges connected with a vertex
        /// </summary>
        public IEnumerable<WireframeEdge> AllEdges => mEdges;

        /// <summary>
        /// Returns edges with coords.ApproximatelyEqual(Vertex.coords)
        /// </summary>
        public IEnumerable<WireframeEdge> AllInEdges => mEdges.Where(edge => edge.EndVertex.Coords.ApproximateEquals(mCoords));

        /// <summary>
        /// Returns edges with coords.ApproximatelyEqual(Vertex.coords)
        /// </summary>
        public IEnumerable<WireframeEdge> AllOutEdges => mEdges.Where(edge => edge.StartVertex.Coords.ApproximateEquals(mCoords));

        /// <summary>
        /// Returns all Faces connected with a vertex
        /// </summary>
        public IEnumerable<WireframeFace> AllFaces => mFaces;

        public IEnumerable<WireframeEdge> EdgesVisible => mEdges.Where(edge => !edge.IsHidden);

        /// <summary>
        /// Direction is decided by coordinates, not identity. An edge counts as incoming when its
        /// end vertex lies approximately at this vertex's position, so an edge with both ends here
        /// appears in both the incoming and outgoing views.
        /// </summary>
        public IEnumerable<WireframeEdge> InEdgesVisible => mEdges.Where(edge =>
                                                                             edge.EndVertex.Coords
                                                                                 .ApproximateEquals(mCoords) &&
                                                                             !edge.IsHidden);

        public IEnumerable<WireframeEdge> OutEdgesVisible => mEdges.Where(edge =>
                                                                              edge.StartVertex.Coords
                                                                                  .ApproximateEquals(mCoords) &&
                                                                              !edge.IsHidden);

        public IEnumerable<WireframeFace> FacesVisible => mFaces.Where(face => !face.IsHidden);

        public bool HasEdge(WireframeEdge pEdge) => mEdges.Contains(pEdge);
        public bool HasFace(WireframeFace pFace) => mFaces.Contains(pFace);

        public int Degree => mEdges.Count;
        public int FaceCount => mFaces.Count;

        /// <summary>
        /// One entry per edge, so a vertex joined to this one by two edges appears twice.
        /// </summary>
        internal List<WireframeVertex> Neighbours => mEdges.Select(edge => edge.OppositeVertex(this)).ToList();

        /// <summary>
        /// Same as Neighbours but skips edges whose Degree is 0 or less.
        /// </summary>
        internal List<WireframeVertex> NeighboursAccessible => mEdges
            .Where(edge => edge.Degree > 0)
            .Select(edge => edge.OppositeVertex(this))
            .ToList();

        #endregion

        #region Vertex operations

        /// <summary>
        /// Throws rather than returning null when the vertex has no edges.
        /// </summary>
        internal WireframeEdge FirstEdge
        {
            get
            {
                if (mEdges.Count == 0)
                {
                    throw new WireframeArgumentException("This vertex has no edges connected.");
                }

                return mEdges[0];
            }
        }

        /// <summary>
        /// Requires exactly two edges and returns the one that is not pEdge; if pEdge is neither of
        /// them, mEdges[0] is returned.
        /// </summary>
        internal WireframeEdge AnotherEdge(WireframeEdge pEdge)
        {
            if (mEdges.Count != 2)
            {
                throw new WireframeArgumentException("Vertex must have 2 edges for this call.");
            }

            return mEdges[0] != pEdge ? mEdges[0] : mEdges[1];
        }

        public void AddEdgeLink(WireframeEdge pEdge)
        {
            if (mEdges.Contains(pEdge))
            {
                throw new WireframeConsistencyException("Edge is already linked to vertex.");
            }

            mEdges.Add(pEdge);
        }

        public void RemoveEdgeLink(WireframeEdge pEdge)
        {
            if (!mEdges.Contains(pEdge))
            {
                throw new WireframeConsistencyException("Edge is not linked to vertex");
            }

            mEdges.Remove(pEdge);
        }

        public void AddFaceLink(WireframeFace pFace)
        {
            if (mFaces.Contains(pFace))
            {
                throw new WireframeConsistencyException("Face is already linked to vertex.");
            }

            mFaces.Add(pFace);
        }

        public void RemoveFaceLink(WireframeFace pFace)
        {
            if (!mFaces.Contains(pFace))
            {
                throw new WireframeConsistencyException("Face is not linked to vertex");
            }

            mFaces.Remove(pFace);
        }



        #endregion

        #region mCoords

        public Vect3 Coords
        {
            // Only internal code can move a vertex, and only while it is attached. After the new
            // position is stored, InvalidateCategory is called on every connected edge.
            internal set
            {
                if (!IsAttached)
                {
                    throw new DetachedElementCannotBeChangedException("Vertex is detached.");
                }

                mCoords = value;
                foreach (var edge in mEdges)
                {
                    edge.InvalidateCategory();
                }
            }
            get
            {
                return mCoords;
            }
        }

        #endregion

        #region IWireframeVertex

        IEnumerable<IWireframeEdge> IWireframeVertex.Edges => AllEdges;
        IEnumerable<IWireframeFace> IWireframeVertex.Faces => AllFaces;
        
        #endregion

        #region IAlu3DWireframeElement

        /// <summary>
        /// A zero-size box with both corners at the vertex position.
        /// </summary>
        public override AABB3 BoundingBox =>
            new AABB3(
                mCoords, 
                mCoords);

        #endregion

        #region MergeDelay

        /// <summary>
        /// -1 means no delay is pending. SetMergeDelay accepts only positive values, and
        /// DecreaseMergeDelay counts down to -1 and stays there.
        /// </summary>
        private int mMergeDelay = -1;

        public void SetMergeDelay(int pValue)
        {
            if (pValue > 0)
            {
                mMergeDelay = pValue;
            }
            else
            {
                throw new WireframeArgumentException("MergeDelay must be set to positive value.");
            }
        }

        /// <summary>
        /// Trace after SetMergeDelay(2), assuming a Model: at 2 and at 1 both flags are false. At 0
        /// both are true. At -1 only auto merge applies. A new vertex starts at -1, so auto merge
        /// applies from the start; vertex-based merge applies only while the delay is exactly 0.
        /// </summary>
        internal bool ApplyAutoMerge => Model != null && mMergeDelay <= 0;
        internal bool ApplyVertexBasedMerge => Model != null && mMergeDelay == 0;

        internal void DecreaseMergeDelay()
        {
            if (mMergeDelay >= 0)
            {
                --mMergeDelay;
            }
        }

        #endregion

        #region ctor

        protected internal WireframeVertex()
        {
        }

        public WireframeVertex(Vect3 pCoords, WireframeModel pModel, string pCustomId = null)
            : this(pCoords, pModel, null, pCustomId)
        {
        }

        public WireframeVertex(Vect3 pCoords, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pModel, pViewContext, pCustomId)
        {
            mCoords = pCoords;
        }

        #endregion

        #region methods

        /// <summary>
        /// Plain values are copied from the source before the base copy runs. The edge and face
        /// lists are obtained through context.Duplicate rather than taken from the source directly.
        /// </summary>
        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            var o = (WireframeVertex)other;
            mCoords = o.mCoords;
            mMergeDelay = o.mMergeDelay;
            base.DeepCopyFrom(other, context);
            mEdges = context.Duplicate(o.mEdges);
            mFaces = context.Duplicate(o.mFaces);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("VERT: ");
            sb.Append(mCoords.ToString("0.##"));
            return sb.ToString();
        }

        #endregion

        #region IVertex3

        /// <summary>
        /// Both graph interfaces expose the same mEdges list that AllEdges returns.
        /// </summary>
        IEnumerable<IEdge3> IVertex3.Edges => mEdges;

        IEnumerable<IGraphEdge> IGraphVertex.Edges => mEdges;

        public int EdgeCount => mEdges.Count;

        #endregion
    }
}
