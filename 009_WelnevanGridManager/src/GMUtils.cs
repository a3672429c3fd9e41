/*
 * Stateless helpers for the grid manager. Bitwise flag tests cover the GMEntities, GMViewTypes and
 * XDimensionTargets enums, and there is a debug-only assertion. Box placement types can be mapped
 * to their opposites. Arcs and line segments are turned into visual elements using the drawing
 * factory and view configurator of a GridPolygon. A segment's two net nodes can be ordered by
 * position.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Diagnostics;

namespace Welnevan.GridManager
{
    public static class GMUtils
    {
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// True only when every bit of refFlags is set in flags, so a zero refFlags always yields
        /// true, while HasAny with zero yields false.
        /// </summary>
        public static bool HasAll(this GMEntities flags, GMEntities refFlags)
        {
            return (flags & refFlags) == refFlags;
        }

        public static bool HasAny(this GMEntities flags, GMEntities refFlags)
        {
            return (flags & refFlags) != 0;
        }

        /// <summary>
        /// The flags less those of <paramref name="excluded"/>.
        /// </summary>
        public static GMEntities EntityBut(this GMEntities flags, GMEntities excluded)
        {
            // Clears the excluded bits, so flags with bits 2 and 4 set, minus excluded bit 2,
            // leaves bit 4.
            return flags & ~excluded;
        }

        public static bool HasAll(this GMViewTypes types, GMViewTypes refTypes)
        {
            return (types & refTypes) == refTypes;
        }

        public static bool HasAny(this GMViewTypes types, GMViewTypes refTypes)
        {
            return ((types & refTypes) != 0);
        }

        public static bool HasAll(this XDimensionTargets types, XDimensionTargets refTypes)
        {
            return (types & refTypes) == refTypes;
        }

        public static bool HasAny(this XDimensionTargets types, XDimensionTargets refTypes)
        {
            return (types & refTypes) != 0;
        }

        /// <summary>
        /// True only when all Infills bits are present and not a single Profiles bit is set.
        /// </summary>
        public static bool InfillsDominate(this XDimensionTargets dahell)
        {
            return dahell.HasAll(XDimensionTargets.Infills) && !dahell.HasAny(XDimensionTargets.Profiles);
        }
        
        /// <summary>
        /// Because of Conditional("DEBUG"), callers compiled without DEBUG drop the call, including
        /// evaluation of its arguments. When it does run, a failed condition throws a plain
        /// Exception.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Assert(bool condition, string message)
        {
            if (!condition)
                throw new Exception(message);
        }


        /// <summary>
        /// returns the opposite placement type
        /// </summary>
        public static BoxPlacementType OppositeBoxPlacementType(BoxPlacementType placementType)
        {
            // Any value other than LeftOrBottom maps to LeftOrBottom, including Undefined, which
            // OppositePlacement instead rejects.
            return placementType == BoxPlacementType.LeftOrBottom
                ? BoxPlacementType.RightOrTop
                : BoxPlacementType.LeftOrBottom;
        }

        /// <summary>
        /// Uses the radius for both axes, so the ellipse is a circle, and converts the radian start
        /// and sweep angles to degrees for the factory.
        /// </summary>
        public static VisualDrawing.Elements.VisualEllipticalArc GetArcSegmentVisualArc(Arc arc, GridPolygon gp)
        {
            VisualDrawing.VisualDrawingFactory factory = gp.Drawing.Factory;
            ViewConfiguratorFactory vcf = gp.ViewConfigurator;
            
            return factory.GetVisualEllipticalArc(gp.Id, vcf.DrawingPriorities.ArcSegmentPriority, null, Matrix3x3.Identity,
                vcf.ArcSegmentRsc, arc.Center, arc.Radius, arc.Radius, BaseMath.Rad2Deg(arc.StartAngle), BaseMath.Rad2Deg(arc.SweepAngle));
        }

        public static VisualDrawing.Elements.VisualLine GetStraightSegmentVisualLine(LineSegment2 ls, GridPolygon gp)
        {
            VisualDrawing.VisualDrawingFactory factory = gp.Drawing.Factory;
            ViewConfiguratorFactory vcf = gp.ViewConfigurator;

            return factory.GetVisualLine(gp.Id, vcf.DrawingPriorities.StraightSegmentPriority, null, Matrix3x3.Identity,
                vcf.StraightSegmentRsc, ls.Start, ls.End);
        }

        /// <summary>
        /// Same as the overload above, but the line is attached under the given parent element.
        /// </summary>
        public static VisualDrawing.Elements.VisualLine GetStraightSegmentVisualLine(LineSegment2 ls, GridPolygon gp, VisualDrawing.Elements.VisualDrawingElement parent)
        {
            VisualDrawing.VisualDrawingFactory factory = gp.Drawing.Factory;
            ViewConfiguratorFactory vcf = gp.ViewConfigurator;

            return factory.GetVisualLine(gp.Id, vcf.DrawingPriorities.StraightSegmentPriority, parent, Matrix3x3.Identity,
                vcf.StraightSegmentRsc, ls.Start, ls.End);
        }

        /// <summary>
        /// Puts the node with the lower y first and breaks y ties by lower x, comparing through the
        /// group's approximate comparer. For example, start (5,2) and end (1,2) have equal y and 5
        /// &gt; 1, so they swap and start becomes (1,2).
        /// </summary>
        public static void GetVertexOrderOnLeftSide(GridObjects.Segment segment, out GridObjects.NetNode start,
            out GridObjects.NetNode end)
        {
            ApproximateComparer cmp = segment.OwnerGroup.Apx;

            start = segment.StartNetNode;
            end = segment.EndNetNode;

            if ((cmp.IsGreater(start.Position.y, end.Position.y)) ||
                (cmp.Equals(start.Position.y, end.Position.y) && cmp.IsGreater(start.Position.x, end.Position.x)))
            {
                start = segment.EndNetNode;
                end = segment.StartNetNode;
            }
        }

        public static void GetVertexOrderOnRightSide(GridObjects.Segment segment, out GridObjects.NetNode start,
            out GridObjects.NetNode end)
        {
            // Passing the out parameters in reverse order yields the opposite ordering, so start
            // is the higher node.
            GetVertexOrderOnLeftSide(segment, out end, out start);
        }

        public static BoxPlacementType OppositePlacement(this BoxPlacementType placement)
        {
            // Undefined throws, LeftOrBottom maps to RightOrTop, and every other value maps to
            // LeftOrBottom.
            switch (placement)
            {
                case BoxPlacementType.Undefined:
                    throw new ArgumentOutOfRangeException("placement", placement, @"Cannot determine opposite of 'unknown' placement type.");
                case BoxPlacementType.LeftOrBottom:
                    return BoxPlacementType.RightOrTop;
                default:
                    return BoxPlacementType.LeftOrBottom;
            }
        }
    }
}
