/*
 * Draws a straight segment's centre line as one line along its segment line, styled by the
 * centre-line settings.
 */
using System;
using VisualDrawing.Elements;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class StraightSegmentCenterLineView : GridObjectView<StraightSegment>
    {
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.SegmentCenterLines;
        protected override ViewSettings Settings => ViewManager.Configuration.CenterLineSettings;

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            var cl = CreateVisualLine(GridObject.SegmentLine);
            return new[] { cl };
        }

        protected override ViewSubsettings NormalStateSubsettings
        {
            get
            {
                // Checked before the vertical test, so a vertical contour segment uses the contour
                // style. Segments that are neither contour nor vertical use the base normal-state
                // style.
                if (GridObject is ContourSegment)
                    return Configuration.CenterLineSettings.ContourSettings;
                if (GridObject.IsVertical)
                    return Configuration.CenterLineSettings.VerticalSettings;
                return base.NormalStateSubsettings;
            }
        }
    }
}
