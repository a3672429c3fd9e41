/*
 * Provides tolerance-based comparisons of doubles, vectors, matrices and edges, built around one
 * epsilon fixed at construction. The constructor derives three thresholds from it, Eps, its square
 * Eps2 and its 1.5 power Eps15, and stores their negations. Every test then checks a value or a
 * difference against one of these bands, and the vector and matrix overloads reduce to
 * per-component scalar calls. Shared instances with fixed epsilons are built once in the static
 * constructor. The struct also implements the standard comparer interfaces for sorting and
 * equality, though its hash methods throw, and offers rounding and zero-snapping helpers that
 * reuse the same thresholds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math {
    public struct ApproximateComparer : IComparer<double>, IComparer<Vect2>, IComparer<Vect3>, IComparer<Vect4>, IEqualityComparer<double>, IEqualityComparer<Vect2>, IEqualityComparer<Vect3>, IEqualityComparer<Vect4>, IEqualityComparer<Matrix3x3>, IEqualityComparer<Matrix4x4> {
        /// <summary>
        /// Negations of Eps, Eps2 and Eps15, computed once so the lower-bound tests compare against
        /// a stored value instead of negating on each call.
        /// </summary>
        private readonly double _negEps;
        private readonly double _negEps2;
        private readonly double _negEps15;
        /// <summary>
        /// Shared instances assigned in the static constructor: Default uses 1E-5, SmallTolerance
        /// 1E-7 and LargeTolerance 1E-3.
        /// </summary>
        public static ApproximateComparer Default;
        public static ApproximateComparer SmallTolerance;
        public static ApproximateComparer LargeTolerance;

        public double Eps { get; }
        /// <summary>
        /// Square of Eps, used by the finer tests with a 2 suffix and by the orientation tests;
        /// with Default it is 1E-10.
        /// </summary>
        public double Eps2 { get; }
        /// <summary>
        /// Eps raised to the power 1.5, which lies between Eps and Eps2 for any epsilon below 1;
        /// with Default it is about 3.16E-8.
        /// </summary>
        public double Eps15 { get; }
        /// <summary>
        /// Decimal places used by the Round overloads, derived from Eps by CalcDecimals.
        /// </summary>
        public int RoundingDecimals { get; }
        public static ApproximateComparer LegacyEpsilonApx;

        /// <summary>
        /// Builds LegacyEpsilonApx with 1E-4 first, then the three shared instances through their
        /// factory methods.
        /// </summary>
        static ApproximateComparer() {
            LegacyEpsilonApx = new ApproximateComparer(1E-4);

            Default = CreateDefault();
            SmallTolerance = CreateSmallToleranceComparer();
            LargeTolerance = CreateLargeToleranceComparer();
        }

        public ApproximateComparer(double eps) {
            // Only an exact zero is rejected; default(ApproximateComparer) never runs this
            // constructor and leaves every threshold at zero.
            if(eps == 0d) {
                throw new ArgumentOutOfRangeException("eps", eps, "Epsilon must not be exactly zero!");
            }
            Eps = eps;
            Eps2 = eps * eps;
            Eps15 = System.Math.Pow(Eps, 1.5);
            this._negEps = -Eps;
            this._negEps2 = -Eps2;
            this._negEps15 = -Eps15;
            RoundingDecimals = CalcDecimals(Eps);
        }

        /// <summary>
        /// The three factories differ only in epsilon, and the same values seed the shared static
        /// instances.
        /// </summary>
        public static ApproximateComparer CreateDefault() {
            return new ApproximateComparer(1E-5);
        }
        public static ApproximateComparer CreateSmallToleranceComparer() {
            return new ApproximateComparer(1E-7);
        }
        public static ApproximateComparer CreateLargeToleranceComparer() {
            return new ApproximateComparer(1E-3);
        }

        /// <summary>
        /// Calculate the amount of positive decimal places neccessary to represent espilon 1.5E-08 => 8, 0.0001 => 4
        /// </summary>
        /// <param name="eps"></param>
        /// <returns></returns>
        public static int CalcDecimals(double eps) {
            // Rounds the negative base-10 logarithm: 1E-5 gives 5, 1.5E-8 gives about 7.82 which
            // rounds to 8, and an epsilon above 1 such as 100 gives -2, which is clamped to 0.
            return System.Math.Max(0, (int)System.Math.Round(-System.Math.Log10(eps)));
        }

        public override string ToString() {
            return "Epsilon: " + Eps + ", Rounding decimals: " + RoundingDecimals;
        }

        public string ToString(double x) {
            return ToString(x, CultureInfo.InvariantCulture);
        }

        public string ToString(double x, IFormatProvider formatProvider) {
            // Exact zeros and values outside the Eps band print normally, while a tiny nonzero
            // value collapses to a signed zero; with Default, 3E-6 prints "+0" and -3E-6 prints
            // "-0".
            if(x == 0d || !this.IsZero(x)) return x.ToString(formatProvider);
            if(x < 0d) {
                return "-0";
            } else {
                return "+0";
            }
        }

        /// <summary>
        /// Scales the tolerance into a new comparer; a factor of zero gives an epsilon of zero, so
        /// the constructor throws.
        /// </summary>
        public static ApproximateComparer operator *(ApproximateComparer apx, double s) {
            return new ApproximateComparer(apx.Eps * s);
        }
        public static ApproximateComparer operator *(double s, ApproximateComparer apx) {
            return new ApproximateComparer(apx.Eps * s);
        }
        /// <summary>
        /// For example, Default / 10 yields a comparer with epsilon 1E-6 and 6 rounding decimals.
        /// </summary>
        public static ApproximateComparer operator /(ApproximateComparer apx, double s) {
            return new ApproximateComparer(apx.Eps / s);
        }

        public int Compare(double a, double b) {
            // Differences within [-Eps, Eps] count as equal, so with Default, 1.000004 against 1.0
            // gives 0, while 1.00002 against 1.0 gives 1.
            double d = a - b;
            if(d < _negEps) return -1;
            if(d > Eps) return 1;
            return 0;
        }
        public int Compare(Vect2 a, Vect2 b) {
            // Lexicographic order: x decides unless the x values are within tolerance, then y
            // decides. The Vect3 and Vect4 overloads continue the same way through z and w.
            int res = Compare(a.x, b.x);
            if(res != 0) return res;
            return Compare(a.y, b.y);
        }
        public int Compare(Vect3 a, Vect3 b) {
            int res = Compare(a.x, b.x);
            if(res != 0) return res;
            res = Compare(a.y, b.y);
            if(res != 0) return res;
            return Compare(a.z, b.z);
        }
        public int Compare(Vect4 a, Vect4 b) {
            int res = Compare(a.x, b.x);
            if(res != 0) return res;
            res = Compare(a.y, b.y);
            if(res != 0) return res;
            res = Compare(a.z, b.z);
            if(res != 0) return res;
            return Compare(a.w, b.w);
        }
#region orientation
        /// <summary>
        /// Returns true if checkedVect is on the left side of baseVect, that means if its angle is counterclockwise from 0° to 180°.
        /// </summary>
        public bool IsLeft(Vect2 checkedVect, Vect2 baseVect) {
            // The 2D cross product base × checked is positive for a counterclockwise turn; base
            // (1,0) with checked (0,1) gives 1. The threshold is the absolute Eps2 and is not
            // scaled by vector lengths, so short vectors fall into the neutral band sooner.
            return baseVect.x * checkedVect.y - baseVect.y * checkedVect.x > Eps2;
        }
        /// <summary>
        /// Returns true if checkedVect is on the right side of baseVect, that means if its angle is counterclockwise from 0° to -180°.
        /// </summary>
        public bool IsRight(Vect2 checkedVect, Vect2 baseVect) {
            // Uses the same cross product as IsLeft. Values within [-Eps2, Eps2] count as neither
            // left nor right, so collinear vectors fail both tests.
            return baseVect.x * checkedVect.y - baseVect.y * checkedVect.x < _negEps2;
        }
        public bool IsClockwise(Vect2 p1, Vect2 p2, Vect2 p3) {
            // Tests whether p3 lies right of the direction p1→p2; for (0,0), (1,0), (0,-1) the
            // cross product is -1, so the turn is clockwise.
            return IsRight(p3 - p1, p2 - p1);
        }
        public bool IsCounterClockwise(Vect2 p1, Vect2 p2, Vect2 p3) {
            return IsLeft(p3 - p1, p2 - p1);
        }
#endregion
#region approximately methods

        public bool IsZero(double x) {
            // Inclusive band: with Default, both 1E-5 and -1E-5 count as zero. The vector and
            // matrix overloads require every component to lie within it, and the ref versions run
            // the same test.
            return x <= Eps && x >= _negEps;
        }
        public bool IsZero(Vect4 v) {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }
        public bool IsZero(Vect3 v) {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }
        public bool IsZero(Vect2 v) {
            return IsZero(v.x) && IsZero(v.y);
        }
        public bool IsZero(ref Vect4 v) {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }
        public bool IsZero(ref Vect3 v) {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }
        public bool IsZero(ref Vect2 v) {
            return IsZero(v.x) && IsZero(v.y);
        }
        public bool IsZero(ref Matrix3x3 a) {
            return this.IsZero(a.m11) && this.IsZero(a.m12) && this.IsZero(a.m13) && this.IsZero(a.m21) && this.IsZero(a.m22) && this.IsZero(a.m23) && this.IsZero(a.m31) && this.IsZero(a.m32) && this.IsZero(a.m33);
        }
        public bool IsZero(ref Matrix4x4 a) {
            return this.IsZero(a.m11) && this.IsZero(a.m12) && this.IsZero(a.m13) && this.IsZero(a.m14) &&
                this.IsZero(a.m21) && this.IsZero(a.m22) && this.IsZero(a.m23) && this.IsZero(a.m24) &&
                this.IsZero(a.m31) && this.IsZero(a.m32) && this.IsZero(a.m33) && this.IsZero(a.m34) &&
                this.IsZero(a.m41) && this.IsZero(a.m42) && this.IsZero(a.m43) && this.IsZero(a.m44);
        }

        public bool IsGreater(double a, double b) {
            // The value must be strictly beyond the band: with Default, IsGreater(1.00002, 1) is
            // true but IsGreater(1.000005, 1) is false.
            return a > b + Eps;
        }
        public bool IsGreater(Vect2 a, Vect2 b) {
            // True only if every component is greater. Two vectors can therefore be neither
            // greater nor less than each other, as with (2,0) against (0,2).
            return IsGreater(a.x, b.x) && IsGreater(a.y, b.y);
        }
        public bool IsLess(double a, double b) {
            return a < b - Eps;
        }
        public bool IsLess(Vect2 a, Vect2 b) {
            return IsLess(a.x, b.x) && IsLess(a.y, b.y);
        }

        public bool Equals(double a, double b) {
            // This band is open, so a difference of exactly Eps is not equal here. The vector
            // overloads subtract componentwise and use the inclusive IsZero instead.
            double d = a - b;
            return d < Eps && d > _negEps;
        }
        public bool Equals(Vect2 a, Vect2 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }
        public bool Equals(ref Vect2 a, Vect2 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }
        public bool Equals(ref Vect2 a, ref Vect2 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }
        public bool Equals(Vect3 a, Vect3 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }
        public bool Equals(ref Vect3 a, Vect3 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }
        public bool Equals(ref Vect3 a, ref Vect3 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }
        public bool Equals(Vect4 a, Vect4 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            double dw = a.w - b.w;
            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }
        public bool Equals(ref Vect4 a, Vect4 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            double dw = a.w - b.w;
            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }
        public bool Equals(ref Vect4 a, ref Vect4 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            double dw = a.w - b.w;
            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }
        public bool Equals(Matrix3x3 a, Matrix3x3 b) {
            // The value overloads pass their parameters by ref to the ref-ref overload, which
            // compares all nine entries with the scalar Equals.
            return Equals(ref a, ref b);
        }
        public bool Equals(ref Matrix3x3 a, Matrix3x3 b) {
            return Equals(ref a, ref b);
        }
        public bool Equals(ref Matrix3x3 a, ref Matrix3x3 b) {
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13) &&
                   Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23) &&
                   Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33);
        }
        public bool Equals(Matrix4x4 a, Matrix4x4 b) {
            return Equals(ref a, ref b);
        }
        public bool Equals(ref Matrix4x4 a, Matrix4x4 b) {
            return Equals(ref a, ref b);
        }
        public bool Equals(ref Matrix4x4 a, ref Matrix4x4 b) {
            // Compares row by row and stops at the first entry pair whose difference reaches Eps
            // in size.
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13) && Equals(a.m14, b.m14) &&
                   Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23) && Equals(a.m24, b.m24) &&
                   Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33) && Equals(a.m34, b.m34) &&
                   Equals(a.m41, b.m41) && Equals(a.m42, b.m42) && Equals(a.m43, b.m43) && Equals(a.m44, b.m44);
        }

        public bool IsPositive(double x) {
            // IsPositive and IsNegative exclude the Eps band. IsPositiveOrZero and
            // IsNegativeOrZero accept values inside it but not the bound itself, so
            // IsPositiveOrZero(-Eps) is false.
            return x > Eps;
        }
        public bool IsNegative(double x) {
            return x < _negEps;
        }
        public bool IsPositiveOrZero(double x) {
            return x > _negEps;
        }
        public bool IsNegativeOrZero(double x) {
            return x < Eps;
        }

        public bool IsGreaterOrEqual(double a, double b) {
            // Accepts a lying up to Eps below b; the vector overloads require this of every
            // component.
            return a >= b - Eps;
        }
        public bool IsGreaterOrEqual(Vect2 a, Vect2 b) {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y);
        }
        public bool IsGreaterOrEqual(Vect3 a, Vect3 b) {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) && IsGreaterOrEqual(a.z, b.z);
        }
        public bool IsGreaterOrEqual(Vect4 a, Vect4 b) {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) && IsGreaterOrEqual(a.z, b.z) && IsGreaterOrEqual(a.w, b.w);
        }
        public bool IsLessOrEqual(double a, double b) {
            // Written as b >= a - Eps, so a may exceed b by at most Eps; with Default,
            // IsLessOrEqual(1.000005, 1) holds.
            return b >= a - Eps;
        }
        public bool IsLessOrEqual(Vect2 a, Vect2 b) {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y);
        }
        public bool IsLessOrEqual(Vect3 a, Vect3 b) {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) && IsLessOrEqual(a.z, b.z);
        }
        public bool IsLessOrEqual(Vect4 a, Vect4 b) {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) && IsLessOrEqual(a.z, b.z) && IsLessOrEqual(a.w, b.w);
        }

        /// <summary>
        /// Tests if t lies inside the interval [a,b]
        /// </summary>
        public bool InInterval(double t, double a, double b) {
            // Widens both ends of the interval by Eps, so with Default, 1.000005 counts as inside
            // [0, 1].
            return IsGreaterOrEqual(t, a) && IsLessOrEqual(t, b);
        }

        /// <summary>
        /// Returns 1 if a is clearly positive, -1 if a is clearly negative and 0 otherwise.
        /// </summary>
        public int Sign(double a) {
            // Bounds are inclusive here, so a value of exactly Eps already counts as positive.
            if(a >= Eps) return 1;
            if(a <= _negEps) return -1;
            return 0;
        }

        public bool HasOrientation(IEdge2 edge, Orientation orientation) {
            Vect2 a = edge.StartVertex.Position;
            Vect2 b = edge.EndVertex.Position;
            // Orientation.Horizontal compares y values; any other orientation falls to the default
            // branch and compares x values.
            switch(orientation) {
                case Orientation.Horizontal: return Equals(a.y, b.y);
                default: return Equals(a.x, b.x);
            }
        }

        public bool IsHorizontal(IEdge2 edge) {
            Vect2 a = edge.StartVertex.Position;
            Vect2 b = edge.EndVertex.Position;
            return Equals(a.y, b.y);
        }
        public bool IsVertical(IEdge2 edge) {
            Vect2 a = edge.StartVertex.Position;
            Vect2 b = edge.EndVertex.Position;
            return Equals(a.x, b.x);
        }
        public bool IsHorizontal(IEdge3 edge) {
            // In 3D an edge is horizontal when both ends share the z coordinate, and vertical when
            // their XY projections coincide.
            Vect3 a = edge.StartVertex.Coords;
            Vect3 b = edge.EndVertex.Coords;
            return Equals(a.z, b.z);
        }
        public bool IsVertical(IEdge3 edge) {
            Vect2 a = edge.StartVertex.Coords.XY;
            Vect2 b = edge.EndVertex.Coords.XY;
            return Equals(ref a, ref b);
        }
#endregion

#region fine methods
        public bool IsZero2(double x) {
            // Finer open band of ±Eps2, which is 1E-10 with Default. SameNormals applies it to a
            // squared cross-product length.
            return x > _negEps2 && x < Eps2;
        }
        public bool IsZero2(Vect3 v) {
            return IsZero2(v.x) && IsZero2(v.y) && IsZero2(v.z);
        }
        public bool IsZero2(Vect2 v) {
            return IsZero2(v.x) && IsZero2(v.y);
        }
        public bool IsZero2(ref Vect3 v) {
            return IsZero2(v.x) && IsZero2(v.y) && IsZero2(v.z);
        }
        public bool IsZero2(ref Vect2 v) {
            return IsZero2(v.x) && IsZero2(v.y);
        }
        public bool IsGreater2(double a, double b) {
            // Follows the same pattern as IsGreater and IsLess, with Eps2 as the margin.
            return a > b + Eps2;
        }
        public bool IsLess2(double a, double b) {
            return a < b - Eps2;
        }

        public bool Equals2(double a, double b) {
            double d = a - b;
            // Applies an open band of Eps2 to the difference; the vector overloads require it for
            // each component.
            return d < Eps2 && d > _negEps2;
        }
        public bool Equals2(Vect2 a, Vect2 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            return IsZero2(dx) && IsZero2(dy);
        }
        public bool Equals2(ref Vect2 a, ref Vect2 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            return IsZero2(dx) && IsZero2(dy);
        }
        public bool Equals2(Vect3 a, Vect3 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            return IsZero2(dx) && IsZero2(dy) && IsZero2(dz);
        }
        public bool Equals2(ref Vect3 a, ref Vect3 b) {
            double dx = a.x - b.x;
            double dy = a.y - b.y;
            double dz = a.z - b.z;
            return IsZero2(dx) && IsZero2(dy) && IsZero2(dz);
        }

        /// <summary>
        /// These sign tests use the Eps2 and Eps15 bands with strict comparisons. Among the tests
        /// with a 2 or 15 suffix, only IsZero15 includes its bounds.
        /// </summary>
        public bool IsPositive2(double x) {
            return x > Eps2;
        }
        public bool IsNegative2(double x) {
            return x < _negEps2;
        }
        public bool IsPositive15(double x) {
            return x > Eps15;
        }
        public bool IsNegative15(double x) {
            return x < _negEps15;
        }

        public bool IsPositiveOrZero15(double x) {
            return x > _negEps15;
        }
        public bool IsPositiveOrZero2(double x) {
            return x > _negEps2;
        }
        public bool IsNegativeOrZero15(double x) {
            return x < Eps15;
        }
        public bool IsNegativeOrZero2(double x) {
            return x < Eps2;
        }
        public bool IsGreaterOrEqual2(double a, double b) {
            // Both use strict comparisons, unlike IsGreaterOrEqual and IsLessOrEqual, so a
            // difference of exactly Eps2 is rejected.
            return a > b - Eps2;
        }
        public bool IsLessOrEqual2(double a, double b) {
            return b > a - Eps2;
        }
        public int Sign2(double a) {
            // Strict bounds: with Default, Sign2(1E-10) is 0 and Sign2(2E-10) is 1.
            if(a > Eps2) return 1;
            if(a < _negEps2) return -1;
            return 0;
        }
        public bool IsZero15(double a) {
            return a >= _negEps15 && a <= Eps15;
        }

        /// <summary>
        /// Opposite normals are ruled out by the dot test, since antiparallel vectors also have a
        /// zero cross product. The squared cross length is tested against Eps2, meaning |a||b|sin θ
        /// must stay below Eps, so the allowed angle shrinks as the vectors grow. A dot product of
        /// exactly zero passes the first test but then fails unless a vector is near zero.
        /// </summary>
        public bool SameNormals(ref Vect3 a, ref Vect3 b) {
            // check whether the angle between both normals is less than 90°
            if(Vect3.Dot(ref a, ref b) < 0) return false;

            // (colinearity is equivalent to a vanishing vector product)
            var cross = Vect3.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }

        /// <summary>
        /// Same test as the ref overload, taking value parameters.
        /// </summary>
        public bool SameNormals(Vect3 a, Vect3 b) {
            // check whether the angle between both normals is less than 90°
            if(Vect3.Dot(ref a, ref b) < 0) return false;

            // (colinearity is equivalent to a vanishing vector product)
            var cross = Vect3.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }

        /// <summary>
        /// After normalizing, the cross length equals sin θ, so with Default the normals must lie
        /// within about 1E-5 radians of each other.
        /// </summary>
        public bool SameNormalsSafe(Vect3 a, Vect3 b) {
            a.Normalize();
            b.Normalize();

            // check whether the angle between both normals is less than 90°
            if(Vect3.Dot(ref a, ref b) < 0) return false;
            
            // (colinearity is equivalent to a vanishing vector product)
            // safe -> we normalized before if normals are parallel
            var cross = Vect3.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }

        public bool IsInteger(double x) {
            // Measures the distance to the nearest integer, so values just above or just below an
            // integer, such as -2.0000001 or 2.9999999, both pass.
            return System.Math.Abs(x - System.Math.Round(x)) < Eps;
        }

        public double Round(double x) {
            // Math.Round with a digit count rounds midpoints to even by default; with Default,
            // 0.123456 becomes 0.12346. The vector overloads round each component the same way.
            return System.Math.Round(x, RoundingDecimals);
        }
        public Vect2 Round(Vect2 v) {
            return new Vect2(System.Math.Round(v.x, RoundingDecimals), System.Math.Round(v.y, RoundingDecimals));
        }
        public Vect3 Round(Vect3 v) {
            return new Vect3(System.Math.Round(v.x, RoundingDecimals), System.Math.Round(v.y, RoundingDecimals), System.Math.Round(v.z, RoundingDecimals));
        }
        public Vect4 Round(Vect4 v) {
            return new Vect4(System.Math.Round(v.x, RoundingDecimals), System.Math.Round(v.y, RoundingDecimals), System.Math.Round(v.z, RoundingDecimals), System.Math.Round(v.w, RoundingDecimals));
    }

        public bool IsMultipleOfPI(double angle) {
            // The sine stays within Eps only near kπ, so with Default an angle within about 1E-5
            // of a multiple of π qualifies.
            return IsZero(System.Math.Sin(angle));
        }
        public bool IsMultipleOfHalfPI(double angle) {
            // Adds the cosine test, so angles near π/2 plus any multiple of π also pass.
            return IsZero(System.Math.Sin(angle)) || IsZero(System.Math.Cos(angle));
        }

        #region double calculation methods for apx
         public double MulSum(double a, double b, double c, double d) {
            // The tolerance scales with the largest absolute input once that reaches 1. With
            // Default and inputs up to 100, the result snaps to zero below about 3.16E-6; inputs
            // all under 1 use the fixed Eps15.
            double biggest = BaseMath.Max(System.Math.Abs(a), System.Math.Abs(b), System.Math.Abs(c), System.Math.Abs(d));
            double d4Eps = biggest < 1 ? Eps15 : biggest * Eps15;
            double res = a * b + c * d;
            if(res > -d4Eps && res < d4Eps) {
                res = 0;
            }
            return res;
        }

        /// <summary>
        /// Computes a*d - b*c, the determinant of the 2×2 matrix with rows (a, b) and (c, d). It
        /// snaps the result to zero with the same input-scaled tolerance as MulSum.
        /// </summary>
        public double MulDiff(double a, double b, double c, double d) {
            double biggest = BaseMath.Max(System.Math.Abs(a), System.Math.Abs(b), System.Math.Abs(c), System.Math.Abs(d));
            double d4Eps = biggest < 1 ? Eps15 : biggest * Eps15;
            double res = a * d - b * c;
            if(res > -d4Eps && res < d4Eps) {
                res = 0;
            }
            return res;
        }
        public double CDiff0(double a, double b) {
            double d = a - b;
            // Differences strictly inside (-Eps, Eps) become exactly 0 and others are returned
            // unchanged; with Default, 3 - 2.999995 yields 0.
            if(_negEps < d && Eps > d) d = 0;
            return d;
        }
        #endregion

        #endregion
        #region IEqualityComparer Implementation
        /// <summary>
        /// The explicit implementations forward to the tolerance-based Equals overloads, passing
        /// their value parameters by ref.
        /// </summary>
        bool IEqualityComparer<double>.Equals(double x, double y) {
            return Equals(x, y);
        }
        int IEqualityComparer<double>.GetHashCode(double obj) {
            // Hashing throws for every type, so collections that hash with these comparers, such
            // as HashSet or Dictionary, throw as soon as they compute a hash.
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect2>.Equals(Vect2 x, Vect2 y) {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect2>.GetHashCode(Vect2 obj) {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect3>.Equals(Vect3 x, Vect3 y) {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect3>.GetHashCode(Vect3 obj) {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect4>.Equals(Vect4 x, Vect4 y) {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect4>.GetHashCode(Vect4 obj) {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix3x3>.Equals(Matrix3x3 x, Matrix3x3 y) {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Matrix3x3>.GetHashCode(Matrix3x3 obj) {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix4x4>.Equals(Matrix4x4 x, Matrix4x4 y) {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Matrix4x4>.GetHashCode(Matrix4x4 obj) {
            throw new InvalidOperationException();
        }
        #endregion
    }
}
