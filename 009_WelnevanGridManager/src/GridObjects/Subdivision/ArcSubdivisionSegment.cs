/*
 * Models the straight piece between two vertices of a subdivided arc as a graph edge. It keeps its
 * owning arc segment and its start and end vertices. It derives its endpoints, line segment and
 * length from the vertices' positions on each read instead of caching them.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.GridManager.GridObjects.Subdivision
{
    public class ArcSubdivisionSegment : GridPolygonObject, IEdge2
    {
        protected ArcSegment mOwnerArcSegment;

        protected IVertex2 mStartNode;
        protected IVertex2 mEndNode;

        /// <summary>
        /// The owner polygon comes from pOwnerArcSegment, which must be non-null. The end vertices
        /// may be any IVertex2, not only ArcSubdivisionNode.
        /// </summary>
        protected internal ArcSubdivisionSegment(ArcSegment pOwnerArcSegment, IVertex2 pStartNode, IVertex2 pEndNode)
            : base(pOwnerArcSegment.OwnerPolygon)
        {
            mOwnerArcSegment = pOwnerArcSegment;
            mStartNode = pStartNode;
            mEndNode = pEndNode;
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.ArcSubdivisionSegments; }
        }

        #region IEdge2 Members

        public Vect2 Start
        {
            get { return mStartNode.Position; }
        }
        public Vect2 End
        {
            get { return mEndNode.Position; }
        }

        /// <summary>
        /// Builds a new LineSegment2 on each call from the current vertex positions.
        /// </summary>
        public LineSegment2 SegmentLine
        {
            get
            {
                return new LineSegment2(mStartNode.Position, mEndNode.Position);
            }
        }

        public IVertex2 StartVertex
        {
            get { return mStartNode; }
        }
        public IVertex2 EndVertex
        {
            get { return mEndNode; }
        }

        /// <summary>
        /// These explicit IGraphEdge properties return the same vertex objects as StartVertex and
        /// EndVertex.
        /// </summary>
        IGraphVertex IGraphEdge.StartVertex
        {
            get { return mStartNode; }
        }
        IGraphVertex IGraphEdge.EndVertex
        {
            get { return mEndNode; }
        }

        /// <summary>
        /// Recomputed on every read through Vect2.Distance between the two endpoint positions.
        /// </summary>
        public double Length
        {
            get { return Vect2.Distance(Start, End); }
        }

        /// <summary>
        /// Always null, so these segments carry no attached resource.
        /// </summary>
        public object Resource
        {
            get { return null; }
        }

        #endregion
    }
}
