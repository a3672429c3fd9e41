// The contour-edge memento of 055's resource preservation. 039's class of this name is bound to 039's VertexMemento and
// WireframeGroupResourceSnapshot; 055's own (first commit) build and read this one with theirs, so 039's cannot serve them.
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace RenviRen.Tools.GridManager.ResourcePreservation {
	/// <summary>
	/// Snapshot of a contour edge taken before the planes are rebuilt; it holds vertex mementos
	/// rather than live vertices, so it survives the removal of the original edge.
	/// </summary>
	internal class EdgeMemento : IEdge3 , IWireframeResourceOwner {
		public WireframeResourceCollection WireframeResourceCollection { get; set; }

		public VertexMemento StartVertex { get; private set; }
		IVertex3 IEdge3.StartVertex { get { return StartVertex; } }
		IGraphVertex IGraphEdge.StartVertex { get { return StartVertex; } }

		public VertexMemento EndVertex { get; private set; }
		IVertex3 IEdge3.EndVertex { get { return EndVertex; } }
		IGraphVertex IGraphEdge.EndVertex { get { return EndVertex; } }

		public double Length { get { return Vect3.Distance(StartVertex.Coords, EndVertex.Coords); } }

		/// <summary>
		/// Vertex mementos must already exist in the snapshot, since GetVertexMemento throws for a
		/// vertex it has not seen; CollectMementos builds all vertex mementos before any edge
		/// memento.
		/// </summary>
		public EdgeMemento(WireframeEdge edge, WireframeGroupResourceSnapshot snapshot) {
			StartVertex = snapshot.GetVertexMemento(edge.StartVertex);
			EndVertex = snapshot.GetVertexMemento(edge.EndVertex);
			WireframeResourceCollection = edge.ResourceCollection.Clone();
			StartVertex.LinkEdge(this);
			EndVertex.LinkEdge(this);
		}

		public override string ToString() {
			return string.Format("[EMEM {0} -> {1}]", StartVertex.Coords, EndVertex.Coords);
		}
	}
}
