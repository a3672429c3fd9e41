/*
 * A line segment that is compared by approximate equality of its endpoints. Equality is
 * directional: Start is compared with Start and End with End, so a segment and its reverse are not
 * equal.
 */
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using System;

namespace Welnevan.ImportExport.Import.Common
{
	internal class Line : IEquatable<Line>
	{
		public Vect3F Start { get; }
		public Vect3F End { get; }

		public Line(Vect3F pStart, Vect3F pEnd)
		{
			Start = pStart;
			End = pEnd;
		}

		/// <summary>
		/// The hash is constant because Equals compares end points within a tolerance, so
		/// approximately equal lines must share a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		public override bool Equals(object obj)
		{
			var other = obj as Line;
			if (other == null) return false;
			return ApproximateComparerF.Default.Equals(Start, other.Start)
						&& ApproximateComparerF.Default.Equals(End, other.End);
		}

		public bool Equals(Line other)
		{
			if (ReferenceEquals(other, null)) return false;
			return ApproximateComparerF.Default.Equals(Start, other.Start)
						&& ApproximateComparerF.Default.Equals(End, other.End);
		}

		public static bool operator ==(Line line1, Line line2)
		{
			// Two nulls are equal, and null never equals a non-null line. This avoids calling
			// Equals on a null left operand.
			if (ReferenceEquals(line1, null)) return ReferenceEquals(line2, null);
			return line1.Equals(line2);
		}

		public static bool operator !=(Line line1, Line line2)
		{
			return !(line1 == line2);
		}
	}
}
