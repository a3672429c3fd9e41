/*
 * Places and draws dimension lines for dimensions bound to net components.
 * DimensionPlacementData.Calculate turns two termination positions into a start and end point on
 * one edge of a given box, plus an offset sign. GetSegment then shifts that line sideways by a
 * distance. XDimensionView maps the dimension's targets to a view type and a settings object, and
 * builds its single visual from the dimension's bounding box, orientation, start, end and targets.
 */
using System;
using System.Linq;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class DimensionPlacementData
    {
        public Vect2 Start { get; set; }
        public Vect2 End { get; set; }
        /// <summary>
        /// The default of 0 makes GetSegment return the unshifted line until Calculate sets the
        /// sign to 1 or -1.
        /// </summary>
        public double OffsetSign { get; set; } = 0;

        public LineSegment2 GetSegment(double distance)
            => new LineSegment2(Start, End).Offseted(distance * OffsetSign);

        /*
         *  We Have distance from caluclated infill profiles.
         *  We want to place the visual dimensions parallel to the glass at a specified distance.
         *  To achieve this task, we need to create a custom boundingbox which is offset from the
         *  actual glass bounding box depending on the glass thickness.
         */
        public static DimensionPlacementData Calculate(AABB2 box, GridPolygonGroup gpg, Orientation orientation,
                        DimensionTermination startInfo, DimensionTermination endInfo,
                        XDimensionTargets target, BoxPlacementType placement)
        {
            double start = startInfo.DimensionPos;
            double end = endInfo.DimensionPos;

            // For vertical dimensions, the side is replaced by placement.OppositePlacement()
            // before any of the steps below use it.
            if (orientation == Orientation.Vertical)
                placement = placement.OppositePlacement();

            // Shifts positions measured from the group's bounding box so they stay at the same
            // absolute place when drawn from the custom box. With group min x 0 and box min x -5,
            // d.x is -5, start 100 becomes 105, and s.x below is -5 + 105 = 100.
            var d = box.Min - gpg.BoundingBox.Min;
            if (orientation == Orientation.Horizontal)
            {
                start -= d.x;
                end -= d.x;
            }
            else
            {
                start -= d.y;
                end -= d.y;
            }



            // Right or top gives +1 and left or bottom gives -1, then vertical dimensions flip the
            // sign. This uses the placement after the vertical swap.
            double offsetSign = placement == BoxPlacementType.RightOrTop ? 1 : -1;
            if (orientation == Orientation.Vertical)
                offsetSign = -offsetSign;

            // Chooses the base corner. Left or bottom uses box.Min; right or top uses the top-left
            // corner for horizontal and the bottom-right corner for vertical dimensions. Any other
            // value throws.
            Vect2 p2;
            if (placement == BoxPlacementType.LeftOrBottom)
                p2 = box.Min;
            else if (placement == BoxPlacementType.RightOrTop)
                p2 = orientation == Orientation.Horizontal ?
                        new Vect2(box.Min.x, box.Max.y) :
                        new Vect2(box.Max.x, box.Min.y);
            else
                throw new Exception("ARRRRRRRRR");

            var direction = orientation == Orientation.Horizontal ? Vect2.UnitX : Vect2.UnitY;
            var s = p2 + start * direction;
            var e = p2 + end * direction;

            return new DimensionPlacementData
            {
                Start = s,
                End = e,
                OffsetSign = offsetSign
            };
        }
    }


    public class XDimensionView : GridObjectView<NCBoundXDimension>
    {
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type
        {
            get
            {
                // Each target has its own view type; an unknown target throws
                // NotSupportedException.
                switch (GridObject.Targets)
                {
                    case XDimensionTargets.CenterLines:
                        return GMViewTypes.Dims2CenterLines;
                    case XDimensionTargets.Profiles:
                        return GMViewTypes.Dims2Profiles;
                    case XDimensionTargets.Infills:
                        return GMViewTypes.Dims2Infills;
                    case XDimensionTargets.Overall:
                        return GMViewTypes.OverallDims;
                    case XDimensionTargets.Custom:
                        return GMViewTypes.CustomDims;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Background and normal state share the dimension style of whichever settings object is
        /// chosen below.
        /// </summary>
        protected override ViewSubsettings BackgroundStateSubsettings => Settings.DimensionNormalStateSettings;
        protected override ViewSubsettings NormalStateSubsettings => Settings.DimensionNormalStateSettings;
        protected override ViewSettings Settings
        {
            get
            {
                // Infill dimensions take the infill settings; every other target uses the
                // centre-line settings.
                if (GridObject.Targets == XDimensionTargets.Infills)
                    return Configuration.InfillSettings;
                return Configuration.CenterLineSettings;
            }
        }
        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            var visual = CreateDimensionVisual(GridObject.GridPolygonsBB, GridObject.Orientation, GridObject.Start, GridObject.End, GridObject.Targets);
            return new[] { visual };
        }
    }
}
