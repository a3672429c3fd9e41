/*
 * Collects face sources while making sure each mesh triangle ends up in exactly one of them,
 * tracked by one bit per triangle. A candidate face goes through Add; if any of its triangles was
 * already claimed, the face is broken into single-triangle nonmanifold faces for the triangles
 * that are still free. Once every triangle is claimed, GetFacesAndPermuteTriangles orders the
 * sources, turns them into manifold and nonmanifold PolygonalFace lists, and fills the permutation
 * as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.MathF.Utils.Collections;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	class FaceSourceCollection
	{
		public int ManifoldTriangleCount { get; private set; }
		public int NonmanifoldTriangleCount { get; private set; }
		readonly List<FaceSource> _faceSources = new List<FaceSource>();
		FastBitArray _added;
		readonly int _triangleCount;

		public FaceSourceCollection(int triangleCount)
		{
			_triangleCount = triangleCount;
			_added = new FastBitArray(triangleCount);
		}

		public bool AddTriangleFace(int tri)
		{
			return Add(new[] { tri, tri + 1, tri + 2 }, new[] { tri });
		}

		public bool Add(int[] contour, int[] allTriangles)
		{
			return Add(contour, new int[0][], allTriangles);
		}
		public bool Add(int[] contour, int[][] holes, int[] allTriangles)
		{
			var toAdd = new LimitedFastList<int>(allTriangles.Length);
			for (int i = 0; i < allTriangles.Length; ++i)
			{
				int tri = allTriangles[i];
				int triMark = GeometryModelingUtils.TriangleIdx(tri);
				if (_added[triMark] == false)
				{
					toAdd.Add(tri);
					_added[triMark] = true;
				}
			}

			// Duplicates inside allTriangles count as already claimed too. Example: {0, 3, 6} with
			// triangle 3 taken gives toAdd {0, 6}; the contour and holes are dropped, two
			// single-triangle faces are added, NonmanifoldTriangleCount grows by 2 and false is
			// returned. Triangles stay marked either way.
			if (toAdd.Count == allTriangles.Length)
			{
				var source = new FaceSource(contour, holes, allTriangles, true);
				_faceSources.Add(source);
				ManifoldTriangleCount += allTriangles.Length;
				return true;
			}
			else
			{
				FaceSource[] sources = FaceSource.CreateNonmanifoldTriangleFaces(toAdd.ToArray());
				_faceSources.AddRange(sources);
				NonmanifoldTriangleCount += toAdd.Count;
				return false;
			}

		}

		public bool AddNonmanifoldTriangleFaces(int[] triangles)
		{
			bool allAdded = true;
			for (int i = 0; i < triangles.Length; ++i)
			{
				int tri = triangles[i];
				int triMark = GeometryModelingUtils.TriangleIdx(tri);
				if (_added[triMark] == false)
				{
					_added[triMark] = true;
					FaceSource nonmanifoldTriangleFaceSource = FaceSource.CreateNonmanifoldTriangleFace(tri);
					_faceSources.Add(nonmanifoldTriangleFaceSource);
					++NonmanifoldTriangleCount;
				}
				else
				{
					allAdded = false;
				}
			}
			return allAdded;
		}

		public FaceData GetFacesAndPermuteTriangles(TrianglePermutation permutation)
		{
			// The counts only grow for triangles marked for the first time, so the sum equals the
			// triangle count only when as many triangles were claimed as the mesh has.
			if (ManifoldTriangleCount + NonmanifoldTriangleCount != _triangleCount) throw new Exception("ÜASDFÜSDFÜSDFÜS ÜFSÜFSFÁ SFÁ SÉF SLFLSÁ");

			// Sorting by lowest triangle fixes the order in which ToFace appends triangles, and so
			// the new halfedge order.
			_faceSources.Sort(new FaceSource.Comparer());
			List<PolygonalFace> manifoldFaces = new List<PolygonalFace>();
			List<PolygonalFace> nonManifoldFaces = new List<PolygonalFace>();

			foreach (FaceSource source in _faceSources)
			{
				var pface = source.ToFace(permutation);
				if (source.IsManifoldFace) 
                    manifoldFaces.Add(pface);
				else 
                    nonManifoldFaces.Add(pface);
			}

			var faceData = new FaceData(manifoldFaces, nonManifoldFaces);
			return faceData;
		}
	}
}
