/*
 * Pairs a set of polygons with a rotation angle and exposes the polygons as float vertex lists in
 * two vector types. The constructor copies the polygon list into a new ComplexShape, and both
 * Polys and PolysGLM rebuild nested lists from it on every read.
 */
using GlmSharp;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections.Generic;
namespace Framework3D.VirtualDatabase
{
    /// <summary>
    /// EdgeComplexContour verwaltet eine Liste von SimplePolygon2 zusammen mit einem Winkel ('rotation')
    /// </summary>
    public class EdgeComplexContour
    {
        private ComplexShape mContours;
        private double mRotation;

        public EdgeComplexContour(ComplexShape aShapeList, double aRotation)
        {
            // A new list is made, so later Adds to the caller's shape are not seen here.
            mContours = new ComplexShape(aShapeList.ShapeList);
            mRotation = aRotation;
        }
        public double Rotation
        {
            // The angle is only stored; neither property applies it to the vertices.
            get { return mRotation; }
        }
        public List<List<Vect2F>> Polys
        {
            get
            {
                // Each read allocates fresh lists and narrows the coordinates to float, so edits
                // to the result never reach the stored polygons.
                List<List<Vect2F>> outList = new List<List<Vect2F>>();
                foreach (SimplePolygon2 poly in mContours.ShapeList)
                {
                    List<Vect2F> hList = new List<Vect2F>();
                    foreach (Vect2 v in poly.Vertices)
                    {
                        hList.Add(new Vect2F((Single)v.x, (Single)v.y));
                    }
                    outList.Add(hList);
                }
                return outList;
            }
        }

        public List<List<vec2>> PolysGLM
        {
            get
            {
                List<List<vec2>> outList = new List<List<vec2>>();
                foreach (SimplePolygon2 poly in mContours.ShapeList)
                {
                    List<vec2> hList = new List<vec2>();
                    foreach (Vect2 v in poly.Vertices)
                    {
                        hList.Add(new vec2((Single)v.x, (Single)v.y));
                    }
                    outList.Add(hList);
                }
                return outList;
            }
        }

    }

}
