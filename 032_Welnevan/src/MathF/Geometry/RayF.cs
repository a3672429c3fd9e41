/*
 * A float ray made of a start point, a unit direction and the per-component reciprocal of that
 * direction. The constructor normalizes the direction and fills InverseDirection, and the box test
 * reads only that cached reciprocal. The fields are public, so set Direction through the
 * constructor or the two can drift apart. The other members map between points and distances along
 * the ray, convert to and from Ray3, and test boxes and points using approximate comparers.
 */
using System;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
	public struct RayF : IEquatable<RayF>
	{
		public Vect3F Start;
		public Vect3F Direction;
		public Vect3F InverseDirection;

		/// <summary>
		/// Goes through the constructor so InverseDirection is recomputed for the flipped
		/// direction.
		/// </summary>
		public RayF Reversed { get { return new RayF(Start, -Direction); } }

		public RayF(Vect3F start, Vect3F dir)
		{
			Start = start;
			// Normalizing makes t equal to distance, which GetParameterFromPoint and
			// GetPointFromParameter rely on.
			Direction = Vect3F.Normalize(dir);
			InverseDirection = Vect3F.InverseSafe(Direction, ref ApproximateComparerF.Default);
		}

		public static implicit operator RayF(Ray3 r)
		{
			return new RayF((Vect3F)r.Start, (Vect3F)r.Direction);
		}

		public static implicit operator Ray3(RayF r)
		{
			return new Ray3((Vect3)r.Start, (Vect3)r.Direction);
		}

		public bool Equals(RayF other)
		{
			return ApproximateComparerF.Default.Equals(ref Direction, ref other.Direction)
			       && Start.ApproximateEquals(ref other.Start);
		}

		public override string ToString()
		{
			return string.Format("Start: {0}; Dir: {1}", Start, Direction);
		}

		public float GetParameterFromPoint(Vect3F p)
		{
			// Returns the plain distance from Start without checking that p is on the ray.
			// Example: Start+3*Direction gives 3, and GetPointFromParameter(3) returns that point.
			return (p - Start).Length;
		}

		public Vect3F GetPointFromParameter(float t)
		{
			return Start + t * Direction;
		}

		public IntervalF IntervalOnAxis(Axis axis)
		{
			float p;
			int s;
			switch (axis)
			{
				case Axis.X:
					s = System.Math.Sign(Direction.x);
					p = Start.x;
					break;
				case Axis.Y:
					s = System.Math.Sign(Direction.y);
					p = Start.y;
					break;
				case Axis.Z:
					s = System.Math.Sign(Direction.z);
					p = Start.z;
					break;
				default:
					throw new ArgumentOutOfRangeException("axis", axis, null);
			}

			// The sign of the direction component picks the half-line of coordinates the ray
			// reaches. An exactly zero component gives the single value [p,p].
			switch (s)
			{
				case -1:
					return new IntervalF(float.NegativeInfinity, p);
				case 0:
					return new IntervalF(p, p);
				case 1:
					return new IntervalF(p, float.PositiveInfinity);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Slab test: each axis gives the t where the ray crosses the box's two planes. Entry is
		/// the largest per-axis near t and exit is the smallest far t. Example: slabs [2,4],
		/// [-1,1], [-1,1] give entry 2 and exit 1, so a miss.
		/// </summary>
		public bool Intersects(ref AABB3F box, ref ApproximateComparerF apx)
		{
			float tmin = (box.Min.x - Start.x) * InverseDirection.x;
			float tmax = (box.Max.x - Start.x) * InverseDirection.x;

			float fstAbs = System.Math.Min(tmin, tmax);
			float sndAbs = System.Math.Max(tmin, tmax);

			tmin = (box.Min.y - Start.y) * InverseDirection.y;
			tmax = (box.Max.y - Start.y) * InverseDirection.y;


			fstAbs = System.Math.Max(fstAbs, System.Math.Min(tmin, tmax));
			sndAbs = System.Math.Min(sndAbs, System.Math.Max(tmin, tmax));

			tmin = (box.Min.z - Start.z) * InverseDirection.z;
			tmax = (box.Max.z - Start.z) * InverseDirection.z;

			fstAbs = System.Math.Max(fstAbs, System.Math.Min(tmin, tmax));
			sndAbs = System.Math.Min(sndAbs, System.Math.Max(tmin, tmax));

			// A negative exit means the box lies wholly behind Start.
			return !apx.IsNegative(sndAbs) && apx.IsGreaterOrEqual(sndAbs, fstAbs);
		}

		public bool Intersects(AABB3F box, ref ApproximateComparerF apx)
		{
			return Intersects(ref box, ref apx);
		}

		public bool ContainsPoint(Vect3F point)
		{
			return ContainsPoint(ref point);
		}

		public bool ContainsPoint(Vect3F point, out float t)
		{
			return ContainsPoint(ref point, ref ApproximateComparerF.Default, out t);
		}

		public bool ContainsPoint(ref Vect3F point)
		{
			float t;
			return ContainsPoint(ref point, ref ApproximateComparerF.Default, out t);
		}

		public bool ContainsPoint(ref Vect3F point, out float t)
		{
			return ContainsPoint(ref point, ref ApproximateComparerF.Default, out t);
		}

		public bool ContainsPoint(ref Vect3F point, ref ApproximateComparerF apx, out float t)
		{
			var diff = point -Start;
			t = 0;
			// A near-zero direction component means the point's offset on that axis must also be
			// near zero. t then comes from the next non-zero component.
			if (ApproximateComparerF.Default.IsZero(Direction.x))
			{
				if (!ApproximateComparerF.Default.IsZero(diff.x))
					return false;

				if (ApproximateComparerF.Default.IsZero(Direction.y))
				{
					if (!ApproximateComparerF.Default.IsZero(diff.y))
						return false;

					if (ApproximateComparerF.Default.IsZero(Direction.z))
						return !ApproximateComparerF.Default.IsZero(diff.z);

					// A point equal to Start counts as contained, with t left at 0.
					if (ApproximateComparerF.Default.IsZero(diff.z))
						return true;

					t = diff.z / Direction.z;
					return apx.IsPositive(t);
				}
				if (ApproximateComparerF.Default.IsZero(diff.y))
					return ApproximateComparerF.Default.IsZero(diff.z);

				t = diff.y / Direction.y;
				return apx.IsPositive(t) && apx.Equals(Direction.z * t, diff.z);
			}
			if (ApproximateComparerF.Default.IsZero(diff.x))
				return ApproximateComparerF.Default.IsZero(diff.y) && ApproximateComparerF.Default.IsZero(diff.z);

			// Example: Direction (0.6,0.8,0) and offset (3,4,0) give t=5. Then 0.8*5=4 and 0*5=0
			// match, so the result is true.
			t = diff.x / Direction.x;
			return apx.IsPositive(t) && apx.Equals(Direction.y * t, diff.y) && apx.Equals(Direction.z * t, diff.z);
		}
	}
}
