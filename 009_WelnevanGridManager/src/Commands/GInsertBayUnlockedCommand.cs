/*
 * Inserts a new bay of width mBaySize at one grid line of a polygon group, as a composite command.
 * The constructor looks at each net component attached to the handle at the given orientation and
 * position. From the segments and arcs meeting its nodes it records what to delete, sorts them by
 * side, builds cross segments, and queues one delete action per polygon followed by a bay
 * thickness change. On the first Execute, after those have run, PrepareAddData moves the collected
 * geometry apart, adds contour extensions and appends add actions, which run at once. Later
 * Executes replay the whole stored list.
 */
using System;
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;

namespace Welnevan.GridManager.Commands
{
    public class GInsertBayUnlockedCommand : GridPolygonGroupCommand
    {
        /// <summary>
        /// Per-polygon working set: the geometry removed around the grid line, sorted by side, plus
        /// the shifted copies and extensions to add back.
        /// </summary>
        private class InsertationData
        {
            public GridPolygon GridPolygon;

            /// <summary>
            /// Yields every line to add back: left and right lines (moved in place by
            /// PrepareAddData), both central copies, cross segments and extension lines.
            /// CentralLines itself is not yielded, but in Plus or Minus mode one of the two central
            /// sets is the same list object as CentralLines.
            /// </summary>
            public IEnumerable<LineSegment2> AllInsertableLines
            {
                get
                {
                    foreach (var ls in LeftLines)
                        yield return ls;
                    foreach (var ls in RightLines)
                        yield return ls;
                    foreach (var ls in CentralLinesToLeft)
                        yield return ls;
                    foreach (var ls in CentralLinesToRight)
                        yield return ls;
                    foreach (var ls in CentralCrossSegments)
                        yield return ls;
                    foreach (var ls in ExtensionLines)
                        yield return ls;
                }
            }

            public IEnumerable<Arc> AllInsertableArcs
            {
                get
                {
                    foreach (var arc in LeftArcs)
                        yield return arc;
                    foreach (var arc in RightArcs)
                        yield return arc;
                }
            }

            /// <summary>
            /// Inner straight segments that have the grid line's own orientation; used only as the
            /// source for CentralLinesToLeft and CentralLinesToRight.
            /// </summary>
            public readonly List<LineSegment2> CentralLines = new List<LineSegment2>();

            public readonly List<LineSegment2> LeftLines = new List<LineSegment2>();

            public readonly List<LineSegment2> RightLines = new List<LineSegment2>();

            /// <summary>
            /// Not readonly because PrepareAddData replaces it with CentralLines in Plus mode;
            /// CentralLinesToRight is replaced the same way in Minus mode.
            /// </summary>
            public List<LineSegment2> CentralLinesToLeft = new List<LineSegment2>();

            public List<LineSegment2> CentralLinesToRight = new List<LineSegment2>();

            /// <summary>
            /// Segments of length mBaySize across the grid line, one per qualifying node, placed by
            /// the extension mode.
            /// </summary>
            public readonly List<LineSegment2> CentralCrossSegments = new List<LineSegment2>();

            public readonly List<Arc> LeftArcs = new List<Arc>();

            public readonly List<Arc> RightArcs = new List<Arc>();

            /// <summary>
            /// Every straight or arc segment met on the component's nodes, whether or not it went
            /// into a side list; it also skips a segment when it is reached again from its other
            /// end node.
            /// </summary>
            public readonly HashSet<Segment> AllDeletableSegments = new HashSet<Segment>();

            public readonly List<LineSegment2> ExtensionLines = new List<LineSegment2>();

            /// <summary>
            /// Contour nodes where the contour crosses the grid line, in the order found.
            /// FirstContourNode and LastContourNode index into it and throw when it is empty, so
            /// callers check Count first.
            /// </summary>
            public readonly List<NetNode> ContourNodes = new List<NetNode>();

            internal NetNode FirstContourNode
            {
                get { return ContourNodes[0]; }
            }

            internal NetNode LastContourNode
            {
                get { return ContourNodes[ContourNodes.Count - 1]; }
            }
        }

        /// <summary>
        /// Filled once in the constructor, one entry per attached net component.
        /// </summary>
        private List<InsertationData> insertationData;
        
        private readonly double mPosition;
        
        private readonly Orientation mOrientation;
        
        private readonly BayExtensionMode mBayExtensionMode;

        private readonly double mBaySize;

        /// <summary>
        /// Makes PrepareAddData run only on the first Execute; after that the add actions it
        /// appended sit in Commands and are replayed with the rest.
        /// </summary>
        private bool mIsFirstExecution = true;

        public GInsertBayUnlockedCommand(GridPolygonGroup gpGroup, double pPosition, Orientation pOrientation,
            BayExtensionMode pExtensionMode, double pBaySize)
            : base(gpGroup, true)
        {
            mBaySize = pBaySize;
            mOrientation = pOrientation;
            mPosition = pPosition;
            mBayExtensionMode = pExtensionMode;
            NetComponentHandle nch = _gpGroup.GetHandle(mOrientation, mPosition);
            // Delete actions are queued before the resize, so Commands runs deletion first, then
            // the thickness change.
            PrepareInsertationDataAndAddCommands(nch);
            PrepareResizeBay(nch);
        }

        public override Result Execute()
        {
            BeginOperation();
            foreach (Command cmd in Commands)
            {
                cmd.Execute();
            }
            // The add actions are built only after delete and resize have run, so they are created
            // against the resized polygons; only the commands appended from oldCount onward run
            // here.
            if (mIsFirstExecution)
            {
                int oldCount = Commands.Count;
                PrepareAddData();
                for (int i = oldCount; i < Commands.Count; i++)
                {
                    Commands[i].Execute();
                }
                mIsFirstExecution = false;
            }

            EndOperation();
            return Success();
        }

        private void PrepareInsertationDataAndAddCommands(NetComponentHandle nch)
        {
            insertationData = new List<InsertationData>(nch.AttachedNcCount);
            foreach (NetComponent nc in nch.AttachedNetComponents)
            {
                InsertationData data = new InsertationData {GridPolygon = nc.OwnerPolygon};
                foreach (NetNode nn in nc.NetNodes)
                {
                    if (nn.IsOnContour)
                    {
                        // A contour node qualifies when its two contour neighbours lie strictly on
                        // opposite sides of a line in the grid direction through it, that is, the
                        // cross products have opposite signs. A neighbour exactly on that line
                        // gives zero and excludes the node.
                        Vect2 direction = new Line2(mOrientation, mPosition).DirectionVector;
                        double cross1 = Vect2.Cross(direction, nn.ContourSegment1.GetOppositeNetNode(nn).Position - nn.Position);
                        double cross2 = Vect2.Cross(direction, nn.ContourSegment2.GetOppositeNetNode(nn).Position - nn.Position);
                        if ((cross1 > 0 && cross2 < 0) || (cross1 < 0 && cross2 > 0))
                        {
                            data.ContourNodes.Add(nn);
                        }
                    }
                    foreach (StraightSegment ss in nn.InnerStraightSegments)
                    {
                        if (!data.AllDeletableSegments.Contains(ss))
                        {
                            // A segment with the grid orientation goes to central; otherwise its
                            // side comes from its far node. A far node approximately at mPosition
                            // matches neither side, so the segment is deleted and not re-added.
                            if (ss.HasOrientation(mOrientation))
                            {
                                data.CentralLines.Add(ss.SegmentLine);
                            }
                            else if (IsLeft(ss.GetOppositeNetNode(nn)))
                            {
                                data.LeftLines.Add(ss.SegmentLine);
                            }
                            else if (IsRight(ss.GetOppositeNetNode(nn)))
                            {
                                data.RightLines.Add(ss.SegmentLine);
                            }
                            data.AllDeletableSegments.Add(ss);
                        }
                    }
                    foreach (ArcSegment acs in nn.ArcSegments)
                    {
                        if (!data.AllDeletableSegments.Contains(acs))
                        {
                            Arc arc = acs.Arc;
                            // Arcs that cross the component line are deleted but not re-added;
                            // other arcs get a side from their far node, like straight segments.
                            if (Welnevan.Math.Geometry.IntersectionUtil.Intersect(nc.NetComponentLine, arc) ==
                                IntersectionType.None)
                            {
                                if (IsLeft(acs.GetOppositeNetNode(nn)))
                                {
                                    data.LeftArcs.Add(arc);
                                }
                                else if (IsRight(acs.GetOppositeNetNode(nn)))
                                {
                                    data.RightArcs.Add(arc);
                                }
                            }
                            data.AllDeletableSegments.Add(acs);
                        }
                    }
                    // Interior nodes, and contour nodes that already have an inner segment of the
                    // opposite orientation, get a cross segment. Example, vertical orientation,
                    // bay size 4, node at (10,5): Minus gives (6,5)-(10,5), Plus gives
                    // (10,5)-(14,5), Center gives (8,5)-(12,5).
                    if (!nn.IsOnContour || nn.HasInnerSegmentWithOrientation(BaseMath.OppositeOrientation(mOrientation)))
                    {
                        LineSegment2 crossSegment;
                        Vect2 shift = (mOrientation == Orientation.Vertical)
                                          ? new Vect2(mBaySize, 0)
                                          : new Vect2(0, mBaySize);
                        if (mBayExtensionMode == BayExtensionMode.Minus)
                        {
                            crossSegment = new LineSegment2(nn.Position - shift, nn.Position);
                        }
                        else if (mBayExtensionMode == BayExtensionMode.Plus)
                        {
                            crossSegment = new LineSegment2(nn.Position, nn.Position + shift);
                        }
                        else
                        {
                            // BayExtensionMode.Center
                            crossSegment = new LineSegment2(nn.Position - shift*0.5,
                                                            nn.Position + shift*0.5);
                        }
                        data.CentralCrossSegments.Add(crossSegment);
                    }
                }
                insertationData.Add(data);
            }
            // One delete action per polygon, queued ahead of the resize command added by
            // PrepareResizeBay.
            foreach (InsertationData data in insertationData)
            {
                DeleteSegmentGroupAction dssg =
                    new DeleteSegmentGroupAction(data.GridPolygon, false, data.AllDeletableSegments);
                Commands.Add(dssg);
            }
        }

        /// <summary>
        /// Widens the span of the two bays beside the handle by mBaySize, measured from the first
        /// bay's start to the second bay's end. Example: BayStart 0 and BayEnd 12 with bay size 3
        /// give a new thickness of 15. Indexing [1] needs BayHandlesNextTo to return at least two
        /// handles.
        /// </summary>
        private void PrepareResizeBay(NetComponentHandle nch)
        {
            BayHandle[] bayHandles = _gpGroup.BayHandlesNextTo(nch);
            double newThickness = bayHandles[1].BayEnd - bayHandles[0].BayStart + mBaySize;
            ChangeBayThicknessSubcommand resizeBayCmds = new ChangeBayThicknessSubcommand(_gpGroup, nch.Orientation,
                                                                                          bayHandles[0].BayStart,
                                                                                          bayHandles[1].BayEnd,
                                                                                          newThickness, mBayExtensionMode, false, null);
            Commands.Add(resizeBayCmds);
        }

        /// <summary>
        /// Moves right geometry by +mBaySize and left geometry by -mBaySize across the grid line.
        /// Each shift is halved in Center mode and is zero on the side that stays. The method then
        /// adds contour extensions and queues the add actions.
        /// </summary>
        private void PrepareAddData()
        {
            Vect2 rightShift;
            // Example, vertical orientation, bay size 4: Plus gives rightShift (4,0) and leftShift
            // zero; Center gives (2,0) and (-2,0); Minus gives zero and (-4,0).
            if (mBayExtensionMode != BayExtensionMode.Minus)
            {
                double rightShiftValue = mBaySize;
                if (mBayExtensionMode == BayExtensionMode.Center) rightShiftValue *= 0.5;
                rightShift = (mOrientation == Orientation.Vertical)
                                    ? new Vect2(rightShiftValue, 0)
                                    : new Vect2(0, rightShiftValue);
                foreach (var data in insertationData)
                {
                    foreach (LineSegment2 ls in data.RightLines)
                    {
                        // Side lines and arc centres are moved in place, while central lines are
                        // cloned so CentralLines keeps its original position for the other side.
                        ls.Start = ls.Start + rightShift;
                        ls.End = ls.End + rightShift;
                    }
                    foreach (Arc arc in data.RightArcs)
                    {
                        arc.Center = arc.Center + rightShift;
                    }
                    foreach (LineSegment2 ls in data.CentralLines)
                    {
                        LineSegment2 clone = (LineSegment2) ls.Clone();
                        clone.Start += rightShift;
                        clone.End += rightShift;
                        data.CentralLinesToRight.Add(clone);
                    }
                }
            }
            else
            {
                rightShift = Vect2.Zero;
                foreach (var data in insertationData)
                {
                    // When the right side stays put, the unshifted central lines serve as the
                    // right copies.
                    data.CentralLinesToRight = data.CentralLines;
                }
            }

            Vect2 leftShift;
            if (mBayExtensionMode != BayExtensionMode.Plus)
            {
                double leftShiftValue = -mBaySize;
                if (mBayExtensionMode == BayExtensionMode.Center) leftShiftValue *= 0.5;
                leftShift = (mOrientation == Orientation.Vertical)
                                        ? new Vect2(leftShiftValue, 0)
                                        : new Vect2(0, leftShiftValue);
                foreach (var data in insertationData)
                {
                    foreach (LineSegment2 ls in data.LeftLines)
                    {
                        ls.Start = ls.Start + leftShift;
                        ls.End = ls.End + leftShift;
                    }
                    foreach (Arc arc in data.LeftArcs)
                    {
                        arc.Center = arc.Center + leftShift;
                    }
                    foreach (LineSegment2 ls in data.CentralLines)
                    {
                        LineSegment2 clone = (LineSegment2)ls.Clone();
                        clone.Start += leftShift;
                        clone.End += leftShift;
                        data.CentralLinesToLeft.Add(clone);
                    }
                }
            }
            else
            {
                leftShift = Vect2.Zero;
                foreach (var data in insertationData)
                {
                    data.CentralLinesToLeft = data.CentralLines;
                }
            }

            // paraDirection runs along the grid line: x for a horizontal line, y for a vertical
            // one.
            Vect2 paraDirection = (mOrientation == Orientation.Horizontal) ? Vect2.UnitX : Vect2.UnitY;
            Vect2 contraParaDirection = -paraDirection;
            foreach (var data in insertationData)
            {
                if (data.ContourNodes.Count != 0)
                {
                    SimplePolygon2 contourPolygon = data.GridPolygon.ContourPolygon;
                    // Rays start at the left-shifted and right-shifted positions of the first and
                    // last crossing contour nodes, pointing backwards along the grid line from the
                    // first node and forwards from the last.
                    Ray2[] extensionRays =
                        new[]
                        {
                            Ray2.FromStartDir(data.FirstContourNode.Position + leftShift, contraParaDirection),
                            Ray2.FromStartDir(data.FirstContourNode.Position + rightShift, contraParaDirection),
                            Ray2.FromStartDir(data.LastContourNode.Position + leftShift, paraDirection),
                            Ray2.FromStartDir(data.LastContourNode.Position + rightShift, paraDirection)
                        };
                    foreach (Ray2 ray in extensionRays)
                    {
                        // Only the first segment CutByContour returns for each ray is kept; a ray
                        // with no result adds nothing.
                        List<LineSegment2> intersections = contourPolygon.CutByContour(ray);
                        if (intersections.Count > 0)
                        {
                            data.ExtensionLines.Add(intersections[0]);
                        }
                    }
                }
            }
            // Each polygon gets both a straight and an arc add action, even when its arc lists are
            // empty.
            foreach (InsertationData data in insertationData)
            {
                AddStraightSegmentGroupAction addStraighSegmentGroup =
                    new AddStraightSegmentGroupAction(data.GridPolygon, false, data.AllInsertableLines, true);
                AddArcSegmentGroupAction addArcSegmentGroup =
                    new AddArcSegmentGroupAction(data.GridPolygon, false, data.AllInsertableArcs);
                Commands.Add(addStraighSegmentGroup);
                Commands.Add(addArcSegmentGroup);
            }
        }

        private bool IsLeft(NetNode nn)
        {
            // Comparison is approximate, so a node within tolerance of mPosition counts as neither
            // left nor right.
            return ApproximateComparer.Default.IsLess(PerpendicularCoord(nn), mPosition);
        }

        private bool IsRight(NetNode nn)
        {
            return ApproximateComparer.Default.IsGreater(PerpendicularCoord(nn), mPosition);
        }

        private double ParallelCoord(NetNode nn)
        {
            return (mOrientation == Orientation.Horizontal) ? nn.Position.x : nn.Position.y;
        }

        private double PerpendicularCoord(NetNode nn)
        {
            // Perpendicular coordinate is y for a horizontal grid line and x for a vertical one.
            return (mOrientation == Orientation.Horizontal) ? nn.Position.y : nn.Position.x;
        }
    }
}
