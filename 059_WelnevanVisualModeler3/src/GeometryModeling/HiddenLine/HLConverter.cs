/*
 * Builds the hidden-line structure (an `HLResult`) from a geometry's polyhedron and face data.
 * Each polyhedron vertex becomes one `HLVertex`, each polygonal face one `HLFace`, and each pair
 * of opposite halfedges one shared `HLEdge`. `Convert` resets the shared state and adds the
 * vertices first, because `ExtractVertices` indexes `_vertices` by halfedge start vertex.
 * `ConvertFace` then walks each face's contour and hole loops. The first halfedge of a pair
 * creates the edge, and its opposite, met later, attaches the second face to it. One `HLResult`
 * instance is reused, so each `Convert` call clears the result it returned before.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine {
	using System;
	using System.Linq;
	using System.Collections.Generic;

	using Math.LinearAlgebra;
	using MathF.LinearAlgebra;


	/// <summary>
	/// expects a watertight mesh
	/// </summary>
	public sealed class HLConverter {

		private Polyhedron Polyhedron
		{
			get { return this._currentGeometry.Polyhedron; }
		}

		private readonly HLResult _currentResult = new HLResult();
		private Geometry _currentGeometry;
		// for determining opposite edges between faces
		private readonly Dictionary<int, HLEdge> _visitedHalfEdges = new Dictionary<int, HLEdge>();
		/// <summary>
		/// The face being built; `ExtractVertices` reads it so that new and reused edges are
		/// attached to this face.
		/// </summary>
		private HLFace _currentFace;

		public HLResult Convert(Geometry geometry, bool geometryWasMerged = false) {
			if (geometry.Polyhedron == null) {
				throw new Exception("Cannot apply hidden line algorithm to a geometry without a polyhedron!");
			}
			if (geometry.FaceData == null || geometry.FaceData.ContainsNonmanifoldFaces) {
				throw new Exception("Cannot apply hidden line algorithm to a geometry without a valid FaceData!");
			}
			this._currentGeometry = geometry;
			// Without this clear, halfedge indices left from an earlier geometry would match and
			// link edges to foreign faces.
			this._visitedHalfEdges.Clear();
			this._currentResult.Init(geometry, geometryWasMerged);
			foreach (Vect3 vertexPos in this.Polyhedron.Vertices) {
				this._currentResult._vertices.Add(new HLVertex(vertexPos));
			}
			foreach (PolygonalFace polygonalFace in this._currentGeometry.FaceData.Faces) {
				this._currentResult._faces.Add(this.ConvertFace(polygonalFace));
			}
			return this._currentResult;
		}

		private HLFace ConvertFace(PolygonalFace face) {
			this._currentFace = new HLFace();

			var contour = this.ExtractVertices(face.Contour);
			var holes = face.Holes.Select(this.ExtractVertices).ToList();
			this._currentFace.Init(contour, holes);

			return this._currentFace;
		}

		private ICollection<Vect3> ExtractVertices(int[] loopOfHalfEdges) {
			var contour = new Vect3[loopOfHalfEdges.Length];

			for (int i = 0; i < loopOfHalfEdges.Length; i++) {
				int currentEdge = loopOfHalfEdges[i];

				// The start vertex of the opposite halfedge is the end vertex of this halfedge.
				int oppositeEdge = this.Polyhedron.OppositeHE(currentEdge);
				int startVert = this.Polyhedron.Halfedge2Vertex[currentEdge];

				HLVertex start = this._currentResult._vertices[startVert];

				contour[i] = start.Position;

				HLEdge alreadyEncounteredOpposite;
				// Edges are stored under the index of the halfedge that created them, so finding
				// the opposite index here means the twin face has already been converted.
				if (this._visitedHalfEdges.TryGetValue(oppositeEdge, out alreadyEncounteredOpposite)) {

					alreadyEncounteredOpposite.OwnerFaceOfOppositeEdge = this._currentFace;
					this._currentFace.Edges.Add(alreadyEncounteredOpposite);

					continue;
				}

				// Smoothness is read only from the halfedge that creates the edge; the twin's edge
				// type is never consulted.
				bool smoothEdgeDefinedByHalfedge = this._currentGeometry.EdgeData != null && this._currentGeometry.EdgeData.EdgeTypes[currentEdge] == EdgeType.Smooth;

				int endVert = this.Polyhedron.Halfedge2Vertex[oppositeEdge];
				HLVertex end = this._currentResult._vertices[endVert];

				var edge = new HLEdge(this._currentFace, start, end, smoothEdgeDefinedByHalfedge);
				this._currentResult._edges.Add(edge);

				this._visitedHalfEdges[currentEdge] = edge;
			}
			return contour;
		}
	}
}
