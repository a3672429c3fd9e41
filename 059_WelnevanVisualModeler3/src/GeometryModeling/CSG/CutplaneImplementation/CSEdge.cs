/*
 * A directed edge between two CSVertex endpoints that can be used as both a 2D edge and a graph
 * edge. The constructor registers the edge with both vertices, so it is linked as soon as it
 * exists.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation {
	class CSEdge : IEdge2, IGraphEdge {
		/// <summary>
		/// This is a breadth-first-search mark; this class neither sets nor clears it.
		/// </summary>
		public bool FoundByBFS;

		public CSVertex StartVertex { get; private set; }
		IGraphVertex IGraphEdge.EndVertex {
			get { return this.EndVertex; }
		}
		public double Length {
			// This is the Euclidean distance between the endpoints' 3D positions, recomputed on
			// each call.
			get { return Vect3.Distance(this.StartVertex.Pos3, this.EndVertex.Pos3); }
		}
		IGraphVertex IGraphEdge.StartVertex {
			get { return this.StartVertex; }
		}
		public CSVertex EndVertex { get; private set; }

		public CSEdge(CSVertex startVertex, CSVertex endVertex) {
			this.StartVertex = startVertex;
			this.EndVertex = endVertex;
			this.StartVertex.LinkEdge(this);
			this.EndVertex.LinkEdge(this);
		}

		public override String ToString() {
			return $"(E {this.StartVertex.Id}->{this.EndVertex.Id})";
		}

		IVertex2 IEdge2.StartVertex {
			get { return this.StartVertex; }
		}
		IVertex2 IEdge2.EndVertex {
			get { return this.EndVertex; }
		}
		/// <summary>
		/// Direction is ignored, so an edge matches its vertex pair in either order.
		/// </summary>
		internal Boolean IsEdgeOf(CSVertex v1, CSVertex v2) {
			return (StartVertex == v1 && EndVertex == v2)
			       || (StartVertex == v2 && EndVertex == v1);
		}

		/// <summary>
		/// Any vertex other than the start is treated as the end, so previous must be one of the
		/// two endpoints. The vertices' own edge lists are not changed here.
		/// </summary>
		internal void ChangeVertex(CSVertex previous, CSVertex daVertex) {
			if (StartVertex == previous) {
				StartVertex = daVertex;
			}
			else {
				EndVertex = daVertex;
			}
		}
	}
}
