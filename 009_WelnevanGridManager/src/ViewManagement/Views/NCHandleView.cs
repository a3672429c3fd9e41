/*
 * Draws the handle of a net component as a short line with a circle at its outer end, placed on an
 * edge of the group's active bounding box. The side comes from the configured horizontal or
 * vertical placement, and the position along that edge comes from the component's position plus an
 * offset. Fixed components use the fixed style from NetComponentSettings. CreateDrawingElements
 * draws with offset 0, while CreateOffsetedDrawingElements lets callers shift the handle along the
 * edge.
 */
using System;
using VisualDrawing.Elements;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Configuration;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class NCHandleView : GridObjectView<NetComponentHandle>, INetComponentView
    {
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.NetComponents;
        public override bool IsHoverable => GridObject.IsSelectable;
        protected override ViewSettings Settings => Configuration.NetComponentSettings;
        protected override ViewSubsettings NormalStateSubsettings
        {
            get
            {
                // Only components of class Fixed switch to FixedSettings; all others keep the base
                // normal-state style.
                if (GridObject.NCClass != NCClass.Fixed)
                    return base.NormalStateSubsettings;
                return Configuration.NetComponentSettings.FixedSettings;
            }
        }


        protected BoxPlacementType PlacementType
        {
            get
            {
                var p = Configuration.NetComponentHanldleParameters;
                return GridObject.Orientation == Math.Geometry.Orientation.Horizontal ? p.HorizontalNCHPlacement : p.VerticalNCHPlacement;
            }
        }
        /// <summary>
        /// A vertical component is placed by x, so its handle sits at that x on the bottom or top
        /// edge of the box. A horizontal component sits at that y on the left or right edge.
        /// </summary>
        public Vect2 OffsetedHandlePosition(double offset)
        {
            double nodePos = GridObject.Position + offset;
            var bb = GpGroup.ActiveBB;
            if (GridObject.Orientation == Math.Geometry.Orientation.Vertical)
            {
                double boxPos = PlacementType == BoxPlacementType.LeftOrBottom ? bb.Min.y : bb.Max.y;
                return new Vect2(nodePos, boxPos);
            }
            else
            {
                double boxPos = PlacementType == BoxPlacementType.LeftOrBottom ? bb.Min.x : bb.Max.x;
                return new Vect2(boxPos, nodePos);
            }
        }
        public VisualDrawingElement?[] CreateOffsetedDrawingElements(double offset, bool feedback)
        {
            if (!GridObject.NeedShowHandle)
                return new VisualDrawingElement[0];
            var p = Configuration.NetComponentHanldleParameters;
            var orientation = GridObject.Orientation;
            var pos = GridObject.Position;

            var pos2 = OffsetedHandlePosition(offset);

            double distance, lineLength, circleRadius;
            // Right or top placement negates the distances, so the handle points away from the box
            // on either side.
            if (PlacementType == BoxPlacementType.LeftOrBottom)
            {
                distance = p.HandleDistance;
                lineLength = p.HandleLineLength;
                circleRadius = p.HandleCircleRadius;
            }
            else
            {
                distance = -p.HandleDistance;
                lineLength = -p.HandleLineLength;
                circleRadius = -p.HandleCircleRadius;
            }
            // Worked along y for a vertical, left-or-bottom handle with box bottom 0,
            // HandleDistance 10, HandleLineLength 20 and HandleCircleRadius 5: e is at -10, s at
            // -30 and the circle centre c at -35. The circle of radius 5 therefore touches the
            // line's outer end.
            var e = orientation == Math.Geometry.Orientation.Vertical
                ? pos2 - new Vect2(0, distance)
                : pos2 - new Vect2(distance, 0);
            var s = orientation == Math.Geometry.Orientation.Vertical
                ? e - new Vect2(0, lineLength)
                : e - new Vect2(lineLength, 0);

            var c = orientation == Math.Geometry.Orientation.Vertical
                ? s - new Vect2(0, circleRadius)
                : s - new Vect2(circleRadius, 0);
            var line = CreateVisualLine(s, e);
            // The radius is passed unsigned; only the centre offset above carries the sign.
            var circle = CreateCircleShape(c, p.HandleCircleRadius, true);
            return new VisualDrawingElement[] { line, circle };
        }

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            return CreateOffsetedDrawingElements(0, false);
        }
    }
}
