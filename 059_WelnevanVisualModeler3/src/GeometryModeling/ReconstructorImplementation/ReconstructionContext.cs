/*
 * Runs one reconstruction pass over a ReconstructionResult in three dependent stages: polyhedron
 * from the mesh, planar faces from the polyhedron's triangles, then hard, smooth or hidden edge
 * types from those faces. ExecuteReconstruction picks the stages whose output is missing and
 * needed, runs them in that order, and stops after any stage that leaves a serious topology error.
 * Face reconstruction fills the shared TrianglePermutation, which then renumbers halfedges so each
 * face's triangles are contiguous.
 */
using System;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	class ReconstructionContext
	{
		ApproximateComparer _distApx;
		ApproximateComparer _polarApx;
		private readonly bool _checkOppositeContainer;


		public PlaneGroupingMap PlaneGroupings { get; }
		public FaceSourceCollection FaceSources { get; }

		public TrianglePermutation Permutation { get; }
		public ReconstructionResult Result { get; }
		private readonly ModelElements _modelElementsToReconstruct;

		private Mesh Mesh { get { return Result.Mesh; } }

		public ReconstructionContext(ReconstructionResult result, ref ApproximateComparer distApx, ref ApproximateComparer polarApx, ModelElements modelElementsToReconstruct, bool checkOppositeContainer)
		{
			Result = result;
			_distApx = distApx;
			_polarApx = polarApx;
			_checkOppositeContainer = checkOppositeContainer;
            _modelElementsToReconstruct = modelElementsToReconstruct;

			PlaneGroupings = new PlaneGroupingMap(_distApx, _polarApx);

			// One triangle per three indices and one halfedge per index; without a mesh both stay
			// null.
			if (result.Mesh != null)
			{
				FaceSources = new FaceSourceCollection(result.Mesh.Indices.Length / 3);
				Permutation = new TrianglePermutation(result.Mesh.Indices.Length);
			}
		}


        public void ExecuteReconstruction()
        {
			bool edgesToRebuild = Result.EdgeData == null && GeometryModelingUtils.EvaluateEdges(_modelElementsToReconstruct);
			// `|` binds tighter than `&&`, so this reads FaceData == null && (EvaluateFaces |
			// edgesToRebuild). Existing face data is never rebuilt, while missing face data is
			// rebuilt whenever edges are, since edges need faces. The polyhedron line follows the
			// same pattern.
			bool facesToRebuild = Result.FaceData == null && GeometryModelingUtils.EvaluateFaces(_modelElementsToReconstruct) | edgesToRebuild;
			bool polyhedronToRebuild = Result.Polyhedron == null && GeometryModelingUtils.EvaluatePolyhedron(_modelElementsToReconstruct) | facesToRebuild | edgesToRebuild;

			// Set before the stages so any stage can downgrade it.
			Result.Type = ResultType.Success;
			if (polyhedronToRebuild)
			{
				ReconstructPolyhedron();
				if (Result.HasSeriousTopologyError) return;
			}

			if (facesToRebuild)
			{
				ReconstructFaces();		// TrianglePermutation
				if (Result.HasSeriousTopologyError) return;
			}

			if (edgesToRebuild)
			{
				ReconstructEdges();
			}
        }


		#region FaceData 
		private void ReconstructFaces()
		{
			Polyhedron polyhedron = Result.Polyhedron;
			Vect3[] vertices = polyhedron.Vertices;
			int[] prevHe2V = polyhedron.Halfedge2Vertex;

			// Halfedge i must correspond to mesh index i, because one permutation renumbers both.
			if (prevHe2V.Length != Result.Mesh.Indices.Length)
				throw new Exception(":(");



			// Háromszögre PG-k 
			for (int i = 0; i < prevHe2V.Length; i += 3)
			{
				int iprev = prevHe2V[i];
				int jprev = prevHe2V[i + 1];
				int kprev = prevHe2V[i + 2];

				// A repeated vertex index aborts the whole stage; HasSeriousTopologyError counts
				// DegenerateTriangles, so ExecuteReconstruction stops too.
				if (iprev == jprev || jprev == kprev || kprev == iprev)
				{
					Result.Type = ResultType.DegenerateTriangles;
					return;
				}

				// Ha nem elfajult a háromszög
				Vect3 v0 = vertices[iprev];
				Vect3 v1 = vertices[jprev];
				Vect3 v2 = vertices[kprev];


				PlaneGrouping pg = PlaneGroupings.GetPlaneGrouping(ref v0, ref v1, ref v2, polyhedron);
				if (pg == null) 
				{
					Result.Type = ResultType.DegenerateTriangles;
					return;
				}

				pg.AddTriangle(ref v0, ref v1, ref v2, iprev, jprev, kprev, i);
			}

			// Összes disjunktív PG-ből összeszedegetjük a FaceSource-okat
			bool faceDataIsCorrect = PlaneGroupings.GetDisjunctPlaneGroupings(prevHe2V.Length / 3).Aggregate(true, (current, pg) => current & pg.AddFaces(FaceSources));

			// The aggregation above uses non-short-circuit &, so AddFaces runs for every grouping
			// even after one fails. A failure only downgrades the type; face data is still built.
			if (faceDataIsCorrect == false) Result.Type = ResultType.SimpleTopologyError;
			Result.FaceData = FaceSources.GetFacesAndPermuteTriangles(Permutation);
			// Every old halfedge must have received a new index before Apply reorders data by it.
			if (Permutation.CounterPosition != prevHe2V.Length)
				throw new Exception(":(");
			Permutation.Apply(Result);
		}
		#endregion FaceData


		#region EdgeData
		private void ReconstructEdges()
		{
			int[] prevHe2V = Result.Polyhedron.Halfedge2Vertex;
			int[] opposites = Result.Polyhedron.OppositeHalfedges;
			int[] indices = this.Mesh.Indices;
			VertexPNT[] _vertices = this.Mesh.Vertices;

			EdgeType[] res = new EdgeType[prevHe2V.Length];

			// PATH BEGIN
			foreach (PolygonalFace o in Result.FaceData.ManifoldFaces)
			{
				foreach (int[] fl in o.AllLoops)
				{
					foreach (int ee in fl)
					{
						// Already set when this halfedge was reached earlier as the opposite of
						// another one.
						if (res[ee] != EdgeType.Undefined) continue;
						int head = opposites[ee];

						// A negative opposite marks a boundary halfedge, which counts as hard.
						if (head < 0)
						{
							res[ee] = EdgeType.Hard;
							continue;
						}

						int nextTail = GeometryModelingUtils.NextHalfedge(ee);
						int nextHead = GeometryModelingUtils.NextHalfedge(head);

						int ind1 = indices[ee];
						int ind2 = indices[nextTail];
						int ind3 = indices[nextHead];
						int ind4 = indices[head];

						// Ha megegyeznek az indexek, akkor simán végigmehetünk
						if (ind1 == ind3 && ind2 == ind4)
						{
							// Both sides use the same mesh vertex entries at both ends, so the
							// normals are shared and both halfedges are smooth.
							res[ee] = EdgeType.Smooth;
							res[head] = EdgeType.Smooth;
							continue;
						}

						// Ha nem egyeznek meg az indexek, akkor a normálisokat vizsgáljuk
						Vect3F n1 = _vertices[ind1].Normal;
						Vect3F n2 = _vertices[ind2].Normal;
						Vect3F n3 = _vertices[ind3].Normal;
						Vect3F n4 = _vertices[ind4].Normal;

						// A cross product that is zero within the angular tolerance means the
						// normals at that end are parallel or opposite; both ends must pass for a
						// smooth edge.
						if (_polarApx.IsZero((Vect3)Vect3F.Cross(ref n1, ref n3)) && _polarApx.IsZero((Vect3)Vect3F.Cross(ref n2, ref n4)))
						{
							res[ee] = EdgeType.Smooth;
							res[head] = EdgeType.Smooth;
						}
						else
						{
							res[ee] = EdgeType.Hard;
							res[head] = EdgeType.Hard;
						}
						continue;
					}
				}
			}

			foreach (PolygonalFace o in Result.FaceData.NonmanifoldFaces)
			{
				int[] con = o.Contour;

				// Nonmanifold faces are single triangles whose contours already hold the new
				// numbering from ToFace; their halfedges become hidden, overriding earlier values.
				res[con[0]] = EdgeType.Hidden;
				res[con[1]] = EdgeType.Hidden;
				res[con[2]] = EdgeType.Hidden;
			}
			// PATH END

			Result.EdgeData = new EdgeData { EdgeTypes = res, OppositeHalfedges = opposites };
			Result.EdgeData.FinishConstruction();
		}
		#endregion EdgeData

		#region ACTUAL POLYHEDRON


		private void ReconstructPolyhedron()
		{
			Polyhedron res = Polyhedron.FromManifoldMesh(this.Mesh, ref _distApx, true);

			// Reads as res == null || (check && test fails); on failure no polyhedron is stored.
			if (res == null || _checkOppositeContainer &&  GeometryModelingUtils.TestOppositeContainer(res, false, false) == false) 
				Result.Type = ResultType.SeriousTopologyError;
			else
				Result.Polyhedron = res;
		}
		#endregion
	}
}
