/*
 * Saves a net node's position, its two handle mementos and the segment mementos touching it, so
 * the snapshot can be walked as a graph. Handle mementos must exist before this memento is built,
 * and segments are attached later by each segment memento's constructor.
 */
using System.Collections.Generic;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.GridManager.ResourcePreservation {
	internal class NetNodeMemento : ResourcePreservationMemento, IVertex2, IGraphVertex {
		public NCHMemento HorizontalNCStub { get; private set; }
		public NCHMemento VerticalNCStub { get; private set; }
		public Vect2 Position { get; private set; }

		private List<SegmentMemento> _segments = new List<SegmentMemento>();
		
		public IEnumerable<SegmentMemento> Segments { get { return _segments; } }
		public int SegmentCount { get { return _segments.Count; } } 
		
		public NetNodeMemento(NetNode netNode, GridPolygonGroupSnapshot snapshot) : base(netNode, snapshot) {
			Position = netNode.Position;

			// Fails if the handle memento was not stored first.
			HorizontalNCStub = snapshot.GetStubByInitial<NCHMemento>(netNode.HorizontalNetComponent.Handle);
			VerticalNCStub = snapshot.GetStubByInitial<NCHMemento>(netNode.VerticalNetComponent.Handle);
		}
		
		public void AddSegment(SegmentMemento segment) { 
			_segments.Add(segment);
		}

		public override string ToString() {
			return string.Format("({0} wrc: {1})", Position, WireframeResourceCollection);
		}

		#region IVertex2 Members

		/// <summary>
		/// Both graph interfaces see one segment list, in the order segments were attached.
		/// </summary>
		IEnumerable<IEdge2> IVertex2.Edges { get { return _segments; } }

		#endregion

		#region IGraphVertex Members

		IEnumerable<IGraphEdge> IGraphVertex.Edges { get { return _segments; } }
		int IGraphVertex.EdgeCount { get { return _segments.Count; } }

		#endregion
	}
}
