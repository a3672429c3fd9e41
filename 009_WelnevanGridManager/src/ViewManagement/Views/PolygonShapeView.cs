/*
 * Draws a polygon shape as one shape built from the contour vertices of its owner polygon, styled
 * by the configured polygon-shape settings.
 */
using System;
using VisualDrawing.Elements;
using VisualDrawing;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class PolygonShapeView : GridObjectView<PolygonShape>
    {
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.PolygonShape;

        protected override ViewSettings Settings => ViewManager.Configuration.PolygonShapeSettings;

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            // The vertices come from OwnerPolygon, not from GridObject.
            var shape = CreateVisualShape(OwnerPolygon.ContourPolygon.Vertices, true);
            return new[] { shape };
        }
    }
}
