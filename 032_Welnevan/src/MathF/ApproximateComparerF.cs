/*
 * Compares floats, 2-, 3- and 4-component float vectors and 3x3 and 4x4 float matrices within a
 * tolerance that is fixed when an instance is built. The constructor derives Eps squared, Eps to
 * the power 1.5, their negations and a rounding decimal count once. Every predicate then tests a
 * value, or a component-wise difference, against one of these bands instead of against exact zero.
 * Vector and matrix overloads reduce to the float checks per component, and the explicit interface
 * members route the generic IComparer and IEqualityComparer calls into the same overloads.
 * Instance state is read-only, so the operators and conversions always build new instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF
{
    /// <summary>
    /// Equality under this comparer is not transitive: with Eps 1E-5, 0 equals 0.8E-5 and 0.8E-5
    /// equals 1.6E-5, but 0 does not equal 1.6E-5.
    /// </summary>
    public struct ApproximateComparerF : IComparer<float>,
        IComparer<Vect2F>, IComparer<Vect3F>, IComparer<Vect4F>,
        IEqualityComparer<float>,
        IEqualityComparer<Vect2F>, IEqualityComparer<Vect3F>, IEqualityComparer<Vect4F>,
        IEqualityComparer<Matrix3F>, IEqualityComparer<Matrix4F>
    {
        // precomputed values
        private readonly float _negEps;
        /// <summary>
        /// Negations of Eps, Eps2 and Eps15 are stored so the lower bound of each band needs no
        /// negation per call; the constructor sets them together with the properties, which keeps
        /// each pair in step.
        /// </summary>
        private readonly float _negEps2;
        private readonly float _negEps15;

        // members
        public static ApproximateComparerF Default;
        /// <summary>
        /// These presets and Default are mutable static fields assigned in the static constructor,
        /// so reassigning one changes the tolerance seen by every later reader.
        /// </summary>
        public static ApproximateComparerF SmallTolerance;
        public static ApproximateComparerF LargeTolerance;
        public static ApproximateComparerF LegacyEpsilonApx;
        /// <summary>
        /// Half-width of the band treated as zero by IsZero, Equals, Compare and the sign checks;
        /// any nonzero value is accepted.
        /// </summary>
        public float Eps { get; }
        /// <summary>
        /// Eps squared, used where a quantity is a product of two values, such as a 2D cross
        /// product or a squared length; with Eps 1E-5 it is 1E-10.
        /// </summary>
        public float Eps2 { get; }
        /// <summary>
        /// Eps to the power 1.5, a band between Eps and Eps2; with Eps 1E-5 it is about 3.16E-8,
        /// and it is the base limit in MulSum and MulDiff.
        /// </summary>
        public float Eps15 { get; }
        /// <summary>
        /// Decimal places kept by Round, from CalcDecimals: 5 for Eps 1E-5, 3 for 1E-3, 7 for 1E-7.
        /// </summary>
        public int RoundingDecimals { get; }

        // construction
        static ApproximateComparerF()
        {
            // Each preset is built independently from its own literal, so the order of these
            // assignments does not change the results.
            LegacyEpsilonApx = new ApproximateComparerF(1E-4f);
            Default = CreateDefault();
            SmallTolerance = CreateSmallToleranceComparer();
            LargeTolerance = CreateLargeToleranceComparer();
        }

        public ApproximateComparerF(float eps)
        {
            // Only an exact zero is rejected; the scaling operators also pass through here, so
            // multiplying a comparer by 0 throws.
            if (eps == 0f)
                throw new ArgumentOutOfRangeException(nameof(eps), eps,
                    $"Epsilon must not be exactly zero!");

            this.Eps = eps;
            this.Eps2 = eps * eps;
            // Math.Pow works in double, so the result is cast back to float; Eps 1E-4 gives 1E-6.
            this.Eps15 = (float)System.Math.Pow(Eps, 1.5);

            _negEps = -Eps;
            _negEps2 = -Eps2;
            _negEps15 = -Eps15;

            RoundingDecimals = CalcDecimals(Eps);
        }

        // factories
        public static ApproximateComparerF CreateDefault()
        {
            // Each factory returns a fresh instance, while the static fields hold the instances
            // made during type initialization; this one gives Eps2 1E-10 and 5 rounding decimals.
            return new ApproximateComparerF(1E-5f);
        }
        public static ApproximateComparerF CreateSmallToleranceComparer()
        {
            return new ApproximateComparerF(1E-7f);
        }
        public static ApproximateComparerF CreateLargeToleranceComparer()
        {
            return new ApproximateComparerF(1E-3f);
        }

        // construction helper functions
        public static int CalcDecimals(float eps)
        {
            // Rounds -log10(eps) to the nearest integer and clamps at 0: 1E-5 gives 5, 5E-4 gives
            // 3.3 and thus 3, and any eps of 1 or more gives 0, which makes Round snap to whole
            // numbers.
            return System.Math.Max(0, (int)System.Math.Round(-System.Math.Log10(eps)));
        }

        // formatting
        public override string ToString()
        {
            // String concatenation formats Eps with the current culture, unlike ToString(float),
            // which defaults to the invariant culture.
            return "Epsilon: " + Eps + ", Rounding decimals: " + RoundingDecimals;
        }
        public string ToString(float x)
        {
            return ToString(x, CultureInfo.InvariantCulture);
        }
        public string ToString(float x, IFormatProvider formatProvider)
        {
            // Exact zeros and values outside the band print normally; a nonzero value inside the
            // band prints as a signed zero, e.g. with Eps 1E-5, 3E-6 gives +0 and -3E-6 gives -0.
            // Negative zero compares equal to 0f, so it takes the first branch.
            if (x == 0f || !IsZero(x))
                return x.ToString(formatProvider);
            // in this case x != 0 && IsZero(x) which means |x| <= eps
            //  thus it has to return +0 or -0 respectively
            return (x >= 0f) ? "+0" : "-0";
        }

        // operators
        public static ApproximateComparerF operator *(ApproximateComparerF apx, float s)
        {
            // Scales the tolerance and rebuilds every derived value through the constructor:
            // Default * 10 gives Eps 1E-4, Eps2 1E-8 and 4 rounding decimals.
            return new ApproximateComparerF(apx.Eps * s);
        }
        public static ApproximateComparerF operator *(float s, ApproximateComparerF apx)
        {
            return new ApproximateComparerF(apx.Eps * s);
        }
        /// <summary>
        /// Division rebuilds the same way, so Default / 100 gives Eps 1E-7 and 7 rounding decimals.
        /// </summary>
        public static ApproximateComparerF operator /(ApproximateComparerF apx, float s)
        {
            return new ApproximateComparerF(apx.Eps / s);
        }

        // standard compare methods
        public int Compare(float a, float b)
        {
            // A difference inside [-Eps, Eps], ends included, yields 0: with Eps 1E-5,
            // Compare(1.00002, 1) returns 1 and Compare(1.000005, 1) returns 0.
            float diff = a - b;
            if (diff < _negEps)
                return -1;
            if (diff > Eps)
                return 1;
            return 0;
        }
        public int Compare(Vect2F a, Vect2F b)
        {
            // Lexicographic order: x decides unless the x values lie within Eps of each other, and
            // only then does y decide.
            int c = Compare(a.x, b.x);
            if (c != 0) return c;
            return Compare(a.y, b.y);
        }
        public int Compare(Vect3F a, Vect3F b)
        {
            // Same lexicographic scheme, with z as the last key.
            int c = Compare(a.x, b.x);
            if (c != 0) return c;
            c = Compare(a.y, b.y);
            if (c != 0) return c;
            return Compare(a.z, b.z);
        }
        public int Compare(Vect4F a, Vect4F b)
        {
            // Same lexicographic scheme over four keys, with w deciding last.
            int c = Compare(a.x, b.x);
            if (c != 0) return c;
            c = Compare(a.y, b.y);
            if (c != 0) return c;
            c = Compare(a.z, b.z);
            if (c != 0) return c;
            return Compare(a.w, b.w);
        }

        // relationship on vector level
        public bool IsLeft(Vect2F checkedVect, Vect2F baseVect)
        {
            // The expression is the z component of the cross product baseVect x checkedVect, which
            // is positive when checkedVect turns counter-clockwise from baseVect. As a product of
            // two coordinates it is tested against Eps2: base (1,0) and checked (1,1E-4) give
            // 1E-4, which exceeds 1E-10, so the result is left.
            return baseVect.x * checkedVect.y - baseVect.y * checkedVect.x > Eps2;
        }
        public bool IsRight(Vect2F checkedVect, Vect2F baseVect)
        {
            // Mirror of IsLeft; when the cross value lies within [-Eps2, Eps2], both IsLeft and
            // IsRight return false and the vectors count as collinear within tolerance.
            return baseVect.x * checkedVect.y - baseVect.y * checkedVect.x < _negEps2;
        }

        // zero compare methods
        // -----
        public bool IsZero(float x)
        {
            // Both ends are inclusive, so x == Eps counts as zero, unlike Equals(float, float) and
            // IsZero2, whose bands exclude their ends.
            return x <= Eps && x >= _negEps;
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
        // -----
        public bool IsZero(ref Vect4F v)
        {
            // Same test as the by-value overload above, with the vector read through a reference.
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
        // -----
        public bool IsZero(ref Matrix3F a)
        {
            // All nine entries must lie within Eps of zero; the && chain stops at the first entry
            // outside the band.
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

        // relational compare methods
        public bool IsGreater(float a, float b)
        {
            // Requires a to exceed b by more than Eps: with Eps 1E-5, IsGreater(1.00002, 1) is
            // true and IsGreater(1.000005, 1) is false.
            return a > b + Eps;
        }
        public bool IsGreater(Vect2F a, Vect2F b)
        {
            // True only when both components are greater, so for vectors (2,0) against (1,1) is
            // neither greater nor less, nor less-or-equal.
            return IsGreater(a.x, b.x) && IsGreater(a.y, b.y);
        }
        public bool IsLess(float a, float b)
        {
            return a < b - Eps;
        }
        public bool IsLess(Vect2F a, Vect2F b)
        {
            return IsLess(a.x, b.x) && IsLess(a.y, b.y);
        }

        // equality compare methods
        // -----
        public bool Equals(float a, float b)
        {
            // The ends are excluded, so a difference of exactly Eps is unequal here, while the
            // vector overloads, which go through IsZero, accept it.
            float diff = a - b;
            return diff < Eps && diff > _negEps;
        }
        public bool Equals(Vect2F a, Vect2F b)
        {
            // Forms each component difference first and then tests it with the inclusive IsZero
            // band.
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            return IsZero(ax) && IsZero(ay);
        }
        /// <summary>
        /// Only the way a is passed differs; the result matches Equals(Vect2F, Vect2F).
        /// </summary>
        public bool Equals(ref Vect2F a, Vect2F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            return IsZero(ax) && IsZero(ay);
        }
        public bool Equals(ref Vect2F a, ref Vect2F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            return IsZero(ax) && IsZero(ay);
        }
        // -----
        public bool Equals(Vect3F a, Vect3F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            return IsZero(ax) && IsZero(ay) && IsZero(az);
        }
        public bool Equals(ref Vect3F a, Vect3F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            return IsZero(ax) && IsZero(ay) && IsZero(az);
        }
        public bool Equals(ref Vect3F a, ref Vect3F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            return IsZero(ax) && IsZero(ay) && IsZero(az);
        }
        // -----
        public bool Equals(Vect4F a, Vect4F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            float aw = a.w - b.w;
            return IsZero(ax) && IsZero(ay) && IsZero(az) && IsZero(aw);
        }
        public bool Equals(ref Vect4F a, Vect4F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            float aw = a.w - b.w;
            return IsZero(ax) && IsZero(ay) && IsZero(az) && IsZero(aw);
        }
        public bool Equals(ref Vect4F a, ref Vect4F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            float aw = a.w - b.w;
            return IsZero(ax) && IsZero(ay) && IsZero(az) && IsZero(aw);
        }
        // -----
        [Obsolete("Use another version of this function which takes parameters by ref, if possible, to avoid unnecessary copies.")]
        public bool Equals(Matrix3F a, Matrix3F b)
        {
            // Forwards the local copies to the by-ref overload, so the result matches it exactly.
            return Equals(ref a, ref b);
        }
        [Obsolete("Use another version of this function which takes parameters by ref, if possible, to avoid unnecessary copies.")]
        public bool Equals(ref Matrix3F a, Matrix3F b)
        {
            return Equals(ref a, ref b);
        }
        public bool Equals(ref Matrix3F a, ref Matrix3F b)
        {
            // Uses Equals(float, float) per entry, so matrix equality excludes the band ends,
            // unlike the vector overloads.
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13)
                && Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23)
                && Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33);
        }
        [Obsolete("Use another version of this function which takes parameters by ref, if possible, to avoid unnecessary copies.")]
        public bool Equals(Matrix4F a, Matrix4F b)
        {
            return Equals(ref a, ref b);
        }
        [Obsolete("Use another version of this function which takes parameters by ref, if possible, to avoid unnecessary copies.")]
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

        // sign compare methods
        public bool IsPositive(float x)
        {
            // IsPositive and IsNegative are strict, so values in [-Eps, Eps] are neither.
            return x > Eps;
        }
        public bool IsNegative(float x)
        {
            return x < _negEps;
        }
        public bool IsPositiveOrZero(float x)
        {
            // At x == -Eps, both IsNegative and IsPositiveOrZero are false while IsZero is true;
            // the same holds at x == Eps for IsPositive and IsNegativeOrZero.
            return x > _negEps;
        }
        public bool IsNegativeOrZero(float x)
        {
            return x < Eps;
        }

        // extended compare methods
        public bool IsGreaterOrEqual(float a, float b)
        {
            // Accepts a down to Eps below b: with Eps 1E-5, IsGreaterOrEqual(0.999995, 1) is true.
            return a >= b - Eps;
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
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y)
                && IsGreaterOrEqual(a.z, b.z) && IsGreaterOrEqual(a.w, b.w);
        }
        public bool IsLessOrEqual(float a, float b)
        {
            // Written as b >= a - Eps, which is a <= b + Eps, so a may exceed b by up to Eps.
            return b >= a - Eps;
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
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y)
                && IsLessOrEqual(a.z, b.z) && IsLessOrEqual(a.w, b.w);
        }
        public bool InInterval(float t, float a, float b)
        {
            // Accepts t in [a - Eps, b + Eps]; if a exceeds b by more than 2 * Eps, no t
            // qualifies.
            return IsGreaterOrEqual(t, a) && IsLessOrEqual(t, b);
        }
        public int Sign(float a)
        {
            // Inclusive at the band ends, so Sign(Eps) is 1 even though IsZero(Eps) is true; Sign2
            // below is exclusive at its ends.
            if (a >= Eps) return 1;
            if (a <= _negEps) return -1;
            return 0;
        }

        // compare methods with different exactness (using Eps2)
        public bool IsZero2(float x)
        {
            // Strict band (-Eps2, Eps2), far narrower than IsZero: with Eps 1E-5, 1E-8 counts as
            // zero for IsZero but not for IsZero2.
            return x > _negEps2 && x < Eps2;
        }
        public bool IsZero2(Vect3F v)
        {
            return IsZero2(v.x) && IsZero2(v.y) && IsZero2(v.z);
        }
        public bool IsZero2(Vect2F v)
        {
            return IsZero2(v.x) && IsZero2(v.y);
        }
        public bool IsZero2(ref Vect3F v)
        {
            return IsZero2(v.x) && IsZero2(v.y) && IsZero2(v.z);
        }
        public bool IsZero2(ref Vect2F v)
        {
            return IsZero2(v.x) && IsZero2(v.y);
        }
        public bool IsGreater2(float a, float b)
        {
            // The Eps2 relational checks apply the same scheme as IsGreater and IsLess with the
            // squared tolerance.
            return a > b + Eps2;
        }
        public bool IsLess2(float a, float b)
        {
            return a < b - Eps2;
        }
        public bool Equals2(float a, float b)
        {
            // The ends are excluded, matching IsZero2, so the vector Equals2 overloads agree with
            // this one at the boundary.
            float diff = a - b;
            return diff < Eps2 && diff > _negEps2;
        }
        public bool Equals2(Vect2F a, Vect2F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            return IsZero2(ax) && IsZero2(ay);
        }
        public bool Equals2(ref Vect2F a, ref Vect2F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            return IsZero2(ax) && IsZero2(ay);
        }
        public bool Equals2(Vect3F a, Vect3F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            return IsZero2(ax) && IsZero2(ay) && IsZero2(az);
        }
        public bool Equals2(ref Vect3F a, ref Vect3F b)
        {
            float ax = a.x - b.x;
            float ay = a.y - b.y;
            float az = a.z - b.z;
            return IsZero2(ax) && IsZero2(ay) && IsZero2(az);
        }
        public bool IsPositive2(float x)
        {
            return x > Eps2;
        }
        public bool IsNegative2(float x)
        {
            return x < _negEps2;
        }
        public bool IsPositive15(float x)
        {
            return x > Eps15;
        }
        public bool IsNegative15(float x)
        {
            return x < _negEps15;
        }
        public bool IsPositiveOrZero15(float x)
        {
            return x > _negEps15;
        }
        public bool IsPositiveOrZero2(float x)
        {
            return x > _negEps2;
        }
        public bool IsNegativeOrZero15(float x)
        {
            return x < Eps15;
        }
        public bool IsNegativeOrZero2(float x)
        {
            return x < Eps2;
        }
        public bool IsGreaterOrEqual2(float a, float b)
        {
            // Unlike IsGreaterOrEqual, the test is strict, so a == b - Eps2 gives false.
            return a > b - Eps2;
        }
        public bool IsLessOrEqual2(float a, float b)
        {
            // Means a < b + Eps2, strictly.
            return b > a - Eps2;
        }
        public int Sign2(float a)
        {
            // Strict at both ends, so Sign2(Eps2) is 0.
            if (a > Eps2) return 1;
            if (a < _negEps2) return -1;
            return 0;
        }
        public bool IsZero15(float a)
        {
            // Inclusive at plus and minus Eps15, while the other Eps15 predicates are strict.
            return a >= _negEps15 && a <= Eps15;
        }

        // comparison, taking exactness into account
        public bool SameNormals(ref Vect3F a, ref Vect3F b)
        {
            // Vectors pointing into opposite half-spaces are rejected first, because the cross
            // product alone cannot tell parallel from anti-parallel. The squared cross length
            // grows with the product of both squared lengths times the squared sine of the angle,
            // so for unit vectors the test passes when that sine is below about Eps. Longer
            // vectors give larger values for the same angle, and perpendicular unit vectors fail
            // at the cross test.
            if (Vect3F.Dot(ref a, ref b) < 0f)
                return false;
            Vect3F cross = Vect3F.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }
        public bool SameNormals(Vect3F a, Vect3F b)
        {
            if (Vect3F.Dot(ref a, ref b) < 0f)
                return false;
            Vect3F cross = Vect3F.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }
        public bool SameNormalsSafe(Vect3F a, Vect3F b)
        {
            // Normalizing first removes the dependence on length, so the Eps2 threshold
            // corresponds to an angle whose sine is below about Eps.
            a.Normalize();
            b.Normalize();
            if (Vect3F.Dot(ref a, ref b) < 0f)
                return false;
            Vect3F cross = Vect3F.Cross(ref a, ref b);
            return IsZero2(cross.LengthSquared);
        }

        // round x for internal usage
        public bool IsInteger(float x)
        {
            // Measures the distance to the nearest integer, so values just above or just below an
            // integer, such as -2.00001 or 2.99999, both pass.
            return System.Math.Abs(x - System.Math.Round(x)) < Eps;
        }
        public float Round(float x)
        {
            // Math.Round with a decimal count works in double and uses round-half-to-even by
            // default; with Default's 5 decimals, 1.234567 becomes 1.23457.
            return (float)System.Math.Round(x, RoundingDecimals);
        }
        public Vect2F Round(Vect2F v)
        {
            // Each component is rounded separately to RoundingDecimals places.
            return new Vect2F(
                System.Math.Round(v.x, RoundingDecimals),
                System.Math.Round(v.y, RoundingDecimals));
        }
        public Vect3F Round(Vect3F v)
        {
            return new Vect3F(
                System.Math.Round(v.x, RoundingDecimals),
                System.Math.Round(v.y, RoundingDecimals),
                System.Math.Round(v.z, RoundingDecimals));
        }
        public Vect4F Round(Vect4F v)
        {
            return new Vect4F(
                System.Math.Round(v.x, RoundingDecimals),
                System.Math.Round(v.y, RoundingDecimals),
                System.Math.Round(v.z, RoundingDecimals),
                System.Math.Round(v.w, RoundingDecimals));
        }
        public bool IsMultipleOfPI(float angle)
        {
            // Near a multiple of pi the sine is close to the offset from that multiple, so this
            // accepts angles within roughly Eps of one.
            return IsZero(MathX.Sin(angle));
        }
        public bool IsMultipleOfHalfPI(float angle)
        {
            // The cosine test adds the odd multiples of pi/2.
            return IsZero(MathX.Sin(angle)) || IsZero(MathX.Cos(angle));
        }

        // epsilon closed operations for higher exactness
        public float MulSum(float a, float b, float c, float d)
        {
            // The snap limit grows with the largest absolute input once that reaches 1: with
            // Default, inputs up to magnitude 1 use about 3.16E-8, and an input of 1000 raises the
            // limit to about 3.16E-5.
            float magnitude = System.Math.Max(System.Math.Max(System.Math.Max(System.Math.Abs(a), System.Math.Abs(b)), System.Math.Abs(c)), System.Math.Abs(d));
            float limit = magnitude < 1f ? Eps15 : magnitude * Eps15;

            float sum = a * b + c * d;
            // A sum strictly inside (-limit, limit) is replaced by an exact 0, so callers can test
            // the result against zero directly.
            if (sum > -limit && sum < limit) sum = 0f;
            return sum;
        }
        public float MulDiff(float a, float b, float c, float d)
        {
            float magnitude = System.Math.Max(System.Math.Max(System.Math.Max(System.Math.Abs(a), System.Math.Abs(b)), System.Math.Abs(c)), System.Math.Abs(d));
            float limit = magnitude < 1f ? Eps15 : magnitude * Eps15;

            // Computes a*d - b*c, the determinant of the 2x2 matrix with rows (a, b) and (c, d),
            // which pairs the arguments differently from MulSum; a result inside (-limit, limit)
            // becomes exactly 0.
            float diff = a * d - b * c;
            if (diff > -limit && diff < limit) diff = 0f;
            return diff;
        }

        public float CDiff0(float a, float b)
        {
            // Returns a - b, or an exact 0 when the difference lies strictly inside (-Eps, Eps):
            // with Eps 1E-5, CDiff0(1.000005, 1) is 0 and CDiff0(1.00002, 1) is about 2E-5.
            float diff = a - b;
            if (Eps > diff && _negEps < diff) diff = 0f;
            return diff;
        }

        // conversion
        public static explicit operator ApproximateComparerF(Welnevan.Math.ApproximateComparer dApx)
        {
            // Narrows the double epsilon to float; a double epsilon too small for float, such as
            // 1E-50, becomes 0 and makes the constructor throw.
            return new ApproximateComparerF((float)dApx.Eps);
        }
        public static explicit operator Welnevan.Math.ApproximateComparer(ApproximateComparerF fApx)
        {
            // Widens Eps to double, so the double comparer receives the nearest float to the
            // original value, not the exact decimal value.
            return new Welnevan.Math.ApproximateComparer(fApx.Eps);
        }

        #region Interfaces
        // interface IEqualityComparer
        bool IEqualityComparer<float>.Equals(float x, float y)
        {
            // Routes to the strict float Equals.
            return Equals(x, y);
        }
        int IEqualityComparer<float>.GetHashCode(float obj)
        {
            // Any HashSet, Dictionary or LINQ operator such as Distinct that asks this comparer
            // for a hash gets InvalidOperationException, so only Equals-based uses of the
            // interface work.
            throw new System.InvalidOperationException();
        }

        bool IEqualityComparer<Vect2F>.Equals(Vect2F x, Vect2F y)
        {
            // The copies passed by the interface are handed by reference to the ref overload, so
            // the result equals Equals(ref Vect2F, ref Vect2F).
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect2F>.GetHashCode(Vect2F obj)
        {
            throw new System.InvalidOperationException();
        }

        bool IEqualityComparer<Vect3F>.Equals(Vect3F x, Vect3F y)
        {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect3F>.GetHashCode(Vect3F obj)
        {
            throw new System.InvalidOperationException();
        }

        bool IEqualityComparer<Vect4F>.Equals(Vect4F x, Vect4F y)
        {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Vect4F>.GetHashCode(Vect4F obj)
        {
            throw new System.InvalidOperationException();
        }

        bool IEqualityComparer<Matrix3F>.Equals(Matrix3F x, Matrix3F y)
        {
            // Calls the by-ref matrix overload directly, bypassing the obsolete wrappers, and
            // applies the strict per-entry bands.
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Matrix3F>.GetHashCode(Matrix3F obj)
        {
            throw new System.InvalidOperationException();
        }

        bool IEqualityComparer<Matrix4F>.Equals(Matrix4F x, Matrix4F y)
        {
            return Equals(ref x, ref y);
        }
        int IEqualityComparer<Matrix4F>.GetHashCode(Matrix4F obj)
        {
            throw new System.InvalidOperationException();
        }
        #endregion
    }
}
