namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {

	using System.Linq;
	using System.Collections.Generic;

	using Math;
	using Math.LinearAlgebra;

	/// <summary>
	/// Holds the linked faces, edges and vertices built from one geometry; Init clears the lists so
	/// a single instance can be reused for each conversion.
	/// </summary>
	public class HLResult {

		// i don't know the number of lines beforehand (apart from the size of the mesh we begin with), so let's use a List and not a foreach/for

		internal readonly List<HLFace> _faces = new List<HLFace>();
		internal readonly List<HLEdge> _edges = new List<HLEdge>();
		internal readonly List<HLVertex> _vertices = new List<HLVertex>();

		/// <summary>
		/// True, if the original geometry contained multiple, disjunct subgeometries
		/// </summary>
		internal bool GeometryWasMergedFromMultipleOthers { get; private set; }

		/// <summary>
		/// Lists are cleared but only ever grown in capacity, so reusing the result for a smaller
		/// mesh keeps the larger buffers.
		/// </summary>
		internal void Init(Geometry geometry, bool geometryWasMerged) {
			this._faces.Clear();
			int capacity = geometry.FaceData.Faces.Length;
			if (capacity > this._faces.Capacity) {
				this._faces.Capacity = capacity;
			}
			this._edges.Clear();
			// One halfedge count is an upper bound for edges, since each pair of opposite
			// halfedges yields a single edge.
			capacity = geometry.Polyhedron.Halfedge2Vertex.Length;
			if (capacity > this._edges.Capacity) {
				this._edges.Capacity = capacity;
			}
			this._vertices.Clear();
			capacity = geometry.Polyhedron.Vertices.Length;
			if (capacity > this._vertices.Capacity) {
				this._vertices.Capacity = capacity;
			}
			this.GeometryWasMergedFromMultipleOthers = geometryWasMerged;
		}

		/// <summary>
		/// Linear search with a large tolerance; returns null when no edge matches, and only
		/// matches the stored direction, not the reversed one.
		/// </summary>
		internal HLEdge FindEdge(Vect3 start, Vect3 end) {
			ApproximateComparer apx = ApproximateComparer.LargeTolerance;

			return this._edges.FirstOrDefault(e => apx.Equals(e.Start.Position, start) && apx.Equals(e.End.Position, end));
		}
	}
}
