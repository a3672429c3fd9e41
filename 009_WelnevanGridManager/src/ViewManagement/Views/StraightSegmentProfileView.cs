/*
 * Draws the profile of a straight segment from view data in the group's extended model. Contour
 * and vertical segments get their own styles and larger priority deltas.
 */
using System;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using System.Linq;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class StraightSegmentProfileView : GridObjectView<StraightSegment>
    {
        protected override ViewSettings Settings => ViewManager.Configuration.ProfileSettings;
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.SegmentProfiles;
        protected override bool ShowIfNotEdited => false;

        protected override int PriorityDelta
        {
            get
            {
                // Contour segments add 10 and vertical ones add 5, so a vertical contour segment
                // gets a delta of 15.
                var prio = 0;
                if (GridObject is ContourSegment)
                    prio += 10;
                if (GridObject.SegmentLine.IsVertical())
                    prio += 5;
                return prio;
            }
        }
        protected override ViewSubsettings NormalStateSubsettings
        {
            get
            {
                // Contour is checked before vertical, as in the centre-line view.
                if (GridObject is ContourSegment)
                    return Configuration.ProfileSettings.ContourSettings;
                if (GridObject.IsVertical)
                    return Configuration.ProfileSettings.VerticalSettings;
                return base.NormalStateSubsettings;
            }
        }

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            var data = GpGroup.ExtendedModel.GetSegmentViewData(GridObject);
            // Without valid view data the profile falls back to a plain line along the segment, so
            // something is still drawn.
            if (data is null || !data.IsValid)
            {
                return new[] { CreateVisualLine(GridObject.SegmentLine) };
            }

            var stuff = data.Contour;
            var mask = data.Mask;

            return CreatePolygonVisuals(stuff.ToArray(), mask.ToArray()).ToArray();
        }
    }
}
