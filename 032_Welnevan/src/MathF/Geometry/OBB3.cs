/*
 * Builds and queries oriented bounding boxes in 3D. A box comes either from raw points, through a
 * covariance matrix whose eigenvectors give the axes and whose point projections give the extents
 * and center, or from indexed triangles, where pinned arrays and unmanaged buffers carry the same
 * steps to native helpers. The struct stores a center, an orientation whose columns serve as the
 * box axes, full sizes and half sizes. Queries cover splitting planes through the center, a
 * separating-axis overlap test, corner listing and transformation by a 4x4 matrix.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.NativeUtils;
using Welnevan.MathF.Utils;

namespace Welnevan.MathF.Geometry
{
    public struct OBB3 : IBoundingBox3
    {
        /// <summary>
        /// Shared generator read only by Rnd3 for the random splitting-plane options.
        /// </summary>
        private static readonly Random _rnd = new Random();

        #region fields

        public Matrix3x3 _orientation;
        public Vect3 _center;

        public double _size1;
        public double _size2;
        public double _size3;

        /// <summary>
        /// Half sizes are derived only in the constructor, so writing a _size field directly leaves
        /// its half size stale; BoxesIntersecting reads only the half sizes, while Corners reads
        /// only the full sizes.
        /// </summary>
        public double _halfSize1;
        public double _halfSize2;
        public double _halfSize3;

        #endregion //fields

        #region property

        public Matrix3x3 Orientation { get { return _orientation; } }

        public double AverageSize
        {
            get
            {
                // Example: sizes 1, 2 and 6 give (1 + 2 + 6) / 3 = 3.
                return (_size1 + _size2 + _size3) / 3.0;
            }
        }

        public OBB3(Vect3 center, Matrix3x3 orientation, double size1, double size2, double size3)
        {
            _orientation = orientation;
            _center = center;

            _size1 = size1;
            _size2 = size2;
            _size3 = size3;

            _halfSize1 = size1 * 0.5;
            _halfSize2 = size2 * 0.5;
            _halfSize3 = size3 * 0.5;
        }
        #endregion //property

        #region OBB3 creation

        public static OBB3 FromPointSet(Vect3[] points)
        {
            // This implementation uses a simple covariance matrix and the exact
            // eigenvectors to compute an oriented box.

            var sum = points.Aggregate(Vect3.Zero, (current, t) => current + t);
            // Reciprocal of the point count, used both to turn the sum into the mean and to scale
            // the covariance sums (a division by n, not n - 1).
            double count = 1.0 / points.Length;
            sum *= count;

            double c00 = 0.0;
            double c01 = 0.0;
            double c02 = 0.0;
            double c11 = 0.0;
            double c12 = 0.0;
            double c22 = 0.0;

            // Sums the products of each point's offset from the mean; for points (0,0,0) and
            // (2,0,0) the mean is (1,0,0), c00 = 1 + 1 = 2, and after scaling it becomes 1.
            for (int i = 0; i < points.Length; i++)
            {
                var p = points[i];
                double dx = p.x - sum.x;
                double dy = p.y - sum.y;
                double dz = p.z - sum.z;

                c00 += dx * dx;
                c01 += dx * dy;
                c02 += dx * dz;
                c11 += dy * dy;
                c12 += dy * dz;
                c22 += dz * dz;
            }

            // The matrix is symmetric, so each off-diagonal sum fills two mirrored entries.
            var covm = new Matrix3x3(c00 * count, c01 * count, c02 * count, c01 * count, c11 * count, c12 * count, c02 * count, c12 * count, c22 * count);

            Vect3 evec1;
            Vect3 evec2;
            Vect3 evec3;
            MathNetFacade.GetEigenvectors(ref covm, out evec1, out evec2, out evec3);
            // When the determinant of covm after the eigenvector call is negative, only the first
            // eigenvector is negated.
            if (covm.Det<0)
            {
                evec1 = (-evec1);
            }

            double min1 = double.MaxValue;
            double min2 = double.MaxValue;
            double min3 = double.MaxValue;

            double max1 = double.MinValue;
            double max2 = double.MinValue;
            double max3 = double.MinValue;

            for (int i = 0; i < points.Length; i++)
            {
                // Vect3 times Vect3 yields a scalar here: the point's projection onto each
                // eigenvector axis, whose minimum and maximum bound the box along that axis.
                double p1 = points[i] * evec1;
                double p2 = points[i] * evec2;
                double p3 = points[i] * evec3;

                min1 = System.Math.Min(min1, p1);
                max1 = System.Math.Max(max1, p1);
                min2 = System.Math.Min(min2, p2);
                max2 = System.Math.Max(max2, p2);
                min3 = System.Math.Min(min3, p3);
                max3 = System.Math.Max(max3, p3);
            }

            double s1 = max1-min1;
            double s2 = max2-min2;
            double s3 = max3-min3;

            // The center along each axis is the midpoint of its projection range; a range from -1
            // to 3 gives s1 = 4 and a midpoint of -1 + 2 = 1, so mid1 = evec1 * 1.
            var mid1 = evec1 * (min1 + s1 * 0.5);
            var mid2 = evec2 * (min2 + s2 * 0.5);
            var mid3 = evec3 * (min3 + s3 * 0.5);

            var center = mid1 + mid2 + mid3;
            // Arguments run row by row through the x, then y, then z components, so each
            // eigenvector forms one column, matching the Column1 to Column3 reads elsewhere.
            var orientation = new Matrix3x3(evec1.x, evec2.x, evec3.x, evec1.y, evec2.y, evec3.y, evec1.z, evec2.z, evec3.z);

            return new OBB3(center, orientation, s1, s2, s3);
        }

        /// <summary>
        /// This overload passes no TriangleUtil, so CalcCovarianceMeanSSE builds one from the points
        /// and indices.
        /// </summary>
        public static OBB3 FromTriangles(Vect3[] points, int[] indices, int[] triangles)
        {
            return FromTriangles(points, indices, triangles, null);
        }

        public static OBB3 FromTriangles(Vect3[] points, int[] indices, int[] triangles, TriangleUtil triangleUtil)
        {
            // Same steps as FromPointSet, but the mean and covariance, and later the per-axis
            // extents, come from native routines over the triangle data instead of managed loops.
            Vect3 sum;
            Matrix3x3 covm;

            //counts mean point and covariance matrix
            CalcCovarianceMeanSSE(points, indices, triangles, out sum, out covm, triangleUtil);

            Vect3 evec1;
            Vect3 evec2;
            Vect3 evec3;
            MathNetFacade.GetEigenvectors(ref covm, out evec1, out evec2, out evec3);

            if (covm.Det < 0)
            {
                evec1 = (-evec1);
            }

            Vect3 sizeMin;
            Vect3 sizeMax;

            //counts sizes
            ScaleObbSSE(points, indices, triangles, ref covm, out sizeMin, out sizeMax);

            // sizeMin and sizeMax hold the per-axis extremes in x, y and z for the first, second
            // and third axis, so their difference gives the three box sizes.
            var sizes = sizeMax - sizeMin;

            var ev1 = evec1 * (sizeMin.x + sizes.x * 0.5);
            var ev2 = evec2 * (sizeMin.y + sizes.y * 0.5);
            var ev3 = evec3 * (sizeMin.z + sizes.z * 0.5);

            var center = ev1 + ev2 + ev3;
            var orientation = new Matrix3x3(evec1.x, evec2.x, evec3.x, evec1.y, evec2.y, evec3.y, evec1.z, evec2.z, evec3.z);

            return new OBB3(center, orientation, sizes.x, sizes.y, sizes.z);
        }

        private static unsafe void CalcCovarianceMeanSSE(Vect3[] points, int[] indices, int[] triangles, out Vect3 mean, out Matrix3x3 c, TriangleUtil triangleUtil)
        {
            // Pinning keeps the managed arrays at fixed addresses while raw pointers to them are
            // in use; the finally block releases every handle and unmanaged buffer, including when
            // the native call throws.
            var hpoints = GCHandle.Alloc(points, GCHandleType.Pinned);
            var hindices = GCHandle.Alloc(indices, GCHandleType.Pinned);
            var htriangles = GCHandle.Alloc(triangles, GCHandleType.Pinned);

            // The results are written into unmanaged buffers and copied into the out parameters
            // before the buffers are freed.
            Matrix3x3* pc = (Matrix3x3*)Marshal.AllocHGlobal(sizeof(Matrix3x3)); //covariance matrix
            Vect3* pm = (Vect3*)Marshal.AllocHGlobal(sizeof(Vect3)); //mean point

            try
            {
                // Only the triangle array and its length are handed to the native routine here;
                // without a TriangleUtil, one is made from the pinned points and indices.
                (triangleUtil ?? new TriangleUtil((double*)hpoints.AddrOfPinnedObject().ToPointer(), (int*)hindices.AddrOfPinnedObject().ToPointer(), indices.Length / 3)).CalcCovarianceMean((int*)htriangles.AddrOfPinnedObject().ToPointer(), (double*)pc, (double*)pm, triangles.Length);

                c = *pc;
                mean = *pm;
            }
            finally
            {
                hpoints.Free();
                hindices.Free();
                htriangles.Free();

                Marshal.FreeHGlobal(new IntPtr(pc));
                Marshal.FreeHGlobal(new IntPtr(pm));
            }
        }

        private static unsafe void ScaleObbSSE(Vect3[] points, int[] indices, int[] triangles, ref Matrix3x3 c, out Vect3 min, out Vect3 max)
        {
            var hpoints = GCHandle.Alloc(points, GCHandleType.Pinned);
            var hindices = GCHandle.Alloc(indices, GCHandleType.Pinned);
            var htriangles = GCHandle.Alloc(triangles, GCHandleType.Pinned);

            // The covariance matrix is copied into unmanaged memory so the native routine gets a
            // stable pointer to it.
            Matrix3x3* pc = (Matrix3x3*)Marshal.AllocHGlobal(sizeof(Matrix3x3));
            *pc = c;

            Vect3* pmin = (Vect3*)Marshal.AllocHGlobal(sizeof(Vect3));
            Vect3* pmax = (Vect3*)Marshal.AllocHGlobal(sizeof(Vect3));

            try
            {
                SIMDUtils.ScaleOBB((double*)hpoints.AddrOfPinnedObject().ToPointer(), (int*)hindices.AddrOfPinnedObject().ToPointer(),
                    (int*)htriangles.AddrOfPinnedObject().ToPointer(), (double*)pc, (double*)pmin, (double*)pmax, triangles.Length);

                min = *pmin;
                max = *pmax;
            }
            finally
            {
                hpoints.Free();
                hindices.Free();
                htriangles.Free();

                Marshal.FreeHGlobal(new IntPtr(pc));
                Marshal.FreeHGlobal(new IntPtr(pmin));
                Marshal.FreeHGlobal(new IntPtr(pmax));
            }
        }

        #endregion

        public Plane3 GetSplittingPlane(SplittingPlaneOptions option)
        {
            switch (option)
            {
                case SplittingPlaneOptions.Column1:
                    // Each column option makes a plane through the center whose normal is that box
                    // axis.
                    return new Plane3(_center, _orientation.Column1);
                case SplittingPlaneOptions.Column2:
                    return new Plane3(_center, _orientation.Column2);
                case SplittingPlaneOptions.Column3:
                    return new Plane3(_center, _orientation.Column3);
                case SplittingPlaneOptions.Random:
                    {
                        double x, y, z;

                        // Each component lies in [0, 2), so the random normal never has negative
                        // components.
                        Rnd3(out x, out y, out z);

                        return new Plane3(_center, new Vect3(x, y, z));
                    }
                case SplittingPlaneOptions.Random2:
                    {
                        // The box orientation is multiplied by a fixed sign matrix, and the random
                        // weights then mix the three resulting columns into a normal.
                        var transform = _orientation * new Matrix3x3(1.0, 1.0, -1.0, -1.0, 1.0, 1.0, 1.0, -1.0, 1.0);

                        double x, y, z;

                        Rnd3(out x, out y, out z);

                        return new Plane3(_center, transform.Column1 * x + transform.Column2 * y + transform.Column3 * z);
                    }
                default:
                    // Reached only for enum values outside the five listed cases.
                    throw new Exception("Can not be");
            }
        }

        //SAT
        public static bool BoxesIntersecting(OBB3 obb1, OBB3 obb2)
        {
            // Separating-axis test over the three axes of each box plus the nine pairs combined
            // with the | operator, fifteen candidates in all.
            var d = obb2._center - obb1._center;

            var wx = obb1._halfSize1;
            var wy = obb1._halfSize2;
            var wz = obb1._halfSize3;

            var lx = obb2._halfSize1;
            var ly = obb2._halfSize2;
            var lz = obb2._halfSize3;

            var a = obb1.Orientation.Column1;
            var b = obb1.Orientation.Column2;
            var c = obb1.Orientation.Column3;

            var x = obb2.Orientation.Column1;
            var y = obb2.Orientation.Column2;
            var z = obb2.Orientation.Column3;

            Vect3[] separationAxises ={ //test over all separation axises
                                      a,b,c,
                                      x,y,z,
                                      a | x, a | y, a | z,
                                      b | x, b | y, b | z,
                                      c | x, c | y, c | z
                                  };

            foreach (Vect3 t in separationAxises)
            {
                Vect3 n = t; //test separation axis n

                // Combinations of parallel axes come out zero and cannot be normalized, so they
                // are skipped.
                if (ApproximateComparer.Default.IsZero(ref n))
                {
                    continue;
                }

                n.Normalize();

                // Distance between the centers projected onto the axis; r1 and r2 are each box's
                // half extents projected onto the same axis.
                double d1 = Abs(d.x * n.x + d.y * n.y + d.z * n.z);

                //project all 3 half edge lengths of the given OBB onto separation axis n
                double r1 = Abs(wx * (a.x * n.x + a.y * n.y + a.z * n.z)) +
                            Abs(wy * (b.x * n.x + b.y * n.y + b.z * n.z)) +
                            Abs(wz * (c.x * n.x + c.y * n.y + c.z * n.z));
                double r2 = Abs(lx * (x.x * n.x + x.y * n.y + x.z * n.z)) +
                            Abs(ly * (y.x * n.x + y.y * n.y + y.z * n.z)) +
                            Abs(lz * (z.x * n.x + z.y * n.y + z.z * n.z));

                //if on any separation axis n the distance between box centers is greater
                //than the projected radii, then it is not overlapped
                if (ApproximateComparer.Default.IsGreater(d1, r1 + r2))
                {
                    return false;
                }
            }

            return true;
        }

        private static double Abs(double f)
        {
            return System.Math.Abs(f);
        }

        private static void Rnd3(out double x, out double y, out double z)
        {
            // Splits one draw into three values: d in [0, 8), x = d mod 2, y = (d/2) mod 2, z =
            // d/4. For d = 0.7 this gives 5.6, so x = 1.6, y = 2.8 mod 2 = 0.8, and z = 1.4.
            double d = _rnd.NextDouble();
            d *= 8;

            x = d % 2;
            d *= 0.5;
            y = d % 2;
            d *= 0.5;
            z = d;
        }

        #region Implementation of IBoundingBox3

        public Vect3 Center
        {
            get { return _center; }
        }

        public Vect3[] Corners
        {
            get
            {
                // Each column is halved and scaled by its size, giving a half-edge vector from the
                // center.
                var halfGlobalOrientation = (0.5 * _orientation);

                var c0 = halfGlobalOrientation.Column1 * _size1;
                var c1 = halfGlobalOrientation.Column2 * _size2;
                var c2 = halfGlobalOrientation.Column3 * _size3;

                var normal = Vect3.Cross(ref c0, ref c1);
                normal = normal.Normalized;

                // If c2 does not point along c0 × c1, it is flipped so the corner order below
                // follows a right-handed frame.
                if (!normal.ApproximateEquals(c2.Normalized))
                {
                    c2 *= -1.0;
                }

                // The first four corners lie on the -c2 face and the last four on the +c2 face, in
                // the same order around each face.
                return new[]
                           {
                               _center - c0 - c1 - c2,
                               _center + c0 - c1 - c2,
                               _center + c0 + c1 - c2,
                               _center - c0 + c1 - c2,

                               _center - c0 - c1 + c2,
                               _center + c0 - c1 + c2,
                               _center + c0 + c1 + c2,
                               _center - c0 + c1 + c2
                           };
            }
        }

        public bool ContainsPoint(Vect3 p)
        {
            throw new NotSupportedException();
        }

        public IBoundingBox3 Transform(ref Matrix4x4 t)
        {
            // The matrix is passed by ref, so Normalize changes the caller's matrix too.
            t.Normalize();

            // Only the upper 3x3 rotation and the translation row are used; the center is
            // rotated and then translated.
            var rotation = _orientation * new Matrix3x3(t.m11, t.m12, t.m13, t.m21, t.m22, t.m23, t.m31, t.m32, t.m33);

            // Only the center and orientation change; the sizes carry over unchanged.
            return
                new OBB3(t.AffineTransform(_center), rotation, _size1, _size2, _size3);
        }
        #endregion
    }
}
