namespace Welnevan.Math.Topology
{
	using Welnevan.Math.Geometry;
	using Welnevan.Math.LinearAlgebra;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.Contracts;

	public interface IRegion2
	{
		IVertex2 this[int index] { get; }
	
		IEnumerable<IVertex2> Vertices { get; }


		IEnumerable<IVertex2> VerticesLastRepeated { get; }

		/// <value>
		/// The edges in counter-clockwise order, 
		/// i.e. for any adjacent edges the end
		/// vertex of the former must be identical with
		/// the start vertex of the latter.
		/// </value>
		IEnumerable<IEdge2> Edges { get; }

		/// <summary>
		/// Matches the number of items that VerticesLastRepeated yields, not Vertices.
		/// </summary>
		int VertexCountLastRepeated { get; }
	}

	/// <summary>
	/// Collection of properties of a region.
	/// 
	/// NOTE: This collection must only be computed
	/// on demand, since it only makes sense for contour regions!
	/// </summary>
	public interface IRegion2Properties
	{
		Vect2 Center { get; }

		AABB2 BoundingBox { get; }

		double Area { get; }
	}
}
