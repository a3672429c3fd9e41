/*
 * Describes one polygonal face before it is built: Contour and Holes are loops of halfedge
 * indices, and AllTriangles holds the start halfedges of the triangles covering the face.
 * FaceSourceCollection sorts these by FirstTriangle with Comparer and calls ToFace on each in turn
 * against one shared TrianglePermutation. That permutation gives each face's triangles a
 * contiguous run of new halfedges, and ToFace rewrites Contour and Holes in place to that
 * numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Utils;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	class FaceSource
	{
		public int[] Contour;
		public int[][] Holes;
		public int[] AllTriangles;
		public bool IsManifoldFace;

		public int FirstTriangle;

		public FaceSource(int[] contour, int[][] holes, int[] allTriangles, bool isManifoldFace)
		{
			Contour = contour;
			Holes = holes;
			AllTriangles = allTriangles;
			IsManifoldFace = isManifoldFace;
			// Min throws on an empty array, so every face needs at least one triangle; the lowest
			// start halfedge becomes the sort key.
			FirstTriangle = allTriangles.Min();
		}

		public static FaceSource CreateNonmanifoldTriangleFace(int triangle)
		{
			var source = new FaceSource(new[] { triangle, triangle + 1, triangle + 2 }, new int[0][], new[] { triangle }, false);
			return source;
		}
		public static FaceSource[] CreateNonmanifoldTriangleFaces(params int[] triangles)
		{
			return triangles.Select(FaceSource.CreateNonmanifoldTriangleFace).ToArray();
		}


		public PolygonalFace ToFace(TrianglePermutation permutation)
		{
			// Read before appending, so it is the new index of this face's first halfedge; e.g. at
			// counter 12 a two-triangle face occupies new halfedges 12 to 17.
			int startingPos = permutation.CounterPosition;
			if (!permutation.AppendTriangles(AllTriangles))
				throw new Exception("ASDASSGDGDHFDH DRG SDGHDSG");
			// The arrays are rewritten in place, so this source and the returned face share the
			// renumbered loops.
			permutation.ReorderHalfedges(Contour);
			foreach (int[] h in Holes)
				permutation.ReorderHalfedges(h);
			return new PolygonalFace()
			{
				Contour = this.Contour,
				Holes = this.Holes,
				FirstTriangleStartHalfedge = startingPos,
                TriangleCount = AllTriangles.Length
			};
		}

		#region class Comparer

		internal class Comparer : IComparer<FaceSource>
		{
			public int Compare(FaceSource a, FaceSource b)
			{
				return a.FirstTriangle - b.FirstTriangle;
			}
		}

		#endregion class Comparer

	}
}
