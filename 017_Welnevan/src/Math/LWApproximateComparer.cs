using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;
using Welnevan.Math.Topology;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Welnevan.Math
{
    #region class LWApproximateComparer

    /// <summary>
    /// Vergleicht Zahlenwerte, Vektoren und Matrizen bis auf eine Genauigkeit.
    /// </summary>
    internal struct LWApproximateComparer : IComparer<double>, IComparer<Vect2>, IComparer<Vect3>,
        IComparer<Vect4>, IEqualityComparer<double>, IEqualityComparer<Vect2>, IEqualityComparer<Vect3>,
        IEqualityComparer<Vect4>, IEqualityComparer<Matrix3x3>, IEqualityComparer<Matrix4x4>
    {
        /// <summary>
        /// A struct's default value has eps 0 and bypasses the constructor check. Such an instance
        /// compares exactly, with no tolerance.
        /// </summary>
        private readonly double _eps;
        private readonly double _negEps;

        /// <summary>
        /// Initialisiert eine neue <see cref="LWApproximateComparer"/>-Instanz.
        /// </summary>
        /// <param name="eps">Zahlenwert größer Null.</param>
        public LWApproximateComparer(double eps)
        {
            // Only an exact zero is rejected. The scaling operators build through this
            // constructor, so apx * 0 throws here too.
            if (0.0 == eps)
            {
                throw new ArgumentOutOfRangeException("eps", eps, "Epsilon must not be exactly zero!");
            }
            _eps = eps;
            // The negated bound is stored once so the range checks need no negation per call.
            _negEps = -_eps;
        }

        /// <summary>
        /// Gibt den Inhalt dieser Instanz als Zeichenkette wieder.
        /// </summary>
        /// <returns>Die Darstellung als <see cref="String"/>.</returns>
        public override string ToString()
        {
            return "Epsilon: " + _eps.ToString();
        }

        /// <summary>
        /// Gibt <paramref name="x"/> als Zeichenkette wieder; Werte, die bis auf Genauigkeit Null sind, werden als +0 bzw. -0 dargestellt.
        /// </summary>
        /// <param name="x">Der darzustellende Wert.</param>
        /// <returns>Die Darstellung von x oder (+/-)0.</returns>
        public string ToString(double x)
        {
            // The invariant culture fixes the decimal separator. The parameterless ToString uses
            // the current culture instead.
            return ToString(x, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string ToString(double x, IFormatProvider formatProvider)
        {
            // An exact 0.0 (and -0.0, which compares equal to it) is formatted normally. Only
            // nonzero values inside the tolerance become "+0" or "-0", which keeps the sign of the
            // noise visible. With eps 1e-9, x = -3e-12 gives "-0".
            if ((x == 0.0) || (!IsZero(x)))
            {
                return x.ToString(formatProvider);
            }

            if (x < 0.0)
            {
                return "-0";
            }
            
            return "+0";
        }


        /// <summary>
        /// Setzt <paramref name="s"/> mit dem Epsilon-Faktor von <paramref name="apx"/> ins Verhältnis.
        /// </summary>
        /// <param name="apx">Beeinflusst die Approximationsgenauigkeit.</param>
        /// <param name="s">s ist größer 1, falls s eine Streckung ist.</param>
        /// <returns>Der origin Wert erweitert um die Approximationsgenauigkeit.</returns>
        public static LWApproximateComparer operator *(LWApproximateComparer apx, double s)
        {
            // The tolerance scales linearly with s. For example, eps 1e-6 times 1000 gives 1e-3,
            // matching coordinates that were scaled up by 1000.
            return new LWApproximateComparer(apx._eps * s);
        }

        /// <summary>
        /// Setzt <paramref name="s"/> mit dem Epsilon-Faktor von <paramref name="apx"/> ins Verhältnis.
        /// </summary>
        /// <param name="apx">Beeinflusst die Approximationsgenauigkeit.</param>
        /// <param name="s">s ist größer 1, falls s eine Streckung ist.</param>
        /// <returns>Der origin Wert erweitert um die Approximationsgenauigkeit.</returns>
        public static LWApproximateComparer operator *(double s, LWApproximateComparer apx)
        {
            return new LWApproximateComparer(apx._eps * s);
        }

        /// <summary>
        /// Setzt <paramref name="s"/> mit dem Epsilon-Faktor von <paramref name="apx"/> ins Verhältnis.
        /// </summary>
        /// <param name="apx">Beeinflusst die Approximationsgenauigkeit.</param>
        /// <param name="s">s ist größer 1, falls s eine Streckung ist.</param>
        /// <returns>Der origin Wert erweitert um die Approximationsgenauigkeit.</returns>
        public static LWApproximateComparer operator /(LWApproximateComparer apx, double s)
        {
            // Dividing by 0 yields infinity, which passes the zero check in the constructor. Every
            // finite value then counts as zero.
            return new LWApproximateComparer(apx._eps / s);
        }

        #region IComparer<double>

        /// <summary>
        /// Vergleicht zwei Doublewerte.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Kleins bei b > a, Gleich bei a == b, Gleich bei a == b mit dieser Genauigkeit, ansonsten größer.</returns>
        public int Compare(double a, double b)
        {
            // The tolerance window is closed, so a difference of exactly ±eps counts as 0. The
            // relation is not transitive: with eps 1, 0 ~ 0.8 and 0.8 ~ 1.6, yet 0 < 1.6. A sort
            // using this comparer can therefore see inconsistent answers.
            double diff = a - b;

            if (diff < _negEps)
            {
                return -1;
            }
            if (diff > _eps)
            {
                return 1;
            }
            return 0;
        }

        #endregion

        #region IComparer<Vect2>

        /// <summary>
        /// Vergleicht zwei Vect2 Werte.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Kleins wenn a.x&lt;b.x oder (a.x==b.x mit einer festen Genauigkeit und a.y&lt;b.y), Größer analog, analog Gleich.</returns>
        public int Compare(Vect2 a, Vect2 b)
        {
            // The order is lexicographic. A later component decides only when all earlier
            // components are within tolerance of each other.
            int result = Compare(a.x, b.x);
            if (result != 0)
            {
                return result;
            }
            return Compare(a.y, b.y);
        }

        #endregion

        #region IComparer<Vect3>

        /// <summary>
        /// Vergleicht zwei Vect3 Werte.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Kleins wenn a.x&lt;b.x oder (a.x==b.x mit einer festen Genauigkeit und a.y&lt;b.y), Größer analog, analog Gleich.</returns>
        public int Compare(Vect3 a, Vect3 b)
        {
            int result = Compare(a.x, b.x);
            if (result != 0)
            {
                return result;
            }
            
            result = Compare(a.y, b.y);
            if (result != 0)
            {
                return result;
            }

            return Compare(a.z, b.z);
        }

        #endregion
        
        #region IComparer<Vect4>

        /// <summary>
        /// Vergleicht zwei Vect4 Werte.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Kleins wenn a.x&lt;b.x oder (a.x==b.x mit einer festen Genauigkeit und a.y&lt;b.y), Größer analog, analog Gleich.</returns>
        public int Compare(Vect4 a, Vect4 b)
        {
            int result = Compare(a.x, b.x);
            if (result != 0)
            {
                return result;
            }

            result = Compare(a.y, b.y);
            if (result != 0)
            {
                return result;
            }

            result = Compare(a.z, b.z);
            if (result != 0)
            {
                return result;
            }

            return Compare(a.w, b.w);
        }

        #endregion

        #region IsZero

        /// <summary>
        /// Prüft <paramref name="x"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="x">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls x exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(double x)
        {
            // Both bounds are inclusive. A NaN fails both comparisons, so IsZero(NaN) is false.
            return (x <= _eps) && (x >= _negEps);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(Vect4 v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(Vect3 v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(Vect2 v)
        {
            return IsZero(v.x) && IsZero(v.y);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(ref Vect4 v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z) && IsZero(v.w);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(ref Vect3 v)
        {
            return IsZero(v.x) && IsZero(v.y) && IsZero(v.z);
        }

        /// <summary>
        /// Prüft <paramref name="v"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="v">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls v exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(ref Vect2 v)
        {
            return IsZero(v.x) && IsZero(v.y);
        }

        /// <summary>
        /// Prüft <paramref name="a"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="a">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls a exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(ref Matrix3x3 a)
        {
            // Every entry must lie within tolerance on its own; no norm of the matrix is taken.
            return IsZero(a.m11) && IsZero(a.m12) && IsZero(a.m13) && IsZero(a.m21) && IsZero(a.m22) &&
                   IsZero(a.m23) && IsZero(a.m31) && IsZero(a.m32) && IsZero(a.m33);
        }

        /// <summary>
        /// Prüft <paramref name="a"/> auf Null bzw. bis auf Genauigkeit Null zu sein.
        /// </summary>
        /// <param name="a">Wert der untersucht werden soll.</param>
        /// <returns>Wahr, falls a exakt oder bis auf Genauigkeit Null ist.</returns>
        public bool IsZero(ref Matrix4x4 a)
        {
            return IsZero(a.m11) && IsZero(a.m12) && IsZero(a.m13) && IsZero(a.m14) && IsZero(a.m21) && IsZero(a.m22) &&
                   IsZero(a.m23) && IsZero(a.m24) && IsZero(a.m31) && IsZero(a.m32) && IsZero(a.m33) && IsZero(a.m34) &&
                   IsZero(a.m41) && IsZero(a.m42) && IsZero(a.m43) && IsZero(a.m44);
        }

        #endregion

        #region IsGreater

        /// <summary>
        /// Prüft ob Operand a größer als Operand b ist, trotz Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a größer als b ist unter Beachtung der Genauigkeit.</returns>
        public bool IsGreater(double a, double b)
        {
            // a must exceed b by more than eps. A difference of exactly eps is not greater.
            return a > b + _eps;
        }

        /// <summary>
        /// Prüft ob Operand a größer als Operand b ist, trotz Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a größer als b ist unter Beachtung der Genauigkeit.</returns>
        public bool IsGreater(Vect2 a, Vect2 b)
        {
            // This check is componentwise: both x and y must be greater. It is not the
            // lexicographic order of Compare, so false here does not imply IsLessOrEqual.
            return IsGreater(a.x, b.x) && IsGreater(a.y, b.y);
        }

        #endregion

        #region IsLess

        /// <summary>
        /// Prüft ob Operand a kleiner als Operand b ist, trotz Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a kleiner als b ist unter Beachtung der Genauigkeit.</returns>
        public bool IsLess(double a, double b)
        {
            return a < b - _eps;
        }

        /// <summary>
        /// Prüft ob Operand a kleiner als Operand b ist, trotz Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a kleiner als b ist unter Beachtung der Genauigkeit.</returns>
        public bool IsLess(Vect2 a, Vect2 b)
        {
            // Componentwise like IsGreater: both x and y must be less by more than eps.
            return IsLess(a.x, b.x) && IsLess(a.y, b.y);
        }

        #endregion

        #region Equals

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(double a, double b)
        {
            double diff = a - b;
            // Both bounds are strict here, so a difference of exactly eps is not equal. Compare
            // and IsZero include that boundary. With eps 0.5, a 1.5 and b 1.0, Equals returns
            // false while Compare returns 0 and IsZero(0.5) is true.
            return (diff < _eps) && (diff > _negEps);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(Vect2 a, Vect2 b)
        {
            // Vector equality goes through IsZero on the differences, so the ±eps boundary is
            // included. Scalar Equals excludes it.
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            return (IsZero(xdif) && IsZero(ydif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect2 a, Vect2 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            return (IsZero(xdif) && IsZero(ydif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect2 a, ref Vect2 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            return (IsZero(xdif) && IsZero(ydif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(Vect3 a, Vect3 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect3 a, Vect3 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect3 a, ref Vect3 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(Vect4 a, Vect4 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            double wdif = a.w - b.w;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif) && IsZero(wdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect4 a, Vect4 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            double wdif = a.w - b.w;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif) && IsZero(wdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Vect4 a, ref Vect4 b)
        {
            double xdif = a.x - b.x;
            double ydif = a.y - b.y;
            double zdif = a.z - b.z;
            double wdif = a.w - b.w;
            return (IsZero(xdif) && IsZero(ydif) && IsZero(zdif) && IsZero(wdif));
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(Matrix3x3 a, Matrix3x3 b)
        {
            // The by-value overload copies its arguments and forwards to the ref version, so all
            // matrix overloads share one rule.
            return Equals(ref a, ref b);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Matrix3x3 a, Matrix3x3 b)
        {
            return Equals(ref a, ref b);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Matrix3x3 a, ref Matrix3x3 b)
        {
            // Every entry is compared on its own with the strict scalar Equals.
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13) && Equals(a.m21, b.m21) &&
                   Equals(a.m22, b.m22) && Equals(a.m23, b.m23) && Equals(a.m31, b.m31) && Equals(a.m32, b.m32) &&
                   Equals(a.m33, b.m33);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(Matrix4x4 a, Matrix4x4 b)
        {
            return Equals(ref a, ref b);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Matrix4x4 a, Matrix4x4 b)
        {
            return Equals(ref a, ref b);
        }

        /// <summary>
        /// Prüft ob Operand a gleich Operand b ist, bis auf Genauigkeit.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr, falls a gleich b ist bis auf Abweichung.</returns>
        public bool Equals(ref Matrix4x4 a, ref Matrix4x4 b)
        {
            return Equals(a.m11, b.m11) && Equals(a.m12, b.m12) && Equals(a.m13, b.m13) && Equals(a.m14, b.m14) &&
                   Equals(a.m21, b.m21) && Equals(a.m22, b.m22) && Equals(a.m23, b.m23) && Equals(a.m24, b.m24) &&
                   Equals(a.m31, b.m31) && Equals(a.m32, b.m32) && Equals(a.m33, b.m33) && Equals(a.m34, b.m34) &&
                   Equals(a.m41, b.m41) && Equals(a.m42, b.m42) && Equals(a.m43, b.m43) && Equals(a.m44, b.m44);
        }

        #endregion

        #region IsPositive

        /// <summary>
        /// Vergleicht ob x größer als die Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="x">Der zu prüfende Wert.</param>
        /// <returns>Wahr wenn x größer als die Approximationsgenauigkeit ist.</returns>
        public bool IsPositive(double x)
        {
            // This is strict: x equal to eps is not positive.
            return x > _eps;
        }

        #endregion

        #region IsNegative

        /// <summary>
        /// Vergleicht ob x kleiner als die negative Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="x">Der zu prüfende Wert.</param>
        /// <returns>Wahr wenn x kleiner als die negative Approximationsgenauigkeit ist.</returns>
        public bool IsNegative(double x)
        {
            return x < _negEps;
        }

        #endregion

        #region IsPositiveOrZero

        /// <summary>
        /// Vergleicht ob x größer als die negative Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="x">Der zu prüfende Wert.</param>
        /// <returns>Wahr wenn x positiv oder bis auf Genauigkeit Null ist.</returns>
        public bool IsPositiveOrZero(double x)
        {
            // This is strict at -eps, so x equal to -eps is not counted, while IsZero(-eps) is
            // true.
            return x > _negEps;
        }

        #endregion

        #region IsNegativeOrZero

        /// <summary>
        /// Vergleicht ob x kleiner als die positive Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="x">Der zu prüfende Wert.</param>
        /// <returns>Wahr wenn x negativ oder bis auf Genauigkeit Null ist.</returns>
        public bool IsNegativeOrZero(double x)
        {
            // This is strict at eps, so x equal to eps is not counted, while IsZero(eps) is true.
            return x < _eps;
        }

        #endregion

        #region IsGreaterOrEqual

        /// <summary>
        /// Vergleicht ob a größer oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn a größer oder gleich b ist.</returns>
        public bool IsGreaterOrEqual(double a, double b)
        {
            // This is inclusive at b - eps. With eps 0.1, a 0.9 and b 1.0, it returns true.
            return a >= b - _eps;
        }

        /// <summary>
        /// Vergleicht ob a größer oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a größer oder gleich der von b ist.</returns>
        public bool IsGreaterOrEqual(Vect2 a, Vect2 b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y);
        }

        /// <summary>
        /// Vergleicht ob a größer oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a größer oder gleich der von b ist.</returns>
        public bool IsGreaterOrEqual(Vect3 a, Vect3 b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) && IsGreaterOrEqual(a.z, b.z);
        }

        /// <summary>
        /// Vergleicht ob a größer oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a größer oder gleich der von b ist.</returns>
        public bool IsGreaterOrEqual(Vect4 a, Vect4 b)
        {
            return IsGreaterOrEqual(a.x, b.x) && IsGreaterOrEqual(a.y, b.y) &&
                   IsGreaterOrEqual(a.z, b.z) && IsGreaterOrEqual(a.w, b.w);
        }
        
        #endregion
        
        #region IsLessOrEqual

        /// <summary>
        /// Vergleicht ob a kleiner oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn a kleiner oder gleich b ist.</returns>
        public bool IsLessOrEqual(double a, double b)
        {
            // This is written as b >= a - eps, which is the same as a <= b + eps.
            return b >= a - _eps;
        }

        /// <summary>
        /// Vergleicht ob a kleiner oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a kleiner oder gleich der von b ist.</returns>
        public bool IsLessOrEqual(Vect2 a, Vect2 b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y);
        }
        
        /// <summary>
        /// Vergleicht ob a kleiner oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a kleiner oder gleich der von b ist.</returns>
        public bool IsLessOrEqual(Vect3 a, Vect3 b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) && IsLessOrEqual(a.z, b.z);
        }

        /// <summary>
        /// Vergleicht ob a kleiner oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="a">Der erste Operand.</param>
        /// <param name="b">Der zweite Operand.</param>
        /// <returns>Wahr wenn jede Komponente von a kleiner oder gleich der von b ist.</returns>
        public bool IsLessOrEqual(Vect4 a, Vect4 b)
        {
            return IsLessOrEqual(a.x, b.x) && IsLessOrEqual(a.y, b.y) &&
                   IsLessOrEqual(a.z, b.z) && IsLessOrEqual(a.w, b.w);
        }

        #endregion

        #region InInterval

        /// <summary>
        /// Vergleicht ob t größer oder gleich a und kleiner oder gleich b bis auf Approximationsgenauigkeit ist.
        /// </summary>
        /// <param name="t">Der eigentlich zu prüfende Wert.</param>
        /// <param name="a">Der untere Operand.</param>
        /// <param name="b">Der obere Operand.</param>
        /// <returns>Wahr wenn [a,b].</returns>
        public bool InInterval(double t, double a, double b)
        {
            // With eps 0.01, a 0 and b 1, any t from -0.01 to 1.01 is accepted. The interval is
            // widened by eps on both ends.
            return IsGreaterOrEqual(t, a) && IsLessOrEqual(t, b);
        }
        #endregion
        
        /// <summary>
        /// Prüft bis auf eine Genauigkeit ob a>=0 oder <= 0 ist.
        /// </summary>
        /// <param name="a">Der Operand.</param>
        /// <returns>1 falls a positiv, -1 falls a negativ, sonst 0.</returns>
        public int Sign(double a)
        {
            // This boundary is inclusive, so Sign(eps) is 1 although IsPositive(eps) is false and
            // IsZero(eps) is true. With eps 0.5, Sign(0.5) is 1.
            return a >= _eps ? 1 : a <= _negEps ? -1 : 0;
        }

        #region Approximated Edge Orientations

        /// <summary>
        /// Prüft ob die Kante die angegebene Orientierung hat.
        /// </summary>
        public bool HasOrientation(IEdge2 edge, Orientation orientation)
        {
            Vect2 s = edge.StartVertex.Position;
            Vect2 e = edge.EndVertex.Position;
            // Any orientation other than Horizontal is checked as vertical, meaning equal x.
            return (orientation == Orientation.Horizontal) ? Equals(s.y, e.y) : Equals(s.x, e.x);
        }

        /// <summary>
        /// Prüft ob die Kante horizontale Orientierung hat.
        /// </summary>
        public bool IsHorizontal(IEdge2 edge)
        {
            Vect2 s = edge.StartVertex.Position;
            Vect2 e = edge.EndVertex.Position;
            return Equals(s.y, e.y);
        }

        /// <summary>
        /// Prüft ob die Kante vertikalel Orientierung hat.
        /// </summary>
        public bool IsVertical(IEdge2 edge)
        {
            Vect2 s = edge.StartVertex.Position;
            Vect2 e = edge.EndVertex.Position;
            return Equals(s.x, e.x);
        }

        /// <summary>
        /// Prüft ob die Kante horizontale Orientierung hat.
        /// </summary>
        public bool IsHorizontal(IEdge3 edge)
        {
            Vect3 s = edge.StartVertex.Coords;
            Vect3 e = edge.EndVertex.Coords;
            // For 3D edges, horizontal means equal z at both ends.
            return Equals(s.z, e.z);
        }

        /// <summary>
        /// Prüft ob die Kante vertikalel Orientierung hat.
        /// </summary>
        public bool IsVertical(IEdge3 edge)
        {
            Vect2 s = edge.StartVertex.Coords.XY;
            Vect2 e = edge.EndVertex.Coords.XY;
            // Vertical means both ends share the same XY projection within tolerance. A
            // zero-length edge is both horizontal and vertical.
            return Equals(ref s, ref e);
        }

        #endregion

        #region other Tools

        /// <summary>
        /// Gibt zurück ob <paramref name="x"/> eine natürliche Zahl ist.
        /// </summary>
        public bool IsInteger(double x)
        {
            // The distance to the nearest whole number is tested.
            // With eps 1e-9, 3.0000000001 and 2.9999999999 are accepted.
            return IsZero(x - System.Math.Round(x));
        }

        /// <summary>
        /// Gibt zurück ob <paramref name="angle"/> ein Vielfachem von Pi ist.
        /// </summary>
        public bool IsMultipleOfPI(double angle)
        {
            // The tolerance applies to the sine, not to the angle. Near k·π the sine deviates by
            // about as much as the angle, so Math.PI passes with a sine of about 1.2e-16.
            return IsZero(System.Math.Sin(angle));
        }

        /// <summary>
        /// Gibt zurück ob <paramref name="angle"/> ein Vielfachem von Pi/2 ist.
        /// </summary>
        public bool IsMultipleOfHalfPI(double angle)
        {
            // A zero sine covers the even multiples of π/2 and a zero cosine covers the odd ones.
            return IsZero(System.Math.Sin(angle)) || IsZero(System.Math.Cos(angle));
        }

        /// <summary>
        /// Liefert die korrigierte Differenz zweier Zahlenwerte.
        /// </summary>
        /// <param name="a">Minuend.</param>
        /// <param name="b">Subtrahend.</param>
        /// <returns>Wenn die Differenz innerhalb der Abweichung liegt, wird Null zurück gegeben, ansonsten die Differenz.</returns>
        public double CDiff0(double a, double b)
        {
            double diff = a - b;
            // The bounds are strict as in Equals, so a difference of exactly ±eps is returned
            // unchanged.
            if (_negEps < diff && _eps > diff)
            {
                diff = 0.0;
            }
            return diff;
        }

        #endregion

        #region Missing

        bool IEqualityComparer<double>.Equals(double x, double y)
        {
            // This uses the strict scalar Equals, so a difference of exactly eps is unequal.
            return Equals(x, y);
        }

        int IEqualityComparer<double>.GetHashCode(double obj)
        {
            // Hashing always throws InvalidOperationException, so this comparer cannot back a
            // Dictionary or HashSet. Tolerance equality is not transitive, so no hash other than a
            // constant could agree with it.
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect2>.Equals(Vect2 x, Vect2 y)
        {
            // The interface forwards to the ref overload, which compares with IsZero and therefore
            // includes the boundary. The double version uses the strict scalar Equals.
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect2>.GetHashCode(Vect2 obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect3>.Equals(Vect3 x, Vect3 y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect3>.GetHashCode(Vect3 obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Vect4>.Equals(Vect4 x, Vect4 y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Vect4>.GetHashCode(Vect4 obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix3x3>.Equals(Matrix3x3 x, Matrix3x3 y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Matrix3x3>.GetHashCode(Matrix3x3 obj)
        {
            throw new InvalidOperationException();
        }

        bool IEqualityComparer<Matrix4x4>.Equals(Matrix4x4 x, Matrix4x4 y)
        {
            return Equals(ref x, ref y);
        }

        int IEqualityComparer<Matrix4x4>.GetHashCode(Matrix4x4 obj)
        {
            throw new InvalidOperationException();
        }

        #endregion
    }

    #endregion
    
}
