/*
 * Groups grid polygons that share one axis orientation and one interval, and measures how far
 * their drawn contour geometry reaches past that interval. The constructor sets the orientation,
 * interval and polygon set. CalculateCornerInterval must run before CornerBB, CornerInterval,
 * StartCornerGap and EndCornerGap hold meaningful values, because only that method sets the corner
 * values. Duplicate copies the computed corner values as they are and maps each polygon through
 * the duplication context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.ProductModeling;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.CalculatedObjects
{
    /// <summary>
    /// Class to associate all parralel and overlapping gridpolygons
    /// </summary>
    public class AxisGrouping : IDuplicatable
    {
        GridPolygon[] _gridPolygons;

        public Axis AxisOrientation { get; private set; }

        public Interval Interval { get; private set; }

        public AABB2 CornerBB { get; private set; }

        public Interval CornerInterval { get; private set; }

        public IEnumerable<GridPolygon> GridPolygons 
        {
            get
            {
                return _gridPolygons;
            }
        }

        public Boolean Contains(GridPolygon gp)
        {
            return _gridPolygons.Contains(gp);
        }

        public AxisGrouping() { }

        public AxisGrouping(Axis axisOrientation, Interval interval, IEnumerable<GridPolygon> gridPolygons)
        {
            AxisOrientation = axisOrientation;
            Interval = interval;
            // When an array is passed, it is stored as it is, so the caller and this grouping
            // share the same array instance.
            _gridPolygons = gridPolygons as GridPolygon[] ?? gridPolygons.ToArray();
        }

        internal Double StartCornerGap
        {
            get
            {
                // A negative result means the corners start before the interval does. For example,
                // with Interval [10,50] and CornerInterval [8,52], StartCornerGap is -2 and
                // EndCornerGap is 2.
                return CornerInterval.Min - Interval.Min;
            }
        }

        internal Double EndCornerGap
        {
            get
            {
                return CornerInterval.Max - Interval.Max;
            }
        }

        internal void CalculateCornerInterval(ExtendedModel extendedModel)
        {
            List<Vect2> contourVerts = new List<Vect2>();
            foreach (var cs in _gridPolygons.SelectMany(gp => gp.ContourSegments))
            {
                // The view contour of a segment is used when valid view data exists. Otherwise the
                // raw start and end points are used, so every contour segment adds at least two
                // vertices.
                var svd = extendedModel.GetSegmentViewData(cs);
                if (svd != null && svd.IsValid)
                {
                    contourVerts.AddRange(svd.Contour);
                }

                else
                {
                    contourVerts.Add(cs.Start);
                    contourVerts.Add(cs.End);
                }
            }

            CornerBB = new AABB2(contourVerts);
            CornerInterval = CornerBB.IntervalOnAxis(AxisOrientation);
        }

        public object Duplicate(DuplicationContext ctx)
        {
            // Each polygon is replaced by the copy the context holds for it, so the duplicate
            // refers to duplicated polygons rather than the originals.
            return new AxisGrouping
            {
                _gridPolygons = _gridPolygons.Select(ctx.Duplicate<GridPolygon>).ToArray(),
                AxisOrientation = AxisOrientation,
                CornerBB = CornerBB,
                CornerInterval = CornerInterval,
                Interval = Interval
            };
            
        }
    }
}
