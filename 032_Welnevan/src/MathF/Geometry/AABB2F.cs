using System;
using System.Collections.Generic;
using System.Globalization;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
    /// <summary>
    /// An axis-aligned box in the plane from Min to Max, the float twin of AABB2 (screen
    /// rectangles, texture areas). Invalid is the empty box: Min is +∞ and Max is −∞, so a union
    /// with it gives the other operand.
    /// </summary>
    [Serializable]
    public struct AABB2F : IEquatable<AABB2F>
    {
        public Vect2F Min;
        public Vect2F Max;

        public static readonly AABB2F Invalid = new AABB2F { Min = new Vect2F(float.PositiveInfinity), Max = new Vect2F(float.NegativeInfinity) };
        public static readonly AABB2F Zero = new AABB2F(Vect2F.Zero, Vect2F.Zero);

        /// <summary>
        /// The box spanned by two corners (in any order).
        /// </summary>
        public AABB2F(Vect2F a, Vect2F b)
        {
            Min = Vect2F.MinCoords(a, b);
            Max = Vect2F.MaxCoords(a, b);
        }

        /// <summary>
        /// The box around the points; no points give Invalid.
        /// </summary>
        public AABB2F(IEnumerable<Vect2F> points)
        {
            Min = Invalid.Min;
            Max = Invalid.Max;
            foreach (var p in points)
                UnionWith(p);
        }

        public float Width { get { return Max.x - Min.x; } }
        public float Height { get { return Max.y - Min.y; } }
        public Vect2F Size { get { return Max - Min; } }
        public Vect2F Center { get { return (Min + Max) * 0.5f; } }

        /// <summary>
        /// The corners counterclockwise from Min.
        /// </summary>
        public Vect2F[] Corners { get { return new[] { Min, new Vect2F(Max.x, Min.y), Max, new Vect2F(Min.x, Max.y) }; } }

        public bool IsValid { get { return Min.x <= Max.x && Min.y <= Max.y; } }

        public void UnionWith(Vect2F p)
        {
            Min = Vect2F.MinCoords(Min, p);
            Max = Vect2F.MaxCoords(Max, p);
        }

        public void UnionWith(AABB2F other)
        {
            Min = Vect2F.MinCoords(Min, other.Min);
            Max = Vect2F.MaxCoords(Max, other.Max);
        }

        public static AABB2F Union(AABB2F a, AABB2F b)
        {
            a.UnionWith(b);
            return a;
        }

        /// <summary>
        /// True when the boxes overlap or touch.
        /// </summary>
        public bool Intersect(AABB2F other)
        {
            return Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y && other.Min.y <= Max.y;
        }

        public bool Intersect(AABB2F other, ref ApproximateComparerF apx)
        {
            return apx.IsLessOrEqual(Min.x, other.Max.x) && apx.IsLessOrEqual(other.Min.x, Max.x)
                && apx.IsLessOrEqual(Min.y, other.Max.y) && apx.IsLessOrEqual(other.Min.y, Max.y);
        }

        /// <summary>
        /// True when p lies in the box or on its border.
        /// </summary>
        public bool Contains(Vect2F p)
        {
            return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
        }

        public bool Contains(AABB2F other) { return Contains(other.Min) && Contains(other.Max); }

        /// <summary>
        /// True when p lies in the box grown by eps on every side.
        /// </summary>
        public bool Contains(Vect2F p, float eps)
        {
            return p.x >= Min.x - eps && p.x <= Max.x + eps && p.y >= Min.y - eps && p.y <= Max.y + eps;
        }

        public bool Intersect(ref AABB2F other) { return Intersect(other); }

        /// <summary>
        /// True when both ends of the segment lie in the box, grown by the tolerance.
        /// </summary>
        public bool ContainsSegment(LineSegment2 segment, ref ApproximateComparerF apx)
        {
            return ContainsApx(segment.Start, ref apx) && ContainsApx(segment.End, ref apx);
        }

        private bool ContainsApx(Vect2F p, ref ApproximateComparerF apx)
        {
            return apx.IsGreaterOrEqual(p.x, Min.x) && apx.IsLessOrEqual(p.x, Max.x)
                && apx.IsGreaterOrEqual(p.y, Min.y) && apx.IsLessOrEqual(p.y, Max.y);
        }

        /// <summary>
        /// True when the segment meets a side of the box.
        /// </summary>
        public bool IntersectsContour(LineSegment2 segment, ref ApproximateComparer apx)
        {
            Vect2F[] c = Corners;
            for (int i = 0; i < 4; i++)
            {
                var side = new LineSegment2(c[i], c[(i + 1) % 4]);
                if (IntersectionUtil.Intersect(segment, side, ref apx) != IntersectionType.None)
                    return true;
            }
            return false;
        }

        public static explicit operator AABB2(AABB2F b) { return new AABB2 { Min = b.Min, Max = b.Max }; }

        public static explicit operator AABB2F(AABB2 b) { return new AABB2F { Min = (Vect2F)b.Min, Max = (Vect2F)b.Max }; }

        public bool Equals(AABB2F other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is AABB2F && Equals((AABB2F)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0} - {1}]", Min, Max);
        }
    }
}
