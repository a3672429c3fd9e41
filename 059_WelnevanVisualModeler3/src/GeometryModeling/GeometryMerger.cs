/*
 * Collects geometries, each with a 4x4 transform, and merges them into one geometry. ExecuteMerge
 * first adds up the sizes of all inputs to preallocate the output buffers. It then appends each
 * input's mesh, polyhedron, edge types and faces, shifting every index by the running totals of
 * what came before, so each index still points into the merged arrays. The Counters struct keeps
 * those totals and is reset between the sizing pass and the copying pass. Only element kinds that
 * every input has and the caller asked for are produced; the other outputs are null.
 */
using Welnevan.Collections;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.VisualModeler3.GeometryModeling {
	public class GeometryMerger {

		/// <summary>
		/// Parallel lists: the transform at position i belongs to the geometry at position i. The
		/// Append overloads keep the two lists the same length.
		/// </summary>
		private readonly List<Geometry> _geometries = new List<Geometry>();
		private readonly List<Matrix4x4> _transformations = new List<Matrix4x4>();

		public void Append(Geometry geometry) {
			Matrix4x4 identity = Matrix4x4.Identity;
			Append(geometry, ref identity);
		}

		public void Append(Geometry geometry, ref Matrix4x4 transform) {
			if (geometry == null)
				throw new ArgumentNullException(nameof(geometry));

			_geometries.Add(geometry);
			_transformations.Add(transform);
		}

		/// <summary>
		/// Adds both collections in their own enumeration order, so geometries and transforms pair
		/// up by position.
		/// </summary>
		public void Append(ICollection<Geometry> geometries, ICollection<Matrix4x4> transformations) {
			if (geometries.Count != transformations.Count)
				throw new ArgumentException("GeometryMerger.Append(): geometries.Count != transformations.Count!", nameof(geometries));

			_geometries.AddRange(geometries);
			_transformations.AddRange(transformations);
		}


		/// <summary>
		/// 	Merges all the input geometries appended with Append() calls.
		/// 	Each input geometry is transformed by its corresponding 4x4 matrix.
		/// 	The output layout is completely determined by the collection of input layouts:
		/// 	e.g. if one of the input geometries is polyhedron only, then the output geometry
		/// 	will be polyhedron only too (note that a mesh output is always triangular).
		/// </summary>
		/// <returns>
		///		the merged geometry.
		///	</returns>
		public Geometry ExecuteMerge(ModelElements toMerge = ModelElements.All) {
			// Intersects the requested elements with those each input has, so a single input
			// without a mesh removes meshes from the output.
			Counters cnt = new Counters();
			foreach (Geometry geom in _geometries) {
				toMerge &= geom.ElementsPresent;
				cnt.Increment(geom);
			}

			// Each capacity is the summed size over all inputs, or zero when that element kind is
			// not merged.
			LimitedFastList<VertexPNT> meshVertices = new LimitedFastList<VertexPNT>(GeometryModelingUtils.EvaluateMeshes(toMerge) ? cnt.MeshVertices : 0);
			LimitedFastList<int> meshIndices = new LimitedFastList<int>(GeometryModelingUtils.EvaluateMeshes(toMerge) ? cnt.MeshIndices : 0);
			List<TriangleList> meshTriangleLists = new List<TriangleList>();
			AABB3 meshAABB = AABB3.Invalid;

			LimitedFastList<Vect3> phVertices = new LimitedFastList<Vect3>(GeometryModelingUtils.EvaluatePolyhedron(toMerge) ? cnt.PhVertices : 0);
			LimitedFastList<int> phHalfedgesToVertex = new LimitedFastList<int>(GeometryModelingUtils.EvaluatePolyhedron(toMerge) ? cnt.PhHalfedges : 0);
			LimitedFastList<int> phOpposite = new LimitedFastList<int>(GeometryModelingUtils.EvaluatePolyhedron(toMerge) ? cnt.PhHalfedges : 0);
			LimitedFastList<int> phVertexToHalfedge = new LimitedFastList<int>(GeometryModelingUtils.EvaluatePolyhedron(toMerge) ? cnt.PhVertices : 0);

			LimitedFastList<EdgeType> edgeTypes = new LimitedFastList<EdgeType>(GeometryModelingUtils.EvaluateEdges(toMerge) ? cnt.PhHalfedges : 0);
			LimitedFastList<PolygonalFace> faces = new LimitedFastList<PolygonalFace>(GeometryModelingUtils.EvaluateFaces(toMerge) ? cnt.Faces : 0);

			// From here on these are running offsets: before geometry i is copied, they hold the
			// total sizes of geometries 0 to i-1.
			cnt.Reset();

			for (int iGmr = 0; iGmr < _geometries.Count; iGmr++) {
				Geometry geom = _geometries[iGmr];

				if (GeometryModelingUtils.EvaluateMeshes(toMerge)) {
					Mesh mesh = geom.Mesh;
					Matrix4F tr = (Matrix4F) _transformations[iGmr];

					meshVertices.AddRange(Matrix4F.AffineTransformAll(mesh.Vertices, ref tr));
					// Indices shift by the number of vertices already merged. If the first mesh
					// had 8 vertices, index 0 of the second mesh becomes 8.
					meshIndices.AddRange(Arrays.Increment(mesh.Indices, cnt.MeshVertices));
					// Mesh parts shift by the number of indices already merged, because their
					// starts count index positions.
					meshTriangleLists.AddRange(IncrementTriangleLists(mesh.MeshParts, cnt.MeshIndices));

					// meshAABB starts Invalid and grows by each transformed mesh box.
					meshAABB.UnionWith((AABB3)mesh.BoundingBox.Transform(ref tr));
				}

				if (GeometryModelingUtils.EvaluatePolyhedron(toMerge)) {
					Polyhedron ph = geom.Polyhedron;
					// The merged arrays need opposite and vertex-to-halfedge data from every
					// input, so these are built here when absent.
					ph.ConstructOppositeContainerIfNotPresent();
					ph.ConstructVertex2HalfedgeContainerIfNotPresent();
					Matrix4x4 tr = _transformations[iGmr];

					phVertices.AddRange(Matrix4x4.AffineTransformAll(ph.Vertices, ref tr));
					phHalfedgesToVertex.AddRange(Arrays.Increment(ph.Halfedge2Vertex, cnt.PhVertices));
					// Opposite entries of -1 (no opposite) are kept; the others are shifted by this increment.
					int oppositeOffset = cnt.PhHalfedges;
					phOpposite.AddRange(ph.OppositeHalfedges.Select(o => o < 0 ? o : o + oppositeOffset).ToArray());
					// Vertex2Halfedge values are halfedge indices, so they take the halfedge
					// offset, not the vertex offset.
					phVertexToHalfedge.AddRange(Arrays.Increment(ph.Vertex2Halfedge, cnt.PhHalfedges));

					// Without meshes, the polyhedron's surface groups, shifted by halfedges,
					// become the triangle lists. With meshes, the polyhedron later copies the mesh
					// parts instead.
					if (!GeometryModelingUtils.EvaluateMeshes(toMerge)) {
						meshTriangleLists.AddRange(IncrementTriangleLists(ph.SurfaceGroups, cnt.PhHalfedges));
					}
				}

				if (GeometryModelingUtils.EvaluateEdges(toMerge)) {
					// Types are values, not indices, so they are copied without an offset, in
					// halfedge order.
					edgeTypes.AddRange(geom.EdgeData.EdgeTypes);
				}

				if (GeometryModelingUtils.EvaluateFaces(toMerge)) {
					FaceData fData = geom.FaceData;
					// Contours, holes and triangle starts are all halfedge indices, so each face
					// shifts by the halfedges already merged.
					faces.AddRange(fData.Faces.Select(f => IncrementFaceIndices(f, cnt.PhHalfedges)));
				}

				// This runs after every copy above, so the offsets those copies used leave out the
				// current geometry.
				cnt.Increment(geom);
			}

			Mesh outMesh = GeometryModelingUtils.EvaluateMeshes(toMerge) ? new Mesh(meshVertices.ToArray(), meshIndices.ToArray(), meshTriangleLists.ToArray(), (AABB3F) meshAABB) : null;
			// When a mesh exists, SurfaceGroups gets its own copy of the mesh parts, so the two
			// outputs share no TriangleList objects.
			Polyhedron outPolyhedron = GeometryModelingUtils.EvaluatePolyhedron(toMerge) ? new Polyhedron {
				Vertices = phVertices.ToArray(),
				Halfedge2Vertex = phHalfedgesToVertex.ToArray(),
				OppositeHalfedges = phOpposite.ToArray(),
				Vertex2Halfedge = phVertexToHalfedge.ToArray(),
				SurfaceGroups = outMesh != null ? TriangleList.DeepCopy(outMesh.MeshParts) : meshTriangleLists.ToArray()
			} : null;
			// Uses the polyhedron's opposite array itself, not a copy. Without a polyhedron,
			// OppositeHalfedges stays null.
			EdgeData outEdgeData = GeometryModelingUtils.EvaluateEdges(toMerge) ? new EdgeData {
				EdgeTypes = edgeTypes.ToArray(),
				OppositeHalfedges = outPolyhedron != null ? outPolyhedron.OppositeHalfedges : null,
			} : null;
			FaceData outFaceData = GeometryModelingUtils.EvaluateFaces(toMerge) ? new FaceData(faces.ToArray()) : null;

			// Merging does not check manifoldness, so the result is marked Unknown.
			return new Geometry(outMesh, outPolyhedron, outEdgeData, outFaceData, ManifoldInfo.Unknown);
		}

		/// <summary>
		/// Returns a new face and leaves the input face unchanged. Every index here is a halfedge,
		/// so all of them shift by the same value.
		/// </summary>
		private static PolygonalFace IncrementFaceIndices(PolygonalFace f, int value) {
			int[] contour = f.Contour.Increment(value);
			int[][] holes = f.Holes.Select(h => h.Increment(value)).ToArray();
			return new PolygonalFace {
				Contour = contour, Holes = holes,
				FirstTriangleStartHalfedge = f.FirstTriangleStartHalfedge + value,
				TriangleCount = f.TriangleCount
			};
		}

		private static TriangleList[] IncrementTriangleLists(TriangleList[] lists, int value) {
			// A zero offset, as for the first geometry, still returns fresh copies, so output
			// lists are never the input objects.
			if (value == 0) {
				return TriangleList.DeepCopy(lists);
			}

			TriangleList[] res = new TriangleList[lists.Length];
			for (int i = 0; i < res.Length; i++) {
				TriangleList l = lists[i];
				res[i] = new TriangleList(l.FirstTriangleIndex + value, l.TriangleCount);
			}
			return res;
		}

		private struct Counters {
			public int MeshVertices;
			public int MeshIndices;
			public int PhHalfedges;
			public int PhVertices;
			public int Faces;

			public void Reset() {
				MeshVertices = MeshIndices = PhHalfedges = PhVertices = Faces = 0;
			}

			/// <summary>
			/// Adds the sizes of whichever parts the geometry has, whatever elements were
			/// requested.
			/// </summary>
			public void Increment(Geometry geometry) {
				if (geometry.Mesh != null) {
					MeshVertices += geometry.Mesh.Vertices.Length;
					MeshIndices += geometry.Mesh.Indices.Length;
				}
				if (geometry.Polyhedron != null) {
					PhVertices += geometry.Polyhedron.Vertices.Length;
					PhHalfedges += geometry.Polyhedron.Halfedge2Vertex.Length;
				}
				if (geometry.FaceData != null) {
					Faces += geometry.FaceData.Faces.Length;
				}
			}
		}
	}
}
