/*
 * Describes dimension lines as point lists and detects duplicates among them. DimensionInfo keeps
 * a list of DimensionInfoList entries, and Contains scans it with isEqual. isEqual treats two
 * lists as equal when one is a parallel offset of the other. DimensionItemInfoList adds per-item
 * fields on top of the base list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
    public class DimensionInfoList
    {
        public List<Vect3> points = new List<Vect3>();
        public Vect3 direction;
        public Object Data = null;
        public Int32 OffsetLevel = 0;

        /// <summary>
        /// Returns true only when both lists have the same count of at least two points and their
        /// first segments are parallel. Each point of this list must also lie the same distance d0
        /// from its matching point in d, matched forwards or in reverse, within 0.001. Example:
        /// (0,0,0),(10,0,0) against (0,5,0),(10,5,0) gives a zero cross product and an offset
        /// (0,-5,0) square to the segment, so start=1 and d0=5. points[1] is also 5 from
        /// d.points[1], so the result is true.
        /// </summary>
        public bool isEqual(DimensionInfoList d)
        {
            const double prec = 0.001;
            bool re = false;
            if ((points.Count == d.points.Count) && (points.Count >= 2))
            {
                Vect3 v = points[1];
                Vect3 direction0 = points[0] - v;
                v = d.points[1];
                Vect3 direction1= d.points[0] - v;

                Vect3 v2 = direction1;
                Vect3 vn = direction0.Cross(direction1);
                if (Math.Abs(vn.Length) < prec)
                {
                    int start, i, step;
                    double d0;
                    Vect3 v1 = points[1];
                    direction0 = points[0] - v1;
                    v1 = d.points[0];
                    v2 = points[0] - v1;
                    v1 = d.points[d.points.Count - 1];
                    vn = points[0] - v1;

                    // Forward matching is chosen when d's first point lies square across from
                    // points[0]. Otherwise d's last point is tried, and d is then walked backwards
                    // starting from its second-to-last point.
                    if (Math.Abs(v2.y * direction0.y + v2.x * direction0.x + v2.z * direction0.z) < prec)
                    {
                        start = 1;
                        d0 = v2.Length;
                        step = 1;
                    }
                    else if (Math.Abs(vn.y * direction0.y + vn.x * direction0.x + vn.z * direction0.z) < prec)
                    {
                        start = d.points.Count - 2;
                        d0 = vn.Length;
                        step = -1;
                    }
                    else
                    {
                        return false;
                    }
                    // i counts matched points. An early break on a distance mismatch leaves i
                    // below Count, so re stays false.
                    for (i = 1; 1 < points.Count;)
                    {
                        v1 = d.points[start];
                        v2 = points[i] - v1;
                        if (Math.Abs(d0 - v2.Length) >= prec)
                        {
                            break;
                        }
                        i++;
                        start += step;
                        if (i >= points.Count)
                        {
                            break;
                        }
                    }
                    re = points.Count == i;
                }
            }
            return re;
        }
    }

    public class DimensionItemInfoList : DimensionInfoList
    {

        public List<Vect3> overlap = new List<Vect3>();
        public object data;
        public int globalDimensionId;
        public bool locked = false;
        public bool isGlobal = false;
        public bool IsVertical = false;
        public bool isFictive = false;
        public int sashIndex = -1;
        public object face=null;
    };

    /// <summary>
    /// Informationen zum Bemaßungssystem
    /// </summary>
    public class DimensionInfo
    {
        public List<DimensionInfoList> dimensions = new List<DimensionInfoList>();
        public Double width = 0, length = 0;

        /// <summary>
        /// Linear scan that returns at the first entry isEqual accepts. A null dim throws inside
        /// isEqual when it reads d.points.
        /// </summary>
        public bool Contains(DimensionInfoList dim)
        {
            foreach(var d in dimensions)
            {
                if (d.isEqual(dim))
                    return true;
            }

            return false;
        }


    }

}
