using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// A closed interval [Min, Max] of the real line. An interval with Min greater than Max is
    /// empty; the constructor orders its bounds, so only the intersection makes empty ones.
    /// </summary>
    [Serializable]
    public struct Interval : IEquatable<Interval>
    {
        public double Min;
        public double Max;

        public static readonly Interval Empty = new Interval { Min = double.PositiveInfinity, Max = double.NegativeInfinity };

        public Interval(double a, double b)
        {
            Min = System.Math.Min(a, b);
            Max = System.Math.Max(a, b);
        }

        /// <summary>
        /// The interval of a and b; swapped tells whether b was the smaller bound.
        /// </summary>
        public static Interval Create(double a, double b, out bool swapped)
        {
            swapped = b < a;
            return new Interval(a, b);
        }

        public static Interval Create(double a, double b) { return new Interval(a, b); }

        public double Length { get { return Max - Min; } }

        public double Center { get { return (Min + Max) * 0.5; } }

        public bool IsEmpty() { return Min > Max; }

        public bool IsZeroInterval() { return IsZeroInterval(ref ApproximateComparer.Default); }

        public bool IsZeroInterval(ref ApproximateComparer apx) { return !IsEmpty() && apx.IsZero(Max - Min); }

        public bool Contains(double t) { return Min <= t && t <= Max; }

        /// <summary>
        /// The value moved into the interval: Min below it, Max above it.
        /// </summary>
        public double Fit(double t) { return t < Min ? Min : t > Max ? Max : t; }

        public bool Contains(double t, ref ApproximateComparer apx) { return apx.IsLessOrEqual(Min, t) && apx.IsLessOrEqual(t, Max); }

        public static Interval operator +(Interval i, double d) { return new Interval { Min = i.Min + d, Max = i.Max + d }; }

        public static Interval operator -(Interval i, double d) { return new Interval { Min = i.Min - d, Max = i.Max - d }; }

        /// <summary>
        /// The common part of a and b; empty when they do not overlap, a single point when they
        /// only touch.
        /// </summary>
        public static Interval Intersect(Interval a, Interval b)
        {
            return new Interval { Min = System.Math.Max(a.Min, b.Min), Max = System.Math.Min(a.Max, b.Max) };
        }

        /// <summary>
        /// As Intersect, but intervals that miss each other by less than the tolerance touch.
        /// </summary>
        public static Interval Intersect(Interval a, Interval b, ref ApproximateComparer apx)
        {
            var r = Intersect(a, b);
            if (r.Min > r.Max && apx.Equals(r.Min, r.Max))
                r.Min = r.Max = (r.Min + r.Max) * 0.5;
            return r;
        }

        /// <summary>
        /// Merges the overlapping or touching intervals; the result is sorted.
        /// </summary>
        public static Interval[] Union(IList<Interval> intervals)
        {
            var result = new List<Interval>();
            foreach (var i in intervals.Where(i => !i.IsEmpty()).OrderBy(i => i.Min))
            {
                if (result.Count > 0 && i.Min <= result[result.Count - 1].Max)
                {
                    var last = result[result.Count - 1];
                    last.Max = System.Math.Max(last.Max, i.Max);
                    result[result.Count - 1] = last;
                }
                else
                    result.Add(i);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The parts of subject that none of the subtrahends covers, sorted; parts shorter than
        /// the tolerance are dropped.
        /// </summary>
        public static List<Interval> SubtractDisjuncts(Interval subject, IList<Interval> subtrahends, ref ApproximateComparer apx)
        {
            var result = new List<Interval>();
            double start = subject.Min;
            foreach (var s in Union(subtrahends))
            {
                if (s.Max <= start)
                    continue;
                if (s.Min >= subject.Max)
                    break;
                if (apx.IsGreater(s.Min, start))
                    result.Add(new Interval(start, s.Min));
                start = System.Math.Max(start, s.Max);
            }
            if (apx.IsGreater(subject.Max, start))
                result.Add(new Interval(start, subject.Max));
            return result;
        }

        public bool Equals(Interval other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is Interval && Equals((Interval)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}; {1}]", Min, Max);
        }
    }
}
