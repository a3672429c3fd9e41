/*
 * Declares a planar graph of 2D vertices, edges and regions with their counts, an extension that
 * tells contour edges apart, and a typed extension that returns an edge's bounded curve and a
 * comparer for vertex positions along an edge.
 */
namespace Welnevan.Math.Topology
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.Contracts;

	using Welnevan.Math.Geometry;
	using Welnevan.Math.LinearAlgebra;

	/// <summary>
	/// A curve network that is planar and graph type
	/// </summary>
	/// <see cref="http://en.wikipedia.org/wiki/Planar_graph"/>
	public interface IPlanarGeometricGraph
	{
		IEnumerable<IVertex2> Vertices { get; }
		
		IEnumerable<IEdge2> Edges { get; }
		
		IEnumerable<IRegion2> Regions { get; }

		int VertexCount { get; }
	
		int EdgeCount { get; }

		int RegionCount { get; }
	}

	public interface IPlanarGeometricGraphExt : IPlanarGeometricGraph
	{
		bool IsContourEdge(IEdge2 edge);
	}

	public interface IPlanarGeometricGraphExt<TVertex> : IPlanarGeometricGraphExt
	{
		/// <summary>
		/// Hides the base Vertices with a sequence of the typed vertices.
		/// </summary>
		new IEnumerable<TVertex> Vertices { get; }

		[Pure]
		IBoundedCurve2 GetEdgeCurve(IEdge2 edge);


		[Pure]
		IComparer<TVertex> CreatePositionComparer(IEdge2 edge, ref ApproximateComparer apx);
	}
}
