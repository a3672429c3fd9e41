/*
 * Keeps an ordered, growable list of SimplePolygon2 shapes. The list constructor copies the given
 * entries into a fresh list, while ShapeList hands out the live internal list, so callers can
 * change it directly.
 */
using GlmSharp;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using System.Collections.Generic;
namespace Framework3D.VirtualDatabase
{   /// <summary>
    /// ComplexShape verwaltet eine Liste von SimplePolygon2-Objekten
    /// </summary>   
    public class ComplexShape
    {
        private List<SimplePolygon2> mShapeList;

        public ComplexShape()
        {
            mShapeList = new List<SimplePolygon2>();
        }
        public ComplexShape(List<SimplePolygon2> aList)
        {
            mShapeList = new List<SimplePolygon2>();
            // Because the entries are copied, later changes to aList do not reach this shape; a
            // null aList throws when enumerated.
            foreach (SimplePolygon2 p in aList)
            {
                mShapeList.Add(p);
            }
        }

        public List<SimplePolygon2> ShapeList
        {
            get { return mShapeList; }
        }

        public void Add(SimplePolygon2 s)
        {
            mShapeList.Add(s);
        }
        public int Count()
        {
            return mShapeList.Count;
        }
    }
}
