/*
 * Static geometry helpers for a wireframe model, built on the Welnevan math types. They cover
 * vector and plane conversions, tolerant comparisons, polygon normals and local plane frames,
 * corner searches, polygon offsets and sash subdivision, grouping and ordering of straight sides,
 * face matching, bilinear mapping, polygon splitting and cutting, and interval lists. Several
 * polygon routines share one pattern: build a frame from the polygon normal with
 * GetMatrixCoordinateSystemFromNormal, map points through its inverse so the polygon lies in local
 * x-y, work there, then map back with the frame itself. SashDestination runs GetOrientedPolygon,
 * DefineSashPolygon and ApplyOffsetToTheSash in that order. The AbreitedSegment and subdivision
 * helpers work on sorted flat lists whose even slots start intervals and odd slots end them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using LockDimensionInfo = Framework3D.VirtualDatabase.LockDimensionInfo;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;


using Plane3 = Welnevan.Math.Geometry.Plane3;


namespace Framework3D
{
	public static class Utility
	{
		public const double OFFSETMIN = -1E10;

		/// <summary>
		/// Returns a unit vector pointing against the adjacent face normals. When one face is null
		/// it is the negated normal of the other face; otherwise it is the negated sum of both
		/// normals. At least one face must be given. When the two normals nearly cancel (sum
		/// shorter than 1e-4, faces back to back) the sum has no usable direction, so -fac1.Normal
		/// is used. Example: normals (0,0,1) and (1,0,0) give (-1,0,-1), normalized to about
		/// (-0.707,0,-0.707).
		/// </summary>
		public static Vect3 Bisectrix(HydroWireframeEdge ed, HydroWireframeFace fac1, HydroWireframeFace fac2)
		{
			Vect3 bisectrix;
			if (fac1 == null && fac2 != null)
			{
				bisectrix = -fac2.Normal;
			}
			else
				if (fac2 == null && fac1 != null)
				{
					bisectrix = -fac1.Normal;
				}
				else
				{
					bisectrix = -(fac1.Normal) - fac2.Normal;
					if (System.Math.Abs(bisectrix.Length) <= 0.0001)
					{
						bisectrix = -(fac1.Normal);
					}
				}

			bisectrix.Normalize();

			return bisectrix;
		}

		/// <summary>
		/// Finds the in-plane direction perpendicular to the edge that leads into the face.
		/// Crossing the unit edge direction with the face normal gives that direction up to sign.
		/// The code probes the edge midpoint plus that vector and flips the vector when the face
		/// polygon does not contain the probe. The result is not normalized here, so its length is
		/// that of the cross product.
		/// </summary>
		public static Vect3 VectAlongFace(HydroWireframeEdge edge, HydroWireframeFace face)
		{
			Vect3 v1 = edge.Direction;
			v1.Normalize();

			Vect3 v2 = Vect3.Cross(v1, face.Normal);
			Vect3 tmp = v2 + (edge.StartVertex.Coords + edge.EndVertex.Coords) / 2;

			if (!face.Polygon3D.ContainsPoint(tmp))
			{
				v2 = -v2;
			}

			return v2;
		}

		/// <summary>
		/// Radians to degrees; for example PI/2 gives 90. Deg2Rad below is its inverse.
		/// </summary>
		public static double Rad2Deg(double val)
		{
			return val * 180 / System.Math.PI;
		}

		public static double Deg2Rad(double val)
		{
			return val * System.Math.PI / 180;
		}

		/// <summary>
		/// Absolute-difference test with a default tolerance of 1e-4. The comparison is strict, so
		/// a difference of exactly the tolerance counts as unequal.
		/// </summary>
		public static bool NearEqual(this double value1, double value2)
		{
			return NearEqual(value1, value2, 0.0001);
		}

		public static bool NearEqual(double value1, double value2, double precision)
		{
			var d = value1 - value2;
			if ( System.Math.Abs( d ) < precision )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Compares points by Euclidean distance, so the tolerance is a radius rather than a
		/// per-axis bound. Example: (0,0,0) and (0.00008,0.00008,0) are about 1.13e-4 apart and
		/// fail at 1e-4, although each axis differs by less.
		/// </summary>
		public static bool NearEqual(this Vect3 p1, Vect3 p2, double precision)
		{
			return (p1 - p2).Length < precision;
		}

		public static bool NearEqual(this Vect3 p1, Vect3 p2)
		{
			return NearEqual(p1, p2, 0.0001);
		}

		/// <summary>
		/// Uses a fixed 1e-4 distance tolerance; no 2D overload takes a precision.
		/// </summary>
		public static bool NearEqual(this Vect2 p1, Vect2 p2)
		{
			if ((p1 - p2).Length < 0.0001)
			{
				return true;
			}
			return false;
		}

		internal static Vect3 Intersect2D(Vect3 vectD1, Vect3 pointD1, Vect3 vectD2, Vect3 pointD2)
		{
			Vect3 vIntersect;

			double parametricValue =
				1
				* (vectD1.x * (pointD2.y - pointD1.y)
					+ vectD1.y * (pointD1.x - pointD2.x));

			parametricValue /= vectD1.y * vectD2.x - vectD1.x * vectD2.y;

			double value = (vectD2.x * parametricValue + pointD2.x - pointD1.x) / vectD1.x;

			vIntersect.x = vectD1.x * value + pointD1.x;
			vIntersect.y = vectD1.y * value + pointD1.y;
			vIntersect.z = vectD1.z * value + pointD1.z;

			return vIntersect;
		}

		/// <summary>
		/// True when vect1 turns toward vect2 counterclockwise as seen from the side normal points
		/// to, that is, when their cross product has a positive component along normal. Parallel
		/// vectors give false.
		/// </summary>
		internal static bool IsPositiveRotation(Vect3 vect1, Vect3 vect2, Vect3 normal)
		{
			Vect3 crossed = Vect3.Cross(vect1, vect2);

			if (Vect3.Dot(crossed, normal) > 0)
			{
				return true;
			} else
			{
				return false;
			}
		}

		/// <summary>
		/// Decides the winding by a vote over all corners. Each of the Count consecutive triples
		/// adds +1 when it turns positively about normal and -1 otherwise; this includes the two
		/// triples that wrap past the end. The majority wins and a tie counts as positive, so one
		/// concave corner does not flip the answer. Example: for a counterclockwise square with
		/// normal +Z all four votes are +1, so the result is true.
		/// </summary>
		public static bool IsPositiveRotation(List<Vect3> list, Vect3 normal)
		{
			// If the polygon has less than three points, we assume it is positive rotation
			if (list.Count > 2)
			{
				int testSum = 0;
				for (int i = 0; i < list.Count - 2; i++)
				{
					if (IsPositiveRotation(list[i + 1] - list[i], list[i + 2] - list[i], normal))
					{
						testSum += 1;
					}
					else
					{
						testSum -= 1;
					}
				}
				// The two wrap-around triples close the loop, so each vertex is the middle corner
				// of exactly one vote.
				if (IsPositiveRotation(list[list.Count - 1] - list[list.Count - 2], list[0] - list[list.Count - 2],normal))
				{
					testSum += 1;
				}
				else
				{
					testSum -= 1;
				}
				if (IsPositiveRotation(list[0] - list[list.Count - 1], list[1] - list[list.Count - 1], normal))
				{
					testSum += 1;
				}
				else
				{
					testSum -= 1;
				}
				return testSum >= 0;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Returns a new list holding each transformed point; the input list is not modified.
		/// </summary>
		public static List<Vect3> HomogenTransform3d(List<Vect3> list, Matrix4x4 Transform)
		{
			List<Vect3> localisation = new List<Vect3>();

			foreach (var point in list)
			{
				localisation.Add(Transform.HomogeneTransform(point));
			}

			return localisation;
		}

		public static Vect3 HomogeneTransform(Vect3 v, Matrix4x4 Transform)
		{
			return Transform.HomogeneTransform(v);
		}

		/// <summary>
		/// Conversions to and from GlmSharp vectors. ToVec3 narrows each component to float, so
		/// values lose precision beyond about seven significant digits.
		/// </summary>
		public static Vect3 ToVect3(this GlmSharp.vec3 v)
		{
			return new Vect3(v.x, v.y, v.z);
		}

		public static GlmSharp.vec3 ToVec3(this Vect3 v)
		{
			return new GlmSharp.vec3((float)v.x, (float)v.y, (float)v.z);
		}

		/// <summary>
		/// Transforms a plane by moving its point nearest the origin and mapping its normal as a
		/// direction. The normal and the origin are both transformed and then subtracted, which
		/// cancels the translation part of the matrix.
		/// </summary>
		public static Plane3 HomogenTransform3d(this Plane3 plane, Matrix4x4 transform)
		{
			Vect3 point = transform.HomogeneTransform(plane.NearestPointToOrigo);
			Vect3 normal = transform.HomogeneTransform(plane.Normal) - transform.HomogeneTransform(Vect3.Zero);

			return new Plane3(point, normal);
		}

		/// <summary>
		/// Rotates the point nearest the origin about offset, but the normal about the axis alone,
		/// since a direction must not be moved by an offset.
		/// </summary>
		public static Plane3 Rotate(this Plane3 plane, double angle, Axis axis, Vect3 offset)
		{
			Vect3 normal = plane.Normal;
			Vect3 point = plane.NearestPointToOrigo;

			point.Rotate(angle, axis, offset);
			normal.Rotate(angle, axis);
			return new Plane3(point, normal);
		}

		/// <summary>
		/// Looks for the lowest edge rather than the lowest vertex, by comparing edge midpoints. It
		/// starts with the closing edge from the last point to the first. It switches to any edge
		/// whose midpoint is lower by more than 1e-6, or at the same height within 1e-6 and further
		/// left. The index returned is the end vertex of the chosen edge, 0 for the closing edge.
		/// An empty list gives -1 and a single point gives 0.
		/// </summary>
		public static int GetBottomRightVertexIndex(List<Vect3> list)
		{
			int index = -1;
			if (list.Count <= 0)
			{
				return index;
			}
			else
			{
				if (list.Count == 1)
				{
					return 0;
				}
				else
				{
					index = 0;
					double yMoy = (list[list.Count - 1].y + list[0].y) / 2;
					double xMoy = (list[list.Count - 1].x + list[0].x) / 2;

					for (int i = 0; i < list.Count - 1; i++)
					{
						if (((list[i].y + list[i + 1].y) / 2 < yMoy - 0.000001)
							||
							((list[i].y + list[i + 1].y) / 2 < yMoy + 0.000001 && (list[i].x + list[i + 1].x) / 2 < xMoy))
						{
							yMoy = (list[i].y + list[i + 1].y) / 2;
							xMoy = (list[i].x + list[i + 1].x) / 2;
							index = i + 1;
						}
					}
				}
			}

			return index;
		}

		/// <summary>
		/// Same lowest-edge search as GetBottomRightVertexIndex, but it returns the start vertex of
		/// the chosen edge, or Count-1 when the closing edge wins. Example: for
		/// (0,0),(1,0),(1,1),(0,1) the closing edge midpoint is (0,0.5) and edge 0's midpoint is
		/// (0.5,0), which is lower. No later edge is lower, so the result is 0.
		/// </summary>
		public static int GetBottomLeftVertexIndex(List<Vect3> list)
		{
			int index = -1;
			if (list.Count <= 0)
			{
				return index;
			}
			else
			{
				if (list.Count == 1)
				{
					return 0;
				}
				else
				{
					index = list.Count - 1;
					double yMoy = (list[list.Count - 1].y + list[0].y) / 2;
					double xMoy = (list[list.Count - 1].x + list[0].x) / 2;

					for (int i = 0; i < list.Count - 1; i++)
					{
						if (((list[i].y + list[i + 1].y) / 2 < yMoy - 0.000001)
							||
							((list[i].y + list[i + 1].y) / 2 < yMoy + 0.000001 && (list[i].x + list[i + 1].x) / 2 < xMoy))
						{
							yMoy = (list[i].y + list[i + 1].y) / 2;
							xMoy = (list[i].x + list[i + 1].x) / 2;
							index = i;
						}
					}
				}
			}

			return index;
		}

		/// <summary>
		/// Mirror of the bottom searches: it picks the edge with the highest midpoint, ties within
		/// 1e-6 going to the one further left, and returns its end vertex. If the closing edge is
		/// never beaten, the result stays at Count-1.
		/// </summary>
		public static int GetTopLeftVertexIndex(List<Vect3> list)
		{
			int index = -1;
			if (list.Count <= 0)
			{
				return index;
			}
			else
			{
				if (list.Count == 1)
				{
					return 0;
				}
				else
				{
					index = list.Count - 1;
					double yMoy = (list[list.Count - 1].y + list[0].y) / 2;
					double xMoy = (list[list.Count - 1].x + list[0].x) / 2;

					for (int i = 0; i < list.Count - 1; i++)
					{
						if (((list[i].y + list[i + 1].y) / 2 > yMoy + 0.000001)
							||
							((list[i].y + list[i + 1].y) / 2 > yMoy - 0.000001 && (list[i].x + list[i + 1].x) / 2 < xMoy))
						{
							yMoy = (list[i].y + list[i + 1].y) / 2;
							xMoy = (list[i].x + list[i + 1].x) / 2;
							index = i + 1;
						}
					}
				}
			}

			return index;
		}

		/// <summary>
		/// Works on vertices, not edges. It keeps the lowest y, and among points whose y is within
		/// 1e-3 of the current best, the smallest x. An empty list gives -1.
		/// </summary>
		public static int GetMoreBottomLeftVertexIndex(List<Vect3> list)
		{
			int index = -1;
			if (list.Count <= 0)
			{
				return index;
			}
			else
			{
				index = 0;
				double vMI = list[0].y;
				double uMI = list[0].x;

				for (int i = 1; i < list.Count; i++)
				{
					if ((NearEqual(list[i].y, vMI, 1e-3) && list[i].x < uMI) || (list[i].y < vMI))
					{
						vMI = list[i].y;
						uMI = list[i].x;
						index = i;
					}
				}
			}

			return index;
		}

		/// <summary>
		/// An empty list returns false with both bounds left at 0. Otherwise both bounds are seeded
		/// with the first x and the method returns true.
		/// </summary>
		public static bool GetMinMaxX(List<Vect3> list, ref double xMin, ref double xMax)
		{
			xMin = 0;
			xMax = 0;
			if (list.Count > 0)
			{
				xMin = list[0].x;
				xMax = list[0].x;
				for (int i = 1; i < list.Count - 1; i++)
				{
					if (xMin > list[i].x)
					{
						xMin = list[i].x;
					}
					if (xMax < list[i].x)
					{
						xMax = list[i].x;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the first Count-1 points and divides by Count-1, leaving out the last point. This
		/// gives the vertex average of a contour whose last point repeats its first. Example:
		/// (0,0),(2,0),(2,2),(0,2),(0,0) sums to (4,4) over 4, giving (1,1).
		/// </summary>
		public static Vect2 GetGravityCenter(IList<Vect2> contour)
		{
			Vect2 gravityCenter = new Vect2(0);

			for (int i = 0; i < contour.Count - 1; i++)
			{
				gravityCenter += contour[i];
			}
			gravityCenter /= contour.Count - 1;
			return gravityCenter;
		}

		public static Vect3 GetGravityCenter(List<Vect3> contour)
		{
			Vect3 gravityCenter = new Vect3(0);

			for (int i = 0; i < contour.Count - 1; i++)
			{
				gravityCenter += contour[i];
			}
			gravityCenter /= contour.Count - 1;
			return gravityCenter;
		}

		/// <summary>
		/// Picks a reference direction u in the polygon plane by scoring each edge twice. n1z, the
		/// absolute z component of the unit edge direction, is smallest for the most horizontal
		/// edge; exactly vertical edges are excluded from it. n2z, the length of the edge direction
		/// crossed with Z, is smallest for the most vertical edge; exactly horizontal edges are
		/// excluded from it. If the best horizontal score is not worse, u is that edge's direction.
		/// Otherwise u is the vertical edge crossed with the normal, a quarter turn within the
		/// plane.
		/// </summary>
		public static Vect3 GetHorizontalDirection(List<Vect3> poly, Vect3 n)
		{
			Vect3 u;
			Vect3 N = n;
			N.Normalize();

			int index = -1;
			int index2 = -1;

			// 1.1 is above any possible score, since both scores are at most 1, so the first
			// qualifying edge always sets the best.
			Double d1 = 1.1;
			Double d2 = 1.1;

			for (int i = 0; i < poly.Count; i++)
			{
				var P = poly[i];
				var Q = (i == poly.Count - 1) ? poly[0] : poly[i + 1];
				Vect3 N1 = Q - P;
				N1.Normalize();
				Vect3 ez = Vect3.UnitZ;
				double n1z = System.Math.Abs(Vect3.Dot(N1, ez));
				if (System.Math.Abs(n1z - 1) > 0.00001 && n1z < d1)
				{
					d1 = n1z;
					index = i; // edge considered as horizontal
				}
				Vect3 n2horizontal = Vect3.Cross(N1, ez);
				double n2z = System.Math.Abs(n2horizontal.Length);
				if (System.Math.Abs(n2z - 1) > 0.00001 && n2z < d2)
				{
					d2 = n2z;
					index2 = i; // edge considered as vertical
				}
			}
			if (d1 <= d2)
			{
				// horizontal
				int remainder;
				// The next vertex is taken as (index+1) mod 4, so this step treats the polygon as
				// four-sided.
				Math.DivRem(index + 1, 4, out remainder);
				u = new Vect3(poly[remainder] - poly[index]);
				u.Normalize();
			}
			else
			{
				int remainder;
				Math.DivRem(index2 + 1, 4, out remainder);
				var u1 = new Vect3(poly[remainder] - poly[index2]);
				u1.Normalize();
				u = Vect3.Cross(u1, N);
				u.Normalize();
			}
			// u is flipped when n × u points downward, so the cross of the given normal with the
			// result has a non-negative Z component.
			var check = Vect3.Dot(Vect3.Cross(n, u), Vect3.UnitZ);
			if (check < 0)
			{
				u = -u;
			}

			return u;
		}

		/// <summary>
		/// Returns a copy rotated left so that the vertex chosen by GetBottomLeftVertexIndex comes
		/// first. Cyclic order and the caller's list are unchanged. An empty list gives index -1
		/// and comes back as an empty copy.
		/// </summary>
		public static List<Vect3> GetOrientedPolygon(List<Vect3> poly)
		{
			List<Vect3> tmpPoly = new List<Vect3>(poly);

			int index = GetBottomLeftVertexIndex(tmpPoly);
			for (int i = 0; i < index; i++)
			{
				Vect3 tmp = tmpPoly[0];
				tmpPoly.RemoveAt(0);
				tmpPoly.Add(tmp);
			}
			return tmpPoly;
		}

		/// <summary>
		/// Builds an inner axis-aligned rectangle from the first four points: x and y values are
		/// sorted separately and the second and third of each are kept. Example:
		/// (0,0),(4,1),(5,5),(1,4) sort to x 0,1,4,5 and y 0,1,4,5, giving the box from (1,1) to
		/// (4,4), listed counterclockwise from its lower-left corner. At least four points are
		/// needed, and any beyond the fourth are ignored.
		/// </summary>
		public static List<Vect2> CalculatePolygonInternalBoundingBox(List<Vect2> poly)
		{
			List<Vect2> localisation = new List<Vect2>();
			List<double> tmpList = new List<double>();

			tmpList.Add(poly[0].x);
			tmpList.Add(poly[1].x);
			tmpList.Add(poly[2].x);
			tmpList.Add(poly[3].x);
			tmpList.Sort();

			List<double> tmpList2 = new List<double>();

			tmpList2.Add(poly[0].y);
			tmpList2.Add(poly[1].y);
			tmpList2.Add(poly[2].y);
			tmpList2.Add(poly[3].y);
			tmpList2.Sort();

			localisation.Add(new Vect2(tmpList[1], tmpList2[1]));
			localisation.Add(new Vect2(tmpList[2], tmpList2[1]));
			localisation.Add(new Vect2(tmpList[2], tmpList2[2]));
			localisation.Add(new Vect2(tmpList[1], tmpList2[2]));

			return localisation;
		}

		/// <summary>
		/// Same as the 2D overload but sets z to 0 on each corner, so the input should already be
		/// in a frame where the polygon lies in x-y.
		/// </summary>
		public static List<Vect3> CalculatePolygonInternalBoundingBox(List<Vect3> poly)
		{
			List<Vect3> localisation = new List<Vect3>();
			List<double> tmpList = new List<double>();

			tmpList.Add(poly[0].x);
			tmpList.Add(poly[1].x);
			tmpList.Add(poly[2].x);
			tmpList.Add(poly[3].x);
			tmpList.Sort();

			List<double> tmpList2 = new List<double>();

			tmpList2.Add(poly[0].y);
			tmpList2.Add(poly[1].y);
			tmpList2.Add(poly[2].y);
			tmpList2.Add(poly[3].y);
			tmpList2.Sort();

			localisation.Add(new Vect3(tmpList[1], tmpList2[1], 0.0f));
			localisation.Add(new Vect3(tmpList[2], tmpList2[1], 0.0f));
			localisation.Add(new Vect3(tmpList[2], tmpList2[2], 0.0f));
			localisation.Add(new Vect3(tmpList[1], tmpList2[2], 0.0f));

			return localisation;
		}

		/// <summary>
		/// Builds a frame whose z axis is the given normal and whose origin is orig. The x axis is
		/// Z × normal, which is horizontal and lies in the plane, and y is normal × x. When the
		/// normal is parallel to Z that cross vanishes or is NaN, so the construction falls back to
		/// Y instead. Callers map points through the inverse of the result to work in plane
		/// coordinates.
		/// </summary>
		public static Matrix4x4 GetMatrixCoordinateSystemFromNormal(Vect3 normal, Vect3 orig)
		{
			Matrix4x4 res = new Matrix4x4();

			Vect3 zy = Vect3.Cross(Vect3.UnitZ, normal);

			if (!Vect3.IsNaN(zy) && Vect3.GetLength(zy) > 0.00001)
			{
				zy.Normalize();

				Vect3 zx = Vect3.Cross(normal, zy);
				res = Matrix4x4.CreateTransform(zy, zx, normal, orig);
			}
			else
			{ // cas de la normale alignée → ux selon Y
				zy = Vect3.Cross(Vect3.UnitY, normal);

				Vect3 zx = Vect3.Cross(normal, zy);
				res = Matrix4x4.CreateTransform(zy, zx, normal, orig);
			}
			return res;
		}

		/// <summary>
		/// Frame for a polygon: the normal comes from GetNormal and the origin is its first point.
		/// A degenerate polygon yields a zero normal, which sends the construction to the fallback
		/// branch.
		/// </summary>
		public static Matrix4x4 GetMatrixCoordinateSystemFromNormal(this List<Vect3> Polygon)
		{
			return GetMatrixCoordinateSystemFromNormal(GetNormal(Polygon), Polygon[0]);
		}

		/// <summary>
		/// Returns the polygon's inner rectangle as [origin, size]. The polygon is mapped into its
		/// own plane frame and read with a fixed corner layout: points 0 and 3 on the left, 0 and 1
		/// at the bottom, 1 and 2 on the right, 2 and 3 on top. The lower-left corner takes the
		/// larger left x and the larger bottom y; the opposite corner takes the smaller right x and
		/// top y. With three points or fewer, both elements keep their default values.
		/// </summary>
		public static Vect3[] GetInternalBoundingBoxInfo(List<Vect3> Polygon)
		{
			Vect3[] tmpArray = new Vect3[2];

			if (Polygon.Count > 3)
			{
				List<Vect3> poly = new List<Vect3>(Polygon);

				Matrix4x4 localCoordinateSystem = GetMatrixCoordinateSystemFromNormal(GetNormal(Polygon), Polygon[0]);

				poly = HomogenTransform3d(poly, localCoordinateSystem.Inverse);

				tmpArray[0] = new Vect3(
					Math.Max(poly[0].x, poly[3].x),
					Math.Max(poly[0].y, poly[1].y),
					0);
				Vect3 Coord1Opposed = new Vect3(
					Math.Min(poly[1].x, poly[2].x),
					Math.Min(poly[3].y, poly[2].y),
					0);

				// Element 1 stays in local units as (width, height, 0), while element 0 is mapped
				// back to world coordinates below. Example: local (0,0),(10,1),(9,8),(1,9) give
				// corner (1,1), opposite (9,8) and size (8,7).
				tmpArray[1] = new Vect3(
								Coord1Opposed.x - tmpArray[0].x,
								Coord1Opposed.y - tmpArray[0].y,
								0
								);

				tmpArray[0] = localCoordinateSystem.HomogeneTransform(tmpArray[0]);
			}
			return tmpArray;
		}

		/// <summary>
		/// 2D form of the same rule with the same corner layout. It returns the box as Min and Max,
		/// with no frame change.
		/// </summary>
		public static AABB2 GetInternalBoundingBox(this List<Vect2> polygon)
		{
			AABB2 boundingBox;
			boundingBox.Min = new Vect2(
				Math.Max(polygon[0].x, polygon[3].x),
				Math.Max(polygon[0].y, polygon[1].y));
			boundingBox.Max = new Vect2(
				Math.Min(polygon[1].x, polygon[2].x),
				Math.Min(polygon[3].y, polygon[2].y));

			return boundingBox;
		}

		/// <summary>
		/// Takes the first edge direction P1-P0 and crosses it with P(i)-P0 for i = 2, 3 and so on.
		/// It stops at the first cross of unit vectors longer than 0.01, where the points are
		/// clearly not collinear, and returns it normalized. Its sign follows the winding of those
		/// points. Fewer than three points, or all points collinear, give the zero vector.
		/// </summary>
		public static Vect3 GetNormal(List<Vect3> Polygon)
		{
			if (Polygon.Count < 3)
			{
				return Vect3.Zero;
			}

			Vect3 u = Polygon[1] - Polygon[0];
			u.Normalize();
			for (int i = 2; i < Polygon.Count; i++)
			{
				Vect3 v = Polygon[i] - Polygon[0];
				v.Normalize();
				var res = Vect3.Cross(u, v);
				if (res.Length > 0.01)
				{
					return res.Normalized;
				}
			}
			return Vect3.Zero;
		}

		/// <summary>
		/// Same approach with edge directions: the first edge's direction is crossed with each
		/// later edge's until one is not parallel. Count() walks the sequence once before the loop,
		/// and the first edge is skipped by reference.
		/// </summary>
		public static Vect3 GetNormalFromEdges(IEnumerable<WireframeEdge> edges)
		{
			if (edges.Count() < 2)
			{
				return Vect3.Zero;
			}

			WireframeEdge firstEdge = edges.First();
			Vect3 u = firstEdge.EndVertex.Coords - firstEdge.StartVertex.Coords;
			u.Normalize();
			foreach (var edge in edges)
			{
				if (edge == firstEdge)
				{
					continue;
				}
				var v = edge.EndVertex.Coords - edge.StartVertex.Coords;
				v.Normalize();
				var res = Vect3.Cross(u, v);
				if (res.Length > 0.01)
				{
					return res.Normalized;
				}
			}
			return Vect3.Zero;
		}

		/// <summary>
		/// Compares two point lists cyclically in the same direction. The first point of poly1 is
		/// located in poly2 with IndexOf, which needs exact equality. The remaining points are then
		/// compared in order from there, wrapping around, each within 1e-4. The same polygon listed
		/// in reverse order compares unequal.
		/// </summary>
		public static bool AreEqual(List<Vect3> poly1, List<Vect3> poly2)
		{
			if (poly1.Count != poly2.Count)
			{
				return false;
			}

			// Case of an empty polygon
			if (poly1.Count == 0)
			{
				return true;
			}

			int startingId = poly2.IndexOf(poly1[0]);
			// Point not found
			if (startingId < 0)
			{
				return false;
			}

			for (int i = 1; i < poly2.Count; i++)
			{
				int id = (startingId + i) % poly2.Count;
				if ((poly1[i] - poly2[id]).Length > 0.0001)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Recursively extends a chain of collinear edges from vertex. An edge at vertex qualifies
		/// when it is not the edge just walked (compared by coordinates, direction ignored) and is
		/// collinear with it within LargeTolerance. It is appended when dir is 1, put at the front
		/// otherwise, and the walk continues from its far vertex. Excluding the edge just walked
		/// keeps the walk from turning back.
		/// </summary>
		internal static void getedge(List<WireframeEdge> list, WireframeEdge edge, WireframeVertex vertex, int dir)
		{
			foreach (var e in vertex.AllEdges)
			{
				if (!e.EqualsUndirectedByCoords(edge) && e.IsCollinear(edge, ref ApproximateComparer.LargeTolerance))
				{
					if (dir == 1)
					{
						list.Add(e);
					}
					else
					{
						list.Insert(0, e);
					}
					if (vertex.Coords == e.StartVertex.Coords)
					{
						getedge(list, e, e.EndVertex, dir);
					}
					else
					{
						getedge(list, e, e.StartVertex, dir);
					}
				}
			}
		}

		/// <summary>
		/// Collects the distinct vertices of the edges in order of first appearance. Vertices
		/// within SmallTolerance count as the same, and the first one met is kept. Each check scans
		/// the list built so far, so the cost grows with the square of the vertex count.
		/// </summary>
		public static List<WireframeVertex> getVertexContainedIntoEdgesList(List<WireframeEdge> listEdges)
		{
			List<WireframeVertex> vertexList = new List<WireframeVertex>();
			foreach (var edge in listEdges)
			{
				int index = vertexList.FindIndex(item => item.Coords.ApproximateEquals(edge.StartVertex.Coords, ref ApproximateComparer.SmallTolerance));
				if (index == -1)
				{
					vertexList.Add(edge.StartVertex);
				}
				index = vertexList.FindIndex(item => item.Coords.ApproximateEquals(edge.EndVertex.Coords, ref ApproximateComparer.SmallTolerance));
				if (index == -1)
				{
					vertexList.Add(edge.EndVertex);
				}
			}
			return vertexList;
		}

		/// <summary>
		/// Returns edge together with all collinear edges connected to it. The walk from the end
		/// vertex appends and the walk from the start vertex prepends. The list therefore runs
		/// along the line from the far start side, through edge, to the far end side.
		/// </summary>
		public static List<WireframeEdge> getColinearEdge(WireframeEdge edge)
		{
			List<WireframeEdge> resultnewEdgeResult = new List<WireframeEdge>();
			resultnewEdgeResult.Add(edge);

			getedge(resultnewEdgeResult, edge, edge.EndVertex, 1);
			getedge(resultnewEdgeResult, edge, edge.StartVertex, 0);
			return resultnewEdgeResult;
		}

		/// <summary>
		/// Keeps the edges whose segment is parallel to direction, which serves as the end point of
		/// a segment from the origin. The copy is filtered from the back so RemoveAt does not shift
		/// indexes still to be visited. Null input gives an empty list.
		/// </summary>
		public static List<WireframeEdge> getAllParallelEdges(Vect3 direction, List<HydroWireframeEdge> edges)
		{
			if (edges == null)
			{
				return new List<WireframeEdge>();
			}
			List<WireframeEdge> allParallelEdges = new List<WireframeEdge>(edges);
			LineSegment3 lineDirection = new LineSegment3(new Vect3(), direction);
			for (int i = allParallelEdges.Count - 1; i >= 0; i--)
			{
				if (!allParallelEdges[i].Segment.IsParallelTo(lineDirection))
				{
					allParallelEdges.RemoveAt(i);
				}
			}
			return allParallelEdges;
		}

		/// <summary>
		/// True when any edge in the list is collinear with edge within LargeTolerance; an empty
		/// list gives false.
		/// </summary>
		public static bool isColinear(List<WireframeEdge> edgelist, WireframeEdge edge)
		{
			bool result = false;
			foreach (var edgelistIt in edgelist)
			{
				if (edgelistIt.IsCollinear(edge, ref ApproximateComparer.LargeTolerance))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// True when every edge in the list is collinear with edge; an empty list gives true.
		/// </summary>
		public static bool areAllColinearToEdge(this List<WireframeEdge> edgelist, WireframeEdge edge)
		{
			bool result = true;
			foreach (var edgelistIt in edgelist)
			{
				if (!edgelistIt.IsCollinear(edge, ref ApproximateComparer.LargeTolerance))
				{
					result = false;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Moves each side of the polygon parallel to itself in its own plane frame, lifts the
		/// result by offsetY along local z and maps it back. At each vertex, u1 points to it from
		/// the previous vertex and u2 from the next one. The vertex moves toward the next vertex by
		/// y/sin and toward the previous one by x/sin, where sin is the corner's |u1 × u2|. This
		/// shifts the incoming side by offsetXList[i].y and the outgoing side by offsetXList[i].x,
		/// and positive values move a convex corner inward.
		/// </summary>
		public static List<Vect3> ResizePolygonWithOffsets(List<Vect3> poly, List<Vect2> offsetXList, double offsetY)
		{
			List<Vect3> internalPolNoOffsetNormalizedNoTranslated = new List<Vect3>();
			List<Vect3> internalPolOffsetNormalizedNoTranslated = new List<Vect3>();
			Matrix4x4 localCoordinateSystem = GetMatrixCoordinateSystemFromNormal(GetNormal(poly), poly[0]);
			Matrix4x4 invertLocalCoordinateSystem;
			try
			{
				invertLocalCoordinateSystem = localCoordinateSystem.Inverse;
			}
			catch (System.Exception)
			{
				// If the frame cannot be inverted, a copy of the unchanged polygon is returned.
				return new List<Vect3>(poly);
			}
			internalPolNoOffsetNormalizedNoTranslated = HomogenTransform3d(poly, invertLocalCoordinateSystem);

			Vect3 tmpVect = new Vect3(0, 0, offsetY);

			for (int i = 0; i < internalPolNoOffsetNormalizedNoTranslated.Count; i++)
			{
				Vect3 internalP1 = internalPolNoOffsetNormalizedNoTranslated[i];
				Vect3 internalP1M1 = (i == 0) ? internalPolNoOffsetNormalizedNoTranslated[internalPolNoOffsetNormalizedNoTranslated.Count - 1] : internalPolNoOffsetNormalizedNoTranslated[i - 1];
				Vect3 internalP1P1 = (i == internalPolNoOffsetNormalizedNoTranslated.Count - 1) ? internalPolNoOffsetNormalizedNoTranslated[0] : internalPolNoOffsetNormalizedNoTranslated[i + 1];

				Vect3 u1 = internalP1 - internalP1M1;
				u1.Normalize();
				Vect3 u2 = internalP1 - internalP1P1;
				u2.Normalize();
				double angle = Vect3.Cross(u1, u2).Length;
				// Corners with sin of 1e-4 or less, where the neighbors are in line, are dropped
				// rather than divided by a near-zero value. The output can therefore have fewer
				// points than the input.
				if (System.Math.Abs(angle) > 0.0001)
				{
					// Example: a 100 by 100 square with all offsets 10 has right angles, so sin is
					// 1. Vertex (0,0) moves 10 toward each neighbor to (10,10), and the result is
					// an 80 by 80 square.
					internalP1 = internalP1 - offsetXList[i].y / angle * u2 - offsetXList[i].x / angle * u1;
					internalP1 = internalP1 + tmpVect;
					internalPolOffsetNormalizedNoTranslated.Add(internalP1);
				}
			}
			internalPolOffsetNormalizedNoTranslated = HomogenTransform3d(internalPolOffsetNormalizedNoTranslated, localCoordinateSystem);

			return internalPolOffsetNormalizedNoTranslated;
		}
		/// <summary>
		/// Computes sash number rank out of rankMax inside destination. It maps the polygon into
		/// its plane frame and rotates it to start at the bottom-left vertex. It then cuts the
		/// strip with DefineSashPolygon and applies the offsets, which also map the result back to
		/// world coordinates. A rankMax of 0 or less gives an empty list.
		/// </summary>
		public static List<Vect3> SashDestination(int rank, int rankMax, List<Vect3> destination, InfillSashOffset sashOffset, double sashStart, double sashWidth)
		{
			List<Vect3> localisation = new List<Vect3>();
			if (rankMax > 0)
			{
				Matrix4x4 localCoordinateSystem = GetMatrixCoordinateSystemFromNormal(GetNormal(destination), destination[0]);
				localisation = HomogenTransform3d(destination, localCoordinateSystem.Inverse);

				localisation = GetOrientedPolygon(localisation);

				// calcul des points de projections...
				localisation = DefineSashPolygon(rank, rankMax, localisation, sashStart, sashWidth);

				// apply offsets...
				localisation = ApplyOffsetToTheSash(sashOffset, localisation, localCoordinateSystem);
			}

			return localisation;
		}
		/// <summary>
		/// Builds the four corners of one vertical strip in local coordinates; lineTop runs through
		/// points 0 and 1, lineBottom through points 2 and 3. For rank 0 the strip's left side is
		/// the polygon side from point 3 to 0; otherwise it is the line x = inner-box left +
		/// sashStart. For the last rank its right side is the side from 1 to 2; otherwise it is the
		/// line x = inner-box left + sashStart + sashWidth. Example: with inner left 0, sashStart
		/// 500 and sashWidth 500, a middle sash spans x 500 to 1000.
		/// </summary>
		public static List<Vect3> DefineSashPolygon(int rank, int rankMax, List<Vect3> localPoly, double sashStart, double sashWidth)
		{
			List<Vect3> internalBBox = CalculatePolygonInternalBoundingBox(localPoly);
			LineSegment2 lineTop = new LineSegment2(localPoly[0].ToVect2(), localPoly[1].ToVect2());
			LineSegment2 lineBottom = new LineSegment2(localPoly[2].ToVect2(), localPoly[3].ToVect2());

			List<Vect3> sashPolygon = new List<Vect3>();
			Vect2 intersectionPoint;
			// bottomCentral is the vertical line through the middles of the inner box's bottom and
			// top sides. It serves only as the probe for the check below.
			Vect2 tmpBottomLeft = new Vect2((internalBBox[0].x + internalBBox[1].x) / 2, (internalBBox[0].y + internalBBox[1].y) / 2);
			Vect2 tmpTopRight = new Vect2((internalBBox[3].x + internalBBox[2].x) / 2, (internalBBox[3].y + internalBBox[2].y) / 2);
			Line2 bottomCentral = new Line2(new LineSegment2(tmpBottomLeft, tmpTopRight));

			// When the central line misses the top edge, the method recurses on the first four
			// points. If localPoly already has four points, it carries on with the given
			// data.
			Intersection intersection = IntersectionUtil.Intersect(bottomCentral, lineTop);
			intersection.TryGetVect2(out intersectionPoint);
			if (intersection.IntersectionType == IntersectionType.None && localPoly.Count > 4)
			{
				List<Vect3> tmpList = new List<Vect3>();
				tmpList.Add(localPoly[0]);
				tmpList.Add(localPoly[1]);
				tmpList.Add(localPoly[2]);
				tmpList.Add(localPoly[3]);

				return Utility.DefineSashPolygon(rank, rankMax, tmpList, sashStart, sashWidth);
			}

			// Corners are added bottom then top on the left, and top then bottom on the right, so
			// the four corners go around the strip in one direction.
			if (rank == 0)
			{
				//En bas
				sashPolygon.Add(localPoly[3]);
				sashPolygon.Add(localPoly[0]);
			}
			else
			{
				// Inner-box corners 0 and 3 share the left x, so shifting both by sashStart gives
				// a vertical line at that distance from the inner left side.
				Vect2 tmpBottomLeftVect2 = new Vect2(internalBBox[0].x, internalBBox[0].y);
				Vect2 tmpBottomRightVect2 = new Vect2(internalBBox[3].x, internalBBox[3].y);

				tmpBottomLeftVect2.x += sashStart;
				tmpBottomRightVect2.x += sashStart;

				Line2 opposedLeft = new Line2(new LineSegment2(tmpBottomLeftVect2, tmpBottomRightVect2));

				intersection = IntersectionUtil.Intersect(opposedLeft, lineBottom);
				intersection.TryGetVect2(out intersectionPoint);
				sashPolygon.Add(intersectionPoint.ToVect3());

				intersection = IntersectionUtil.Intersect(opposedLeft, lineTop);
				intersection.TryGetVect2(out intersectionPoint);
				sashPolygon.Add(intersectionPoint.ToVect3());
			}

			if (rank == rankMax - 1)
			{
				sashPolygon.Add(localPoly[1]);
				sashPolygon.Add(localPoly[2]);
			}
			else
			{
				Vect2 tmpBottomLeftVect2 = new Vect2(internalBBox[0].x, internalBBox[0].y);
				Vect2 tmpBottomRightVect2 = new Vect2(internalBBox[3].x, internalBBox[3].y);

				tmpBottomLeftVect2.x += sashStart + sashWidth;
				tmpBottomRightVect2.x += sashStart + sashWidth;

				Line2 opposedRight = new Line2(new LineSegment2(tmpBottomLeftVect2, tmpBottomRightVect2));

				intersection = IntersectionUtil.Intersect(opposedRight, lineTop);
				intersection.TryGetVect2(out intersectionPoint);
				sashPolygon.Add(intersectionPoint.ToVect3());

				intersection = IntersectionUtil.Intersect(opposedRight, lineBottom);
				intersection.TryGetVect2(out intersectionPoint);
				sashPolygon.Add(intersectionPoint.ToVect3());
			}
			return sashPolygon;
		}
		/// <summary>
		/// Offsets each side of the four-point sash, using the same corner rule as
		/// ResizePolygonWithOffsets. The side from vertex i to i+1 moves by the i-th value of
		/// SASH_L, SASH_B, SASH_R, SASH_T: offsetX1 serves the incoming side and offsetX2 the
		/// outgoing one. The result is rotated to start at its bottom-left vertex again, mapped to
		/// world coordinates with localCoordinateSystem, and shifted by SASH_Z along the polygon
		/// normal. The offset list has four entries, so the polygon is expected to have four
		/// vertices.
		/// </summary>
		public static List<Vect3> ApplyOffsetToTheSash(InfillSashOffset sashOffset, List<Vect3> localPoly, Matrix4x4 localCoordinateSystem)
		{
			List<double> offsetListX = new List<double>();
			offsetListX.Add(sashOffset.SASH_L);
			offsetListX.Add(sashOffset.SASH_B);
			offsetListX.Add(sashOffset.SASH_R);
			offsetListX.Add(sashOffset.SASH_T);

			List<Vect3> tmpList = new List<Vect3>();

			for (int i = 0; i < localPoly.Count; i++)
			{
				Vect3 p1 = localPoly[i];
				Vect3 p1M1 = (i == 0) ? localPoly[localPoly.Count - 1] : localPoly[i - 1];
				Vect3 p1P1 = (i == localPoly.Count - 1) ? localPoly[0] : localPoly[i + 1];

				double offsetX1 = (i == 0) ? offsetListX[offsetListX.Count - 1] : offsetListX[i - 1];
				double offsetX2 = offsetListX[i];

				Vect3 u1 = p1 - p1M1;
				u1.Normalize();
				Vect3 u2 = p1 - p1P1;
				u2.Normalize();

				double angle = Vect3.Cross(u1, u2).Length;

				if (System.Math.Abs(angle) > 0.0001)
				{

					p1 = p1 - offsetX1 / angle * u2 - offsetX2 / angle * u1;
					tmpList.Add(p1);
				}
			}

			tmpList = GetOrientedPolygon(tmpList);

			localPoly = HomogenTransform3d(tmpList, localCoordinateSystem);

			// The normal is taken after mapping back, so SASH_Z acts along the world-space normal,
			// with a sign set by the winding.
			Vect3 offZ = GetNormal(localPoly) * sashOffset.SASH_Z;

			for (int i = 0; i < localPoly.Count; i++)
			{
				localPoly[i] = localPoly[i] + offZ;
			}
			return localPoly;
		}
		/// <summary>
		/// True when edge lies on the same infinite line as root. Their unit directions must be
		/// parallel or opposite (|dot| &gt; 0.99999, about 0.26 degrees). The vector from root's
		/// start to edge's start must also be parallel to edge, unless the two starts coincide
		/// within 1e-5.
		/// </summary>
		public static bool IsAligned(WireframeEdge root, WireframeEdge edge)
		{
			Vect3 u1 = root.EndVertex.Coords - root.StartVertex.Coords;
			u1.Normalize();

			Vect3 u2 = edge.EndVertex.Coords - edge.StartVertex.Coords;
			u2.Normalize();

			if (System.Math.Abs(Vect3.Dot(u2, u1)) > .99999)
			{
				Vect3 v1 = edge.StartVertex.Coords - root.StartVertex.Coords;
				if (v1.Length < 1e-5)
				{
					return true;
				}
				v1.Normalize();
				return (System.Math.Abs(Vect3.Dot(u2, v1)) > .99999);
			}
			return false;
		}
		/// <summary>
		/// Counts how many edge ends are this exact vertex object, by reference rather than by
		/// coordinates. In a chain of edges, inner vertices count 2 and the two free ends count 1.
		/// </summary>
		private static int CountContains(List<WireframeEdge> edges, WireframeVertex vertex)
		{
			int count = 0;
			foreach (var e in edges)
			{
				if (e.StartVertex == vertex)
				{
					count++;
				}
				if (e.EndVertex == vertex)
				{
					count++;
				}
			}
			return count;
		}
		/// <summary>
		/// One straight side found by OrderEdges: its edges, its two free end vertices, and their
		/// coordinates in the local plane frame.
		/// </summary>
		public class OrderedEdgeInfo
		{
			public WireframeVertex StartVertex;
			public WireframeVertex EndVertex;
			public List<WireframeEdge> WireframeEdges;
			public Vect3 StartCoord;
			public Vect3 EndCoord;
		}
		/// <summary>
		/// Groups edges into straight sides and orders them around the outline. Coordinates go
		/// through the inverse of a frame built from Normal at the first edge's start. Each group
		/// is the set of edges aligned with the first remaining edge, and its free ends are the
		/// vertices not counted exactly twice. Grouped edges are removed from the caller's list,
		/// which ends up empty. Groups are then chained by shared end vertices, compared as
		/// objects, starting from the first. At least four groups are needed for the final
		/// orientation steps.
		/// </summary>
		public static List<OrderedEdgeInfo> OrderEdges(List<WireframeEdge> edges, Vect3 Normal)
		{
			Matrix4x4 Coord = GetMatrixCoordinateSystemFromNormal(Normal, edges[0].StartVertex.Coords);
			Coord = Coord.Inverse;

			List<OrderedEdgeInfo> allEdges = new List<OrderedEdgeInfo>();

			while (edges.Count > 0)
			{
				List<WireframeEdge> edgeList = new List<WireframeEdge>();
				edgeList.Add(edges[0]);

				for (int i = 1; i < edges.Count; i++)
				{
					if (IsAligned(edges[i], edgeList[0]))
					{
						edgeList.Add(edges[i]);
					}
				}
				WireframeVertex[] vertices = new WireframeVertex[2];
				int index = 0;
				foreach (var e in edgeList)
				{
					// Only the first two free ends are kept; the loop stops once index passes 1,
					// so the two-slot array is not overrun.
					if (CountContains(edgeList, e.StartVertex) != 2)
					{
						vertices[index] = e.StartVertex;
						index++;
						if (index > 1)
						{
							break;
						}
					}
					if (CountContains(edgeList, e.EndVertex) != 2)
					{
						vertices[index] = e.EndVertex;
						index++;
						if (index > 1)
						{
							break;
						}
					}
				}
				foreach (var e in edgeList)
				{
					edges.Remove(e);
				}
				allEdges.Add(new OrderedEdgeInfo()
				{
					StartVertex = vertices[0],
					EndVertex = vertices[1],
					WireframeEdges = edgeList,
					StartCoord = new Vect3(HomogeneTransform(vertices[0].Coords, Coord)),
					EndCoord = new Vect3(HomogeneTransform(vertices[1].Coords, Coord))
				});
			}

			List<OrderedEdgeInfo> orderEdges = new List<OrderedEdgeInfo>();

			OrderedEdgeInfo stat = allEdges[0];
			orderEdges.Add(stat);
			allEdges.Remove(stat);

			while (allEdges.Count > 0)
			{
				foreach (OrderedEdgeInfo el in allEdges)
				{
					if ((stat.StartVertex == el.StartVertex) || (stat.StartVertex == el.EndVertex) ||
						(stat.EndVertex == el.StartVertex) || (stat.EndVertex == el.EndVertex))
					{
						stat = el;
						orderEdges.Add(stat);
						allEdges.Remove(stat);
						break;
					}
				}
			}

			Vect3 l1 = orderEdges[0].EndCoord - orderEdges[0].StartCoord;
			l1.Normalize();
			Vect3 l2 = orderEdges[1].EndCoord - orderEdges[1].StartCoord;
			l2.Normalize();
			Vect3 l3 = orderEdges[2].EndCoord - orderEdges[2].StartCoord;
			l3.Normalize();
			Vect3 l4 = orderEdges[3].EndCoord - orderEdges[3].StartCoord;
			l4.Normalize();

			// averageX sums how much sides 0 and 2 run along local x and sides 1 and 3 along local
			// y; averageY sums the reverse. Example: if side 0 runs along y, averageY is near 4
			// and averageX near 0. The list then rotates by one, and side 0 runs along x.
			double averageX = System.Math.Abs(l1.x) + System.Math.Abs(l2.y) + System.Math.Abs(l3.x) + System.Math.Abs(l4.y);
			double averageY = System.Math.Abs(l1.y) + System.Math.Abs(l2.x) + System.Math.Abs(l3.y) + System.Math.Abs(l4.x);

			if (averageX < averageY)
			{
				// turn edges left from the normal view
				OrderedEdgeInfo oei = orderEdges[0];
				orderEdges.RemoveAt(0);
				orderEdges.Add(oei);
			}

			// After this step, side 0 is the one with the smaller y of the two x-running sides,
			// the lower one in the local frame.
			if ((orderEdges[0].StartCoord.y + orderEdges[0].EndCoord.y) > (orderEdges[2].StartCoord.y + orderEdges[2].EndCoord.y))
			{
				// rotate edge by 2 and swaps coordinates
				OrderedEdgeInfo oei = orderEdges[0];
				orderEdges.RemoveAt(0);
				orderEdges.Add(oei);
				oei = orderEdges[0];
				orderEdges.RemoveAt(0);
				orderEdges.Add(oei);
			}

			// Side 1 becomes the one with the larger x of the two y-running sides. The order thus
			// ends as lower, greater-x, upper, smaller-x.
			if ((orderEdges[1].StartCoord.x + orderEdges[1].EndCoord.x) < (orderEdges[3].StartCoord.x + orderEdges[3].EndCoord.x))
			{
				// swaps edges
				OrderedEdgeInfo oei = orderEdges[1];
				orderEdges[1] = orderEdges[3];
				orderEdges[3] = oei;
			}

			return orderEdges;
		}
		/// <summary>
		/// Each selected face with a vertical edge contributes a pair of planes. Two points on the
		/// left of its 2D bounding box, at Min.y and Max.y, are mapped to 3D, and one plane
		/// perpendicular to the line joining them passes through each point. A face from AllFaces
		/// is added when its own two points lie one on each plane within LargeTolerance, but not
		/// both on one plane at default tolerance. A face is added once per matching pair, so the
		/// result can hold duplicates, and selected faces match their own pair.
		/// </summary>
		public static List<WireframeFace> getHorizontalColinearFace(List<WireframeFace> Selectedfaces, IEnumerable<WireframeFace> AllFaces)
		{
			List<WireframeFace> result = new List<WireframeFace>();

			List<Tuple<Plane3, Plane3>> PlaneList = new List<Tuple<Plane3, Plane3>>();

			foreach (var face in Selectedfaces)
			{
				WireframeEdge firstVerticalEdge = null;
				foreach (var edge in face.AllEdges)
				{
					if (edge.IsVertical)
					{
						firstVerticalEdge = edge;
						break;
					}
				}


				if (firstVerticalEdge != null)
				{
					AABB2 internalBBox = face.GetPolygon2D(face.InverseTransform).BoundingBox;
					Vect2 point = internalBBox.Min;
					Vect2 pointDown = new Vect2(internalBBox.Min.x, internalBBox.Max.y);

					Vect3 RefBottomLeft = Vect3.Transform(new Vect3(point, 0), face.Transform);
					Vect3 refBottomRight = Vect3.Transform(new Vect3(pointDown, 0), face.Transform);
					Vect3 normal = refBottomRight - RefBottomLeft;

					var planeTop = new Plane3(RefBottomLeft, normal);
					var planeBottom = new Plane3(refBottomRight, normal);
					PlaneList.Add(Tuple.Create(planeTop, planeBottom));
				}
			}

			foreach (var faceIT in AllFaces)
			{
				AABB2 internalBBox = faceIT.GetPolygon2D(faceIT.InverseTransform).BoundingBox;
				Vect2 point = internalBBox.Min;
				Vect2 pointDown = new Vect2(internalBBox.Min.x, internalBBox.Max.y);

				Vect3 RefBottomLeft = Vect3.Transform(new Vect3(point, 0), faceIT.Transform);
				Vect3 refBottomRight = Vect3.Transform(new Vect3(pointDown, 0), faceIT.Transform);

				foreach (var it in PlaneList)
				{
					if (!(it.Item1.ContainsPoint(RefBottomLeft) && it.Item1.ContainsPoint(refBottomRight)) &&
						!(it.Item2.ContainsPoint(RefBottomLeft) && it.Item2.ContainsPoint(refBottomRight)))
					{
						if (it.Item1.ContainsPoint(RefBottomLeft, ref ApproximateComparer.LargeTolerance) &&
							it.Item2.ContainsPoint(refBottomRight, ref ApproximateComparer.LargeTolerance))
						{
							result.Add(faceIT);
						}
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Counterpart of getHorizontalColinearFace along the other axis. It needs a horizontal
		/// edge and uses the points at Min.x and Max.x on the Min.y side of the box, so matching
		/// faces share the selected faces' left and right limits.
		/// </summary>
		public static List<WireframeFace> getVerticalColinearFace(List<WireframeFace> Selectedfaces, IEnumerable<WireframeFace> AllFaces)
		{
			List<WireframeFace> result = new List<WireframeFace>();

			List<Tuple<Plane3, Plane3>> PlaneList = new List<Tuple<Plane3, Plane3>>();

			foreach (var face in Selectedfaces)
			{
				WireframeEdge firstHorizontalEdge = null;
				foreach (var edge in face.AllEdges)
				{
					if (edge.IsHorizontal)
					{
						firstHorizontalEdge = edge;
						break;
					}
				}

				if (firstHorizontalEdge != null)
				{
					AABB2 internalBBox = face.GetPolygon2D(face.InverseTransform).BoundingBox;
					Vect2 point = internalBBox.Min;
					Vect2 pointDown = new Vect2(internalBBox.Max.x, internalBBox.Min.y);

					Vect3 RefBottomLeft = Vect3.Transform(new Vect3(point, 0), face.Transform);
					Vect3 refBottomRight = Vect3.Transform(new Vect3(pointDown, 0), face.Transform);
					Vect3 normal = refBottomRight - RefBottomLeft;

					var planeTop = new Plane3(RefBottomLeft, normal);
					var planeBottom = new Plane3(refBottomRight, normal);
					PlaneList.Add(Tuple.Create(planeTop, planeBottom));
				}
			}

			foreach (var faceIT in AllFaces)
			{
				AABB2 internalBBox = faceIT.GetPolygon2D(faceIT.InverseTransform).BoundingBox;
				Vect2 point = internalBBox.Min;
				Vect2 pointDown = new Vect2(internalBBox.Max.x, internalBBox.Min.y);

				Vect3 RefBottomLeft = Vect3.Transform(new Vect3(point, 0), faceIT.Transform);
				Vect3 refBottomRight = Vect3.Transform(new Vect3(pointDown, 0), faceIT.Transform);

				foreach (var it in PlaneList)
				{
					if (!(it.Item1.ContainsPoint(RefBottomLeft) && it.Item1.ContainsPoint(refBottomRight)) &&
						!(it.Item2.ContainsPoint(RefBottomLeft) && it.Item2.ContainsPoint(refBottomRight)))
					{
						if (it.Item1.ContainsPoint(RefBottomLeft, ref ApproximateComparer.LargeTolerance) &&
							it.Item2.ContainsPoint(refBottomRight, ref ApproximateComparer.LargeTolerance))
						{
							result.Add(faceIT);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Builds a dimension node across one side of the face. The free ends of that side's
		/// aligned edges, vertices not counted twice, give point1 from a start vertex and point2
		/// from an end vertex. The node also stores point2 - point1. A point with no free end found
		/// stays at the origin.
		/// </summary>
		public static LockDimensionInfo.LockDimensionNode getSideDimension(WireframeFace face, bool isVertical, LockDimensionInfo.LockOrientation orientation)
		{
			List<WireframeEdge> faceAlignedEdges = getFirstSideAlignedEdges(face, isVertical);
			Vect3 point1 = new Vect3();
			Vect3 point2 = new Vect3();

			int count = 0;
			foreach (var e in faceAlignedEdges)
			{
				if (CountContains(faceAlignedEdges, e.StartVertex) != 2)
				{
					point1 = e.StartVertex.Coords;
					count++;
					if (count > 1)
					{
						break;
					}
				}
				if (CountContains(faceAlignedEdges, e.EndVertex) != 2)
				{
					point2 = e.EndVertex.Coords;
					count++;
					if (count > 1)
					{
						break;
					}
				}
			}
			LockDimensionNode result = new LockDimensionNode(point1, point2, point2 - point1, orientation);
			return result;
		}

		/// <summary>
		/// Picks the first vertical edge, or horizontal when isVertical is false, and falls back to
		/// the face's first edge. It then returns every edge with the same IsVertical flag that
		/// lies on the same line, the picked edge included.
		/// </summary>
		public static List<WireframeEdge> getFirstSideAlignedEdges(WireframeFace face, bool isVertical)
		{
			List<WireframeEdge> faceAlignedEdges = new List<WireframeEdge>();
			WireframeEdge firstEdge = face.AllEdges.ToList()[0];
			foreach (var edge in face.AllEdges)
			{
				if (edge.IsVertical && isVertical || edge.IsHorizontal && !isVertical)
				{
					firstEdge = edge;
					break;
				}
			}
			foreach (var edge in face.AllEdges)
			{
				if (edge.IsVertical == firstEdge.IsVertical && Utility.IsAligned(edge, firstEdge))
				{
					faceAlignedEdges.Add(edge);
				}
			}
			return faceAlignedEdges;
		}

		/// <summary>
		/// Compares planes that may be stored with opposite normal signs. Planes through the origin
		/// (|D| near 0) compare by their normals as given, and if only one of the two passes
		/// through the origin they are unequal. Otherwise the signs of D1*D2 and of the normal dot
		/// product must agree. If the normals point apart, normal2 is flipped before |D| and the
		/// normals are compared. Example: normal (0,0,1) with D -5 against (0,0,-1) with D 5 gives
		/// -1 for both signs, normal2 becomes (0,0,1), and the planes are equal.
		/// </summary>
		public static bool PlaneApproximateEquals(Plane3 plane1, Plane3 plane2, ref ApproximateComparer apx)
		{
			var normal1 = plane1.Normal;
			var normal2 = plane2.Normal;

			if (apx.Equals(System.Math.Abs(plane1.D), 0) && apx.Equals(System.Math.Abs(plane2.D), 0))
			{
				return apx.Equals(normal1, normal2);
			}
			if (apx.Equals(System.Math.Abs(plane1.D), 0) || apx.Equals(System.Math.Abs(plane2.D), 0))
			{
				return false;
			}

			var planeSignDiff = plane1.D * plane2.D / System.Math.Abs(plane1.D * plane2.D);
			var normalSignDiff = normal1 * normal2 / System.Math.Abs(normal1 * normal2);

			if (planeSignDiff != normalSignDiff)
			{
				return false;
			}
			if (normalSignDiff < 0)
			{
				normal2 *= normalSignDiff;
			}

			return apx.Equals(System.Math.Abs(plane1.D), System.Math.Abs(plane2.D)) && apx.Equals(normal1, normal2);
		}

		/// <summary>
		/// Inverts bilerp: finds (s, t) such that bilerp(p0, p1, p2, p3, (s, t)) = p, with s
		/// running from p0 to p1 and t from side p0-p1 to side p3-p2. s solves a quadratic built
		/// from 2D cross products; a root outside [0, 1] (with 1e-10 slack) is replaced by the
		/// other root. A leading term of 1e-4 or less falls back to the linear solution a/(a-b), or
		/// to 0 when a equals b.
		/// </summary>
		public static Vect2 inverseBilerp(Vect2 p0, Vect2 p1, Vect2 p2, Vect2 p3, Vect2 p)
		{
			double s;
			double t;

			double a = Vect2.Cross(p0 - p, p0 - p3);
			double b = Vect2.Cross(p1 - p, p1 - p2);
			double c = Vect2.Cross(p0 - p, p1 - p2);
			double d = Vect2.Cross(p1 - p, p0 - p3);

			double bb = 0.5 * (c + d);
			double aa = a - 2.0 * bb + b;

			if (System.Math.Abs(aa) > 0.0001)
			{
				double firstTerm = System.Math.Sqrt(bb * bb - a * b);
				s = (a - bb - firstTerm) / aa;
				if (s <= -1e-10 || s >= 1.0000000001)
				{
					s = (a - bb + firstTerm) / aa;
				}
			}
			else
			{
				double cc = a - b;
				if (cc == 0)
				{
					s = 0;
				}
				else
				{
					s = a / cc;
				}
			}

			// t is divided by whichever coordinate of the interpolated p0-p3 direction is larger,
			// to avoid a small divisor. Example: unit square p0 (0,0), p1 (1,0), p2 (1,1), p3
			// (0,1) and p (0.25,0.5) give a 0.25, b -0.75, bb -0.25 and aa 0, so s = 0.25/1 =
			// 0.25. Then xDeriv is 0 and yDeriv -1, so t = -0.5/-1 = 0.5.
			double xDeriv = (1.0 - s) * (p0.x - p3.x) + s * (p1.x - p2.x);
			double yDeriv = (1.0 - s) * (p0.y - p3.y) + s * (p1.y - p2.y);

			if (System.Math.Abs(xDeriv) > System.Math.Abs(yDeriv))
			{
				t = ((1.0 - s) * (p0.x - p.x) + s * (p1.x - p.x)) / xDeriv;
			}
			else
			{
				t = ((1.0 - s) * (p0.y - p.y) + s * (p1.y - p.y)) / yDeriv;
			}

			return new Vect2(s, t);
		}

		/// <summary>
		/// Bilinear blend: uv.x interpolates p0 to p1 and p3 to p2, and uv.y blends between those
		/// two results. (0,0) gives p0, (1,0) gives p1, (1,1) gives p2 and (0,1) gives p3.
		/// </summary>
		public static Vect2 bilerp(Vect2 p0, Vect2 p1, Vect2 p2, Vect2 p3, Vect2 uv)
		{
			return uv.y * (uv.x * p2 + (1.0 - uv.x) * p3) + (1.0 - uv.y) * (uv.x * p1 + (1.0 - uv.x) * p0);
		}

		/// <summary>
		/// Maps each point with the affine part of the matrix and drops z; ToVect3 below does the
		/// reverse with z set to 0.
		/// </summary>
		public static List<Vect2> ToVect2(this List<Vect3> vertices, Matrix4x4 matrix3Dto2D)
		{
			List<Vect2> verticesin2D = new List<Vect2>();
			foreach (var it in vertices)
			{
				Vect3 vert2D = matrix3Dto2D.AffineTransform(it);
				verticesin2D.Add(new Vect2(vert2D.x, vert2D.y));
			}

			return verticesin2D;
		}

		public static List<Vect3> ToVect3(this List<Vect2> vertices, Matrix4x4 matrix2Dto3D)
		{
			List<Vect3> verticesIn3D = new List<Vect3>();
			foreach (var it in vertices)
			{
				Vect3 vert3D = matrix2Dto3D.AffineTransform(new Vect3(it.x, it.y, 0));
				verticesIn3D.Add(vert3D);
			}

			return verticesIn3D;
		}

		/// <summary>
		/// Cuts a polygon by a line into the pieces on either side. Vertices are copied into the
		/// current piece in order. When an edge longer than 1e-4 meets the line at a single point,
		/// that point closes the current piece and opens the other, so pieces alternate at each
		/// crossing. The first vertex is not added again when the loop wraps. Only pieces with
		/// exactly four points and all sides at least 1e-4 long are returned (see IsEmptyRect).
		/// </summary>
		public static List<List<Vect2>> Split(this List<Vect2> polygon, Line2 line)
		{
			List<Vect2> rect1 = new List<Vect2>();
			List<Vect2> rect2 = new List<Vect2>();

			List<Vect2> currentRect = rect1;
			currentRect.Add(polygon[0]);

			for (int i = 0; i < polygon.Count; i++)
			{
				int j = (i + 1) % polygon.Count;
				var seg = new LineSegment2(polygon[i], polygon[j]);
				var intersection = new Welnevan.Math.Geometry.Intersection();

				if (seg.Length > 0.0001)
				{
					intersection = IntersectionUtil.Intersect(line, seg);
				}
				if (seg.Length > 0.0001)
				{
					switch (intersection.IntersectionType)
					{
						case IntersectionType.Point:
							Vect2 position = intersection.GetVect2();

							currentRect.Add(position);
							// Example: a square p0..p3 cut by a vertical line through its middle.
							// The bottom edge adds m1 to piece 1 and starts piece 2 with m1 and
							// p1, and p2 follows. The top edge adds m2 and returns to piece 1 with
							// m2 and p3. The result is [p0, m1, m2, p3] and [m1, p1, p2, m2].
							currentRect = currentRect == rect1 ? rect2 : rect1;
							currentRect.Add(position);
							if (j != 0)
							{
								currentRect.Add(polygon[j]);
							}
							break;
						default:
							if (j != 0)
							{
								currentRect.Add(polygon[j]);
							}
							break;
					}
				}
				else
				{
					if (j != 0)
					{
						currentRect.Add(polygon[j]);
					}
				}
			}

			List<List<Vect2>> res = new List<List<Vect2>>();

			if (!IsEmptyRect(rect1))
			{
				res.Add(rect1);
			}

			if (!IsEmptyRect(rect2))
			{
				res.Add(rect2);
			}

			return res;
		}

		public static bool Contains(this List<Vect2> list, Vect2 value, ApproximateComparer comparer)
		{
			foreach (var el in list)
			{
				if (el.ApproximateEquals(value, ref comparer))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Half-plane test against each edge from the previous vertex to vertex i. The point is
		/// rejected as soon as the cross of the normalized vectors exceeds 1e-4, meaning it lies to
		/// the right of the edge, which is outside for a counterclockwise polygon. Edges where the
		/// point or the next vertex is within 0.001 of the edge start are skipped. Fewer than three
		/// vertices give false. The test is exact for convex polygons.
		/// </summary>
		public static bool Contains(this List<Vect2> polygon, WireframeVertex2D value)
		{
			if (polygon.Count > 2)
			{
				Vect2 first = polygon.Last();
				for (int i = 0; i < polygon.Count; i++)
				{
					Vect2 u = value.Coordinate - first;
					Vect2 v = polygon[i] - first;
					if (v.Length > 0.001 && u.Length > 0.001)
					{
						double crossValue = Vect2.Cross(u.Normalized, v.Normalized);
						if (crossValue > 0.0001)
						{
							return false;
						}
					}
					first = polygon[i];
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when some inner list holds every number in value, each within epsilon. An empty
		/// value matches the first inner list, if there is one.
		/// </summary>
		public static bool Contains(this List<List<double>> list, List<double> value, double epsilon)
		{
			foreach (var el in list)
			{
				bool hasZeroComparison = true;
				value.ForEach(val => { hasZeroComparison &= el.Contains(val, epsilon); });
				if (hasZeroComparison)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Flips the sign of D when the normal points along the positive axis of the orientation, x
		/// for Horizontal and y for Vertical, with zero counting as positive. All other cases
		/// return D.
		/// </summary>
		public static double Dx(this Plane3 plane, LockDimensionInfo.LockOrientation orientation)
		{
			if (orientation == LockDimensionInfo.LockOrientation.Horizontal && plane.Normal.x >= 0)
			{
				return -plane.D;
			}
			else if (orientation == LockDimensionInfo.LockOrientation.Vertical && plane.Normal.y >= 0)
			{
				return -plane.D;
			}
			else
			{
				return plane.D;
			}
		}

		/// <summary>
		/// Like Dx, but only for normals within about 26 degrees of the axis (component beyond
		/// ±0.9). Other normals and other orientations give 0.
		/// </summary>
		public static double DistOrigin(this Plane3 plane, LockDimensionInfo.LockOrientation orientation)
		{
			if (orientation == LockDimensionInfo.LockOrientation.Horizontal)
			{
				if (plane.Normal.x > 0.9)
				{
					return -plane.D;
				}
				else if (plane.Normal.x < -0.9)
				{
					return plane.D;
				}
				else
				{
					return 0;
				}
			}
			else if (orientation == LockDimensionInfo.LockOrientation.Vertical)
			{
				if (plane.Normal.y > 0.9)
				{
					return -plane.D;
				}
				else if (plane.Normal.y < -0.9)
				{
					return plane.D;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Builds a new list with a new WireframeVertex2D per element, made from the element's
		/// Vertex and Coordinate.
		/// </summary>
		internal static List<WireframeVertex2D> Clone(this List<WireframeVertex2D> list)
		{
			var other = new List<WireframeVertex2D>();
			foreach (var el in list)
			{
				other.Add(new WireframeVertex2D(el.Vertex, el.Coordinate));
			}
			return other;
		}

		public static List<StretchAreaSubPolygon> Clone(this List<StretchAreaSubPolygon> list)
		{
			var other = new List<StretchAreaSubPolygon>();
			foreach (var el in list)
			{
				other.Add(new StretchAreaSubPolygon(el));
			}
			return other;
		}

		/// <summary>
		/// Pushes in list order, so popping returns the elements from last to first.
		/// </summary>
		internal static Stack<WireframeVertex2D> GetStack(this List<WireframeVertex2D> data)
		{
			var myStack = new Stack<WireframeVertex2D>();
			foreach (var item in data)
			{
				myStack.Push(item);
			}
			return myStack;
		}

		/// <summary>
		/// Extent along x; an empty list gives 0. Height below does the same along y.
		/// </summary>
		public static double Width(this List<Vect2> list)
		{
			if (list.Count == 0)
			{
				return 0;
			}
			double min = double.MaxValue, max = double.MinValue;
			foreach (var vect in list)
			{
				min = System.Math.Min(min, vect.x);
				max = System.Math.Max(max, vect.x);
			}
			return max - min;
		}

		public static double Height(this List<Vect2> list)
		{
			if (list.Count == 0)
			{
				return 0;
			}
			double min = double.MaxValue, max = double.MinValue;
			foreach (var vect in list)
			{
				min = System.Math.Min(min, vect.y);
				max = System.Math.Max(max, vect.y);
			}
			return max - min;
		}

		/// <summary>
		/// Component-wise minimum, so the two components can come from different points. An empty
		/// list returns (MaxValue, MaxValue), and Max mirrors this with MinValue.
		/// </summary>
		public static Vect2 Min(this List<Vect2> list)
		{
			Vect2 min = new Vect2(double.MaxValue, double.MaxValue);
			foreach (var vect in list)
			{
				if (min.x > vect.x)
				{
					min.x = vect.x;
				}
				if (min.y > vect.y)
				{
					min.y = vect.y;
				}
			}
			return min;
		}

		public static Vect2 Max(this List<Vect2> list)
		{
			Vect2 max = new Vect2(double.MinValue, double.MinValue);
			foreach (var vect in list)
			{
				if (max.x < vect.x)
				{
					max.x = vect.x;
				}
				if (max.y < vect.y)
				{
					max.y = vect.y;
				}
			}
			return max;
		}

		/// <summary>
		/// Computes the sash's inner rectangle in its plane frame. source2Dto3D is the frame
		/// matrix, and its inverse maps the polygon to 2D. Fewer than three points give AABB2.Zero.
		/// Otherwise StretchAreaMatrix supplies the box, and when its Min.x is exactly 0 the box
		/// moves right by the widest of StretchArea[0,0], [0,1] and [0,2].
		/// </summary>
		public static void ComputeInternalBBox(HydroWireframeSash sash, out Matrix4x4 source2Dto3D, out AABB2 internalBBox)
		{

			source2Dto3D = sash.GetMatrixCoordinateSystemFromNormal();
			var target3Dto2D = source2Dto3D.Inverse;
			var sashVertices2d = Utility.ToVect2(sash.Polygon, target3Dto2D);
			if (sashVertices2d.Count < 3)
			{
				internalBBox = AABB2.Zero;
			}
			else
			{
				var stretchMatrix = new StretchAreaMatrix(sashVertices2d);
				internalBBox = stretchMatrix.InternalBBox;
				if (internalBBox.Min.x == 0)
				{
					double left = Math.Max(stretchMatrix.StretchArea[0, 0].Width, Math.Max(stretchMatrix.StretchArea[0, 1].Width, stretchMatrix.StretchArea[0, 2].Width));
					internalBBox.Min.x += left;
					internalBBox.Max.x += left;
				}
			}
		}

		/// <summary>
		/// The foreach casts each vertex to HydroWireframeVertex, so any other vertex type throws
		/// InvalidCastException. Coordinates are mapped with the affine part and z is dropped.
		/// </summary>
		public static List<WireframeVertex2D> Get2DVertices(this IEnumerable<WireframeVertex> vertices, Matrix4x4 matrix3Dto2D)
		{
			var verticesin2D = new List<WireframeVertex2D>();
			foreach (HydroWireframeVertex it in vertices)
			{
				Vect3 vert2D = matrix3Dto2D.AffineTransform(it.Coords);
				verticesin2D.Add(new WireframeVertex2D(it, new Vect2(vert2D.x, vert2D.y)));
			}

			return verticesin2D;
		}

		/// <summary>
		/// Strict tolerance: a difference equal to epsilon does not count as a match.
		/// </summary>
		public static bool Contains(this List<double> list, double value, double epsilon)
		{
			foreach (var el in list)
			{
				if (System.Math.Abs(el - value) < epsilon)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Splits a four-point polygon into nbSash quads by dividing side 0-1 and side 3-2 into
		/// equal parts, then resizes each quad with its own offsets. Example: a side 3000 long with
		/// nbSash 3 gets a division point every 1000. Each quad lists top[i], top[i+1],
		/// bottom[i+1], bottom[i], and listSashOffset needs at least nbSash entries.
		/// </summary>
		public static List<List<Vect3>> GetNonOrthogonalSashPolygons(List<Vect3> polygon, List<InfillSashOffset> listSashOffset, int nbSash)
		{
			List<List<Vect3>> sashPolygons = new List<List<Vect3>>();
			List<Vect3> listtop = new List<Vect3>();
			List<Vect3> listbottom = new List<Vect3>();
			Vect3 u1 = (polygon[1] - polygon[0]);
			u1.Normalize();
			Vect3 u2 = (polygon[2] - polygon[3]);
			u2.Normalize();
			double ll = (polygon[1] - polygon[0]).Length / nbSash;
			double bb = (polygon[2] - polygon[3]).Length / nbSash;

			for (int i = 0; i < nbSash + 1; i++)
			{
				listtop.Add(new Vect3(polygon[0] + i * ll * u1));
				listbottom.Add(new Vect3(polygon[3] + i * bb * u2));
			}
			for (int i = 0; i < nbSash; i++)
			{
				List<Vect3> sash = new List<Vect3>();
				sash.Add(new Vect3(listtop[i]));
				sash.Add(new Vect3(listtop[i + 1]));
				sash.Add(new Vect3(listbottom[i + 1]));
				sash.Add(new Vect3(listbottom[i]));
				List<Vect2> listoffInfill = new List<Vect2>();
				// Per vertex, .x offsets the outgoing side and .y the incoming one. Side 0-1
				// therefore moves by SASH_B, 1-2 by SASH_R, 2-3 by SASH_T and 3-0 by SASH_L, and
				// each side gets the same value at both of its ends.
				listoffInfill.Add(new Vect2(listSashOffset[i].SASH_B, listSashOffset[i].SASH_L));
				listoffInfill.Add(new Vect2(listSashOffset[i].SASH_R, listSashOffset[i].SASH_B));
				listoffInfill.Add(new Vect2(listSashOffset[i].SASH_T, listSashOffset[i].SASH_R));
				listoffInfill.Add(new Vect2(listSashOffset[i].SASH_L, listSashOffset[i].SASH_T));
				sashPolygons.Add(ResizePolygonWithOffsets(sash, listoffInfill, listSashOffset[i].SASH_Z));
			}
			return sashPolygons;
		}

		/// <summary>
		/// Considers only edges whose unit direction matches edgeFilterDirection in either sense,
		/// so that argument should be a unit vector. It also requires the edge's infinite line to
		/// pass through point within LargeTolerance and an EndEdgeType to be set. It returns the
		/// largest WIDTH_ML value found, or 0 when no edge supplies one. Every element is cast to
		/// HydroWireframeEdge.
		/// </summary>
		public static double getOverlap(List<WireframeEdge> listEdges,
			Vect3 point, Vect3 edgeFilterDirection)
		{
			double val = double.MinValue;
			foreach (HydroWireframeEdge edge in listEdges)
			{
				var dirCur = edge.Direction;
				dirCur = dirCur.Normalized;
				if (!dirCur.ApproximateEquals(edgeFilterDirection))
				{
					dirCur = edge.Direction;
					dirCur = dirCur.Normalized;
					if (!dirCur.ApproximateEquals(-edgeFilterDirection))
					{
						continue;
					}
				}

				if (edge.Line.ContainsPoint(point, ref ApproximateComparer.LargeTolerance) && edge.EndEdgeType != null)
				{
					double width = 0.0;
					if (edge.EndEdgeType.Getd("WIDTH_ML", out width))
					{
						if (width > val)
						{
							val = width;
						}
					}
				}
			}
			if (val != double.MinValue)
			{
				return val;
			}
			return 0.0;
		}

		/// <summary>
		/// Extends the first segment that intersects the new one, or appends the new one when none
		/// does. Only that first hit grows, so other segments it now overlaps stay separate.
		/// </summary>
		public static void Merge(this List<AbreitedSegment> segments, AbreitedSegment segment)
		{
			int startInd = 0;
			while (startInd < segments.Count && !segment.Intersect(segments[startInd]))
			{
				startInd++;
			}

			if (startInd < segments.Count)
			{
				segments[startInd].Extend(segment);
			}
			else
			{
				segments.Add(segment);
			}
		}

		/// <summary>
		/// Merges each extra segment in turn, then sorts with AbreitedSegment's own ordering.
		/// </summary>
		public static void Merge(this List<AbreitedSegment> segments, List<AbreitedSegment> extra)
		{
			foreach (var abreitedSegment in extra)
			{
				Merge(segments, abreitedSegment);
			}

			segments.Sort();
		}

		/// <summary>
		/// Limits the outer offsets so the first segment does not reach below left and the last
		/// does not reach past right. Example: Start 50 with StartOffset 80 and left 0 gives a
		/// StartOffset of 50.
		/// </summary>
		public static void ClampOffsets(this List<AbreitedSegment> segments, double left, double right)
		{
			if (segments.Count > 0)
			{
				var first = segments.First();
				first.StartOffset = System.Math.Min(first.StartOffset, first.Start - left);

				var last = segments.Last();
				last.EndOffset = System.Math.Min(last.EndOffset, right - last.End);
			}
		}

		/// <summary>
		/// Flattens segments into [start, end] pairs widened by their offsets: even slots hold
		/// starts and odd slots hold ends.
		/// </summary>
		public static List<double> ToSubdivisions(this List<AbreitedSegment> segments)
		{
			var list = new List<double>();

			foreach (var segment in segments)
			{
				list.Add(segment.Start - segment.StartOffset);
				list.Add(segment.End + segment.EndOffset);
			}

			return list;
		}

		/// <summary>
		/// Inserts the interval [x1, x2] into a sorted flat list of disjoint intervals, merging any
		/// overlap. An even index where a value falls means it is outside every interval and is
		/// written; an odd index means it is inside one, whose bound is kept instead. Example:
		/// [0,10,20,30] with (5,25) gives [0,30], and with (12,15) it gives [0,10,12,15,20,30].
		/// </summary>
		public static void MergeSubdivision(this List<double> locks, double x1, double x2)
		{
			var results = new List<double>();
			int i = 0;
			while (i < locks.Count && locks[i] < x1)
			{
				results.Add(locks[i++]);
			}

			if (i % 2 == 0)
			{
				results.Add(x1);
			}

			while (i < locks.Count && locks[i] < x2)
			{
				i++;
			}

			if (i % 2 == 0)
			{
				results.Add(x2);
			}
			else
			{
				results.Add(locks[i++]);
			}

			while (i < locks.Count)
			{
				results.Add(locks[i++]);
			}

			locks.Clear();
			locks.AddRange(results);
		}

		/// <summary>
		/// extraSubdivision is read in pairs, so it needs an even count.
		/// </summary>
		public static void MergeSubdivisions(this List<double> subdivisions, List<double> extraSubdivision)
		{
			for (int i = 0; i < extraSubdivision.Count; i += 2)
			{
				subdivisions.MergeSubdivision(extraSubdivision[i], extraSubdivision[i + 1]);
			}
		}

		/// <summary>
		/// Restricts the intervals to [min, max]. Leading intervals ending below min (with 1e-5
		/// slack) are dropped and the first start is raised to min. The first value reaching max -
		/// 1e-5 is lowered to max if above it, and everything after it is removed. min and max are
		/// then added at both ends. Example: [5,10,20,40] with min 0 and max 30 becomes
		/// [0,5,10,20,30,30].
		/// </summary>
		public static void Clamp(this List<double> subdivisions, double min, double max)
		{
			var epsilon = 1E-5;
			while (subdivisions.Count >= 2 && subdivisions[1] < min + epsilon)
			{
				subdivisions.RemoveAt(0);
				subdivisions.RemoveAt(0);
			}

			if (subdivisions.Count >= 2 && subdivisions[0] < min)
			{
				subdivisions[0] = min;
			}
			int i = 0;
			while (i + 1 < subdivisions.Count && subdivisions[i + 1] < max - epsilon)
			{
				i++;
			}

			if (i + 1 < subdivisions.Count && subdivisions[i + 1] > max)
			{
				subdivisions[i + 1] = max;
			}
			for (i += 2; i < subdivisions.Count;)
			{
				subdivisions.RemoveAt(i);
			}

			subdivisions.Insert(0, min);
			subdivisions.Add(max);
		}

		/// <summary>
		/// A piece counts as empty unless it has exactly four points and all four sides, the
		/// closing one included, are at least 1e-4 long.
		/// </summary>
		private static bool IsEmptyRect(this List<Vect2> polygon)
		{
			if (polygon.Count == 4)
			{
				if (!((polygon[0] - polygon[1]).Length < 0.0001))
				{
					if (!((polygon[1] - polygon[2]).Length < 0.0001))
					{
						if (!((polygon[2] - polygon[3]).Length < 0.0001))
						{
							return (polygon[3] - polygon[0]).Length < 0.0001;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Rotates point by angle, in radians, about the axis through origo, with the rotation
		/// formula expanded per component. The axis need not be unit length, because the terms are
		/// divided by its squared length and the sine term is scaled by its length. Example:
		/// (1,0,0) rotated about the z axis through the origin by PI/2 gives (0,1,0).
		/// </summary>
		public static Vect3 Rotate(Vect3 point, Vect3 origo, double angle, Vect3 axis)
		{
			// Rotated = Origin + [v-Origin]cos(teta) + [Axis x (v-Origin)]*sin(teta) + Axis*(Axis.v - Axis.Origin)*(1.0 - cos(angle))

			double x1 = point.x;
			double y1 = point.y;
			double z1 = point.z;
			double x0 = origo.x;
			double y0 = origo.y;
			double z0 = origo.z;
			double u = axis.x;
			double v = axis.y;
			double w = axis.z;

			double s = System.Math.Sin(angle);
			double c = System.Math.Cos(angle);

			double l2 = axis.LengthSquared;
			double l = System.Math.Sqrt(l2);

			double a = ((x0 * (v * v + w * w) + u * (-y0 * v - z0 * w + u * x1 + v * y1 + w * z1) + ((x1 - x0) * (v * v + w * w) + u * (y0 * v + z0 * w - v * y1 - w * z1)) * c + l * (y0 * w - z0 * v - w * y1 + v * z1) * s) / l2);
			double b = ((y0 * (u * u + w * w) + v * (-x0 * u - z0 * w + u * x1 + v * y1 + w * z1) + ((y1 - y0) * (u * u + w * w) + v * (x0 * u + z0 * w - u * x1 - w * z1)) * c + l * (-x0 * w + z0 * u + w * x1 - u * z1) * s) / l2);
			double d = ((z0 * (u * u + v * v) + w * (-x0 * u - y0 * v + u * x1 + v * y1 + w * z1) + ((z1 - z0) * (u * u + v * v) + w * (x0 * u + y0 * v - u * x1 - v * y1)) * c + l * (x0 * v - y0 * u - v * x1 + u * y1) * s) / l2);

			return new Vect3(a, b, d);
		}

		// Could be generalize to almost parallel and with isLooping...
		public static bool EdgesAreColinear(WireframeEdge edge1, WireframeEdge edge2)
		{
			// Only directions are compared, in either sense; the positions of the edges are not
			// checked.
			var v1 = edge1.Direction;
			v1 = v1.Normalized;
			return v1.IsParallelTo(edge2.Direction.Normalized);
		}

		/// <summary>
		/// Counterclockwise angle from v1 to v2 about axis, in [0, 2PI]. The dot product is clamped
		/// to [-1, 1] against rounding before Acos gives the unsigned angle. Rotating v1 by that
		/// angle about axis tells the sense: if it lands on v2 the angle stands, otherwise the
		/// result is 2PI minus it. Example: v1 = X, v2 = -Y and axis Z give a dot of 0 and an angle
		/// of PI/2. The rotation gives +Y, so the result is 3PI/2.
		/// </summary>
		public static double EnclosingAngleCounterClockwise(Vect3 v1, Vect3 v2, Vect3 axis)
		{
			v1.Normalize();
			v2.Normalize();
			var pscal = v1 * v2;
			if (pscal < 0)
			{
				pscal = Math.Max(pscal, -1);
			}
			else
			{
				pscal = Math.Min(pscal, +1);
			}
			var angle = Math.Acos(pscal);
			if (ApproximateComparer.Default.Equals(ref v2, Utility.Rotate(v1, Vect3.Zero, angle, axis)))
			{
				return angle;
			}
			return 2 * Math.PI - angle;
		}


		/// <summary>
		/// True when middle lies on the segment from first to last within 1e-4, since only then do
		/// the two partial lengths add up to the full one. Example: (0,0),(1,0),(2,0) gives 2 = 1 +
		/// 1, while a middle at (3,0) gives 2 against 4.
		/// </summary>
		public static bool PointsAlignedAndInOrder(Vect2 first, Vect2 middle, Vect2 last)
		{
			var firstToLast = last - first;
			var firstToMiddle = middle - first;
			var middleToLast = last - middle;
			bool result = NearEqual(firstToLast.Length, firstToMiddle.Length + middleToLast.Length);

			return result;
		}

		/// <summary>
		/// Returns the first vertex within LargeTolerance of position, or null; each element is
		/// cast to HydroWireframeVertex.
		/// </summary>
		public static HydroWireframeVertex FindVertex(this IEnumerable<WireframeVertex> vertices, Vect3 position)
		{
			foreach (HydroWireframeVertex vertex in vertices)
			{
				if (vertex.Coords.ApproximateEquals(position, ref ApproximateComparer.LargeTolerance))
				{
					return vertex;
				}
			}
			return null;
		}

		public static LockDimensionInfo.LockDimensionNode FindNode(this IEnumerable<LockDimensionInfo.LockDimensionNode> nodes, LockDimensionNode searchNode)
		{
			foreach (var node in nodes)
			{
				if (node.Equals(searchNode))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the pieces of line that lie inside the polygon. Candidate cut points are the
		/// segment's start and its end (except for a Ray2 or a null segment). Each single-point
		/// crossing with a contour edge longer than Eps is added too, unless it equals the last
		/// point added. Points are sorted along the line direction, and each pair of neighbors
		/// becomes a piece when its midpoint lies strictly inside the polygon. Fewer than two
		/// points give an empty list.
		/// </summary>
		public static List<LineSegment2> CutByContour(SimplePolygon2 poly2d, LineBase2 line)
		{
			bool hardCut = true; //hardCut for standard use, not strict in other case

			List<Vect2> list = new List<Vect2>();
			if (line is LineSegment2 ls)
			{
				list.Add(ls.Start);
				if (!(ls is Ray2) && !ls.IsNullSegment(ref ApproximateComparer.Default))
				{
					list.Add(ls.End);
				}
			}

			foreach (LineSegment2 lsseg in poly2d.ContourLines)
			{
				if (lsseg.Length > ApproximateComparer.Default.Eps)
				{
					Intersection it = line.Intersect(lsseg, ref ApproximateComparer.Default);
					if (it == IntersectionType.Point)
					{
						Vect2 v = it.GetVect2();
						if (list.Count == 0)
						{
							list.Add(v);
						}
						else if (!list[list.Count - 1].ApproximateEquals(v))
						{
							list.Add(v);
						}
					}

				}
			}

			List<LineSegment2> listres = new List<LineSegment2>();
			if (list.Count < 2)
			{
				return listres;
			}

			list = Vect2.SortOnLine(list[0], list[0] + line.DirectionVector, list);
			for (int i = 0, j = 1; j < list.Count; ++i, ++j)
			{
				//Check if midpoint is inside/outside the searched area -> not valid if not 
				Vect2 middlePoint = (list[i] + list[j]) * 0.5;
				if (hardCut == false || poly2d.ContainsStrict(middlePoint, ApproximateComparer.Default.Eps))
				{
					listres.Add(new LineSegment2(list[i], list[j]));
				}
			}

			return listres;
		}

		/// <summary>
		/// Other faces in the set that share at least one vertex position with covFace within
		/// LargeTolerance; covFace itself is skipped by reference.
		/// </summary>
		public static HashSet<HydroWireframeCoveringFace> GetCoveringFacesNeighbors(this HydroWireframeCoveringFace covFace, HashSet<HydroWireframeCoveringFace> othersCoveringFaces)
		{
			var neighbors = new HashSet<HydroWireframeCoveringFace>();
			foreach (var otherFace in othersCoveringFaces)
			{
				if (otherFace != covFace)
				{
					if (otherFace.Vertices.FirstOrDefault(v => covFace.Vertices.FindVertex(v.Coords) != null) != null)
					{
						neighbors.Add(otherFace);
					}
				}
			}
			return neighbors;
		}

		/// <summary>
		/// Copies the whole bitmap's pixel memory in its own pixel format, row padding included
		/// (|Stride| bytes per row), and unlocks it before any further work. With swapRedBlue the
		/// first and third bytes of each 4-byte group trade places, which fits 32-bit formats only.
		/// </summary>
		public static byte[] getBitmapData(System.Drawing.Bitmap bmp, bool swapRedBlue = false)
		{
			// uses locks the memory, normally they should be one bitmap per data you want.
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
			BitmapData srcData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

			IntPtr scan0 = srcData.Scan0;
			int byteWidth = Math.Abs(srcData.Stride);
			int bytes = byteWidth * bmp.Height;
			byte[] BitmapByteData = new byte[bytes];
			System.Runtime.InteropServices.Marshal.Copy(scan0, BitmapByteData, 0, bytes);
			bmp.UnlockBits(srcData);

			if (swapRedBlue)
			{
				// BRGA to RGBA conversion
				for (int i = 0; i < bytes; i += 4)
				{
					byte tmp = BitmapByteData[i];
					BitmapByteData[i] = BitmapByteData[i + 2];
					BitmapByteData[i + 2] = tmp;
				}
			}

			return BitmapByteData;
		}

		/// <summary>
		/// Minimum size for a dimension node. If a face of workGroup holds the node on its plane,
		/// the first such face answers. Otherwise root lists the nodes to resize, and the result
		/// starts at node.Distance minus their distances. When there are several of them, each
		/// one's minimum size is added recursively; a single or empty list sets the result to 1.
		/// </summary>
		public static double GetDimensionMinSize(LockDimensionInfo.LockOrientation orientation, LockDimensionInfo.LockDimensionNode node, LockDimensionInfo.LockDimensionRoot root, WireframeGroup workGroup)
		{
			double minSize = 0;
			HydroWireframeFace nodeFace = null;
			foreach (HydroWireframeFace face in workGroup.Faces)
			{
				if (node.containsOnPlane(face))
				{
					nodeFace = face;
					break;
				}
			}
			if (nodeFace == null)
			{
				var edges = new HashSet<HydroWireframeEdge>();
				workGroup.Edges.ToList().ForEach(edg => edges.Add(edg as HydroWireframeEdge));
				List<LockDimensionInfo.LockDimensionNode> listToResize;
				root.ComputeListNodesToResize(node, out listToResize, edges);
				minSize = node.Distance;
				listToResize.ForEach(n => minSize -= n.Distance);
				if (listToResize.Count > 1)
				{
					foreach (LockDimensionInfo.LockDimensionNode nodeToAdd in listToResize)
					{
						minSize += GetDimensionMinSize(orientation, nodeToAdd, root, workGroup);
					}
				}
				else
				{
					minSize = 1;
				}
			}
			else
			{
				minSize = nodeFace.GetMinSize(orientation, root);
			}

			return minSize;
		}
	}
}
