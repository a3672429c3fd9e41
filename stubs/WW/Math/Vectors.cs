// Replacement for the DXF library's WW.Math value types: 2-D/3-D points and vectors, the 4x4 transform
// (column vectors, translation in M03/M13/M23) and 3-D bounds.
using System;
using System.Globalization;

namespace WW.Math
{
    public struct Vector2D
    {
        public double X, Y;

        public Vector2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double GetLength() => System.Math.Sqrt(X * X + Y * Y);
        public double Length => GetLength();

        public static Vector2D operator +(Vector2D a, Vector2D b) => new Vector2D(a.X + b.X, a.Y + b.Y);
        public static Vector2D operator -(Vector2D a, Vector2D b) => new Vector2D(a.X - b.X, a.Y - b.Y);
        public static Vector2D operator -(Vector2D a) => new Vector2D(-a.X, -a.Y);
        public static Vector2D operator *(double s, Vector2D a) => new Vector2D(s * a.X, s * a.Y);
        public static Vector2D operator *(Vector2D a, double s) => new Vector2D(s * a.X, s * a.Y);
        public static explicit operator Vector2D(Point2D p) => new Vector2D(p.X, p.Y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1})", X, Y);
    }

    public struct Point2D
    {
        public double X, Y;

        public static readonly Point2D Zero = new Point2D(0, 0);

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public static bool AreApproxEqual(Point2D a, Point2D b, double eps)
        {
            return System.Math.Abs(a.X - b.X) <= eps && System.Math.Abs(a.Y - b.Y) <= eps;
        }

        public static Point2D operator +(Point2D p, Vector2D v) => new Point2D(p.X + v.X, p.Y + v.Y);
        public static Point2D operator -(Point2D p, Vector2D v) => new Point2D(p.X - v.X, p.Y - v.Y);
        public static Vector2D operator -(Point2D a, Point2D b) => new Vector2D(a.X - b.X, a.Y - b.Y);
        public static explicit operator Point2D(Vector2D v) => new Point2D(v.X, v.Y);
        public static bool operator ==(Point2D a, Point2D b) => a.X == b.X && a.Y == b.Y;
        public static bool operator !=(Point2D a, Point2D b) => !(a == b);
        public override bool Equals(object obj) => obj is Point2D p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1})", X, Y);
    }

    public struct Vector3D
    {
        public double X, Y, Z;

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double GetLength() => System.Math.Sqrt(X * X + Y * Y + Z * Z);
        public double Length => GetLength();

        public static Vector3D operator +(Vector3D a, Vector3D b) => new Vector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3D operator -(Vector3D a, Vector3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3D operator *(Vector3D a, double s) => new Vector3D(a.X * s, a.Y * s, a.Z * s);
        public static Vector3D operator *(double s, Vector3D a) => a * s;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
    }

    public struct Point3D
    {
        public double X, Y, Z;

        public static readonly Point3D Zero = new Point3D(0, 0, 0);

        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3D(Vector3D v) : this(v.X, v.Y, v.Z)
        {
        }

        public Point3D(Point2D p, double z) : this(p.X, p.Y, z)
        {
        }

        public static bool AreApproxEqual(Point3D a, Point3D b, double eps)
        {
            return System.Math.Abs(a.X - b.X) <= eps && System.Math.Abs(a.Y - b.Y) <= eps && System.Math.Abs(a.Z - b.Z) <= eps;
        }

        public static Point3D operator +(Point3D p, Vector3D v) => new Point3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3D operator -(Point3D p, Vector3D v) => new Point3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3D operator -(Point3D a, Point3D b) => new Vector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static explicit operator Point2D(Point3D p) => new Point2D(p.X, p.Y);
        public static explicit operator Vector3D(Point3D p) => new Vector3D(p.X, p.Y, p.Z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
    }

    /// <summary>A 4x4 matrix that transforms column vectors: p' = M p, translation in M03, M13, M23.</summary>
    public struct Matrix4D
    {
        public double M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33;

        public static readonly Matrix4D Identity = new Matrix4D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        public Matrix4D(double m00, double m01, double m02, double m03, double m10, double m11, double m12, double m13,
                        double m20, double m21, double m22, double m23, double m30, double m31, double m32, double m33)
        {
            M00 = m00; M01 = m01; M02 = m02; M03 = m03;
            M10 = m10; M11 = m11; M12 = m12; M13 = m13;
            M20 = m20; M21 = m21; M22 = m22; M23 = m23;
            M30 = m30; M31 = m31; M32 = m32; M33 = m33;
        }

        public Vector3D Translation => new Vector3D(M03, M13, M23);

        private double[] ToArray() => new[] { M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33 };

        private static Matrix4D FromArray(double[] a) =>
            new Matrix4D(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12], a[13], a[14], a[15]);

        public static Matrix4D operator *(Matrix4D a, Matrix4D b)
        {
            double[] x = a.ToArray(), y = b.ToArray(), r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++)
                        s += x[i * 4 + k] * y[k * 4 + j];
                    r[i * 4 + j] = s;
                }
            return FromArray(r);
        }

        public Point3D Transform(Point3D p)
        {
            double w = M30 * p.X + M31 * p.Y + M32 * p.Z + M33;
            if (w == 0) w = 1;
            return new Point3D((M00 * p.X + M01 * p.Y + M02 * p.Z + M03) / w,
                               (M10 * p.X + M11 * p.Y + M12 * p.Z + M13) / w,
                               (M20 * p.X + M21 * p.Y + M22 * p.Z + M23) / w);
        }

        public Point2D Transform(Point2D p)
        {
            return (Point2D)Transform(new Point3D(p.X, p.Y, 0));
        }

        public Vector3D Transform(Vector3D v)
        {
            return new Vector3D(M00 * v.X + M01 * v.Y + M02 * v.Z, M10 * v.X + M11 * v.Y + M12 * v.Z, M20 * v.X + M21 * v.Y + M22 * v.Z);
        }

        public Vector2D Transform(Vector2D v)
        {
            return new Vector2D(M00 * v.X + M01 * v.Y, M10 * v.X + M11 * v.Y);
        }

        /// <summary>Whether the transform mirrors the XY plane (negative 2-D determinant).</summary>
        public bool FlipsOrientation() => M00 * M11 - M01 * M10 < 0;

        /// <summary>The inverse (Gauss-Jordan); a singular matrix throws.</summary>
        public Matrix4D GetInverse()
        {
            double[] a = ToArray(), inv = Identity.ToArray();
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                    if (System.Math.Abs(a[r * 4 + col]) > System.Math.Abs(a[pivot * 4 + col])) pivot = r;
                if (System.Math.Abs(a[pivot * 4 + col]) < 1e-300)
                    throw new ArithmeticException("The matrix cannot be inverted.");
                for (int j = 0; j < 4; j++)
                {
                    (a[col * 4 + j], a[pivot * 4 + j]) = (a[pivot * 4 + j], a[col * 4 + j]);
                    (inv[col * 4 + j], inv[pivot * 4 + j]) = (inv[pivot * 4 + j], inv[col * 4 + j]);
                }
                double p = a[col * 4 + col];
                for (int j = 0; j < 4; j++)
                {
                    a[col * 4 + j] /= p;
                    inv[col * 4 + j] /= p;
                }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r * 4 + col];
                    for (int j = 0; j < 4; j++)
                    {
                        a[r * 4 + j] -= f * a[col * 4 + j];
                        inv[r * 4 + j] -= f * inv[col * 4 + j];
                    }
                }
            }
            return FromArray(inv);
        }
    }

    /// <summary>Axis-aligned bounds; empty until a point is added.</summary>
    public class Bounds3D
    {
        public Point3D Min { get; private set; }
        public Point3D Max { get; private set; }
        public bool Initialized { get; private set; }

        public Bounds3D()
        {
        }

        public Bounds3D(Point3D min, Point3D max)
        {
            Update(min);
            Update(max);
        }

        public Point3D Corner1 => Min;
        public Point3D Corner2 => Max;
        public Point3D Center => new Point3D((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2);
        public Vector3D Delta => Max - Min;

        public void Update(Point3D p)
        {
            if (!Initialized)
            {
                Min = Max = p;
                Initialized = true;
                return;
            }
            Min = new Point3D(System.Math.Min(Min.X, p.X), System.Math.Min(Min.Y, p.Y), System.Math.Min(Min.Z, p.Z));
            Max = new Point3D(System.Math.Max(Max.X, p.X), System.Math.Max(Max.Y, p.Y), System.Math.Max(Max.Z, p.Z));
        }

        public void Update(Bounds3D other)
        {
            if (other != null && other.Initialized)
            {
                Update(other.Min);
                Update(other.Max);
            }
        }
    }
}
