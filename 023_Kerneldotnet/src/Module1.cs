/*
 * Standalone static geometry and numeric helpers with no shared state: a homogeneous 3D point
 * transform, copying unmanaged bytes into a stream, tolerance comparison, angle normalization and
 * conversion, the polar angle of a point, in-place quarter-turn rotation and rounding.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

internal partial class Module1
{
    internal static Vect3 HomogeneTransform3D(Vect3 p, Matrix4x4 m)
    {
        double x = p.x;
        double y = p.y;
        double z = p.z;

        // The point is treated as the row vector [x y z 1] times m, so the fourth row carries the
        // translation and the fourth column yields w.
        double tx = m.m11 * x + m.m21 * y + m.m31 * z + m.m41;
        double ty = m.m12 * x + m.m22 * y + m.m32 * z + m.m42;
        double tz = m.m13 * x + m.m23 * y + m.m33 * z + m.m43;
        double w = m.m14 * x + m.m24 * y + m.m34 * z + m.m44;

        // A near-zero w returns Vect3.Zero instead of dividing.
        if (Math.Abs(w) > 1e-05)
        {
            double inverse = 1d / w;
            return new Vect3(inverse * tx, inverse * ty, inverse * tz);
        }
        return Vect3.Zero;
    }

    internal static unsafe MemoryStream CreateByteArray(void* pSource, int iLength)
    {
        byte[] buffer = new byte[iLength];
        // pSource must point to at least iLength readable bytes.
        Marshal.Copy(new IntPtr(pSource), buffer, 0, iLength);
        return new MemoryStream(buffer);
    }

    internal static bool comp(double a, double b, double diff)
    {
        return Math.Abs(a - b) < diff;
    }

    internal static double NormiereWinkelGrad(double wink)
    {
        double angle = wink;
        // Whole 360 steps shift the angle into [0, 360), e.g. -30 becomes 330.
        while (angle < 0d)
        {
            angle += 360d;
        }
        while (angle >= 360d)
        {
            angle -= 360d;
        }
        return angle;
    }

    /// <summary>
    /// Result lies in [0, 2π); for (1, -1), atan(-1) = -π/4 plus 2π gives 7π/4.
    /// </summary>
    internal static double calcAngle_point(double x, double y)
    {
        if (x == 0d)
        {
            if (y == 0d)
            {
                return 0d;
            }
            if (y > 0d)
            {
                return Math.PI / 2.0;
            }
            return 3.0 * Math.PI / 2.0;
        }
        if (y == 0d)
        {
            if (x > 0d)
            {
                return 0d;
            }
            return Math.PI;
        }
        if (x > 0d && y > 0d)
        {
            return Math.Atan(y / x);
        }
        if (x < 0d && (y > 0d || y < 0d))
        {
            return Math.Atan(y / x) + Math.PI;
        }
        return Math.Atan(y / x) + 2d * Math.PI;
    }

    internal static unsafe void Rotate2D90(double* x, double* y, int iTurn)
    {
        // A negative count becomes its positive equivalent, so -1 gives 3 turns. Each turn maps
        // (x, y) to (-y, x), 90 degrees counterclockwise.
        iTurn %= 4;
        if (iTurn < 0)
        {
            iTurn += 4;
        }
        for (int turn = 0; turn < iTurn; turn++)
        {
            double rotatedX = -*y;
            *y = *x;
            *x = rotatedX;
        }
    }

    internal static double Grad(double wink)
    {
        return wink * 57.29577951308232;
    }

    internal static double Rad(double wink)
    {
        return wink * 0.017453292519943295;
    }

    internal static double round(double zIn, int digits)
    {
        if (digits < 0)
        {
            digits = 0;
        }
        double factor = digits == 2 ? 100d : Math.Pow(10d, digits);
        // Halves round upward, so round(-1.5, 0) gives -1.
        return Math.Floor(factor * zIn + 0.5) / factor;
    }
}
