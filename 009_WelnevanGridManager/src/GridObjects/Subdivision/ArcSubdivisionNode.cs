/*
 * Represents one point along an arc segment as a graph vertex. It stores a fixed position and the
 * owning arc segment, and links to the subdivision segments on either side. Code in the same
 * assembly assigns those segments after construction through the internal setters, and the node
 * then reports them as its edges during graph traversal.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.GridManager.GridObjects.Subdivision
{
    public class ArcSubdivisionNode : GridPolygonObject, IVertex2
    {
        protected ArcSegment mOwnerArcSegment;
        
        protected Vect2 mPosition;

        protected ArcSubdivisionSegment mSegment1;
        protected ArcSubdivisionSegment mSegment2;

        /// <summary>
        /// The base object takes the arc segment's owner polygon, so pOwnerArcSegment must not be
        /// null, and the node belongs to the same polygon as its arc.
        /// </summary>
        protected internal ArcSubdivisionNode(ArcSegment pOwnerArcSegment, Vect2 pPosition)
            : base(pOwnerArcSegment.OwnerPolygon)
        {
            mOwnerArcSegment = pOwnerArcSegment;
            mPosition = pPosition;
        }

        public override GMEntities EntityType
        {
            get { return GMEntities.ArcSubdivisionNodes; }
        }

        public ArcSubdivisionSegment Segment1
        {
            get { return mSegment1; }
            internal set { mSegment1 = value; }
        }
        public ArcSubdivisionSegment Segment2
        {
            get { return mSegment2; }
            internal set { mSegment2 = value; }
        }

        #region IVertex2 Members

        public Vect2 Position
        {
            get { return mPosition; }
        }

        /// <summary>
        /// Yields Segment1 and then Segment2, reading the fields when enumerated, so it reflects
        /// whatever the setters last assigned.
        /// </summary>
        public IEnumerable<IEdge2> Edges
        {
            get
            {
                yield return mSegment1;
                yield return mSegment2;
            }
        }

        /// <summary>
        /// The graph-level view returns the same two segments, each IEdge2 serving as an
        /// IGraphEdge.
        /// </summary>
        IEnumerable<IGraphEdge> IGraphVertex.Edges
        {
            get { return Edges; }
        }

        public IEnumerable<IRegion2> Regions
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Fixed at two, matching the two values Edges yields.
        /// </summary>
        public int EdgeCount
        {
            get { return 2; }
        }

        #endregion
    }
}
