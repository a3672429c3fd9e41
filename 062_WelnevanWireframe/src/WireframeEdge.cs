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

namespace Welnevan.Wireframe
{
    /// <summary>
    /// A straight edge between two vertices, with the faces that use it. The vertex and face
    /// links are made by the model's AddEdgeImpl and AddFaceImpl.
    /// </summary>
    [Serializable]
    public class WireframeEdge : WireframeElement, IWireframeEdge
    {
        #region Fields

        [Ref]
        protected WireframeVertex mStartVertex;

        [Ref]
        protected WireframeVertex mEndVertex;

        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected List<WireframeFace> mFaces = new List<WireframeFace>();

        private bool mIsHidden;

        [Ref]
        private WireframeSegmentedArc mArc;

        /// <summary>
        /// Horizontal/vertical class of the edge, cached until a vertex moves.
        /// </summary>
        [Skip]
        private bool? mIsHorizontal;

        [Skip]
        private bool? mIsVertical;

        /// <summary>
        /// Angles between the faces, worked out on first use until a vertex moves or a face
        /// changes.
        /// </summary>
        [Skip]
        protected EdgeCategory mCategory;

        #endregion

        #region Constructors

        protected internal WireframeEdge()
        {
        }

        public WireframeEdge(WireframeVertex pStart, WireframeVertex pEnd, WireframeModel pModel, string pCustomId = null)
            : this(pStart, pEnd, pModel, null, pCustomId)
        {
        }

        public WireframeEdge(WireframeVertex pStart, WireframeVertex pEnd, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pModel, pViewContext, pCustomId)
        {
            if (pStart == null || pEnd == null)
                throw new WireframeArgumentException("An edge needs two vertices.");
            if (pStart == pEnd)
                throw new WireframeArgumentException("An edge needs two different vertices.");
            mStartVertex = pStart;
            mEndVertex = pEnd;
        }

        #endregion

        #region Properties

        public WireframeVertex StartVertex => mStartVertex;

        public WireframeVertex EndVertex => mEndVertex;

        /// <summary>
        /// The start and the end vertex.
        /// </summary>
        public IEnumerable<WireframeVertex> AllVertices
        {
            get
            {
                yield return mStartVertex;
                yield return mEndVertex;
            }
        }

        /// <summary>
        /// The normal of the edge in the plane of its first face: that face's normal crossed with
        /// the edge direction.
        /// </summary>
        public Vect3 FirstFaceEdgeNormalVector => Vect3.Cross(FirstFace.Normal, Direction).Normalized;

        public LineSegment3 Segment => new LineSegment3(mStartVertex.Coords, mEndVertex.Coords);

        /// <summary>
        /// The infinite line through the edge.
        /// </summary>
        public Line3 Line => new Line3(Segment);

        public double Length => Vect3.Distance(mStartVertex.Coords, mEndVertex.Coords);

        public Vect3 Direction => Vect3.Normalize(mEndVertex.Coords - mStartVertex.Coords);

        public bool IsHidden
        {
            get { return mIsHidden; }
            protected internal set { mIsHidden = value; }
        }

        public WireframeSegmentedArc Arc
        {
            get { return mArc; }
            internal set { mArc = value; }
        }

        public IEnumerable<WireframeFace> AllFaces => mFaces;

        public IEnumerable<WireframeFace> FacesVisible => mFaces.Where(face => !face.IsHidden);

        public int FaceCount => mFaces.Count;

        /// <summary>
        /// The number of faces the edge bounds.
        /// </summary>
        public int Degree => mFaces.Count;

        public WireframeFace FirstFace => mFaces.Count > 0 ? mFaces[0] : null;

        public WireframeFace SecondFace => mFaces.Count > 1 ? mFaces[1] : null;

        /// <summary>
        /// A contour edge bounds exactly one face.
        /// </summary>
        public bool IsContour => mFaces.Count == 1;

        /// <summary>
        /// Whether faces on both sides of the edge belong to different covering planes even when
        /// they are coplanar. A plain edge joins them.
        /// </summary>
        public virtual bool IsCoveringPlaneBreaking => false;

        public bool IsHorizontal
        {
            get
            {
                if (mIsHorizontal == null)
                    mIsHorizontal = ApproximateComparer.LegacyEpsilonApx.IsZero(mEndVertex.Coords.z - mStartVertex.Coords.z);
                return mIsHorizontal.Value;
            }
        }

        public bool IsVertical
        {
            get
            {
                if (mIsVertical == null)
                    mIsVertical = ApproximateComparer.LegacyEpsilonApx.IsZero(mEndVertex.Coords.x - mStartVertex.Coords.x)
                                  && ApproximateComparer.LegacyEpsilonApx.IsZero(mEndVertex.Coords.y - mStartVertex.Coords.y);
                return mIsVertical.Value;
            }
        }

        public override AABB3 BoundingBox => new AABB3(mStartVertex.Coords, mEndVertex.Coords);

        public EdgeCategory Category => mCategory ?? (mCategory = new EdgeCategory(this));

        #endregion

        #region Topology

        public bool HasFace(WireframeFace pFace) => mFaces.Contains(pFace);

        public bool HasVertex(WireframeVertex pVertex) => pVertex == mStartVertex || pVertex == mEndVertex;

        /// <summary>
        /// True when the edges share an end vertex.
        /// </summary>
        public bool HasCommonVertex(WireframeEdge pEdge) => pEdge.HasVertex(mStartVertex) || pEdge.HasVertex(mEndVertex);

        public WireframeVertex OppositeVertex(WireframeVertex pVertex)
        {
            if (pVertex == mStartVertex)
                return mEndVertex;
            if (pVertex == mEndVertex)
                return mStartVertex;
            throw new WireframeArgumentException("The vertex is not an end of this edge.");
        }

        /// <summary>
        /// The other face of an edge between two faces.
        /// </summary>
        public WireframeFace AnotherFace(WireframeFace pFace)
        {
            if (mFaces.Count != 2)
                throw new WireframeArgumentException("Edge must have 2 faces for this call.");
            return mFaces[0] != pFace ? mFaces[0] : mFaces[1];
        }

        public void AddFaceLink(WireframeFace pFace)
        {
            if (mFaces.Contains(pFace))
                throw new WireframeConsistencyException("Face is already linked to edge.");
            mFaces.Add(pFace);
            mCategory = null;
        }

        public void RemoveFaceLink(WireframeFace pFace)
        {
            if (!mFaces.Remove(pFace))
                throw new WireframeConsistencyException("Face is not linked to edge.");
            mCategory = null;
        }

        /// <summary>
        /// Called when an end vertex moves; the horizontal/vertical class is worked out again.
        /// </summary>
        internal void InvalidateCategory()
        {
            mIsHorizontal = null;
            mIsVertical = null;
            mCategory = null;
        }

        internal void SetVertices(WireframeVertex pStart, WireframeVertex pEnd)
        {
            mStartVertex = pStart;
            mEndVertex = pEnd;
            InvalidateCategory();
        }

        /// <summary>
        /// Both edges lie on one line.
        /// </summary>
        public bool IsCollinear(WireframeEdge pEdge) => IsCollinear(pEdge, ref ApproximateComparer.Default);

        public bool IsCollinear(WireframeEdge pEdge, ref ApproximateComparer apx) => new Line3(Segment).IsCollinearWith(new Line3(pEdge.Segment), ref apx);

        /// <summary>
        /// The edge transformed by the matrix, seen in the XY plane (the depth is dropped).
        /// </summary>
        public LineSegment2 GetEdge2D(Matrix4x4 m)
        {
            return new LineSegment2(m.HomogeneTransform(mStartVertex.Coords).XY, m.HomogeneTransform(mEndVertex.Coords).XY);
        }

        #endregion

        #region Equalities

        public bool EqualsUndirected(LineSegment3 pSegment)
        {
            return (mStartVertex.Coords.ApproximateEquals(pSegment.Start) && mEndVertex.Coords.ApproximateEquals(pSegment.End))
                   || (mStartVertex.Coords.ApproximateEquals(pSegment.End) && mEndVertex.Coords.ApproximateEquals(pSegment.Start));
        }

        public bool EqualsUndirectedByCoords(WireframeEdge pEdge) => EqualsUndirected(pEdge.Segment);

        /// <summary>
        /// Both edges join the same two vertices.
        /// </summary>
        public bool EqualsUndirected(WireframeEdge pEdge) => EqualsUndirected(pEdge.StartVertex, pEdge.EndVertex);

        public bool EqualsUndirected(WireframeVertex pA, WireframeVertex pB)
        {
            return (mStartVertex == pA && mEndVertex == pB) || (mStartVertex == pB && mEndVertex == pA);
        }

        #endregion

        #region Copy

        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            var edge = (WireframeEdge)other;
            mIsHidden = edge.mIsHidden;
            base.DeepCopyFrom(other, context);
            mStartVertex = context.Duplicate(edge.mStartVertex);
            mEndVertex = context.Duplicate(edge.mEndVertex);
            mFaces = context.Duplicate(edge.mFaces);
            mArc = context.Duplicate(edge.mArc);
        }

        #endregion

        #region Interfaces

        IEnumerable<IWireframeFace> IWireframeEdge.Faces => mFaces;

        IVertex3 IEdge3.StartVertex => mStartVertex;

        IVertex3 IEdge3.EndVertex => mEndVertex;

        IGraphVertex IGraphEdge.StartVertex => mStartVertex;

        IGraphVertex IGraphEdge.EndVertex => mEndVertex;

        #endregion

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("EDGE: ");
            sb.Append(mStartVertex.Coords.ToString("0.##"));
            sb.Append(" - ");
            sb.Append(mEndVertex.Coords.ToString("0.##"));
            return sb.ToString();
        }
    }
}
