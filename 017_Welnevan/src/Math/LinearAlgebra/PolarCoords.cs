using System;
using Welnevan.Math.Utils;

namespace Welnevan.Math.LinearAlgebra
{
    public struct PolarCoords : IEquatable<PolarCoords>, IApproximateEquatable<PolarCoords>
    {
        /// <summary>
        /// The angle α in radians measured counter-clock wise from the positive x-axis of the Cartesian coordinate system.
        /// </summary>
        public double Azimuth;

        /// <summary>
        /// Radius r = |v|.
        /// </summary>
        public double Radius;

        public double AzimuthInDeg { get { return BaseMath.Rad2Deg(Azimuth); } }

        /// <summary>
        /// Create polar coordinates from azimuth and radius.
        /// </summary>
        /// <param name="azimuth">Angle in radians</param>
        /// <param name="radius"></param>
        public PolarCoords(double azimuth, double radius)
        {
            Azimuth = azimuth;
            Radius = radius;
        }

        /// <summary>
        /// Convert into 2D carthesian Vect2.
        /// </summary>
        /// <returns></returns>
        public Vect2 ToCartesian()
        {
            return new Vect2(Radius*System.Math.Cos(Azimuth), Radius*System.Math.Sin(Azimuth));
        }

        /// <summary>
        /// Create polar coordinates with azimuth angle in degrees measured counterclockwise from unit x-axis.
        /// </summary>
        /// <param name="azimuthDeg"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        public static PolarCoords FromDegrees(double azimuthDeg, double radius)
        {
            return new PolarCoords(BaseMath.Deg2Rad(azimuthDeg), radius);
        }

        /// <summary>
        /// Create unit vector with azimuth angle in degrees measured counterclockwise from unit x-axis.
        /// </summary>
        /// <param name="azimuthDeg"></param>
        /// <returns></returns>
        public static PolarCoords UnitVectorFromDegrees(double azimuthDeg)
        {
            return new PolarCoords(BaseMath.Deg2Rad(azimuthDeg), 1);
        }

        public static PolarCoords UnitVectorFromRadians(double azimuth)
        {
            return new PolarCoords(azimuth, 1);
        }

        /// <summary>
        /// Atan2 gives an azimuth in (-π, π]. The zero vector becomes azimuth 0, radius 0.
        /// </summary>
        public static PolarCoords FromCartesian(Vect2 v)
        {
            var radius = v.Length;
            return new PolarCoords(System.Math.Atan2(v.y, v.x),radius);
        }

        public PolarCoords Normalized
        {
            get { return new PolarCoords(Azimuth, 1.0); }
        }

        public override string ToString()
        {
            return string.Format("(az={0}° r={1})", AzimuthInDeg, Radius);
        }

        #region Equality

        /// <summary>
        /// Checks for component-wise equality with this instance.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PolarCoords other)
        {
            return Azimuth.Equals(other.Azimuth) && Radius.Equals(other.Radius);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is PolarCoords && Equals((PolarCoords) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 keeps swapped azimuth and radius values from hashing the
                // same. Unchecked allows the overflow.
                return (Azimuth.GetHashCode()*397) ^ Radius.GetHashCode();
            }
        }

        #endregion Equality

        public bool ApproximateEquals(PolarCoords other)
        {
            var otherCopy = other;
            return ApproximateEquals(ref otherCopy, ref ApproximateComparer.Default);
        }

        /// <summary>
        /// Only the radius uses apx. The azimuth always uses LargeTolerance and does not wrap, so
        /// angles that differ by 2π do not compare equal.
        /// </summary>
        public bool ApproximateEquals(PolarCoords other, ref ApproximateComparer apx)
        {
            return apx.Equals(Radius, other.Radius) 
                && ApproximateComparer.LargeTolerance.Equals(Azimuth, other.Azimuth);
        }

        public bool ApproximateEquals(ref PolarCoords other)
        {
            return ApproximateEquals(ref other, ref ApproximateComparer.Default);
        }

        public bool ApproximateEquals(ref PolarCoords other, ref ApproximateComparer apx)
        {
            return apx.Equals(Radius, other.Radius) 
                && ApproximateComparer.LargeTolerance.Equals(Azimuth, other.Azimuth);
        }
    }
}
