using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
    /// <summary>
    /// An axis-aligned bounding box in space, from Min to Max. Invalid is the empty box: Min is
    /// +∞ and Max is −∞, so a union with it gives the other operand.
    /// </summary>
    [Serializable]
    public struct AABB3 : IBoundingBox3, IEquatable<AABB3>
    {
        public Vect3 Min;
        public Vect3 Max;

        public static readonly AABB3 Invalid = new AABB3 { Min = Vect3.PositiveInfinities, Max = Vect3.NegativeInfinities };
        public static readonly AABB3 Zero = new AABB3(Vect3.Zero, Vect3.Zero);

        /// <summary>
        /// The box spanned by two corners (in any order).
        /// </summary>
        public AABB3(Vect3 a, Vect3 b)
        {
            Min = Vect3.MinCoords(a, b);
            Max = Vect3.MaxCoords(a, b);
        }

        /// <summary>
        /// The box around the points; no points give Invalid.
        /// </summary>
        public AABB3(IEnumerable<Vect3> points)
        {
            Min = Vect3.PositiveInfinities;
            Max = Vect3.NegativeInfinities;
            foreach (var p in points)
                UnionWith(p);
        }

        /// <summary>
        /// The box around the vertices' coordinates.
        /// </summary>
        public AABB3(IEnumerable<IVertex3> vertices) : this(vertices.Select(v => v.Coords)) { }

        public double SizeX { get { return Max.x - Min.x; } }
        public double SizeY { get { return Max.y - Min.y; } }
        public double SizeZ { get { return Max.z - Min.z; } }
        public Vect3 Size { get { return Max - Min; } }
        public Vect3 Center { get { return (Min + Max) * 0.5; } }
        public double DiagonalLength { get { return Vect3.Distance(Min, Max); } }
        public bool IsValid { get { return Min.x <= Max.x && Min.y <= Max.y && Min.z <= Max.z; } }

        /// <summary>
        /// True when the box is a single point (no extent along any axis).
        /// </summary>
        public bool IsZeroSize { get { return SizeX == 0 && SizeY == 0 && SizeZ == 0; } }

        /// <summary>
        /// The projection on the xy-plane.
        /// </summary>
        public AABB2 XY { get { return new AABB2 { Min = Min.XY, Max = Max.XY }; } }

        /// <summary>
        /// The eight corners: the bottom face (z = Min.z) counterclockwise from Min, then the top
        /// face in the same order.
        /// </summary>
        public Vect3[] Corners
        {
            get
            {
                return new[]
                {
                    Min, new Vect3(Max.x, Min.y, Min.z), new Vect3(Max.x, Max.y, Min.z), new Vect3(Min.x, Max.y, Min.z),
                    new Vect3(Min.x, Min.y, Max.z), new Vect3(Max.x, Min.y, Max.z), Max, new Vect3(Min.x, Max.y, Max.z)
                };
            }
        }

        public void UnionWith(Vect3 p)
        {
            Min = Vect3.MinCoords(Min, p);
            Max = Vect3.MaxCoords(Max, p);
        }

        public void UnionWith(AABB3 other)
        {
            Min = Vect3.MinCoords(Min, other.Min);
            Max = Vect3.MaxCoords(Max, other.Max);
        }

        public static AABB3 Union(AABB3 a, AABB3 b)
        {
            a.UnionWith(b);
            return a;
        }

        public static AABB3 Union(IEnumerable<AABB3> boxes)
        {
            var r = Invalid;
            foreach (var b in boxes)
                r.UnionWith(b);
            return r;
        }

        /// <summary>
        /// True when the boxes overlap or touch.
        /// </summary>
        public bool Intersect(AABB3 other) { return Intersect(other, ref ApproximateComparer.Default); }

        public bool Intersect(AABB3 other, ref ApproximateComparer apx)
        {
            return apx.IsLessOrEqual(Min.x, other.Max.x) && apx.IsLessOrEqual(other.Min.x, Max.x)
                && apx.IsLessOrEqual(Min.y, other.Max.y) && apx.IsLessOrEqual(other.Min.y, Max.y)
                && apx.IsLessOrEqual(Min.z, other.Max.z) && apx.IsLessOrEqual(other.Min.z, Max.z);
        }

        public bool Contains(Vect3 p)
        {
            return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;
        }

        /// <summary>
        /// True when p lies in the box or within the tolerance of it.
        /// </summary>
        public bool Contains(Vect3 p, ref ApproximateComparer apx)
        {
            return apx.IsGreaterOrEqual(p.x, Min.x) && apx.IsLessOrEqual(p.x, Max.x)
                && apx.IsGreaterOrEqual(p.y, Min.y) && apx.IsLessOrEqual(p.y, Max.y)
                && apx.IsGreaterOrEqual(p.z, Min.z) && apx.IsLessOrEqual(p.z, Max.z);
        }

        /// <summary>
        /// True when the other box lies in this one, within the tolerance.
        /// </summary>
        public bool Contains(AABB3 other, ref ApproximateComparer apx)
        {
            return Contains(other.Min, ref apx) && Contains(other.Max, ref apx);
        }

        public bool ContainsPoint(Vect3 p) { return Contains(p); }

        /// <summary>
        /// The box around the transformed corners.
        /// </summary>
        public AABB3 Transform(Matrix4x4 m)
        {
            return new AABB3(Corners.Select(c => m.HomogeneTransform(c)));
        }

        IBoundingBox3 IBoundingBox3.Transform(ref Matrix4x4 m) { return Transform(m); }

        public bool Equals(AABB3 other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is AABB3 && Equals((AABB3)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0} - {1}]", Min, Max);
        }
    }
}
