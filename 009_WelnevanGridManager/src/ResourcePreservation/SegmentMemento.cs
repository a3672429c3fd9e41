/*
 * Saves a segment as an edge between two node mementos, with its line as the continuous geometry
 * that the arc subclass replaces with a circle. Construction needs both end node mementos already
 * stored in the snapshot and appends itself to each, which is how node mementos get their edge
 * lists.
 */
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation {
    public class SegmentMemento : ResourcePreservationMemento, IEdge2, IGraphEdge {
        public ICurve2 ContinousGeometric { get; protected set; }
        internal NetNodeMemento StartNodeStub { get; private set; }
        internal NetNodeMemento EndNodeStub { get; private set; }
        
        public SegmentMemento(Segment segment, GridPolygonGroupSnapshot snapshot) :
            base(segment, snapshot) {

			ContinousGeometric = new Line2(segment);
            StartNodeStub = snapshot.GetStubByInitial<NetNodeMemento>(segment.StartNetNode);
            EndNodeStub = snapshot.GetStubByInitial<NetNodeMemento>(segment.EndNetNode);
            // A segment whose ends map to the same memento is added to it twice.
            StartNodeStub.AddSegment(this);
            EndNodeStub.AddSegment(this);
        }

        #region IEdge2 Members

        IVertex2 IEdge2.StartVertex { get { return StartNodeStub; } }
        IVertex2 IEdge2.EndVertex { get { return EndNodeStub; } }

        #endregion

        #region IGraphEdge Members
        
        IGraphVertex IGraphEdge.StartVertex { get { return StartNodeStub; } }
        IGraphVertex IGraphEdge.EndVertex { get { return EndNodeStub; } }
        /// <summary>
        /// Straight-line distance between the end positions, arcs included; e.g. ends (0,0) and
        /// (3,4) give 5.
        /// </summary>
        double IGraphEdge.Length { get { return (StartNodeStub.Position - EndNodeStub.Position).Length; } }
        
        #endregion
        
        public override string ToString()
        {
            return string.Format("ST: {0} -> {1}", StartNodeStub.Position, EndNodeStub.Position);
        }
    }
}
