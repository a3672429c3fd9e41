using Welnevan.Math.LinearAlgebra;
using System;

namespace Framework3D.VirtualDatabase.Dimensions
{
	/// <summary>
	/// Segments order by start.y alone, so segments with equal start.y compare as equal whatever
	/// their x, z or end.
	/// </summary>
	public class DimSegment : IComparable<DimSegment>
	{
		public Vect3 direction;
		public Vect3 start;
		public Vect3 end;
		public double offset;

		public DimSegment(Vect3 s, Vect3 e, Vect3 d, double o)
		{
			start = s;
			end = e;
			direction = d;
			offset = o;
		}


		/// <summary>
		/// Compare with <paramref name="compareDimSegment"/>
		/// </summary>
		/// <returns>-1 if this is less than <paramref name="compareDimSegment"/>, 0 if this is equal to <paramref name="compareDimSegment" /> and 1 if this is greater than <paramref name="compareDimSegment"/>.</returns>
		public int CompareTo(DimSegment compareDimSegment)
		{
			// A null value means that this object is greater.
			if (compareDimSegment == null)
				return 1;

			// A NaN start.y fails both tests and compares equal to everything, which can make
			// sorting inconsistent.
			if (this.start.y < compareDimSegment.start.y)
				return -1;

			else if (this.start.y > compareDimSegment.start.y)
				return 1;

			return 0;
		}
	}
}
