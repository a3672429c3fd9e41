/*
 * Base for grid objects that belong to a polygon group and optionally to one polygon in it; it
 * exposes display strings and whether the object sits in the group's active polygon.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Linq;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.CalculatedObjects;

namespace Welnevan.GridManager.GridObjects
{
    [ProfilerDisplayType]
    public abstract class GridPolygonObject : GridObject
    {
        /// <summary>
        /// Hides the base OwnerGroup with the typed group.
        /// </summary>
        public new GridPolygonGroup OwnerGroup { get; internal set; }
		public GridPolygon OwnerPolygon { get; internal set; }

		public string Group { get { return OwnerGroup.Name; } }
        public string Polygon
        {
            get
            {
                // Gives -1 when there is no owner polygon. Example: index 2 of 5 formats as
                // "[2+1/5]", and no polygon gives "[-1+1/5]".
                int pos = ((OwnerPolygon == null) ? -1 : OwnerPolygon.OwnerGroup.Polygons.IndexOf(OwnerPolygon));
                return String.Format("[{0}+1/{1}]", pos, OwnerGroup.Polygons.Count);
            }
        }

		public bool IsActiveGridPolygonObject
		{
			get
			{
				// Objects without a polygon count as active.
				return OwnerPolygon == null ? true : OwnerGroup.ActivePolygon == OwnerPolygon;
			}
		}
	}
}
