using System;
using System.Globalization;

namespace Welnevan.MathF.LinearAlgebra
{
    /// <summary>
    /// A closed interval [Min, Max] of floats, the float twin of Interval. Empty has Min = +∞ and
    /// Max = −∞, so that widening it by a value gives that value alone.
    /// </summary>
    [Serializable]
    public struct IntervalF : IEquatable<IntervalF>
    {
        public float Min;
        public float Max;

        public static readonly IntervalF Empty = new IntervalF { Min = float.PositiveInfinity, Max = float.NegativeInfinity };

        /// <summary>
        /// The interval between a and b, in either order.
        /// </summary>
        public IntervalF(float a, float b)
        {
            Min = System.Math.Min(a, b);
            Max = System.Math.Max(a, b);
        }

        /// <summary>
        /// The interval of the single value t.
        /// </summary>
        public IntervalF(float t) : this(t, t) { }

        /// <summary>
        /// The interval of r.x to r.y, for instance the ray parameters at which a ray enters and
        /// leaves a body.
        /// </summary>
        public IntervalF(Vect2F r) : this(r.x, r.y) { }

        public float Length { get { return Max - Min; } }

        public float Center { get { return (Min + Max) * 0.5f; } }

        public bool IsEmpty() { return Min > Max; }

        /// <summary>
        /// True when the interval is a single value within the tolerance.
        /// </summary>
        public bool IsZeroInterval(ref ApproximateComparerF apx) { return !IsEmpty() && apx.IsZero(Max - Min); }

        public bool Contains(float t) { return Min <= t && t <= Max; }

        /// <summary>
        /// Widens the interval to hold t.
        /// </summary>
        public void Add(float t)
        {
            Min = System.Math.Min(Min, t);
            Max = System.Math.Max(Max, t);
        }

        /// <summary>
        /// The common part of a and b; Empty when they are disjoint.
        /// </summary>
        public static IntervalF Intersect(IntervalF a, IntervalF b)
        {
            var r = new IntervalF { Min = System.Math.Max(a.Min, b.Min), Max = System.Math.Min(a.Max, b.Max) };
            return r.IsEmpty() ? Empty : r;
        }

        /// <summary>
        /// The common part of a and b, taking values within the tolerance as equal; Empty when
        /// they are farther apart.
        /// </summary>
        public static IntervalF Intersect(IntervalF a, IntervalF b, ref ApproximateComparerF apx)
        {
            if (a.IsEmpty() || b.IsEmpty() || apx.IsLess(a.Max, b.Min) || apx.IsLess(b.Max, a.Min))
                return Empty;
            var r = new IntervalF { Min = System.Math.Max(a.Min, b.Min), Max = System.Math.Min(a.Max, b.Max) };
            if (r.Min > r.Max)
                r.Min = r.Max = (r.Min + r.Max) * 0.5f;
            return r;
        }

        /// <summary>
        /// True when the intervals overlap or lie within the tolerance of each other.
        /// </summary>
        public bool DoesIntersect(IntervalF other, ref ApproximateComparerF apx)
        {
            return !IsEmpty() && !other.IsEmpty() && apx.IsLessOrEqual(Min, other.Max) && apx.IsLessOrEqual(other.Min, Max);
        }

        public bool Equals(IntervalF other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is IntervalF && Equals((IntervalF)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}; {1}]", Min, Max);
        }
    }
}
