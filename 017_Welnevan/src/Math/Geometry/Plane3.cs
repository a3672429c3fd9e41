using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// Class for a plane in 3D space.
    /// </summary>
    /// <remarks>
    /// This class is similar to Math.NET Plane struct, represented as ax + by + cz + d = 0.
    /// We think of this class as the 4D vector v = &lt;a, b, c, d&gt; that defines the
    /// 3D solution space.
    /// </remarks>
    [Serializable]
    public class Plane3 : GeometricObject3, IEquatable<Plane3>, IApproximateEquatable<Plane3>, IVector
    {
        /// <summary>
        /// Public and writable; SignedDistance, Distance and NearestPointToOrigo read as true
        /// lengths only while this has unit length.
        /// </summary>
        public Vect3 Normal;
        public double D;

        #region Properties

        public static Plane3 XY
        {
            get { return new Plane3(Vect3.Zero, Vect3.UnitZ); }
        }

        public static Plane3 XZ
        {
            get { return new Plane3(Vect3.Zero, Vect3.UnitY); }
        }

        public static Plane3 YZ
        {
            get { return new Plane3(Vect3.Zero, Vect3.UnitX); }
        }

        /// <summary>
        /// -D·N. With N=(0,0,1) and D=-3, i.e. z=3, this gives (0,0,3).
        /// </summary>
        public Vect3 NearestPointToOrigo
        {
            get { return Normal*-D; }
        }

        public Plane3 Normalized
        {
            get
            {
                Plane3 normalized = new Plane3(this);
                normalized.NormalizeInplace();
                return normalized;
            }
        }

        #endregion

        #region Transformations

        /// <summary>
        /// Rotates +Z onto the normal, then moves the origin to NearestPointToOrigo; ToXY undoes
        /// the two steps in reverse order.
        /// </summary>
        public Matrix4x4 FromXY
        {
            get { return Matrix4x4.CreateRotation(new Quat(Vect3.UnitZ, Normal)) * Matrix4x4.CreateTranslation(NearestPointToOrigo); }
        }

        public Matrix4x4 ToXY
        {
            get { return Matrix4x4.CreateTranslation(-NearestPointToOrigo) * Matrix4x4.CreateRotation(new Quat(Normal, Vect3.UnitZ)); }
        }

        #endregion

        public Axis MajorAxisOfNormal
        {
            get { return Normal.MajorAxis; }
        }

        #region Construction

        /// <summary>
        /// The all-zero plane is degenerate: every point is at distance 0, and normalizing it
        /// divides by zero.
        /// </summary>
        public Plane3()
            : this(0, 0, 0, 0)
        {
        }

        /// <summary>
        /// Stores the coefficients as given, without normalizing; the constructors taking a normal
        /// vector normalize it but keep D unscaled, and the copy constructor copies as given.
        /// </summary>
        public Plane3(double nx, double ny, double nz, double d)
        {
            Normal.x = nx;
            Normal.y = ny;
            Normal.z = nz;
            D = d;
        }

        public Plane3(Vect3 normal, double d = 0.0)
        {
            Normal = Vect3.Normalize(normal);
            D = d;
        }

        public Plane3(Plane3 other) : this(other.Normal.x, other.Normal.y, other.Normal.z, other.D)
        {
        }

        /// <summary>
        /// D = -N·point, so SignedDistance of the given point is 0.
        /// </summary>
        public Plane3(Vect3 point, Vect3 normal)
        {
            Normal = Vect3.Normalize(normal);
            // minus point in the first eqn. is because D = -axP-ayP-azP
            D = -((Normal.x*point.x + Normal.y*point.y + Normal.z*point.z));
        }

        /// <summary>
        /// Fits a plane through the 3 given vertices.
        /// </summary>
        public Plane3(Vect3 p1, Vect3 p2, Vect3 p3)
            : this(p1, Vect3.Cross(p2 - p1, p3 - p1))
        {
        }

        public Plane3(ref Vect3 p1, ref Vect3 p2, ref Vect3 p3) :
            this(p1, Vect3.Cross(p2 - p1, p3 - p1))
        {
        }

        #endregion

        #region Construction helpers

        /// <summary>
        /// Throws NearZeroException when the points are collinear or coincide within tolerance,
        /// rather than returning a degenerate plane.
        /// </summary>
        public static Plane3 CreateChecked(ref Vect3 p1, ref Vect3 p2, ref Vect3 p3, ref ApproximateComparer apx)
        {
            Vect3 normal = (p2 - p1).Cross(p3 - p1);
            double net = normal.Length;
            if (apx.IsZero2(net))
            {
                throw new NearZeroException(String.Format("Plane3 ctr failed: colinear vertices! {0}, {1}, {2}", p1, p2, p3));
            }
            normal.Scale(1.0/net); // 6 * fl, 3 * +/-, 5 * array[]
            double d = -(p1*normal); // 4 * fl, 3 * array[], 3 * +/-

            return new Plane3(normal, d);
        }

        /// <summary>
        /// Returns false with an all-zero plane instead of throwing when the points are collinear.
        /// </summary>
        public static bool CreateChecked(ref Vect3 p1, ref Vect3 p2, ref Vect3 p3, ref ApproximateComparer apx, out Plane3 p)
        {
            Vect3 normal = (p2 - p1).Cross(p3 - p1);
            double net = normal.Length;
            if (apx.IsZero2(net))
            {
                p = new Plane3(0, 0, 0, 0);
                return false;
            }
            normal.Scale(1.0 / net); // 6 * fl, 3 * +/-, 5 * array[]
            double d = -(p1 * normal); // 4 * fl, 3 * array[], 3 * +/-
            p = new Plane3(normal, d);
            return true;
        }

        /// <summary>
        /// Builds the plane from all three cyclic orders and averages them, reducing dependence on
        /// which point is the base; the result is renormalized, since the averaged normal has
        /// length below 1 unless the three agree.
        /// </summary>
        public static bool CreateRobust(ref Vect3 p1, ref Vect3 p2, ref Vect3 p3, ref ApproximateComparer apx, out Plane3 result)
        {
            Plane3 r1, r2, r3;
            if (!CreateChecked(ref p1, ref p2, ref p3, ref apx, out r1) ||
                !CreateChecked(ref p2, ref p3, ref p1, ref apx, out r2) ||
                !CreateChecked(ref p3, ref p1, ref p2, ref apx, out r3))
            {
                result = new Plane3(0, 0, 0, 0);
                return false; // all three combination has colinear points, so the whole set of three points are colinear
            }
            Vect3 nor = (r1.Normal + r2.Normal + r3.Normal) * (1.0 / 3.0);
            double d = (r1.D + r2.D + r3.D) * (1.0 / 3.0);
            result = new Plane3(nor.x, nor.y, nor.z, d);
            result.NormalizeInplace();
            return true;
        }

        #endregion

        #region From Math.NETook

        /// <summary>
        /// Exact bitwise comparison of the coefficients, consistent with GetHashCode; approximate
        /// comparison is in the ApproximateEquals overloads.
        /// </summary>
        public override bool Equals(object obj)
        {
            Plane3 plane3 = obj as Plane3;
            return plane3 != null && this.ExactEquals(plane3);
        }

        bool IEquatable<Plane3>.Equals(Plane3 other)
        {
            return this.ExactEquals(other);
        }

        public bool ExactEquals(Plane3 other)
        {
            return D == other.D && Normal.EqualsExactly(ref other.Normal);
        }

        public bool ApproximateEquals(Plane3 other)
        {
            if (ApproximateComparer.Default.IsZero(this.D))
            {
                return ApproximateComparer.Default.IsZero(other.D) && Normal.Normalized.ApproximateEquals(other.Normal.Normalized);
            }
            else
            {
                return !ApproximateComparer.Default.IsZero(other.D) &&
                    (Normal / D).ApproximateEquals(other.Normal / other.D);
            }
        }

        /// <summary>
        /// For D ≠ 0, N/D removes any common scale, so (1,0,0,2) and (2,0,0,4) compare equal.
        /// Opposite normals with D = 0 compare unequal.
        /// </summary>
        public bool ApproximateEquals(Plane3 other, ref ApproximateComparer apx)
        {
            if (apx.IsZero(this.D))
            {
                return apx.IsZero(other.D) && apx.Equals(Normal.Normalized, other.Normal.Normalized);
            }
            return !apx.IsZero(other.D) && apx.Equals(Normal / D, other.Normal / other.D);
        }

        public bool ApproximateEquals(ref Plane3 other)
        {
            if (ApproximateComparer.Default.IsZero(this.D))
            {
                return ApproximateComparer.Default.IsZero(other.D) && Normal.Normalized.ApproximateEquals(other.Normal.Normalized);
            }
            else
            {
                return !ApproximateComparer.Default.IsZero(other.D) &&
                    (Normal / D).ApproximateEquals(other.Normal / other.D);
            }
        }

        public bool ApproximateEquals(ref Plane3 other, ref ApproximateComparer apx)
        {
            if (apx.IsZero(this.D))
            {
                return apx.IsZero(other.D) && apx.Equals(Normal.Normalized, other.Normal.Normalized);
            }
            return !apx.IsZero(other.D) && apx.Equals(Normal / D, other.Normal / other.D);
        }

        public override string ToString()
        {
            return String.Format("Plane, N={0} D={1}", Normal, D);
        }

        public override int GetHashCode()
        {
            return Normal.GetHashCode()*31 + D.GetHashCode();
        }

        /// <summary>
        /// Scales N and D together so the plane is unchanged and SignedDistance becomes a true
        /// distance; a zero normal gives infinities or NaN.
        /// </summary>
        private void NormalizeInplace()
        {
            double net = 1.0 / System.Math.Sqrt(Normal.x * Normal.x + Normal.y * Normal.y + Normal.z * Normal.z);

            // multiply coords by inverse norm, so it becomes normalized
            Normal.x *= net;
            Normal.y *= net;
            Normal.z *= net;
            D *= net;
        }

        /// <summary>
        /// Planes transform by the inverse transpose, not the matrix itself; the matrix must be
        /// invertible. The result is not renormalized.
        /// </summary>
        public void TransformInplace(ref Matrix4x4 matrix)
        {
            // Let v denote my plane
            // Let A denote the current 3D transform, so that it holds that v = v'A (v' is now view as a 4D row vector)
            // Let B denote the new 3D transform
            // Then the new plane v' will be v'BB^-1AB = vB = (v'B^T)^T, because v denotes and isoplane under the transform
            // The solution is: v' * (BT)^-1
            Vect4 v1 = ((Vect4)this);
            Matrix4x4 t = (matrix.Transposed).Inverse;
            Vect4 v2 = v1 * t;
            Normal.x = v2.x;
            Normal.y = v2.y;
            Normal.z = v2.z;
            D = v2.w;
        }

        public bool Contains(LineBase3 line)
        {
            return Contains(line, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// The line lies in the plane when one of its points does and its direction is
        /// perpendicular to the normal.
        /// </summary>
        public bool Contains(LineBase3 line, ref ApproximateComparer apx)
        {
            return ContainsPoint(line.PointOnLine, ref apx) && line.DirectionVector.IsPerpendicularTo(Normal, ref apx);
        }

        public bool Contains(Vect3 point)
        {
            return ContainsPoint(point, ref ApproximateComparer.Default);
        }

        public bool ContainsPoint(Vect3 point, ref ApproximateComparer apx)
        {
            return apx.IsZero(SignedDistance(ref point));
        }

        /// <summary>
        /// Gets the signed distance from P to the plane.
        /// </summary>
        /// <returns>Positive if the point is <i>Normal side</i> of the plane, negative if the point is on the opposite side.</returns>
        public double SignedDistance(ref Vect3 p)
        {
            return p * Normal + D;
        }

        /// <summary>
        /// Gets the oriented angle between this plane and an other,
        /// with a reference axis for clockwiseness
        /// </summary>
        /// <param name="other">The other plane (must not be null)</param>
        /// <param name="axisForClockwiseness">The axis to be used as reference clockwiseness (must not be null)</param>
        /// <returns>The (positive) the angle between the planes</returns>
        public double AngleBetween(Plane3 other, Vect3 axisForClockwiseness)
        {
            return Vect3.EnclosingAngleCounterClockwise(Normal, other.Normal, axisForClockwiseness);
        }

        /// <summary>
        /// Determines if two planes are perpendicular
        /// </summary>
        public bool IsPerpendicularTo(Plane3 other)
        {
            return IsPerpendicularTo(other, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// Determines if two planes are perpendicular
        /// </summary>
        public bool IsPerpendicularTo(Plane3 other, ref ApproximateComparer apx)
        {
            return Normal.IsPerpendicularTo(other.Normal, ref apx);
        }

        public static bool AreCoplanar(IEnumerable<Vect3> points)
        {
            return AreCoplanar(points, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// Fits a plane to the first three non-collinear points and checks every later point
        /// against it. Empty, single-point or all-collinear input gives true.
        /// </summary>
        public static bool AreCoplanar(IEnumerable<Vect3> points, ref ApproximateComparer apx)
        {
            using (IEnumerator<Vect3> iter = points.GetEnumerator())
            {
                Vect3 p1, p2, p3;
                if (!TryGet3NonCollinearPoints(iter, ref apx, out p1, out p2, out p3))
                {
                    // All collinear case
                    return true;
                }
                Plane3 p = new Plane3(p1, p2, p3);
                while (iter.MoveNext())
                {
                    if (!p.ContainsPoint(iter.Current, ref apx))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool TryGet3NonCollinearPoints(IEnumerable<Vect3> points, ref ApproximateComparer apx, out Vect3 p1, out Vect3 p2, out Vect3 p3)
        {
            using (IEnumerator<Vect3> iter = points.GetEnumerator())
            {
                return TryGet3NonCollinearPoints(iter, ref apx, out p1, out p2, out p3);
            }
        }

        /// <summary>
        /// Skips points equal to p1, then points on the line p1-p2; outputs stay NaN for any point
        /// not found.
        /// </summary>
        private static bool TryGet3NonCollinearPoints(IEnumerator<Vect3> iter, ref ApproximateComparer apx, out Vect3 p1, out Vect3 p2, out Vect3 p3)
        {
            p1 = p2 = p3 = Vect3.NaN;
            if (!iter.MoveNext()) return false;
            p1 = iter.Current;
            do { if (!iter.MoveNext()) return false; }
            while (apx.Equals(p1, iter.Current));
            p2 = iter.Current;
            Line3 line = Line3.From2Points(p1, p2);
            do { if (!iter.MoveNext()) return false; }
            while (line.ContainsPoint(iter.Current, ref apx));
            p3 = iter.Current;
            return true;
        }

        /// <summary>
        /// Return a transformed copy of this plane using the specified transformation matrix.
        /// From Math.NET, http://www.mathdotnet.com/Geometry-Plane.ashx
        /// </summary>
        /// <param name="matrix">The transform matrix to apply</param>
        /// <returns>A new plane transformed by the the given transformation matrix.</returns>
        public Plane3 Transformed(ref Matrix4x4 matrix)
        {
            // Let v denote my plane
            // Let A denote the current 3D transform, so that it holds that v = v'A (v' is now view as a 4D row vector)
            // Let B denote the new 3D transform
            // Then the new plane v' will be v'BB^-1AB = vB = (v'B^T)^T, because v denotes and isoplane under the transform
            // The solution is: v' * (BT)^-1
            Vect4 v1 = ((Vect4)this);
            Matrix4x4 t = (matrix.Transposed).Inverse;
            Vect4 v2 = v1 * t;
            return new Plane3(v2.x, v2.y, v2.z, v2.w);
        }

        /// <summary>
        /// Unprojects an explicit 2D point on this plane to the (-> inverse of project) point in 3D space.
        /// </summary>
        /// <param name="p">The point.</param>
        /// <returns>The explicit 3D point representation on this plane.</returns>
        public Vect3 Unproject(Axis axis, Vect2 p)
        {
            Vect3 s = new Vect3();
            switch (axis)
            {
                case Axis.X:
                    UnprojectYZ(p, ref s);
                    break;
                case Axis.Y:
                    UnprojectXZ(p, ref s);
                    break;
                default:
                    UnprojectXY(p, ref s);
                    break;
            }
            return s;
        }

        /// <summary>
        /// Unprojects an 2D YZ point on this plane to the 3D space by resolving a possible singularity when
        /// the plane normal is parallel to the YZ plane.
        /// </summary>
        /// <param name="p">The x, y pair of the unprojected point.</param>
        public void UnprojectYZ(Vect2 p, ref Vect3 s)
        {
            s.y = p.x;
            s.z = p.y;
            // Division by Normal.x gives infinity or NaN when the plane contains the X direction.
            s.x = -(this.Normal.y * p.x + this.Normal.z * p.y + this.D) / this.Normal.x;
        }

        /// <summary>
        /// Unprojects an 2D XZ point on this plane to the 3D space by resolving a possible singularity when
        /// the plane normal is parallel to the XZ plane.
        /// </summary>
        /// <param name="p">The x, y pair of the unprojected point.</param>
        public void UnprojectXZ(Vect2 p, ref Vect3 s)
        {
            s.x = p.x;
            s.z = p.y;
            // Division by Normal.y gives infinity or NaN when the plane contains the Y direction.
            s.y = -(this.Normal.x * p.x + this.Normal.z * p.y + this.D) / this.Normal.y;
        }

        /// <summary>
        /// Unprojects an 2D XY point on this plane to the 3D space by resolving a possible singularity when
        /// the plane normal is parallel to the XY plane.
        /// </summary>
        /// <param name="p">The x, y pair of the unprojected point.</param>
        public void UnprojectXY(Vect2 p, ref Vect3 s)
        {
            s.x = p.x;
            s.y = p.y;
            // Division by Normal.z gives infinity or NaN when the plane contains the Z direction.
            s.z = -(this.Normal.x * p.x + this.Normal.y * p.y + this.D) / this.Normal.z;
        }

        /// <summary>
        /// Orthogonal projection; correct only with a unit normal, since both NearestPointToOrigo
        /// and the scale sc assume it.
        /// </summary>
        public Vect3 Project(Vect3 p)
        {
            Vect3 n = NearestPointToOrigo;
            double sc = (p - n) * Normal;
            return p - sc * Normal;
        }

        public LineSegment3 Project(LineSegment3 segment)
        {
            return new LineSegment3(Project(segment.Start), Project(segment.End));
        }

        public override bool ContainsPoint(Vect3 point)
        {
            return ApproximateComparer.Default.IsZero(SignedDistance(ref point));
        }

        public override double Distance(Vect3 point)
        {
            return System.Math.Abs(SignedDistance(ref point));
        }

        /// <summary>
        /// A point on the plane has sign 0, so it never counts as separated.
        /// </summary>
        public bool Separates(Vect3 p1, Vect3 p2)
        {
            return System.Math.Sign(SignedDistance(ref p1))*System.Math.Sign(SignedDistance(ref p2)) < 0;
        }

        public override AABB3 BoundingBox
        {
            get { throw new Exception("Invalid method"); }
        }

        public override GeometricObject3 Clone()
        {
            return new Plane3(this);
        }

        #endregion

        public static explicit operator Vect4(Plane3 plane)
        {
            return new Vect4(plane.Normal.x, plane.Normal.y, plane.Normal.z, plane.D);
        }

        #region IVector implementation

        int IVector.DimensionCount
        {
            get { return 4; }
        }

        double IVector.SquaredDistanceTo(IVector other)
        {
            // Throws InvalidCastException when the other vector is not a Plane3.
            Plane3 pother = (Plane3)other;
            double dd = pother.D - D;
            return Vect3.SquaredDistance(ref this.Normal, ref pother.Normal) + dd * dd;
        }

        /// <summary>
        /// Indices 0 to 2 map to the normal and any other index to D, so out-of-range indices do
        /// not throw.
        /// </summary>
        double IVector.GetCoord(int idx)
        {
            switch (idx)
            {
                case 0:
                    return Normal.x;
                case 1:
                    return Normal.y;
                case 2:
                    return Normal.z;
                default:
                    return D;
            }
        }

        void IVector.SetCoord(int idx, double value)
        {
            switch (idx)
            {
                case 0:
                    Normal.x = value;
                    return;
                case 1:
                    Normal.y = value;
                    return;
                case 2:
                    Normal.z = value;
                    return;
                default:
                    D = value;
                    return;
            }
        }

        double IVector.X
        {
            get { return Normal.x; }
        }

        double IVector.Y
        {
            get { return Normal.y; }
        }

        double IVector.Z
        {
            get { return Normal.z; }
        }

        double IVector.W
        {
            get { return D; }
        }

        #endregion
    }
}
