using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Geometry
{
    /// <summary>
    /// An axis-aligned box in space from Min to Max, the float twin of AABB3 (mesh and scene
    /// bounds). Invalid is the empty box: Min is +∞ and Max is −∞, so a union with it gives the
    /// other operand.
    /// </summary>
    [Serializable]
    public struct AABB3F : IBoundingBox3F, IEquatable<AABB3F>
    {
        public Vect3F Min;
        public Vect3F Max;

        public static readonly AABB3F Invalid = new AABB3F { Min = new Vect3F(float.PositiveInfinity), Max = new Vect3F(float.NegativeInfinity) };
        public static readonly AABB3F Zero = new AABB3F(Vect3F.Zero, Vect3F.Zero);

        /// <summary>
        /// The box spanned by two corners (in any order).
        /// </summary>
        public AABB3F(Vect3F a, Vect3F b)
        {
            Min = Vect3F.MinCoords(a, b);
            Max = Vect3F.MaxCoords(a, b);
        }

        /// <summary>
        /// The box around the points; no points give Invalid.
        /// </summary>
        /// <summary>
        /// The box around the vertices' positions.
        /// </summary>
        public AABB3F(IEnumerable<VertexPNT> vertices) : this(vertices.Select(v => v.Position)) { }

        public AABB3F(IEnumerable<Vect3F> points)
        {
            Min = Invalid.Min;
            Max = Invalid.Max;
            foreach (var p in points)
                UnionWith(p);
        }

        public float SizeX { get { return Max.x - Min.x; } }
        public float SizeY { get { return Max.y - Min.y; } }
        public float SizeZ { get { return Max.z - Min.z; } }
        public Vect3F Size { get { return Max - Min; } }
        public Vect3F Center { get { return (Min + Max) * 0.5f; } }
        public float DiagonalLength { get { return Vect3F.Distance(Min, Max); } }
        public bool IsValid { get { return Min.x <= Max.x && Min.y <= Max.y && Min.z <= Max.z; } }

        /// <summary>
        /// The eight corners: the four of the bottom face (z = Min.z) counterclockwise from Min,
        /// then those of the top face in the same order.
        /// </summary>
        public Vect3F[] Corners
        {
            get
            {
                return new[]
                {
                    Min, new Vect3F(Max.x, Min.y, Min.z), new Vect3F(Max.x, Max.y, Min.z), new Vect3F(Min.x, Max.y, Min.z),
                    new Vect3F(Min.x, Min.y, Max.z), new Vect3F(Max.x, Min.y, Max.z), Max, new Vect3F(Min.x, Max.y, Max.z)
                };
            }
        }

        public void UnionWith(Vect3F p)
        {
            Min = Vect3F.MinCoords(Min, p);
            Max = Vect3F.MaxCoords(Max, p);
        }

        public void UnionWith(AABB3F other)
        {
            Min = Vect3F.MinCoords(Min, other.Min);
            Max = Vect3F.MaxCoords(Max, other.Max);
        }

        public static AABB3F Union(AABB3F a, AABB3F b)
        {
            a.UnionWith(b);
            return a;
        }

        public static AABB3F Union(IEnumerable<AABB3F> boxes)
        {
            var result = Invalid;
            foreach (var box in boxes)
                result.UnionWith(box);
            return result;
        }

        /// <summary>
        /// True when the boxes overlap or touch.
        /// </summary>
        public bool Intersect(AABB3F other)
        {
            return Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y && other.Min.y <= Max.y
                && Min.z <= other.Max.z && other.Min.z <= Max.z;
        }

        /// <summary>
        /// True when p lies in the box or on its border.
        /// </summary>
        public bool Contains(Vect3F p)
        {
            return p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y && p.z >= Min.z && p.z <= Max.z;
        }

        public bool ContainsPoint(Vect3F p) { return Contains(p); }

        /// <summary>
        /// The box around the transformed corners.
        /// </summary>
        public AABB3F Transform(Matrix4F m)
        {
            return new AABB3F(m.HomogeneTransformAll(Corners));
        }

        public AABB3F Transform(ref Matrix4F m) { return Transform(m); }

        /// <summary>
        /// Replaces the box by the box around its transformed corners.
        /// </summary>
        public void TransformLocal(ref Matrix4F m)
        {
            this = Transform(m);
        }

        IBoundingBox3F IBoundingBox3F.Transform(ref Matrix4F m) { return Transform(m); }

        public static explicit operator AABB3(AABB3F b) { return new AABB3 { Min = b.Min, Max = b.Max }; }

        public static explicit operator AABB3F(AABB3 b) { return new AABB3F { Min = b.Min, Max = b.Max }; }

        public bool Equals(AABB3F other) { return Min == other.Min && Max == other.Max; }

        public override bool Equals(object obj) { return obj is AABB3F && Equals((AABB3F)obj); }

        public override int GetHashCode() { return unchecked(Min.GetHashCode() * 397 ^ Max.GetHashCode()); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0} - {1}]", Min, Max);
        }
    }
}
