/*
 * Finds where a ray P + r·Dir meets a 3D segment S + t·(T − S), for t in [0, 1]. IntersectInterval
 * returns the ray parameters of the hit, and Intersect returns a classified Intersection. Both
 * take the same route. A degenerate segment becomes a point-on-ray test, and a parallel segment is
 * projected onto the major axis of Dir. Otherwise the equation is solved one coordinate at a time.
 * ApproximateComparerF.Default only chooses which equations to divide by, while the caller's apx
 * and a derived segment-parameter comparer decide whether a hit is accepted.
 */
using System;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
	public static class IntersectionUtilF
	{
		/// <summary>
		/// Distance tolerance, in world units, used by the overloads that take no comparer.
		/// </summary>
		public static readonly float SegmentIntersectionEps = 0.01f;
		/// <summary>
		/// Left non-readonly because the overloads pass it with ref, and C# does not allow a
		/// readonly static field to be passed by ref outside a static constructor.
		/// </summary>
		public static ApproximateComparerF SegmentIntersectionApx = new ApproximateComparerF(SegmentIntersectionEps);

		#region IntervalIntersection

		public static IntervalF IntersectInterval(this RayF ray, Vect3F S, Vect3F T) {
			return ray.IntersectInterval(S, T, ref SegmentIntersectionApx);
		}

		/// <summary>
		/// Returns a single-value interval holding r for a point hit, an interval of r values for a
		/// collinear overlap, or IntervalF.Empty.
		/// </summary>
		public static IntervalF IntersectInterval(this RayF ray, Vect3F S, Vect3F T, ref ApproximateComparerF apx)
		{
			// A segment shorter than apx.Eps is treated as a point, so the result is the ray
			// parameter of S if S lies on the ray.
			if (apx.Equals(S, T))
			{
				if (!ray.ContainsPoint(ref S, ref apx, out var t))
				{
					return IntervalF.Empty;
				}
				return new IntervalF(t);
			}
			
			Vect3F P = ray.Start;
			Vect3F Dir = ray.Direction;
			Vect3F V = T - S;
			// A parallel Dir and V make every cross-product denominator below zero, so that case
			// is handled by projecting onto an axis instead.
			if (Dir.IsParallelTo(V, ref ApproximateComparerF.Default))
			{
				return ParallelInterval(ref ray, ref S, ref T, ref Dir, ref apx);
			}

			// The code solves V0 + r·Dir = t0·V, one equation per axis, where r is the ray
			// parameter and t0 the segment parameter.
			Vect3F V0 = P - S;
			float r, t0;
			// Converts the distance tolerance into segment-parameter units, for example 0.01 /
			// length 5 = 0.002. Very long segments are floored at 1e-7 so the comparer never
			// becomes exact.
			float eps = System.Math.Max(0.0000001f, apx.Eps / (V.Length));
			LWApproximateComparerF apxT = new LWApproximateComparerF(eps);
			// With V.x ≈ 0 the x equation reduces to V0.x + Dir.x·r = 0, which gives r directly.
			// If Dir.x is also ≈ 0, that equation only says whether the ray lies in the segment's
			// x-plane, and solving continues below.
			if (ApproximateComparerF.Default.IsZero(V.x))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.x))
				{
					if (!apx.IsZero(V0.x))
					{
						return IntervalF.Empty;
					}
				}
				else
				{
					r = -V0.x / Dir.x;
					// A negative r means the crossing lies behind the ray start.
					if (apx.IsNegative(r))
					{
						return IntervalF.Empty;
					}

					// With both V.x and V.y near zero, only z can give t0, and y must then agree
					// within apx. Example: P=(0,0,0), Dir=(1,0,0), S=(2,-1,-1), T=(2,1,1) skip
					// this branch, because V=(0,2,2) has V.y=2. Those inputs go to the else branch
					// and give r=2, t0=(1+0)/2=0.5, and z check 1=1, which is a hit at (2,0,0).
					if (ApproximateComparerF.Default.IsZero(V.y))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}

						return new IntervalF(r);
					}

					// t0 is derived from the larger of the two remaining components to limit
					// rounding, and the smaller one is only checked.
					if (System.Math.Abs(V.z) > System.Math.Abs(V.y))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}
					else
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}

					return new IntervalF(r);
				}
			}
			
			// Reaching here with V.x ≈ 0 means Dir.x and V0.x were also ≈ 0. The y axis is then
			// tried in the same way.
			if (ApproximateComparerF.Default.IsZero(V.y))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.y))
				{
					if (!apx.IsZero(V0.y))
					{
						return IntervalF.Empty;
					}
				}
				else
				{
					r = -V0.y / Dir.y;
					if (apx.IsNegative(r))
					{
						return IntervalF.Empty;
					}

					if (ApproximateComparerF.Default.IsZero(V.x))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}

						return new IntervalF(r);
					}

					if (System.Math.Abs(V.z) > System.Math.Abs(V.x))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}
					else
					{
						t0 = (V0.x + Dir.x * r) / V.x;
						if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}

					return new IntervalF(r);
				}
			}
			
			// Same reduction for the z axis.
			if (ApproximateComparerF.Default.IsZero(V.z))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.z))
				{
					if (!apx.IsZero(V0.z))
					{
						return IntervalF.Empty;
					}
				}
				else
				{
					r = -V0.z / Dir.z;
					if (apx.IsNegative(r))
					{
						return IntervalF.Empty;
					}

					if (ApproximateComparerF.Default.IsZero(V.x))
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}

						return new IntervalF(r);
					}

					if (System.Math.Abs(V.y) > System.Math.Abs(V.x))
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}
					else
					{
						t0 = (V0.x + Dir.x * r) / V.x;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return IntervalF.Empty;
						}
					}

					return new IntervalF(r);
				}
			}
			
			// Each block above either returned or found V, Dir and V0 all ≈ 0 on that axis. That
			// axis is then already satisfied, which leaves a 2D solve in the other two axes.
			float denom;
			if (ApproximateComparerF.Default.IsZero(V.x))
			{
				// Eliminating t0 from the y and z equations gives V.z(V0.y + Dir.y·r) = V.y(V0.z +
				// Dir.z·r), and solving this for r gives the line below.
				denom = V.y * Dir.z - V.z * Dir.y;
				r = (V.z * V0.y - V.y * V0.z) / denom;
				if (apx.IsNegative(r))
				{
					return IntervalF.Empty;
				}

				// No third-axis check is needed, because the x equation was verified when
				// branching here.
				t0 = (V0.y + Dir.y * r) / V.y;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return new IntervalF(r);
				}

				return IntervalF.Empty;
			}

			if (ApproximateComparerF.Default.IsZero(V.y))
			{
				denom = V.x * Dir.z - V.z * Dir.x;
				r = (V.z * V0.x - V.x * V0.z) / denom;
				if (apx.IsNegative(r))
				{
					return IntervalF.Empty;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return new IntervalF(r);
				}

				return IntervalF.Empty;
			}

			if (ApproximateComparerF.Default.IsZero(V.z))
			{
				denom = V.y * Dir.x - V.x * Dir.y;
				r = (V.x * V0.y - V.y * V0.x) / denom;
				if (apx.IsNegative(r))
				{
					return IntervalF.Empty;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return new IntervalF(r);
				}

				return IntervalF.Empty;
			}

			// Every V component is nonzero, so the xy projection is solved first. Example: P=0,
			// Dir=(1,1,0), S=(2,0,-1), T=(0,2,1) give V=(-2,2,2) and V0=(-2,0,1). Then denom=4,
			// r=(0+4)/4=1, t0=(-2+1)/-2=0.5, and z check 1=1, so the hit is (1,1,0).
			denom = V.y * Dir.x - V.x * Dir.y;
			// If the xy projections are parallel, the xz projection is used instead and y is
			// verified.
			if (ApproximateComparerF.Default.IsZero(denom))
			{
				denom = V.z * Dir.x - V.x * Dir.z;
				r = (V.x * V0.z - V.z * V0.x) / denom;
				if (apx.IsNegative(r))
				{
					return IntervalF.Empty;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
				{
					return IntervalF.Empty;
				}

				return new IntervalF(r);
			}

			r = (V.x * V0.y - V.y * V0.x) / denom;
			if (apx.IsNegative(r))
			{
				return IntervalF.Empty;
			}

			t0 = (V0.x + Dir.x * r) / V.x;
			// The z equation was not used to solve, so it is checked here before t0's range.
			if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
			{
				return IntervalF.Empty;
			}
			
			return new IntervalF(r);
		}
		
		#endregion

		#region Intersection

		public static Intersection Intersect(this RayF ray, Vect3F S, Vect3F T) {
			return ray.Intersect(S, T, ref SegmentIntersectionApx);
		}

		/// <summary>
		/// Mirrors the interval version branch for branch, but hands r and t0 to IntersectsInPoint
		/// so the point can be classified by where it lies on the ray and the segment.
		/// </summary>
		public static Intersection Intersect(this RayF ray, Vect3F S, Vect3F T, ref ApproximateComparerF apx)
		{
			if (apx.Equals(S, T))
			{
				return RayAndPoint(ref ray, ref S, ref apx);
			}
			
			Vect3F P = ray.Start;
			Vect3F Dir = ray.Direction;
			Vect3F V = T - S;
			// Collinear overlaps can yield a segment-shaped result instead of a point.
			if (Dir.IsParallelTo(V, ref ApproximateComparerF.Default))
			{
				return Parallel(ref ray, ref S, ref T, ref Dir, ref apx);
			}

			Vect3F V0 = P - S;
			float r, t0;
			// Same conversion of distance tolerance to segment-parameter tolerance as in
			// IntersectInterval.
			float eps = System.Math.Max(0.0000001f, apx.Eps / (V.Length));
			LWApproximateComparerF apxT = new LWApproximateComparerF(eps);
			if (ApproximateComparerF.Default.IsZero(V.x))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.x))
				{
					if (!apx.IsZero(V0.x))
					{
						return Intersection.None;
					}
				}
				else
				{
					r = -V0.x / Dir.x;
					if (apx.IsNegative(r))
					{
						return Intersection.None;
					}

					if (ApproximateComparerF.Default.IsZero(V.y))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
						
						return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
					}

					if (System.Math.Abs(V.z) > System.Math.Abs(V.y))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}
					else
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}

					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}
			}
			
			if (ApproximateComparerF.Default.IsZero(V.y))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.y))
				{
					if (!apx.IsZero(V0.y))
					{
						return Intersection.None;
					}
				}
				else
				{
					r = -V0.y / Dir.y;
					if (apx.IsNegative(r))
					{
						return Intersection.None;
					}

					if (ApproximateComparerF.Default.IsZero(V.x))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
						
						return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
					}

					if (System.Math.Abs(V.z) > System.Math.Abs(V.x))
					{
						t0 = (V0.z + Dir.z * r) / V.z;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}
					else
					{
						t0 = (V0.x + Dir.x * r) / V.x;
						if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}

					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}
			}
			
			if (ApproximateComparerF.Default.IsZero(V.z))
			{
				if (ApproximateComparerF.Default.IsZero(Dir.z))
				{
					if (!apx.IsZero(V0.z))
					{
						return Intersection.None;
					}
				}
				else
				{
					r = -V0.z / Dir.z;
					if (apx.IsNegative(r))
					{
						return Intersection.None;
					}

					if (ApproximateComparerF.Default.IsZero(V.x))
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
						
						return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
					}

					if (System.Math.Abs(V.y) > System.Math.Abs(V.x))
					{
						t0 = (V0.y + Dir.y * r) / V.y;
						if (!apx.Equals(V.x * t0, V0.x + Dir.x * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}
					else
					{
						t0 = (V0.x + Dir.x * r) / V.x;
						if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
						{
							return Intersection.None;
						}
					}

					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}
			}
			
			float denom;
			// Same 2D fallback as in IntersectInterval: a zero V axis reaching here is already
			// satisfied.
			if (ApproximateComparerF.Default.IsZero(V.x))
			{
				denom = V.y * Dir.z - V.z * Dir.y;
				r = (V.z * V0.y - V.y * V0.z) / denom;
				if (apx.IsNegative(r))
				{
					return Intersection.None;
				}

				t0 = (V0.y + Dir.y * r) / V.y;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}

				return Intersection.None;
			}

			if (ApproximateComparerF.Default.IsZero(V.y))
			{
				denom = V.x * Dir.z - V.z * Dir.x;
				r = (V.z * V0.x - V.x * V0.z) / denom;
				if (apx.IsNegative(r))
				{
					return Intersection.None;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}

				return Intersection.None;
			}

			if (ApproximateComparerF.Default.IsZero(V.z))
			{
				denom = V.y * Dir.x - V.x * Dir.y;
				r = (V.x * V0.y - V.y * V0.x) / denom;
				if (apx.IsNegative(r))
				{
					return Intersection.None;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!IsOutOfBounds(t0, ref apxT))
				{
					return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
				}

				return Intersection.None;
			}

			// Same xy-then-xz cross-product solve as in IntersectInterval, with the unused axis
			// verified.
			denom = V.y * Dir.x - V.x * Dir.y;
			if (ApproximateComparerF.Default.IsZero(denom))
			{
				denom = V.z * Dir.x - V.x * Dir.z;
				r = (V.x * V0.z - V.z * V0.x) / denom;
				if (apx.IsNegative(r))
				{
					return Intersection.None;
				}

				t0 = (V0.x + Dir.x * r) / V.x;
				if (!apx.Equals(V.y * t0, V0.y + Dir.y * r) || IsOutOfBounds(t0, ref apxT))
				{
					return Intersection.None;
				}

				return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
			}

			r = (V.x * V0.y - V.y * V0.x) / denom;
			if (apx.IsNegative(r))
			{
				return Intersection.None;
			}

			t0 = (V0.x + Dir.x * r) / V.x;
			if (!apx.Equals(V.z * t0, V0.z + Dir.z * r) || IsOutOfBounds(t0, ref apxT))
			{
				return Intersection.None;
			}
			
			return IntersectsInPoint(ref P, ref Dir, r, t0, ref apx, ref apxT);
		}
		
		#endregion
		
		#region LWApx math

		/// <summary>
		/// Rejects t only when it is below 0 or above 1 by more than the comparer's tolerance, so
		/// values just past the ends still count as hits.
		/// </summary>
		private static bool IsOutOfBounds(this float parameter, ref LWApproximateComparerF apx)
		{
			return apx.IsLess(parameter, 0) || apx.IsGreater(parameter, 1);
		}
		
		/// <summary>
		/// True when t is within tolerance of either segment end.
		/// </summary>
		private static bool IsOnBounds(this float parameter, ref LWApproximateComparerF apx)
		{
			return apx.IsZero(parameter) || apx.Equals(1, parameter);
		}

		#endregion

		#region Intersection results

		/// <summary>
		/// Flags the hit as FromStart when the point coincides with the ray start, and OnBounds
		/// otherwise.
		/// </summary>
		private static Intersection RayAndPoint(ref RayF ray, ref Vect3F singularPoint, ref ApproximateComparerF apx)
		{
			if (ray.ContainsPoint(ref singularPoint, ref apx, out float r))
			{
				if (!apx.Equals(singularPoint, ray.Start))
				{
					return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.OnBounds);
				}
				else
				{
					return new Intersection(IntersectionType.Point, singularPoint, IntersectionInfo.FromStart);
				}
			}

			return Intersection.None;
		}
		
		/// <summary>
		/// Handles a segment parallel to the ray by overlapping the extents of ray and segment on
		/// the major axis of Dir.
		/// </summary>
		private static Intersection Parallel(ref RayF ray, ref Vect3F start, ref Vect3F end, ref Vect3F commonDir, ref ApproximateComparerF apx)
		{
			// Parallel but not collinear lines cannot meet, so only a segment whose start lies on
			// the ray's line continues.
			if (ray.Direction.IsParallelTo(start - ray.Start))
			{
				// The dominant coordinate of Dir varies fastest along the line, so it gives the
				// most stable one-dimensional projection.
				Axis axis = commonDir.MajorAxis;
				IntervalF rayAxisInt = ray.IntervalOnAxis(axis);
				IntervalF segmentInt = IntervalOnAxis(axis, ref start, ref end);
				IntervalF I = IntervalF.Intersect(rayAxisInt, segmentInt, ref ApproximateComparerF.Default);
				if (I.IsEmpty())
				{
					// Collinear but disjoint is reported as None carrying the Parallel flag,
					// unlike the plain Intersection.None returned for non-collinear input.
					return new Intersection(IntersectionType.None, null, IntersectionInfo.Parallel);
				}
				
				Vect3F rayStart = ray.Start;
				float dirStart = rayStart.GetCoord(axis);
				// Dir is scaled so its axis coordinate is 1, which lets an axis offset map
				// straight to a point. Example: Dir=(2,1,0) on X gives (1,0.5,0), and an offset of
				// 4 maps to (4,2,0).
				Vect3F dirUnit = commonDir / commonDir.GetCoord(axis);
				// An overlap of zero length, within apx, yields a point instead of a segment.
				if (I.IsZeroInterval(ref apx))
				{
					float t = I.Min - dirStart;
					return new Intersection(IntersectionType.Point, rayStart + dirUnit * t, IntersectionInfo.Parallel | IntersectionInfo.FromStart);
				}
				else
				{
					float t1 = I.Min - dirStart;
					float t2 = I.Max - dirStart;
					Vect3F p1 = rayStart + t1 * dirUnit;
					Vect3F p2 = rayStart + t2 * dirUnit;
					// The segment result is built from double-precision Vect3 endpoints converted
					// from the float points.
					return new Intersection(IntersectionType.LineSegment, new Welnevan.Math.Geometry.LineSegment3((Vect3)p1, (Vect3)p2), IntersectionInfo.Parallel);
				}
			}

			return Intersection.None;
		}

		/// <summary>
		/// Same projection as Parallel, but returns ray parameters instead of points.
		/// </summary>
		private static IntervalF ParallelInterval(ref RayF ray, ref Vect3F start, ref Vect3F end, ref Vect3F commonDir, ref ApproximateComparerF apx)
		{
			if (ray.Direction.IsParallelTo(start - ray.Start))
			{
				Axis axis = commonDir.MajorAxis;
				IntervalF rayAxisInt = ray.IntervalOnAxis(axis);
				IntervalF segmentInt = IntervalOnAxis(axis, ref start, ref end);
				IntervalF I = IntervalF.Intersect(rayAxisInt, segmentInt, ref ApproximateComparerF.Default);
				if (I.IsEmpty())
				{
					return IntervalF.Empty;
				}
				
				Vect3F rayStart = ray.Start;
				float dirStart = rayStart.GetCoord(axis);
				// Axis offsets are divided by Dir's axis coordinate to get r. Example:
				// Dir=(2,1,0), ray start x=0 and overlap [4,6] give r in [2,3].
				float dirUnit = 1f / commonDir.GetCoord(axis);
				if (I.IsZeroInterval(ref apx))
				{
					float t = (I.Min - dirStart) * dirUnit;
					return new IntervalF(t);
				}
				else
				{
					float t1 = (I.Min - dirStart) * dirUnit;
					float t2 = (I.Max - dirStart) * dirUnit;
					return new IntervalF(t1, t2);
				}
			}

			return IntervalF.Empty;
		}

		/// <summary>
		/// Classifies the hit. With r ≈ 0 the result is Internal if t lies strictly inside the
		/// segment, or FromStart if t is at an end. With r &gt; 0 it carries no flag if t is
		/// inside, or OnBounds if t is at an end.
		/// </summary>
		private static Intersection IntersectsInPoint(ref Vect3F P, ref Vect3F Dir, float r, float t, ref ApproximateComparerF apxR, ref LWApproximateComparerF apxT)
		{
			Vect3F intersectionPoint = P + r * Dir;
			if (apxR.IsZero(r))
			{
				if (!t.IsOnBounds(ref apxT))
				{
					return new Intersection(IntersectionType.Point, intersectionPoint, IntersectionInfo.Internal);
				}
				else
				{
					return new Intersection(IntersectionType.Point, intersectionPoint, IntersectionInfo.FromStart);
				}
			}
			else
			{
				if (!t.IsOnBounds(ref apxT))
				{
					return new Intersection(IntersectionType.Point, intersectionPoint);
				}
				else
				{
					return new Intersection(IntersectionType.Point, intersectionPoint, IntersectionInfo.OnBounds);
				}
			}
		}
		
		#endregion

		/// <summary>
		/// Returns the segment's start and end coordinates on the given axis, and throws for any
		/// other Axis value.
		/// </summary>
		private static IntervalF IntervalOnAxis(Axis axis, ref Vect3F start, ref Vect3F end)
		{
			switch (axis)
			{
				case Axis.X: return new IntervalF(start.x, end.x);
				case Axis.Y: return new IntervalF(start.y, end.y);
				case Axis.Z: return new IntervalF(start.z, end.z);
				default: throw new ArgumentOutOfRangeException(nameof(axis), axis, null);
			}
		}
	}
}
