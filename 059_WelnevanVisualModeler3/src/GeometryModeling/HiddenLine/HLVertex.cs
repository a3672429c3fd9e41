using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {
	/// <summary>
	/// Vertex of the hidden-line model with the edges that meet at it.
	/// </summary>
	class HLVertex {
		public Vect3 Position { get; }
		public HLVertexCategory Category { get; private set; }

		internal readonly List<HLEdge> Edges = new List<HLEdge>();


		public HLVertex(Vect3 pos) {
			this.Position = pos;
		}

		/// <summary>
		/// Boundary edges take precedence over inner edges; with neither, the vertex is invisible.
		/// </summary>
		internal void Categorize() {
			bool hasSilhouetteEdge = false;
			foreach (var sourceEdge in this.Edges) {
				var c = sourceEdge.Category;
				switch (c) {
					case HLEdgeCategory.ConcaveBoundaryEdge:
					case HLEdgeCategory.ConvexBoundaryEdge:
						this.Category = HLVertexCategory.BoundaryVertex;
						// Returning early stops a later inner edge from overriding the boundary
						// category.
						return;
					case HLEdgeCategory.InnerEdge:
						hasSilhouetteEdge = true;
						continue;
				}
			}

			this.Category = hasSilhouetteEdge ? HLVertexCategory.InnerVertex : HLVertexCategory.Invisible;
		}

		public override string ToString() {
			return $"{this.Category}, Edges: {this.Edges.Count}";
		}
	}
}
