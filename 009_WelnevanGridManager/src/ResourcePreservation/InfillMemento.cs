/*
 * Captures an infill polygon as net-node mementos looked up in a snapshot, and precomputes its
 * center, bounding box and signed area so it can later be compared as a region. The closed vertex
 * list, with the first vertex repeated at the end, is built first. Nodes is that list without the
 * final repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math.Algorithms;
using Welnevan.Math.Topology;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ResourcePreservation {
	public class InfillMemento : ResourcePreservationMemento, IRegion2, IRegion2Properties {
		internal NetNodeMemento[] NodesLastRepeated {
			get { return _nodesLastRepeated; }
		}

		internal NetNodeMemento[] Nodes {
			get;
			private set;
		}

		public AABB2 BoundingBox {
			get { return _boundingBox; }
		}

		public double Area {
			get { return _area; }
		}

		public Vect2 Center {
			get { return _center; }
		}

		IVertex2 IRegion2.this[int index] {
			get { return _nodesLastRepeated[index]; }
		}

		IEnumerable<IVertex2> IRegion2.Vertices {
			get { return Nodes; }
		}

		IEnumerable<IVertex2> IRegion2.VerticesLastRepeated {
			get { return _nodesLastRepeated; }
		}

		IEnumerable<IEdge2> IRegion2.Edges {
			get { throw new NotImplementedException(); }
		}

		int IRegion2.VertexCountLastRepeated {
			get { return _nodesLastRepeated.Length; }
		}

		private NetNodeMemento[] _nodesLastRepeated;
		private AABB2 _boundingBox;
		private double _area;
		private Vect2 _center;

		public InfillMemento(GridPolygonInfill infill, GridPolygonGroupSnapshot snapshot)
			: base(infill, snapshot) {
			// Only vertices that are NetNode instances are kept, and each is replaced by the
			// snapshot's memento for it.
			_nodesLastRepeated = infill.VerticesLastRepeated
										.Where(v => v is NetNode)
										.Select(v => snapshot.GetStubByInitial<NetNodeMemento>(v as NetNode))
										.ToArray();

			// Length - 1 drops the closing repeat. An empty list would give a negative size and
			// throw.
			Nodes = new NetNodeMemento[_nodesLastRepeated.Length - 1];

			Array.Copy(_nodesLastRepeated, Nodes, Nodes.Length);

			GeometryUtils.CalcCenterBBSignedArea(_nodesLastRepeated, out _center, out _boundingBox, out _area);
		}
	}
}
