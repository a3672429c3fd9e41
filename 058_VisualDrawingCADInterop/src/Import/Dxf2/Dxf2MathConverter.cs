/*
 * Extension methods convert points, bounds, polygons and matrices from WW.Math types into Welnevan
 * geometry types, so imported DXF data can be used by the drawing model. Converting to a 2D type
 * drops Z, and converting a 2D point to a 3D one sets Z to 0.
 */
using System;
using System.Linq;
using WW.Math.Geometry;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using WW.Math;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
    public static class Dxf2MathConverter
    {
        public static Vect2 ToVect2(this WW.Math.Point2D v)
        {
            return new Vect2(v.X, v.Y);
        }

        public static Vect3 ToVect3(this WW.Math.Point2D v)
        {
            return new Vect3(v.X, v.Y, 0);
        }

        public static Vect2 ToVect2(this WW.Math.Point3D v)
        {
            return new Vect2(v.X, v.Y);
        }

        public static Vect3 ToVect3(this WW.Math.Point3D v)
        {
            return new Vect3(v.X, v.Y, v.Z);
        }

        public static AABB2 ToAABB2(this WW.Math.Bounds3D b)
        {
            return new AABB2(b.Min.ToVect2(), b.Max.ToVect2());
        }

        public static AABB3 ToAABB3(this WW.Math.Bounds3D b)
        {
            return new AABB3(b.Min.ToVect3(), b.Max.ToVect3());
        }

        public static SimplePolygon2 ToSimplePolygon2(this Polygon2D polygon)
        {
            return new SimplePolygon2(polygon.Select(p => p.ToVect2()));
        }

        /// <summary>
        /// Keeps rows and columns 0, 1 and 3 of the 4x4 matrix and drops everything tied to Z,
        /// which leaves a 2D homogeneous transform; after transposing, the translation entries M03
        /// and M13 end up in the third row.
        /// </summary>
        public static Matrix3x3 ToMatrix3x3(this Matrix4D source)
        {
            return new Matrix3x3
            (
               source.M00, source.M01, source.M03,
               source.M10, source.M11, source.M13,
               source.M30, source.M31, source.M33
            ).Transposed;
        }
    }
}
