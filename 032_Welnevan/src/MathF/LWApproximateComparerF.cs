/*
 * Tolerance-based comparisons for floats, vectors and matrices, built around one epsilon fixed at
 * construction. Every method checks a float, or a component-wise difference, against the bounds
 * _eps and _negEps. Vector and matrix checks apply the scalar rule to each component and need
 * every component to pass, while Compare orders vectors lexicographically. The struct implements
 * the IComparer and IEqualityComparer interfaces, but its GetHashCode members throw, so it suits
 * sorting and pairwise equality but not hashing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF
{
    /// <summary>
    /// An light-weight, allocation-free way to compare and check for numbers near zero etc.
    /// </summary>
    internal struct LWApproximateComparerF
        : IComparer<float>
        , IComparer<Vect2F>
        , IComparer<Vect3F>
        , IComparer<Vect4F>
        , IEqualityComparer<float>
        , IEqualityComparer<Vect2F>
        , IEqualityComparer<Vect3F>
        , IEqualityComparer<Vect4F>
        , IEqualityComparer<Matrix3F>
        , IEqualityComparer<Matrix4F>
    {
        /// <summary>
        /// Only an epsilon of exactly zero is rejected. The scaling operators also go through this
        /// check, so scaling by 0 throws.
        /// </summary>
        public LWApproximateComparerF(float eps)
        {
            if (0 == eps)
                throw new ArgumentOutOfRangeException("eps", eps, "Epsilon must not be exactly zero!");

            _eps = eps;
            _negEps = -_eps;
        }

        /// <summary>
        /// A default-constructed value skips the constructor check and has both bounds at zero, so
        /// IsZero then accepts only exact zero.
        /// </summary>
        private readonly float _eps;
        private readonly float _negEps;

        public override string ToString()
        {
            return "Epsilon: " + _eps;
        }

        /// <summary>
        /// Uses the invariant culture, so the text does not depend on the current locale.
        /// </summary>
        public string ToString(float x)
        {
            return ToString(x, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Values within tolerance but not exactly zero print as a signed zero. With eps 0.01,
        /// 0.004 gives "+0" and -0.004 gives "-0", while 0 and 0.5 print normally.
        /// </summary>
        public string ToString(float x, IFormatProvider formatProvider)
        {
            if (x == 0 || !IsZero(x))
            {
                return x.ToString(formatProvider);
            }
            return x < 0 ? "-0" : "+0";
        }

        /// <summary>
        /// Returns a new comparer with a scaled tolerance and leaves the original unchanged; eps
        /// 0.001 times 10 gives 0.01.
        /// </summary>
        public static LWApproximateComparerF operator *(LWApproximateComparerF apx, float s)
        {
            return new LWApproximateComparerF(apx._eps * s);
        }

        public static LWApproximateComparerF operator *(float s, LWApproximateComparerF apx)
        {
            return new LWApproximateComparerF(apx._eps * s);
        }

        /// <summary>
        /// For a positive eps, dividing by 0 gives an infinite epsilon. A quotient that underflows
        /// to exactly zero throws in the constructor.
        /// </summary>
        public static LWApproximateComparerF operator /(LWApproximateComparerF apx, float s)
        {
            return new LWApproximateComparerF(apx._eps / s);
        }

        /// <summary>
        /// Differences of up to eps either way count as ties, boundaries included. With eps 0.1,
        /// Compare(1.05, 1) is 0 and Compare(1.2, 1) is 1. Ties are not transitive, as 0, 0.08 and
        /// 0.16 show, so this is not a strict total order.
        /// </summary>
        public int Compare(float a, float b)
        {
            float diff = a - b;

            if (diff < _negEps)
                return -1;
            if (diff > _eps)
                return 1;
            return 0;
        }

        /// <summary>
        /// Lexicographic: y decides only when x is tied within tolerance.
        /// </summary>
        public int Compare(Vect2F a, Vect2F b)
        {
            int cmp = Compare(a.x, b.x);
            if (cmp != 0)
                return cmp;
            return Compare(a.y, b.y);
        }

        /// <summary>
        /// Same lexicographic rule, extended to z.
        /// </summary>
        public int Compare(Vect3F a, Vect3F b)
        {
            int cmp = Compare(a.x, b.x);

            if (cmp != 0)
                return cmp;

            cmp = Compare(a.y, b.y);

            if (cmp != 0)
                return cmp;

            return Compare(a.z, b.z);
        }

        public int Compare(Vect4F a, Vect4F b)
        {
            int cmp = Compare(a.x, b.x);

            if (cmp != 0)
                return cmp;

            cmp = Compare(a.y, b.y);

            if (cmp != 0)
                return cmp;

            cmp = Compare(a.z, b.z);

            if (cmp != 0)
                return cmp;

            return Compare(a.w, b.w);
        }

        /// <summary>
        /// Inclusive on both sides: true when x lies between -eps and eps.
        /// </summary>
        public bool IsZero(float x)
        {
            return x <= _eps && x >= _negEps;
        }

        public bool IsZero(Vect4F v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }

        public bool IsZero(Vect3F v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }

        public bool IsZero(Vect2F v)
        {
            return IsZero(v.x) && IsZero(v.y);
        }

        /// <summary>
        /// The ref overloads avoid copying the struct argument and give the same results as the
        /// by-value ones.
        /// </summary>
        public bool IsZero(ref Vect4F v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }

        public bool IsZero(ref Vect3F v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }

        public bool IsZero(ref Vect2F v)
        {
            return IsZero(v.x) && IsZero(v.y);
        }

        /// <summary>
        /// All nine entries must lie within tolerance of zero.
        /// </summary>
        public bool IsZero(ref Matrix3F a)
        {
            return IsZero(a.m11) && IsZero(a.m12) && IsZero(a.m13)
                && IsZero(a.m21) && IsZero(a.m22) && IsZero(a.m23)
                && IsZero(a.m31) && IsZero(a.m32) && IsZero(a.m33);
        }

        public bool IsZero(ref Matrix4F a)
        {
            return IsZero(a.m11) && IsZero(a.m12) && IsZero(a.m13) && IsZero(a.m14)
                && IsZero(a.m21) && IsZero(a.m22) && IsZero(a.m23) && IsZero(a.m24)
                && IsZero(a.m31) && IsZero(a.m32) && IsZero(a.m33) && IsZero(a.m34)
                && IsZero(a.m41) && IsZero(a.m42) && IsZero(a.m43) && IsZero(a.m44);
        }

        /// <summary>
        /// True only when a exceeds b by more than eps. Within tolerance, neither IsGreater nor
        /// IsLess holds.
        /// </summary>
        public bool IsGreater(float a, float b)
        {
            return a > b + _eps;
        }

        /// <summary>
        /// Every component must be greater. For (2, 0) against (0, 0), neither IsGreater nor
        /// IsLessOrEqual holds.
        /// </summary>
        public bool IsGreater(Vect2F a, Vect2F b)
        {
            return IsGreater(a.x, b.x) && IsGreater(a.y, b.y);
        }

        public bool IsLess(float a, float b)
        {
            return a < b - _eps;
        }

        public bool IsLess(Vect2F a, Vect2F b)
        {
            return IsLess(a.x, b.x) && IsLess(a.y, b.y);
        }

        /// <summary>
        /// Exclusive bounds: a difference of exactly eps is not equal here, unlike IsZero. Matrix
        /// Equals applies this rule to each entry.
        /// </summary>
        public bool Equals(float a, float b)
        {
            var diff = a - b;
            return diff < _eps && diff > _negEps;
        }

        /// <summary>
        /// Goes through IsZero, so a component difference of exactly eps still counts as equal.
        /// With eps 0.5, Equals(1.5f, 1f) is false, but the Vect2F pair (1.5, 0) and (1, 0) is
        /// equal.
        /// </summary>
        public bool Equals(Vect2F a, Vect2F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }

        public bool Equals(ref Vect2F a, Vect2F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }

        public bool Equals(ref Vect2F a, ref Vect2F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            return IsZero(dx) && IsZero(dy);
        }

        public bool Equals(Vect3F a, Vect3F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;

            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }

        public bool Equals(ref Vect3F a, Vect3F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;

            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }

        public bool Equals(ref Vect3F a, ref Vect3F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;

            return IsZero(dx) && IsZero(dy) && IsZero(dz);
        }

        public bool Equals(Vect4F a, Vect4F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;
            var dw = a.w - b.w;

            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }

        public bool Equals(ref Vect4F a, Vect4F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;
            var dw = a.w - b.w;

            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }

        public bool Equals(ref Vect4F a, ref Vect4F b)
        {
            var dx = a.x - b.x;
            var dy = a.y - b.y;
            var dz = a.z - b.z;
            var dw = a.w - b.w;

            return IsZero(dx) && IsZero(dy) && IsZero(dz) && IsZero(dw);
        }

        /// <summary>
        /// By-value parameters are local copies, so passing them by ref to the main overload cannot
        /// touch the caller's matrices.
        /// </summary>
        public bool Equals(Matrix3F a, Matrix3F b)
        {
            return Equals(ref a, ref b);
        }

        public bool Equals(ref Matrix3F a, Matrix3F b)
        {
            return Equals(ref a, ref b);
        }

        /// <summary>
        /// Uses float Equals on each entry, so all nine differences must be strictly inside (-eps,
        /// eps).
        /// </summary>
        public bool Equals(ref Matrix3F a, ref Matrix3F b)
        {
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13)
                && Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23)
                && Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33);
        }

        public bool Equals(Matrix4F a, Matrix4F b)
        {
            return Equals(ref a, ref b);
        }

        public bool Equals(ref Matrix4F a, Matrix4F b)
        {
            return Equals(ref a, ref b);
        }

        public bool Equals(ref Matrix4F a, ref Matrix4F b)
        {
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13) && Equals(a.m14, b.m14)
                && Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23) && Equals(a.m24, b.m24)
                && Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33) && Equals(a.m34, b.m34)
                && Equals(a.m41, b.m41) && Equals(a.m42, b.m42) && Equals(a.m43, b.m43) && Equals(a.m44, b.m44);
        }

        /// <summary>
        /// Strictly beyond eps. The OrZero checks below are exclusive too, so x equal to -eps is
        /// neither negative nor positive-or-zero.
        /// </summary>
        public bool IsPositive(float x)
        {
            return x > _eps;
        }

        public bool IsNegative(float x)
        {
            return x < _negEps;
        }

        public bool IsPositiveOrZero(float x)
        {
            return x > _negEps;
        }

        public bool IsNegativeOrZero(float x)
        {
            return x < _eps;
        }

        /// <summary>
        /// Inclusive: a may fall short of b by up to eps. With eps 0.1, IsGreaterOrEqual(0.95, 1)
        /// is true.
        /// </summary>
        public bool IsGreaterOrEqual(float a, float b)
        {
            return a >= b - _eps;
        }

        public bool IsGreaterOrEqual(Vect2F a, Vect2F b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y);
        }

        public bool IsGreaterOrEqual(Vect3F a, Vect3F b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) && IsGreaterOrEqual(a.z, b.z);
        }

        public bool IsGreaterOrEqual(Vect4F a, Vect4F b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) && IsGreaterOrEqual(a.z, b.z) && IsGreaterOrEqual(a.w, b.w);
        }

        /// <summary>
        /// Written as b &gt;= a - eps, which is the same as a &lt;= b + eps: a may exceed b by up
        /// to eps.
        /// </summary>
        public bool IsLessOrEqual(float a, float b)
        {
            return b >= a - _eps;
        }

        public bool IsLessOrEqual(Vect2F a, Vect2F b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y);
        }

        public bool IsLessOrEqual(Vect3F a, Vect3F b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) && IsLessOrEqual(a.z, b.z);
        }

        public bool IsLessOrEqual(Vect4F a, Vect4F b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) && IsLessOrEqual(a.z, b.z) && IsLessOrEqual(a.w, b.w);
        }

        /// <summary>
        /// Accepts t in [a - eps, b + eps]. With eps 0.1 and the interval [0, 1], 1.05 is inside
        /// and 1.2 is not.
        /// </summary>
        public bool InInterval(float t, float a, float b)
        {
            return IsGreaterOrEqual(t, a) && IsLessOrEqual(t, b);
        }

        /// <summary>
        /// Inclusive at the bounds: Sign(eps) is 1 even though IsZero(eps) is true. Only values
        /// strictly between -eps and eps give 0.
        /// </summary>
        public int Sign(float a)
        {
            if (a >= _eps)
                return 1;
            if (a <= _negEps)
                return -1;
            return 0;
        }

        /// <summary>
        /// Math.Round works on the value widened to double, and the difference is narrowed back to
        /// float. With eps 0.001, 2.9996 rounds to 3, and the gap of -0.0004 makes it an integer.
        /// </summary>
        public bool IsInteger(float x)
        {
            return IsZero((float)(x - System.Math.Round(x)));
        }

        /// <summary>
        /// The tolerance applies to the value MathX.Sin returns, not to the angle itself.
        /// </summary>
        public bool IsMultipleOfPI(float angle)
        {
            return IsZero(MathX.Sin(angle));
        }

        /// <summary>
        /// True if either MathX.Sin or MathX.Cos of the angle is within tolerance of zero.
        /// </summary>
        public bool IsMultipleOfHalfPI(float angle)
        {
            return IsZero(MathX.Sin(angle)) || IsZero(MathX.Cos(angle));
        }

        /// <summary>
        /// Returns a - b, snapped to 0 when strictly inside (-eps, eps). With eps 0.01,
        /// CDiff0(1.005, 1) is 0 and CDiff0(1.5, 1) is 0.5; a difference of exactly eps is kept.
        /// </summary>
        public float CDiff0(float a, float b)
        {
            float c = a - b;

            if (_negEps < c && _eps > c)
                c = 0;

            return c;
        }

        /// <summary>
        /// The explicit interface members forward to the public overloads.
        /// </summary>
        bool IEqualityComparer<float>.Equals(float x, float y)
        {
            return Equals(x, y);
        }

        /// <summary>
        /// Every GetHashCode here throws, so a Dictionary or HashSet built with this comparer fails
        /// on its first insert or lookup. Callers that only call Equals work.
        /// </summary>
        int IEqualityComparer<float>.GetHashCode(float obj)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The parameters are copies, so the ref call works on locals.
        /// </summary>
        bool IEqualityComparer<Vect2F>.Equals(Vect2F x, Vect2F y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect2F>.GetHashCode(Vect2F obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect3F>.Equals(Vect3F x, Vect3F y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect3F>.GetHashCode(Vect3F obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect4F>.Equals(Vect4F x, Vect4F y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect4F>.GetHashCode(Vect4F obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix3F>.Equals(Matrix3F x, Matrix3F y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Matrix3F>.GetHashCode(Matrix3F obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix4F>.Equals(Matrix4F x, Matrix4F y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Matrix4F>.GetHashCode(Matrix4F obj)
        {
            throw new InvalidOperationException();
        }
    }
}
