/*
 * PlaneF stores a plane as a normal and an offset D, so a point p lies on it when p·Normal + D is
 * zero. It can be built from raw coefficients, from a point and a normal, or from three points,
 * and the checked and robust factories reject nearly collinear points using an
 * ApproximateComparerF. The static constructor registers coordinate and distance delegates with
 * KDTreePositionComparer, and the IVector members expose the same four coordinates, so a plane can
 * act as a 4D point (nx, ny, nz, D). OBB3F is an oriented box whose orientation columns are its
 * axes and whose sizes are full extents along them; it can be fitted to points from their
 * covariance eigenvectors and tested for overlap with the separating-axis method.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;

namespace Welnevan.MathF.Geometry
{
	[Serializable]
	public struct PlaneF : IEquatable<PlaneF>, IApproximateEquatableF<PlaneF>,
		IVector {
		public static readonly PlaneF XY = new PlaneF(Vect3F.Zero, Vect3F.UnitZ);
		public static readonly PlaneF XZ = new PlaneF(Vect3F.Zero, Vect3F.UnitY);
		public static readonly PlaneF YZ = new PlaneF(Vect3F.Zero, Vect3F.UnitX);

		/// <summary>
		/// The delegates are set only once this static constructor has run, which happens on first
		/// access to a static member or to a declared constructor of PlaneF.
		/// </summary>
		static PlaneF() {
			KDTreePositionComparer<PlaneF>.GetCoord = (p, idx) => {
				switch (idx) {
				case 0: return p.Normal.x;
				case 1: return p.Normal.y;
				case 2: return p.Normal.z;
				// Index 3 and any other index return D.
				default: return p.D;
				}
			};
			// Compares planes as 4D points, so two planes with opposite normals describe the same
			// point set yet lie far apart here.
			KDTreePositionComparer<PlaneF>.SquaredDistance = (p1, p2) => {
				var ds = p1.D - p2.D;
				return Vect3F.SquaredDistance(ref p1.Normal, ref p2.Normal) + ds * ds;
			};
		}

		/// <summary>
		/// Stores the coefficients as given without normalizing, so SignedDistance is a true
		/// distance only when the normal has unit length.
		/// </summary>
		public PlaneF(float nx, float ny, float nz, float d) {
			Normal.x = nx;
			Normal.y = ny;
			Normal.z = nz;
			D = d;
		}

		public PlaneF(Vect3F normal, float d = 0f) {
			Normal = normal;
			D = d;
		}

		public PlaneF(PlaneF other)
			: this(other.Normal, other.D) {
		}

		/// <summary>
		/// The normal is normalized, and D = -n·point makes the point's signed distance zero.
		/// Example: point (0,0,5) and normal (0,0,2) give normal (0,0,1) and D = -5.
		/// </summary>
		public PlaneF(Vect3F point, Vect3F normal) {
			normal.Normalize();
			Normal = normal;
			D = -(normal.x * point.x + normal.y * point.y + normal.z * point.z);
		}

		/// <summary>
		/// The normal is cross(p2-p1, p3-p1), so by the right-hand rule the points wind
		/// counterclockwise when viewed from the normal side. Collinear points are not detected
		/// here; CreateChecked does that.
		/// </summary>
		public PlaneF(Vect3F p1, Vect3F p2, Vect3F p3)
			: this(p1, Vect3F.Cross(p2 - p1, p3 - p1)) {
		}

		public PlaneF(ref Vect3F p1, ref Vect3F p2, ref Vect3F p3)
			: this(p1, Vect3F.Cross(p2 - p1, p3 - p1)) {
		}

		public static PlaneF CreateChecked(ref Vect3F p1, ref Vect3F p2, ref Vect3F p3, ref ApproximateComparerF apx) {
			var normal = (p2 - p1).Cross(p3 - p1);
			var len = normal.Length;
			if(apx.IsZero2(len))
				throw new NearZeroException(String.Format("PlaneF ctr failed: colinear vertices! {0}, {1}, {2}", 
					p1, p2, p3));
			// Scaling by 1/len makes the normal unit length, so D below is a true distance.
			normal.Scale(1f / len);
			var d = -p1.DotProduct(normal);
			return new PlaneF(normal, d);
		}

		/// <summary>
		/// Same as the throwing overload, but it reports degenerate input by returning false with a
		/// default plane.
		/// </summary>
		public static bool CreateChecked(ref Vect3F p1, ref Vect3F p2, ref Vect3F p3, ref ApproximateComparerF apx,
				out PlaneF p) {
			var normal = (p2 - p1).Cross(p3 - p1);
			var len = normal.Length;
			if(apx.IsZero2(len)) {
				p = new PlaneF();
				return false;
			}
			normal.Scale(1f / len);
			var d = -p1.DotProduct(normal);
			p = new PlaneF(normal, d);
			return true;
		}

		public static bool CreateRobust(ref Vect3F p1, ref Vect3F p2, ref Vect3F p3,
				ref ApproximateComparerF apx, out PlaneF result) {
			PlaneF fromV1, fromV2, fromV3;
			// Each call uses a rotation of the vertex order, so a different vertex is the origin
			// of the edge vectors while the winding, and thus the normal side, stays the same. Any
			// degenerate triple fails the whole call.
			if(!CreateChecked(ref p1, ref p2, ref p3, ref apx, out fromV1) ||
				!CreateChecked(ref p2, ref p3, ref p1, ref apx, out fromV2) ||
				!CreateChecked(ref p3, ref p1, ref p2, ref apx, out fromV3)) {
				result = default(PlaneF);
				return false;
			}
			result = (PlaneF)((
				(Vect4F)fromV1 +
				(Vect4F)fromV2 +
				(Vect4F)fromV3) * (1.0f / 3.0f));
			// Averaging unit normals that differ slightly gives a normal shorter than one;
			// Normalize restores unit length and scales D with it.
			result.Normalize();
			return true;
		}

		public override bool Equals(object obj) {
			// Compares coefficients exactly, so (1,0,0,2) and (2,0,0,4) are different planes here.
			return obj is PlaneF && ExactEquals((PlaneF)obj);
		}

		bool IEquatable<PlaneF>.Equals(PlaneF other) {
			return ExactEquals(ref other);
		}

		public bool ExactEquals(PlaneF other) {
			return D == other.D && Normal.EqualsExactly(ref other.Normal);
		}

		public bool ExactEquals(ref PlaneF other) {
			return D == other.D && Normal.EqualsExactly(ref other.Normal);
		}

		/// <summary>
		/// Compares planes up to scale. With nonzero D it compares Normal/D, so (2,0,0,4) and
		/// (1,0,0,2) both give (0.5,0,0), and so does (-1,0,0,-2), which ignores orientation. With
		/// D near zero it compares normalized normals, where sign matters.
		/// </summary>
		public bool ApproximateEquals(PlaneF other) {
			if(ApproximateComparerF.Default.IsZero(this.D)) {
				return ApproximateComparerF.Default.IsZero(other.D) && Normal.Normalized.ApproximateEquals(
					other.Normal.Normalized);
			} else {
				if(ApproximateComparerF.Default.IsZero(other.D))
					return false;
				return (this.Normal / this.D).ApproximateEquals(other.Normal / other.D);
			}
		}

		public bool ApproximateEquals(PlaneF other, ref ApproximateComparerF apx) {
			if(apx.IsZero(D)) {
				return apx.IsZero(other.D) &&
					apx.Equals(Normal.Normalized, other.Normal.Normalized);
			} else {
				if(apx.IsZero(other.D))
					return false;
				return apx.Equals(this.Normal / this.D, other.Normal / other.D);
			}
		}

		public bool ApproximateEquals(ref PlaneF other) {
			if(ApproximateComparerF.Default.IsZero(this.D)) {
				return ApproximateComparerF.Default.IsZero(other.D) && Normal.Normalized.ApproximateEquals(
					other.Normal.Normalized);
			} else {
				if(ApproximateComparerF.Default.IsZero(other.D))
					return false;
				return (this.Normal / this.D).ApproximateEquals(other.Normal / other.D);
			}
		}

		public bool ApproximateEquals(ref PlaneF other, ref ApproximateComparerF apx) {
			if(apx.IsZero(D)) {
				return apx.IsZero(other.D) &&
					apx.Equals(Normal.Normalized, other.Normal.Normalized);
			} else {
				if(apx.IsZero(other.D))
					return false;
				return apx.Equals(this.Normal / this.D, other.Normal / other.D);
			}
		}

		public override string ToString() {
			return String.Format("Plane, N={0} D={1}", Normal, D);
		}

		public override int GetHashCode() {
			return Normal.GetHashCode() * 31 + D.GetHashCode();
		}

		/// <summary>
		/// Divides all four coefficients by the normal's length, which keeps the point set.
		/// Example: (0,0,2,-10) becomes (0,0,1,-5).
		/// </summary>
		public void Normalize() {
			var k = 1f / MathX.Sqrt(Normal.x * Normal.x +
				Normal.y * Normal.y + Normal.z * Normal.z);
			Normal.x *= k;
			Normal.y *= k;
			Normal.z *= k;
			D *= k;
		}

		public void Transform(ref Matrix4F matrix) {
			var p = (Vect4F)this;
			// Plane coefficients are carried by the inverse transpose of the point matrix, so
			// points moved by the matrix stay on the moved plane. The result is not renormalized.
			var m = matrix.Transposed.Inverse;
			var pNew = Matrix4F.Transform(ref p, ref m);
			Normal.x = pNew.x;
			Normal.y = pNew.y;
			Normal.z = pNew.z;
			D = pNew.w;
		}

		public bool Contains(Vect3F p) {
			var dist = SignedDistance(ref p);
			// With a non-unit normal the default tolerance applies to the scaled distance.
			return ApproximateComparerF.Default.IsZero(dist);
		}

		public bool Contains(Vect3F p, ref ApproximateComparerF apx) {
			var dist = SignedDistance(ref p);
			return apx.IsZero(dist);
		}

		public float SignedDistance(ref Vect3F p) {
			// Positive on the side the normal points to.
			return p * Normal + D;
		}

		public bool Separates(Vect3F p1, Vect3F p2) {
			// Exact signs with no tolerance: a point lying exactly on the plane has sign 0, so the
			// result is false.
			return System.Math.Sign(SignedDistance(ref p1)) *
				System.Math.Sign(SignedDistance(ref p2)) < 0;
		}

		public float AngleBetween(PlaneF other, Vect3F axisForClockwiseness) {
			// Uses only the normals; D does not affect the angle.
			return Vect3F.EnclosingAngleCounterClockwise(Normal, other.Normal,
				axisForClockwiseness);
		}

		public PlaneF Transformed(ref Matrix4F matrix) {
			var p = (Vect4F)this;
			var m = matrix.Transposed.Inverse;
			var pNew = Matrix4F.Transform(ref p, ref m);
			return new PlaneF(pNew.x, pNew.y, pNew.z, pNew.w);
		}

		/// <summary>
		/// Solves the plane equation for the coordinate along the given axis from the other two.
		/// Example: plane (0,0,1,-5), Axis.Z, p=(3,4) gives z = 5. A zero normal component on that
		/// axis divides by zero; DominantAxis picks the largest component.
		/// </summary>
		public Vect3F Unproject(Axis axis, Vect2F p) {
			var result = new Vect3F();
			switch(axis) {
			case Axis.X:
				UnprojectYZ(p, ref result);
				break;
			case Axis.Y:
				UnprojectXZ(p, ref result);
				break;
			default:
				UnprojectXY(p, ref result);
				break;
			}
			return result;
		}

		public void UnprojectYZ(Vect2F p, ref Vect3F s) {
			s.y = p.x;
			s.z = p.y;
			s.x = -(Normal.y * p.x + Normal.z * p.y + D) / Normal.x;
		}

		public void UnprojectXZ(Vect2F p, ref Vect3F s) {
			s.x = p.x;
			s.z = p.y;
			s.y = -(Normal.x * p.x + Normal.z * p.y + D) / Normal.y;
		}

		public void UnprojectXY(Vect2F p, ref Vect3F s) {
			s.x = p.x;
			s.y = p.y;
			s.z = -(Normal.x * p.x + Normal.y * p.y + D) / Normal.z;
		}

		public static explicit operator Vect4F(PlaneF plane) {
			Vect3F n = plane.Normal;
			return new Vect4F(n.x, n.y, n.z, plane.D);
		}

		public static explicit operator Vect4(PlaneF plane) {
			Vect3 n = (Vect3)plane.Normal;
			return new Vect4(n.x, n.y, n.z, plane.D);
		}

		public static explicit operator PlaneF(Vect4F v) {
			return new PlaneF(v.x, v.y, v.z, v.w);
		}

		#region IVector explicit implementation

		int IVector.DimensionCount {
			get { return 4; }
		}

		/// <summary>
		/// The unboxing cast throws InvalidCastException when other is not a PlaneF.
		/// </summary>
		double IVector.SquaredDistanceTo(IVector other) {
			var o = (PlaneF)other;
			var ds = o.D - D;
			return Vect3F.SquaredDistance(ref Normal, ref o.Normal) + ds * ds;
		}

		double IVector.GetCoord(int idx) {
			switch (idx) {
			case 0: return Normal.x;
			case 1: return Normal.y;
			case 2: return Normal.z;
			// Any index outside 0..2 reads D, matching the kd-tree delegate.
			default: case 3: return D;
			}
		}

		void IVector.SetCoord(int idx, double value) {
			switch(idx) {
			case 0: Normal.x = (float)value; break;
			case 1: Normal.y = (float)value; break;
			case 2: Normal.z = (float)value; break;
			// Any index outside 0..2 writes D.
			default: case 3: D = (float)value; break;
			}
		}

		double IVector.X {
			get { return Normal.x; }
		}

		double IVector.Y {
			get { return Normal.y; }
		}

		double IVector.Z {
			get { return Normal.z; }
		}

		double IVector.W {
			get { return D; }
		}

		#endregion

		/// <summary>
		/// Combines the rotation taking UnitZ onto Normal with a translation to the plane point
		/// nearest the origin; ToXY builds the inverse steps in reverse order.
		/// </summary>
		public Matrix4F FromXY {
			get {
				var rot = Matrix4F.CreateRotation(new QuatF(Vect3F.UnitZ, Normal));
				var trans = Matrix4F.CreateTranslation(NearestPointToOrigo);
				return rot * trans;
			}
		}

		public Matrix4F ToXY {
			get {
				var trans = Matrix4F.CreateTranslation(-NearestPointToOrigo);
				var rot = Matrix4F.CreateRotation(new QuatF(Normal, Vect3F.UnitZ));
				return trans * rot;
			}
		}

		public Vect3F NearestPointToOrigo {
			// Lies on the plane only for a unit normal: n·(-D n) + D = D(1 - |n|²). Example:
			// (0,0,1,-5) gives (0,0,5).
			get { return Normal * (-D); }
		}

		public Axis DominantAxis {
			get {
				var absX = System.Math.Abs(Normal.x);
				var absY = System.Math.Abs(Normal.y);
				var absZ = System.Math.Abs(Normal.z);
				// Ties fall through: normal (1,1,0) fails absX > absY and returns Y; equal Y and Z
				// magnitudes return Z.
				if(absX > absY)
					return absX > absZ ? Axis.X :  Axis.Z;
				return absY > absZ ? Axis.Y : Axis.Z;
			}
		}

		/// <summary>
		/// Public and mutable; nothing keeps Normal at unit length.
		/// </summary>
		public Vect3F Normal;
		public float D;
	}

	/// <summary>
	/// Oriented box: each orientation column is an axis, and each size is the full extent along it.
	/// </summary>
	public struct OBB3F : IBoundingBox3F {
		private static readonly Random _rnd = new Random();

		public Matrix3F Orientation {
			get { return _orientation; }
		}

		public float AverageSize {
			get { return (_size1 + _size2 + _size3) / 3f; }
		}

		/// <summary>
		/// Half sizes are cached here; writing the public size fields directly leaves them stale.
		/// </summary>
		public OBB3F(Vect3F center, Matrix3F orientation, float size1, float size2, float size3) {
			_orientation = orientation;
			_center = center;
			_size1 = size1;
			_size2 = size2;
			_size3 = size3;

			_halfSize1 = size1 * 0.5f;
			_halfSize2 = size2 * 0.5f;
			_halfSize3 = size3 * 0.5f;
		}

		public static OBB3F FromPointSet(Vect3F[] points) {
			// Expects a non-empty array; the centroid is the plain mean of the points.
			var center = points.Aggregate(Vect3F.Zero, (current, @t) => (current + @t));

			var inv = 1f / points.Length;
			center *= inv;

			var c11 = 0f;
			var c12 = 0f;
			var c13 = 0f;
			var c22 = 0f;
			var c23 = 0f;
			var c33 = 0f;

			for(var i = 0; i < points.Length; i++) {
				var p = points[i];
				var p1 = p.x - center.x;
				var p2 = p.y - center.y;
				var p3 = p.z - center.z;
				// Sums of products of centered coordinates; multiplying by inv gives the symmetric
				// covariance matrix.
				c11 += p1 * p1;
				c12 += p1 * p2;
				c13 += p1 * p3;
				c22 += p2 * p2;
				c23 += p2 * p3;
				c33 += p3 * p3;
			}

			var cov = new Matrix3F(
				c11 * inv, c12 * inv, c13 * inv,
				c12 * inv, c22 * inv, c23 * inv,
				c13 * inv, c23 * inv, c33 * inv);

			Vect3F ev1, ev2, ev3;
			MathNetFacade.GetEigenvectors(ref cov, out ev1, out ev2, out ev3);
			if(cov.Det < 0f)
				ev1 = -ev1;

			var min1 = float.MaxValue;
			var min2 = float.MaxValue;
			var min3 = float.MaxValue;
			var max1 = float.MinValue;
			var max2 = float.MinValue;
			var max3 = float.MinValue;

			for(var i = 0; i < points.Length; i++) {
				// Each dot product is the coordinate along an axis, assuming unit eigenvectors.
				var d1 = points[i] * ev1;
				var d2 = points[i] * ev2;
				var d3 = points[i] * ev3;
				min1 = System.Math.Min(min1, d1);
				max1 = System.Math.Max(max1, d1);
				min2 = System.Math.Min(min2, d2);
				max2 = System.Math.Max(max2, d2);
				min3 = System.Math.Min(min3, d3);
				max3 = System.Math.Max(max3, d3);
			}
			var sz1 = max1 - min1;
			var sz2 = max2 - min2;
			var sz3 = max3 - min3;
			// Midpoint of the extent on each axis. Example: min 2 and max 6 give size 4 and
			// midpoint 4.
			var ctrProj1 = min1 + sz1 * 0.5f;
			var ctrProj2 = min2 + sz2 * 0.5f;
			var ctrProj3 = min3 + sz3 * 0.5f;

			// Summing the axes scaled by their midpoints rebuilds the world center, which assumes
			// the eigenvectors are orthonormal.
			var c1 = ev1 * ctrProj1;
			var c2 = ev2 * ctrProj2;
			var c3 = ev3 * ctrProj3;
			var ctr = c1 + c2 + c3;

			// Eigenvectors become columns, matching the Column1..3 reads elsewhere.
			var orient = new Matrix3F(
				ev1.x, ev2.x, ev3.x,
				ev1.y, ev2.y, ev3.y,
				ev1.z, ev2.z, ev3.z);

			return new OBB3F(ctr, orient, sz1, sz2, sz3);
		}

		private static unsafe void ScaleObbSSE(
				Vect3F[] points, int[] indices, int[] triangles,
				ref Matrix3F c, out Vect3F min, out Vect3F max) {
			// Pinning keeps the GC from moving the arrays while native code holds their addresses;
			// the matrix and outputs live in unmanaged memory and are copied in and out around the
			// call.
			var pointsHandle = GCHandle.Alloc(points, GCHandleType.Pinned);
			var indicesHandle = GCHandle.Alloc(indices, GCHandleType.Pinned);
			var trianglesHandle = GCHandle.Alloc(triangles, GCHandleType.Pinned);
			var pc = (Matrix3F*)Marshal.AllocHGlobal(sizeof(Matrix3F));
			*pc = c;
			var pmin = (Vect3F*)Marshal.AllocHGlobal(sizeof(Vect3F));
			var pmax = (Vect3F*)Marshal.AllocHGlobal(sizeof(Vect3F));
			try {
				NativeUtils.SIMDUtils.ScaleOBB(
					(float*)pointsHandle.AddrOfPinnedObject(),
					(int*)indicesHandle.AddrOfPinnedObject(),
					(int*)trianglesHandle.AddrOfPinnedObject(),
					(float*)pc, (float*)pmin, (float*)pmax, triangles.Length);
				min = *pmin;
				max = *pmax;
			} finally {
				pointsHandle.Free();
				indicesHandle.Free();
				trianglesHandle.Free();
				Marshal.FreeHGlobal((IntPtr)pc);
				Marshal.FreeHGlobal((IntPtr)pmin);
				Marshal.FreeHGlobal((IntPtr)pmax);
			}

		}

		public Vect3F Center {
			get { return _center; }
		}

		public Vect3F[] Corners {
			get {
				var halfOrient = 0.5f * _orientation;
				var a1 = halfOrient.Column1 * _size1;
				var a2 = halfOrient.Column2 * _size2;
				var a3 = halfOrient.Column3 * _size3;
				// If a3 does not point along a1×a2 it is flipped, which only reorders indices: the
				// first four corners loop around the -a3 face, and the next four repeat that order
				// on the +a3 face.
				var cross = Vect3F.Cross(ref a1, ref a2).Normalized;
				if(!cross.ApproximateEquals(a3.Normalized))
					a3 *= -1f;
				return new[] {
					_center - a1 - a2 - a3,
					_center + a1 - a2 - a3,
					_center + a1 + a2 - a3,
					_center - a1 + a2 - a3,
					_center - a1 - a2 + a3,
					_center + a1 - a2 + a3,
					_center + a1 + a2 + a3,
					_center - a1 + a2 + a3
				};
			}
		}

		public PlaneF GetSplittingPlane(SplittingPlaneOptions option) {
			switch (option) {
			case SplittingPlaneOptions.Column1:
				// Each fixed option gives a plane through the center with that box axis as its
				// normal.
				return new PlaneF(_center, _orientation.Column1);
			case SplittingPlaneOptions.Column2:
				return new PlaneF(_center, _orientation.Column2);
			case SplittingPlaneOptions.Column3:
				return new PlaneF(_center, _orientation.Column3);
			case SplittingPlaneOptions.Random: {
				float c0, c1, c2;
				// Rnd3 returns nonnegative weights, so the Random normal lies in the world's
				// positive octant before the constructor normalizes it.
				Rnd3(out c0, out c1, out c2);
				return new PlaneF(_center, new Vect3F(c0, c1, c2));
			}
			case SplittingPlaneOptions.Random2: {
				var m = _orientation * new Matrix3F(1f, 1f, -1f, - 1f, 1f, 1f, 1f, -1f, 1f);
				float c0, c1, c2;
				Rnd3(out c0, out c1, out c2);
				return new PlaneF(_center, m.Column1 * c0 + m.Column2 * c1 + m.Column3 * c2);
			}
			default:
				// Reached only for values without a case above.
				throw new Exception("Can not be");
			}
		}

		public static bool BoxesIntersecting(OBB3F obb1, OBB3F obb2) {
			var d = obb2._center - obb1._center;

			var s1 = obb1._halfSize1;
			var s2 = obb1._halfSize2;
			var s3 = obb1._halfSize3;
			var s4 = obb2._halfSize1;
			var s5 = obb2._halfSize2;
			var s6 = obb2._halfSize3;

			var axis1 = obb1.Orientation.Column1;
			var axis2 = obb1.Orientation.Column2;
			var axis3 = obb1.Orientation.Column3;

			var axis4 = obb2.Orientation.Column1;
			var axis5 = obb2.Orientation.Column2;
			var axis6 = obb2.Orientation.Column3;

			// The six box axes plus nine pairwise combinations of one axis from each box.
			Vect3F[] axes = { axis1, axis2, axis3, axis4, axis5, axis6,
				axis1 | axis4, axis1 | axis5, axis1 | axis6,
				axis2 | axis4, axis2 | axis5, axis2 | axis6,
				axis3 | axis4, axis3 | axis5, axis3 | axis6 };

			foreach(var axis in axes) {
				var a = axis;
				// Near-zero combinations are skipped because they give no usable direction.
				if(ApproximateComparerF.Default.IsZero(ref a))
					continue;
				a.Normalize();
				var dist = Abs(d.x * a.x + d.y * a.y + d.z * a.z);
				var ra = Abs(s1 * (axis1.x * a.x + axis1.y * a.y + axis1.z * a.z)) +
					Abs(s2 * (axis2.x * a.x + axis2.y * a.y + axis2.z * a.z)) +
					Abs(s3 * (axis3.x * a.x + axis3.y * a.y + axis3.z * a.z));
				var rb = Abs(s4 * (axis4.x * a.x + axis4.y * a.y + axis4.z * a.z)) +
					Abs(s5 * (axis5.x * a.x + axis5.y * a.y + axis5.z * a.z)) +
					Abs(s6 * (axis6.x * a.x + axis6.y * a.y + axis6.z * a.z));
				// A gap on any axis proves the boxes are apart. Example: axis-aligned boxes with
				// half sizes 0.5 and centers 2 apart on x give dist 2 > 1, so false. True means no
				// tested axis separated them.
				if(ApproximateComparerF.Default.IsGreater(dist, ra + rb))
					return false;
			}

			return true;
		}

		private static float Abs(float f) {
			return System.Math.Abs(f);
		}

		private static void Rnd3(out float x, out float y, out float z) {
			// One random draw feeds all three values. Example: 0.3 gives rnd 2.4, so x = 0.4, y =
			// 1.2 and z = 0.6, each in [0,2).
			var rnd = (float)_rnd.NextDouble();
			rnd *= 8;
			x = rnd % 2;
			rnd *= 0.5f;
			y = rnd % 2;
			rnd *= 0.5f;
			z = rnd;
		}

		/// <summary>
		/// True when p lies in the box or on its border.
		/// </summary>
		public bool ContainsPoint(Vect3F p) {
			// Projects the offset onto each axis and compares it with the half size, which assumes
			// unit axes.
			var d = p - _center;
			return Abs(d * _orientation.Column1) <= _halfSize1 && Abs(d * _orientation.Column2) <= _halfSize2 &&
				Abs(d * _orientation.Column3) <= _halfSize3;
		}

		public IBoundingBox3F Transform(ref Matrix4F t) {
			// Normalize is called on t itself, which is the caller's variable through ref.
			t.Normalize();
			// Multiplies the orientation by the upper-left 3x3 block of t.
			var newOrientation = _orientation *
				new Matrix3F(t.m11, t.m12, t.m13, t.m21, t.m22,
				t.m23, t.m31, t.m32, t.m33);
			// The center is rotated and then translated, and the sizes are kept unchanged.
			return new OBB3F(t.AffineTransform(_center),
				newOrientation, _size1, _size2, _size3);
		}

		/// <summary>
		/// Public fields; the half sizes must equal half of the sizes for the intersection and
		/// containment tests to hold.
		/// </summary>
		public Matrix3F _orientation;
		public Vect3F _center;
		public float _size1;
		public float _size2;
		public float _size3;

		public float _halfSize1;
		public float _halfSize2;
		public float _halfSize3;
	}
}
