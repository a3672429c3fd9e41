using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Welnevan.Math.LinearAlgebra
{
    /// <summary>
    /// A quaternion x*i + y*j + z*k + w of doubles; a unit quaternion is a rotation. Rotations are
    /// counterclockwise (right-handed) about their axis, as Matrix4x4.CreateRotation.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct Quat : IEquatable<Quat>
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public static readonly Quat Identity = new Quat(0, 0, 0, 1);

        public Quat(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// The rotation by angle (radians) about axis.
        /// </summary>
        public Quat(Vect3 axis, double angle)
        {
            this = CreateRotationAxis(axis, angle);
        }

        /// <summary>
        /// The shortest rotation that turns the direction from into the direction to.
        /// </summary>
        public Quat(Vect3 from, Vect3 to)
        {
            Vect3 f = Vect3.Normalize(from), t = Vect3.Normalize(to);
            double d = Vect3.Dot(ref f, ref t);
            if (d < -1 + 1e-12)
            {
                // Opposite directions: half a turn about any axis normal to from.
                Vect3 axis = Vect3.Cross(Vect3.UnitX, f);
                if (axis.LengthSquared < 1e-12)
                    axis = Vect3.Cross(Vect3.UnitY, f);
                this = CreateRotationAxis(axis, System.Math.PI);
                return;
            }
            Vect3 c = Vect3.Cross(ref f, ref t);
            this = new Quat(c.x, c.y, c.z, 1 + d).Normalized;
        }

        #region Properties

        public double Length { get { return System.Math.Sqrt(x * x + y * y + z * z + w * w); } }

        public Quat Normalized
        {
            get
            {
                double l = Length;
                return new Quat(x / l, y / l, z / l, w / l);
            }
        }

        public Quat Conjugate { get { return new Quat(-x, -y, -z, w); } }

        /// <summary>
        /// The rotation axis (not normalized; zero for the identity).
        /// </summary>
        public Vect3 Axis { get { return new Vect3(x, y, z); } }

        /// <summary>
        /// The rotation angle in [0, 2π].
        /// </summary>
        public double Angle { get { return 2 * System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, w / Length))); } }

        #endregion

        #region Factories

        public static Quat CreateRotationAxis(Vect3 axis, double angle)
        {
            Vect3 a = Vect3.Normalize(axis);
            double s = System.Math.Sin(angle / 2);
            return new Quat(a.x * s, a.y * s, a.z * s, System.Math.Cos(angle / 2));
        }

        /// <summary>
        /// The rotation about v by the angle |v| (a rotation vector).
        /// </summary>
        public static Quat CreateFromAxisAngleVector(Vect3 v)
        {
            double angle = v.Length;
            return angle == 0 ? Identity : CreateRotationAxis(v, angle);
        }

        /// <summary>
        /// Roll about the z-axis, then pitch about the x-axis, then yaw about the y-axis.
        /// </summary>
        public static Quat RotationYawPitchRoll(double yaw, double pitch, double roll)
        {
            return CreateRotationAxis(Vect3.UnitZ, roll) * CreateRotationAxis(Vect3.UnitX, pitch) * CreateRotationAxis(Vect3.UnitY, yaw);
        }

        /// <summary>
        /// The rotation of a row-vector rotation matrix (p * m).
        /// </summary>
        public static Quat CreateFromRotationMatrix(ref Matrix3x3 m)
        {
            // Column-vector form r = transposed m: r_ij = m_ji.
            double trace = m.m11 + m.m22 + m.m33;
            Quat q;
            if (trace > 0)
            {
                double s = System.Math.Sqrt(trace + 1) * 2;
                q = new Quat((m.m23 - m.m32) / s, (m.m31 - m.m13) / s, (m.m12 - m.m21) / s, 0.25 * s);
            }
            else if (m.m11 > m.m22 && m.m11 > m.m33)
            {
                double s = System.Math.Sqrt(1 + m.m11 - m.m22 - m.m33) * 2;
                q = new Quat(0.25 * s, (m.m21 + m.m12) / s, (m.m31 + m.m13) / s, (m.m23 - m.m32) / s);
            }
            else if (m.m22 > m.m33)
            {
                double s = System.Math.Sqrt(1 + m.m22 - m.m11 - m.m33) * 2;
                q = new Quat((m.m21 + m.m12) / s, 0.25 * s, (m.m32 + m.m23) / s, (m.m31 - m.m13) / s);
            }
            else
            {
                double s = System.Math.Sqrt(1 + m.m33 - m.m11 - m.m22) * 2;
                q = new Quat((m.m31 + m.m13) / s, (m.m32 + m.m23) / s, 0.25 * s, (m.m12 - m.m21) / s);
            }
            return q.Normalized;
        }

        #endregion

        /// <summary>
        /// The composition in the order of application: (a * b).Rotate(v) equals
        /// b.Rotate(a.Rotate(v)).
        /// </summary>
        public static Quat operator *(Quat a, Quat b)
        {
            // Hamilton product b ⊗ a, so that rotations compose in the order they are written,
            // like the row-vector matrices.
            return new Quat(
                b.w * a.x + b.x * a.w + b.y * a.z - b.z * a.y,
                b.w * a.y - b.x * a.z + b.y * a.w + b.z * a.x,
                b.w * a.z + b.x * a.y - b.y * a.x + b.z * a.w,
                b.w * a.w - b.x * a.x - b.y * a.y - b.z * a.z);
        }

        /// <summary>
        /// Rotates v by this (unit) quaternion.
        /// </summary>
        public Vect3 Rotate(Vect3 v)
        {
            Vect3 u = new Vect3(x, y, z);
            Vect3 t = Vect3.Cross(ref u, ref v) * 2;
            return v + t * w + Vect3.Cross(ref u, ref t);
        }

        public Matrix4x4 ToMatrix() { return Matrix4x4.CreateRotation(this); }

        public bool Equals(Quat o) { return x == o.x && y == o.y && z == o.z && w == o.w; }

        public override bool Equals(object obj) { return obj is Quat && Equals((Quat)obj); }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((x.GetHashCode() * 397 ^ y.GetHashCode()) * 397 ^ z.GetHashCode()) * 397 ^ w.GetHashCode();
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}; {1}; {2}; {3})", x, y, z, w);
        }
    }
}
