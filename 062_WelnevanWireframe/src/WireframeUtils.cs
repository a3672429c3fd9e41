/*
 * Builds flat grid wireframes and filters chains of covering planes. CreateGrid checks its
 * arguments and adds all edges inside one Begin/EndOperation pair. One overload transforms each
 * endpoint by a matrix. The covering-plane helpers are lazy iterators that thin a sequence by
 * normal or by plane.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
	public static class WireframeUtils
	{
		public static WireframeModel CreateGrid(int nHorizontalEdges, int nVerticalEdges, double sizeX, double sizeY)
		{
			// At least two lines per direction keep the spacing divisors below nonzero.
			if (nHorizontalEdges < 2)
			{
				throw new ArgumentOutOfRangeException(nameof(nHorizontalEdges), nHorizontalEdges, "Value must be greater than 1");
			}
			if (nVerticalEdges < 2)
			{
				throw new ArgumentOutOfRangeException(nameof(nVerticalEdges), nVerticalEdges, "Value must be greater than 1");
			}
			if (!ApproximateComparer.Default.IsPositive(sizeX))
			{
				throw new ArgumentOutOfRangeException(nameof(sizeX), sizeX, "Value must be positive");
			}
			if (!ApproximateComparer.Default.IsPositive(sizeY))
			{
				throw new ArgumentOutOfRangeException(nameof(sizeY), sizeY, "Value must be positive");
			}

			var ret = new WireframeModel();

			ret.BeginOperation();

			// Example: nHorizontalEdges 3, nVerticalEdges 2, sizeX 4, sizeY 2 gives dy 1 and dx 4.
			// Horizontal edges lie at y 0, 1 and 2 from x -2 to 2, and vertical edges at x -2 and
			// 2 from y 0 to 2. The grid is centred on X but starts at y 0.
			var dx = sizeX / (nVerticalEdges - 1);
			var dy = sizeY / (nHorizontalEdges - 1);

			var hsizeX = sizeX * 0.5;

			for (int i = 0; i < nHorizontalEdges; i++)
			{
				ret.AddEdge(new Vect3(-hsizeX, i * dy, 0), new Vect3(hsizeX, i * dy, 0));
			}

			for (int i = 0; i < nVerticalEdges; i++)
			{
				ret.AddEdge(new Vect3(i * dx - hsizeX, 0, 0), new Vect3(i * dx - hsizeX, sizeY, 0));
			}

			ret.EndOperation();

			return ret;
		}

		public static WireframeModel CreateGrid(int nHorizontalEdges, int nVerticalEdges, double sizeX, double sizeY, ref Matrix4x4 transform)
		{
			if (nHorizontalEdges < 2)
			{
				throw new ArgumentOutOfRangeException(nameof(nHorizontalEdges), nHorizontalEdges, "Value must be greater than 1");
			}
			if (nVerticalEdges < 2)
			{
				throw new ArgumentOutOfRangeException(nameof(nVerticalEdges), nVerticalEdges, "Value must be greater than 1");
			}
			if (!ApproximateComparer.Default.IsPositive(sizeX))
			{
				throw new ArgumentOutOfRangeException(nameof(sizeX), sizeX, "Value must be positive");
			}
			if (!ApproximateComparer.Default.IsPositive(sizeY))
			{
				throw new ArgumentOutOfRangeException(nameof(sizeY), sizeY, "Value must be positive");
			}

			var ret = new WireframeModel();

			ret.BeginOperation();

			var dx = sizeX / (nVerticalEdges - 1);
			var dy = sizeY / (nHorizontalEdges - 1);

			var hsizeX = sizeX * 0.5;

			for (int i = 0; i < nHorizontalEdges; i++)
			{
				// Each endpoint is transformed by the matrix before the edge is added. The
				// untransformed grid is the same as in the overload above.
				var start = transform.HomogeneTransform(new Vect3(-hsizeX, i * dy, 0));
				var end = transform.HomogeneTransform(new Vect3(hsizeX, i * dy, 0));
				ret.AddEdge(start, end);
			}

			for (int i = 0; i < nVerticalEdges; i++)
			{
				var start = transform.HomogeneTransform(new Vect3(i * dx - hsizeX, 0, 0));
				var end = transform.HomogeneTransform(new Vect3(i * dx - hsizeX, sizeY, 0));
				ret.AddEdge(start, end);
			}

			ret.EndOperation();

			return ret;
		}

		#region Second Step Check
		#region Chain
		public static IEnumerable<CoveringPlane> NonCoplanarInChain
			(this IEnumerable<CoveringPlane> coveringPlaneChain)
		{
			return NonCoplanarInChain(coveringPlaneChain, ApproximateComparer.Default);
		}

		/// <summary>
		/// Each normal is compared with the last yielded plane, not with the one just before it.
		/// Normals A, A, B, B, A yield the first, third and fifth planes. An empty chain yields
		/// nothing.
		/// </summary>
		public static IEnumerable<CoveringPlane> NonCoplanarInChain
			(this IEnumerable<CoveringPlane> coveringPlaneChain, ApproximateComparer apx)
		{
			var first = true;
			var normalFit = new Vect3();

			foreach (var currentCp in coveringPlaneChain)
			{
				var currentFit = currentCp.Normal;

				if (first || !apx.SameNormals(normalFit, currentFit))
				{
					first = false;
					normalFit = currentFit;

					yield return currentCp;
				}
			}
		}

		public static bool AllJoiningCoveringPlanesAreCoplanar(this WireframeEdge edge)
		{
			// Reduces the edge's covering planes to the first per distinct Plane3 and passes that
			// sequence to ContainsExactlyOneElement.
			return edge.CoveringPlanes.FirstOfEveryPlane().ContainsExactlyOneElement();
		}

		public static IEnumerable<CoveringPlane> FirstOfEveryPlane
			(this IEnumerable<CoveringPlane> coveringPlanes)
		{
			// Distinctness follows Plane3's equality and hash code, not the approximate comparer
			// used by NonCoplanarInChain.
			var distinctPlanes = new HashSet<Plane3>();

			foreach (var cp in coveringPlanes)
			{
				if (distinctPlanes.Add(cp.Plane))
				{
					yield return cp;
				}
			}
		}
		#endregion
		#endregion
	}
}
