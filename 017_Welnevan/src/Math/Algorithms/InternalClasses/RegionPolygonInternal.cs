/*
 * Wraps a closed ring of vertices, whose last entry repeats the first, so that regions built from
 * shared vertex objects can be compared by reference. The hash is computed once at construction
 * and serves as a quick reject before TopologyUtils compares the two rings. EnsureCCW flips the
 * array in place when the signed area is not positive. ToString prints short rings with their
 * orientation.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Welnevan.Math.Algorithms.InternalClasses
{
	/// <summary>
	/// Represents CCW oriented region input using vertices with reference comparison.
	/// </summary>
	internal sealed class RegionPolygonInternal<TVertex> : IEquatable<RegionPolygonInternal<TVertex>>
		where TVertex : class, IVertex2
	{
		/// <summary>
		/// Reversed in place by EnsureCCW, and the repeated vertex is still at both ends
		/// afterwards, so the ring stays closed.
		/// </summary>
		internal readonly TVertex[] VerticesFirstRepeated;

		/// <summary>
		/// Vertex reference hashsum.
		/// </summary>
		private readonly int _hash;
		
		/// <summary>
		/// Recomputed on every access, and a positive value means counterclockwise, which is the
		/// test EnsureCCW uses.
		/// </summary>
		internal double Area { get { return GeometryUtils.SignedPolygonArea(this.VerticesFirstRepeated); } }
		private bool IsCounterClockwise { get { return this.Area > 0; } }


		public RegionPolygonInternal(IEnumerable<TVertex> verticesFirstRepeated)
		{
			this.VerticesFirstRepeated = verticesFirstRepeated.ToArray();
			this._hash = RegionPolygonInternal<TVertex>.CalculateHashFrom(this.VerticesFirstRepeated);
		}

		public void EnsureCCW()
		{
			// A ring with zero area also fails the counterclockwise test and is reversed.
			if (!this.IsCounterClockwise)
				Array.Reverse(this.VerticesFirstRepeated);
		}

		/// <summary>
		/// Different hashes rule out equality cheaply, but equal hashes still need the full
		/// reference comparison.
		/// </summary>
		public bool Equals(RegionPolygonInternal<TVertex> other)
		{
			return other._hash == this._hash
					&& TopologyUtils.EqualRegionsByVertexReferences(this.VerticesFirstRepeated, other.VerticesFirstRepeated);
		}

		private static int CalculateHashFrom(TVertex[] vertices)
		{
			var hashes = new int[vertices.Length];
			// The last entry repeats the first, so it is skipped and its slot keeps the value 0.
			for (int i = 0; i < vertices.Length - 1; i++) //first comes between eat last
				hashes[i] = vertices[i].GetHashCode();
			
			// we sort each time to be independent of rotation or clockwise/ccw
			Array.Sort(hashes);
			
			int hash = 0;
			for (var i = 0; i < hashes.Length; i++)
				unchecked
				{
					hash = (hash * 31) + i;
				}
			return hash;
		}

		public override string ToString()
		{
			// A ring of ten or more entries gets a fixed placeholder instead of its positions.
			if (this.VerticesFirstRepeated.Length < 10)
			{
				StringBuilder sb = new StringBuilder((this.IsCounterClockwise ? "CCW" : "CW") + " [");
				for (int i = 0; i < this.VerticesFirstRepeated.Length; i++)
				{
					sb.Append(this.VerticesFirstRepeated[i].Position);
					if (i < this.VerticesFirstRepeated.Length - 1)
						sb.Append(" ");
				}
				sb.Append("]");
				return sb.ToString();
			}
			return "Huge ass region...";
		}
	}
}
