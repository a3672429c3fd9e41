using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
	/// <summary>
	/// A comparer to compare two positions along a defined axis.
	/// </summary>
	public class KDTreePositionComparer<TPosition> : IComparer<TPosition>, IEqualityComparer<TPosition> where TPosition : IVector, new()
	{
		/// <summary>
		/// Set once per closed generic type from a default-constructed TPosition.
		/// </summary>
		internal static int Dimensions;
		/// <summary>
		/// Gives the value of the node's coordinate at a certain axis. <br/>
		/// (x: TPosition v, y: int i) => i-th coord of v
		/// </summary>
		public static Func<TPosition, int, double> GetCoord;
		/// <summary>
		/// Calculates the squared euclidean distance between two hyperpoints. <br/>
		/// (v1: TPosition, v2: TPosition) => |v1 - v2|^2
		/// </summary>
		public static Func<TPosition, TPosition, double> SquaredDistance;

		/// <summary>
		/// Runs once for each closed TPosition type, before any static member of that type is first
		/// used.
		/// </summary>
		static KDTreePositionComparer()
		{
			Dimensions = new TPosition().DimensionCount;
			SquaredDistance = (v1, v2) => v1.SquaredDistanceTo(v2);
			GetCoord = (v, i) => v.GetCoord(i);

			// Writing to KDTreePositionComparer<Vect2> runs that type's own static constructor
			// first, so the specialised delegate set here replaces its generic one. Every
			// instantiation reapplies these same assignments.
			KDTreePositionComparer<Vect2>.SquaredDistance = (vect2, vect3) => Vect2.SquaredDistance(ref vect2, ref vect3);
			// Any index other than 0 returns y; there is no range check.
			KDTreePositionComparer<Vect2>.GetCoord = (v, i) => i == 0 ? v.x : v.y;
			KDTreePositionComparer<Vect3>.SquaredDistance = (vect3, vect4) => Vect3.SquaredDistance(ref vect3, ref vect4);
			KDTreePositionComparer<Vect3>.GetCoord = (v, i) =>
				{
					switch (i)
					{
						case 0: return v.x;
						case 1: return v.y;
						// Any index other than 0 or 1, negative ones included, returns z.
						default: return v.z;
					}
				};
			KDTreePositionComparer<Vect4>.SquaredDistance = (vect4, vect5) => Vect4.SquaredDistance(ref vect4, ref vect5);
			KDTreePositionComparer<Vect4>.GetCoord = (v, i) =>
				{
					switch (i)
					{
						case 0: return v.x;
						case 1: return v.y;
						case 2: return v.z;
						// Any index other than 0 to 2 returns w.
						default: return v.w;
					}
				};
		}

		/// <summary>
		/// The index of the coordinate the comparer object compares, e.g. 0 for all instances of <see cref="T:Welnevan.Math.LinearAlgebra.IVector"/> will compare along the x-axis.
		/// </summary>
		public int Index
		{
			get;
			set;
		}

		/// <summary>
		/// Answers with -1, 0 or +1 if the parameters x and y are sorted, equal or unsorted along the indexed axis.
		/// </summary>
		/// <param name="x">The first hyperpoint to compare.</param>
		/// <param name="y">The second hyperpoint to compare.</param>
		/// <returns>-1 if x is sorted before y <br/> 0 if x is equal to y <br/> +1 if x is not sorted before y</returns>
		public int Compare(TPosition x, TPosition y)
		{
			// Uses double.CompareTo, so NaN coordinates sort first and two NaNs compare as 0.
			return GetCoord(x, Index).CompareTo(GetCoord(y, Index));
		}

		/// <summary>
		/// Checks if the two hyperpoints are equal along the indexed axis.
		/// </summary>
		/// <param name="x">The first hyperpoint to check.</param>
		/// <param name="y">The second hyperpoint to check.</param>
		/// <returns>True if both are equal along the indexed axis; otherwise false.</returns>
		public bool Equals(TPosition x, TPosition y)
		{
			// Uses ==, so a NaN coordinate never equals anything, not even itself, although
			// Compare returns 0 for two NaNs.
			return GetCoord(x, Index) == GetCoord(y, Index);
		}

		/// <summary>
		/// Returns the hash code of a hpoint object.
		/// </summary>
		/// <param name="obj">The hyperpoint to return the hash code for.</param>
		/// <returns>A 32-Bit signed hash code of the instance's value.</returns>
		public int GetHashCode(TPosition obj)
		{
			return obj.GetHashCode();
		}
	}
}
