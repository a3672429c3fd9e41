using System;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF
{
    /// <summary>
    /// Float maths helpers: the constants and functions of System.Math in float, angle
    /// conversion, swapping, and the small control helpers the geometry code shares.
    /// </summary>
    public static class MathX
    {
        public const float PI = (float)System.Math.PI;
        public const float Pi = PI;
        public const float TWO_PI = (float)(2 * System.Math.PI);
        public const float PI_OVER_2 = (float)(System.Math.PI / 2);
        public const float PI_OVER_4 = (float)(System.Math.PI / 4);

        public static float Sin(float a) { return (float)System.Math.Sin(a); }
        public static float Cos(float a) { return (float)System.Math.Cos(a); }
        public static float Tan(float a) { return (float)System.Math.Tan(a); }
        public static float Asin(float a) { return (float)System.Math.Asin(a); }
        public static float Acos(float a) { return (float)System.Math.Acos(a); }
        public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
        public static float Sqrt(float a) { return (float)System.Math.Sqrt(a); }

        public static float Deg2Rad(this float degrees) { return degrees * (PI / 180f); }
        public static float Rad2Deg(float radians) { return radians * (180f / PI); }

        public static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        public static void Swap<T>(T[] array, int i, int j)
        {
            T t = array[i];
            array[i] = array[j];
            array[j] = t;
        }

        /// <summary>
        /// The axis of the coordinate with the largest absolute value, with the tie rules of
        /// BaseMath.GetMaxCoordAxis.
        /// </summary>
        public static Axis GetMaxCoordAxis(ref Vect3F v)
        {
            Vect3 d = v;
            return BaseMath.GetMaxCoordAxis(ref d);
        }

        /// <summary>
        /// As GetMaxCoordAxis; positiveMaxCoord tells whether that coordinate is positive.
        /// </summary>
        public static Axis GetMaxCoordAxis(ref Vect3F v, out bool positiveMaxCoord)
        {
            Vect3 d = v;
            return BaseMath.GetMaxCoordAxis(ref d, out positiveMaxCoord);
        }

        /// <summary>
        /// Runs action; each time it throws a TException, repair is called and, when it succeeds,
        /// the action is run again, at most maxTries times in all. True when a run went through.
        /// </summary>
        public static bool TryWhileThrows<TException>(Action action, Func<bool> repair, int maxTries) where TException : Exception
        {
            for (int i = 0; i < maxTries; i++)
            {
                try
                {
                    action();
                    return true;
                }
                catch (TException)
                {
                    if (!repair())
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True when both are null or a equals b.
        /// </summary>
        public static bool EqualNullableObjects(object a, object b)
        {
            return a == null ? b == null : a.Equals(b);
        }
    }
}
