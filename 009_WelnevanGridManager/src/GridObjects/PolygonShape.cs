/*
 * A polygon's filled drawing shape, whose contour is built from the straight lines of the owner
 * polygon's contour and drawn without a visible outline.
 */
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.GridObjects
{
    /// <summary>
    /// This is the top-level polygon shape object, which is part of a set to represent a polygon geometry.
    /// </summary>
    public class PolygonShape : GridPolygonObject
    {
        protected internal PolygonShape(GridPolygon pOwnerPolygon) : base(pOwnerPolygon) { }

        public override GMEntities EntityType
        {
            get { return GMEntities.PolygonShape; }
        }

        /// <summary>
        /// Each contour line becomes a VisualLine that has the shape as its parent. The list
        /// capacity is one less than the contour's vertex count. The shape is keyed by the owner
        /// polygon's id.
        /// </summary>
        protected virtual VisualShape CreateVisualShape()
        {
            VisualShape shape = Drawing.Factory.GetVisualShape(OwnerPolygon.Id, ViewConfigurator.DrawingPriorities.GridPolygonPriority, null,
                Matrix3x3.Identity, ViewConfigurator.PolygonShapeAndContourRsc);
            var visc = new List<VisualCurve>(OwnerPolygon.ContourPolygon.Vertices.Count - 1);
            foreach (LineSegment2 ls2 in OwnerPolygon.ContourPolygon.ContourLines)
            {
                VisualLine vsln = GMUtils.GetStraightSegmentVisualLine(ls2, OwnerPolygon, shape);
                visc.Add(vsln);
            }

            shape.SetMainContour(visc);
            shape.ShowContour = false;
            return shape;
        }
    }
}
