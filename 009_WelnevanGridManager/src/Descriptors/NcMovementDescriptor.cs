/*
 * Computes, for one grid polygon, where one net component and the segments attached to it would
 * lie after shifting the component by an offset along the axis its Position measures. The
 * constructor fixes the allowed position range (Min, Max) from the polygon's bounds and the
 * neighbouring components. Calculate rejects offsets outside that range; otherwise it rebuilds
 * three results: the set of existing segments the move affects, the straight target lines and the
 * target arcs, all cut to the polygon contour. GetDrawingElements draws those targets, and
 * JoiningSegmentsVisible hides or shows the affected originals during the preview.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using System.Linq;
using VisualDrawing.Elements;
using Welnevan.GridManager.ViewManagement;

namespace Welnevan.GridManager.Descriptors
{
    public class NcMovementDescriptor : CommandDescriptor
    {
        /// <summary>
        /// Used as a set, with every value 0; holds the straight and arc segments the move affects
        /// so their visibility can be switched.
        /// </summary>
        private Dictionary<Segment, int> _joiningSegments = new Dictionary<Segment, int>();
        private Orientation _ncOrientation;
        private Orientation _normOrientation;
        private List<LineSegment2> _ssTargets = new List<LineSegment2>();
        private readonly List<Arc> _arcsTargets = new List<Arc>();
        /// <summary>
        /// NaN until Calculate is first called; it is also set when the offset is rejected.
        /// </summary>
        private double _offset = double.NaN;
        private bool _joiningSegmentsVisible = true;

        public IEnumerable<Segment> JoiningSegments { get { return _joiningSegments.Keys; } }
        public IEnumerable<LineSegment2> StraightSegmentTargets { get { return this._ssTargets; } }
        public IEnumerable<Arc> ArcSegmentTargets { get { return this._arcsTargets; } }
        /// <summary>
        /// Read only by CalcMaxMin, which runs in the constructor while this is still true;
        /// changing it later does not recompute Min and Max.
        /// </summary>
        public bool MovingBetweenNeighbours { get; set; } = true;
        public NetComponent MovedNetComponent { get; private set; }
        public bool JoiningSegmentsVisible
        {
            get { return _joiningSegmentsVisible; }
            set
            {
                // Touches only the segments currently in _joiningSegments, and only when the value
                // changes; the field is stored either way.
                if (this._joiningSegmentsVisible != value)
                {
                    MovedNetComponent.IsVisible = value;
                    foreach (Segment lsg in this._joiningSegments.Keys)
                    {
                        lsg.IsVisible = value;
                        lsg.SetGridObjectVisibility(value, GMViewTypes.All, true);
                    }
                }
                this._joiningSegmentsVisible = value;
            }
        }
        /// <summary>
        /// Allowed range for the moved component's position; double.MinValue or double.MaxValue
        /// when it is the first or last component of its collection.
        /// </summary>
        public double Min { get; private set; }
        public double Max { get; private set; }

        private NcMovementDescriptor(GridPolygon pGridPolygon)
            : base(pGridPolygon)
        {
        }

        public NcMovementDescriptor(GridPolygon pGridPolygon, NetComponent pNetComponent)
            : base(pGridPolygon)
        {
            this.MovedNetComponent = pNetComponent;
            // MovedNetComponent must be set first, because CalcMaxMin reads its orientation and
            // position.
            CalcMaxMin();
        }

        internal NcMovementDescriptor(GridPolygon pGridPolygon, NetComponent pNetComponent, bool pSegmentVisibilityState)
            : this(pGridPolygon, pNetComponent)
        {
            // Sets the field directly, so the component and segments keep their current visibility
            // until the property is assigned.
            this._joiningSegmentsVisible = pSegmentVisibilityState;
        }

        /// <summary>
        /// Each call within range replaces _ssTargets, _arcsTargets and _joiningSegments from
        /// earlier calls on this instance.
        /// </summary>
        public bool Calculate(double pOffset)
        {
            this._offset = pOffset;
            // mIsValid also guards GetDrawingElements, so after a rejected offset drawing throws
            // until a Calculate call succeeds.
            this.mIsValid = CalculateImpl(pOffset);
            return this.mIsValid;
        }

        private bool CalculateImpl(double pOffset)
        {
            double xPos = MovedNetComponent.Position;
            double newPosition = xPos + pOffset;
            // The comparison is approximate, so a position just outside Min or Max, within the
            // comparer's tolerance, passes. Example: position 8, Max 10, offset 3 gives 11, which
            // returns false before anything is cleared, so the previous targets remain.
            if (ApproximateComparer.Default.IsGreater(newPosition, Max) || ApproximateComparer.Default.IsLess(newPosition, Min))
            {
                return false;
            }
            this._ssTargets.Clear();
            this._arcsTargets.Clear();
            this._joiningSegments.Clear();

            _ncOrientation = MovedNetComponent.Orientation;
            _normOrientation = BaseMath.OppositeOrientation(_ncOrientation);
            // dv points along the axis the component moves on, the one its Position measures, and
            // has length pOffset.
            Vect2 dv = Vect2.CreateOnAxis(_normOrientation, pOffset);
            // straightArcSegs collects lines that are later cut by the contour into _ssTargets;
            // movingArcs is a set of arcs shifted rigidly by dv; exceptionalNodes are the inner
            // nodes whose other arcs are reshaped afterwards.
            List<LineSegment2> straightArcSegs = new List<LineSegment2>();
            Dictionary<ArcSegment, int> movingArcs = new Dictionary<ArcSegment, int>();
            List<NetNode> exceptionalNodes = new List<NetNode>();
            foreach (NetNode node in MovedNetComponent.NetNodes)
            {
                // Inner nodes move by dv, and segments attached to them stretch from their fixed
                // far end.
                if (!node.IsOnContour)
                {
                    exceptionalNodes.Add(node);
                    foreach (StraightSegment ss in node.InnerStraightSegments)
                    {
                        Vect2 ssNodeStart = ss.GetOppositeNetNode(node).Position;
                        Vect2 ssNodeEnd = node.Position + dv;
                        if (!this._joiningSegments.ContainsKey(ss))
                        {
                            this._joiningSegments.Add(ss, 0);
                        }
                        if (ss.HasOrientation(_ncOrientation))
                        {
                            this.AddParallelTarget(node, ss, ssNodeEnd);
                        }
                        else
                        {
                            // A segment that is not parallel keeps its far end and takes the
                            // node's new position as its other end. Example: a horizontal
                            // component at y = 2, node (5, 2), segment to (5, 0), offset 3: the
                            // target runs from (5, 0) to (5, 5).
                            straightArcSegs.Add(new LineSegment2(ssNodeStart, ssNodeEnd));
                        }
                    }
                    foreach (ArcSegment arcSeg in node.ArcSegments)
                    {
                        // Only arcs with both ends on the component's line can move rigidly with
                        // it.
                        if (MovedNetComponent.NetComponentLine.ContainsPoint(arcSeg.Start) &&
                            MovedNetComponent.NetComponentLine.ContainsPoint(arcSeg.End))
                        {
                            Boolean intersectArcsSelected = false;
                            // The candidates are all arcs at both end nodes; arcSeg itself appears
                            // among them and is skipped by the inequality check.
                            List<ArcSegment> intersectArcCandidates = new List<ArcSegment>(arcSeg.StartNetNode.ArcSegmentCount + arcSeg.EndNetNode.ArcSegmentCount);
                            intersectArcCandidates.AddRange(arcSeg.StartNetNode.ArcSegments);
                            intersectArcCandidates.AddRange(arcSeg.EndNetNode.ArcSegments);
                            foreach (ArcSegment arcSegCandidatePair in intersectArcCandidates)
                            {
                                if (arcSegCandidatePair != arcSeg)
                                {
                                    Intersection arcArcIntersection = IntersectionUtil.Intersect(arcSegCandidatePair.Arc, arcSeg.Arc);
                                    // If any neighbouring arc meets this one in an existing
                                    // intersection flagged TangentAtFirst, the arc is not moved
                                    // rigidly and is left to the reshaping pass further down.
                                    if (arcArcIntersection == IntersectionType.Existing && arcArcIntersection.Has(IntersectionInfo.TangentAtFirst))
                                    {
                                        intersectArcsSelected = true;
                                        break;
                                    }
                                }
                            }
                            if (!intersectArcsSelected  && !movingArcs.ContainsKey(arcSeg))
                            {
                                movingArcs.Add(arcSeg, 0);
                            }
                        }
                    }
                }
                else
                {
                    // For contour nodes, targets end where they meet the contour rather than at
                    // the node's shifted position.
                    foreach (StraightSegment ss in node.InnerStraightSegments)
                    {
                        Vect2 ssNodeStart = ss.GetOppositeNetNode(node).Position;
                        Vect2 ssNodeEnd = ssNodeStart + dv;
                        Vect2 nodeOffseted = node.Position + dv;
                        if (!this._joiningSegments.ContainsKey(ss))
                        {
                            this._joiningSegments.Add(ss, 0);
                        }
                        NetNode cSegOppNode1 = node.ContourSegment1.GetOppositeNetNode(node);
                        NetNode cSegOppNode2 = node.ContourSegment2.GetOppositeNetNode(node);
                        // x1 and x2 are the two contour neighbours' coordinates on the movement
                        // axis, compared below with the component's current position xPos.
                        double x1 = cSegOppNode1.Position.CoordOnAxis(_normOrientation);
                        double x2 = cSegOppNode2.Position.CoordOnAxis(_normOrientation);
                        if (ss.HasOrientation(_ncOrientation))
                        {
                            // The ray starts at the shifted far end and passes through the node's
                            // shifted position, so it points past the node.
                            Ray2 outwardRay = new Ray2(ssNodeEnd, nodeOffseted);
                            // Walks the contour toward whichever neighbour lies at or beyond xPos
                            // in the direction of the offset. Example: xPos 10 and offset 3: x1 =
                            // 12 selects neighbour 1, while x1 = 8 and x2 = 14 select neighbour 2.
                            if (pOffset > 0 && x1 >= xPos || pOffset < 0 && x1 <= xPos)
                            {
                                Vect2 ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode1);
                                if (!ssCut.IsInvalid)
                                {
                                    this.AddParallelTarget(node, ss, ssCut);
                                }
                            }
                            else if (pOffset > 0 && x2 >= xPos || pOffset < 0 && x2 <= xPos)
                            {
                                Vect2 ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode2);
                                if (!ssCut.IsInvalid)
                                {
                                    this.AddParallelTarget(node, ss, ssCut);
                                }
                            }
                            else
                            {
                                // Neither neighbour lies ahead, so the side is chosen by comparing
                                // the ray's direction along the component's own axis with the side
                                // neighbour 1 lies on.
                                Vect2 ssCut = node.Position;
                                if (_ncOrientation == Orientation.Horizontal)
                                {
                                    if (nodeOffseted.x > ssNodeEnd.x && cSegOppNode1.Position.x > ssCut.x ||
                                        nodeOffseted.x < ssNodeEnd.x && cSegOppNode1.Position.x < ssCut.x)
                                    {
                                        ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode1);
                                    }
                                    else
                                    {
                                        ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode2);
                                    }
                                }
                                else
                                {
                                    if (nodeOffseted.y > ssNodeEnd.y && cSegOppNode1.Position.y > ssCut.y ||
                                        nodeOffseted.y < ssNodeEnd.y && cSegOppNode1.Position.y < ssCut.y)
                                    {
                                        ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode1);
                                    }
                                    else
                                    {
                                        ssCut = this.ClosestContourIntersection(outwardRay, node, cSegOppNode2);
                                    }

                                }
                                this.AddParallelTarget(node, ss, ssCut);
                            }
                        }
                        else if (ss.HasOrientation(_normOrientation))
                        {
                            Vect2 nodePos = node.Position;
                            // Skips a zero-length segment. The ray from the far end through the
                            // node is cut at the contour crossing nearest the node, and a cut that
                            // collapses onto the far end is dropped.
                            if (!nodePos.ApproximateEquals(ref ssNodeStart))
                            {
                                Ray2 outwardRay = new Ray2(ssNodeStart, node.Position);
                                Vect2 ssCutEnd = this.ClosestContourIntersection(outwardRay, node.Position);
                                if (!ssNodeStart.ApproximateEquals(ref ssCutEnd))
                                {
                                    LineSegment2 ssCut = new LineSegment2(ssNodeStart, ssCutEnd);
                                    straightArcSegs.Add(ssCut);
                                }
                            }
                        }
                        else
                        {
                            // Any other orientation: the target runs from the node's shifted
                            // position to the segment's End point.
                            straightArcSegs.Add(new LineSegment2(nodeOffseted, ss.End));
                        }
                    }
                }
            }
            foreach (LineSegment2 lineSeg in straightArcSegs)
            {
                // Every piece CutByContour returns for a collected line becomes a separate
                // straight target.
                foreach (LineSegment2 cutLine in this.mGridPolygon.ContourPolygon.CutByContour(lineSeg))
                {
                    this._ssTargets.Add(cutLine);
                }
            }

            // Adds the component's own shifted straight segments and its extensions out to the
            // contour.
            this.AddParallelTargets(dv);

            // Arcs at inner nodes that do not move rigidly are reshaped, so their end at the node
            // follows it to destPos.
            foreach (NetNode xNode in exceptionalNodes)
            {
                Vect2 destPos = xNode.Position + dv;
                foreach (ArcSegment xArc in xNode.ArcSegments)
                {
                    if (!movingArcs.ContainsKey(xArc))
                    {
                        // Built afresh for each such arc with the same inputs; the guarded add
                        // below keeps an arc from being recorded twice.
                        NnMovementDescriptor xNodeMDesc = new NnMovementDescriptor(xNode,
                            xNode.InnerStraightSegments, movingArcs.Keys, true);
                        foreach (ArcSegment xJoinedArc in xNodeMDesc.JoiningArcSegments)
                        {
                            if (!this._joiningSegments.ContainsKey(xJoinedArc))
                            {
                                this._joiningSegments.Add(xJoinedArc, 0);
                                Arc translatedArc = Arc.CreateByMovingPoint(xJoinedArc.Arc, xNode.Position,
                                    destPos);
                                // A null from CreateByMovingPoint gives no arc target for that
                                // segment, but it stays in the joining set.
                                if (translatedArc != null)
                                {
                                    foreach (Arc cutArc in this.mGridPolygon.ContourPolygon.CutByContour(translatedArc))
                                    {
                                        this._arcsTargets.Add(cutArc);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (ArcSegment arcSeg in movingArcs.Keys)
            {
                // This uses Add rather than a guarded add, so an arc already recorded, for example
                // by the inner-node pass, throws.
                this._joiningSegments.Add(arcSeg, 0);
                Arc arc = arcSeg.Arc;
                // Rigid translation: both endpoints shift by dv.
                Arc translatedArc = arc.Move(arc.StartVect + dv, arc.EndVect + dv);
                if (translatedArc != null)
                {
                    foreach (Arc cutArc in this.mGridPolygon.ContourPolygon.CutByContour(translatedArc))
                    {
                        this._arcsTargets.Add(cutArc);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the moved component's line from the shifted parallel segments cut to the contour,
        /// plus, at each end node that has a contour segment, an extension from the shifted end out
        /// to the contour. Union merges the overlapping pieces before they are appended to
        /// _ssTargets.
        /// </summary>
        private void AddParallelTargets(Vect2 dv)
        {
            NetNode firstNode, lastNode;
            MovedNetComponent.FirstLast(out firstNode, out lastNode);
            Vect2 firstDest = firstNode.Position + dv;
            Vect2 lastDest = lastNode.Position + dv;
            List<LineSegment2> outSegs = new List<LineSegment2>();
            if (lastNode.HasContourSegment)
            {
                // The argument order sets the side: this call extends past the last node, and the
                // next call extends past the first.
                AddExtendedEndline(firstDest, lastDest, outSegs);
            }
            if (firstNode.HasContourSegment)
            {
                AddExtendedEndline(lastDest, firstDest, outSegs);
            }
            foreach (StraightSegment ss in MovedNetComponent.ParallelStraightSegments)
            {
                LineSegment2 transformedNc = ss.SegmentLine.Offseted(dv);
                List<LineSegment2> cutNcs = this.GridPolygon.ContourPolygon.CutByContour(transformedNc);
                outSegs.AddRange(cutNcs);
            }
            outSegs = LineSegment2.Union(outSegs);
            _ssTargets.AddRange(outSegs);
        }

        private void AddExtendedEndline(Vect2 start, Vect2 end, List<LineSegment2> segments)
        {
            // Example: start (0, 5) and end (10, 5) give direction (1, 0), so the ray starts at
            // (10, 5) and points toward +x. The piece containing end is preferred, then the first
            // piece; nothing is added if the cut is empty.
            Vect2 direction = (end - start).Normalized;
            Ray2 outwardEndRay = new Ray2(end, end + direction);
            List<LineSegment2> cuts = this.GridPolygon.ContourPolygon.CutByContour(outwardEndRay);
            ApproximateComparer apx = GridPolygon.Apx;
            LineSegment2 cut = cuts.FirstOrDefault(lx => lx.CurveContainsPoint(end, ref apx));
            if(cut == null)
            {
               cut = cuts.FirstOrDefault();
            }
            if(cut != null)
            {
                segments.Add(cut);
            }
        }

        private void AddParallelTarget(NetNode nn, StraightSegment ss, Vect2 destPosition)
        {

        }

        /// <summary>
        /// Finds the contour crossing nearest to from among all contour lines and returns
        /// Vect2.NaNValues when nothing crosses. The line counts as a ray if it is one, otherwise
        /// as a line segment, and ties keep the first crossing found because the comparison is
        /// strict.
        /// </summary>
        private Vect2 ClosestContourIntersection(LineBase2 line, Vect2 from)
        {
            Ray2 outwardRay = line as Ray2;
            LineSegment2 outwardLs = null;
            if (outwardRay == null)
            {
                outwardLs = line as LineSegment2;
            }
            Vect2 closestIntersection = Vect2.NaNValues;
            double distance = double.MaxValue;
            foreach (LineSegment2 ls in this.mGridPolygon.ContourPolygon.ContourLines)
            {
                Intersection intersection;
                if (outwardRay != null)
                {
                    intersection = IntersectionUtil.Intersect(outwardRay, ls);
                }
                else
                {
                    intersection = IntersectionUtil.Intersect(outwardLs, ls);
                }

                if (intersection == IntersectionType.Existing)
                {
                    Vect2 intersecPoint = intersection.GetVect2();
                    double newDistance = Vect2.Distance(intersecPoint, from);
                    if (newDistance < distance)
                    {
                        distance = newDistance;
                        closestIntersection = intersecPoint;
                    }
                }
            }
            return closestIntersection;
        }

        /// <summary>
        /// Unlike the overload above, this returns the first crossing met while walking the contour
        /// node by node from from toward towards, not the nearest by distance. The walk stops when
        /// it gets back to from, so the contour must form a closed cycle through from; NaNValues is
        /// returned if no segment is crossed.
        /// </summary>
        private Vect2 ClosestContourIntersection(LineBase2 line, NetNode from, NetNode towards)
        {
            Ray2 outwardRay = line as Ray2;
            LineSegment2 outwardLs = null;
            if (outwardRay == null)
            {
                outwardLs = line as LineSegment2;
            }
            NetNode last = from;
            NetNode next = towards;
            do
            {
                LineSegment2 ls = last.GetContourSegmentTowards(next).SegmentLine;
                Intersection intersection;
                if (outwardRay != null)
                {
                    intersection = IntersectionUtil.Intersect(outwardRay, ls);
                }
                else
                {
                    intersection = IntersectionUtil.Intersect(outwardLs, ls);
                }

                if (intersection == IntersectionType.Existing)
                {
                    return intersection.GetVect2();
                }
                NetNode temp = next;
                // Steps along the contour: next becomes the neighbour of next other than the node
                // just left.
                next = next.GetOppositeContourNetNode(last);
                last = temp;
            } while (last != from);

            return Vect2.NaNValues;
        }

        /// <summary>
        /// The clone shares MovedNetComponent and the segment objects; the joining set and the
        /// straight targets are copied into new collections. Arc targets are not copied, so the
        /// clone's arc list starts empty.
        /// </summary>
        public NcMovementDescriptor Clone()
        {
            NcMovementDescriptor lCloneMD = new NcMovementDescriptor(this.mGridPolygon);
            lCloneMD.mIsValid = this.mIsValid;
            lCloneMD._joiningSegments = new Dictionary<Segment, int>(_joiningSegments);
            lCloneMD._joiningSegmentsVisible = _joiningSegmentsVisible;
            lCloneMD.Max = this.Max;
            lCloneMD.Min = this.Min;
            lCloneMD.MovingBetweenNeighbours = this.MovingBetweenNeighbours;
            lCloneMD.MovedNetComponent = this.MovedNetComponent;
            lCloneMD._offset = this._offset;
            lCloneMD._ssTargets = new List<LineSegment2>();
            foreach (LineSegment2 ls in this._ssTargets)
            {
                lCloneMD._ssTargets.Add(ls);
            }
            return lCloneMD;
        }

        private void CalcMaxMin()
        {
            NetComponent first, last;
            NetComponentCollection ncSegsCollection = mGridPolygon.GetNcCollectionFor(MovedNetComponent.Orientation);
            ncSegsCollection.FirstLast(out first, out last);
            // Starts from the polygon's bounding box on the movement axis: x for a vertical
            // component, y for a horizontal one.
            if (MovedNetComponent.Orientation == Orientation.Vertical)
            {
                this.Min = mGridPolygon.BoundingBox.Min.x;
                this.Max = mGridPolygon.BoundingBox.Max.x;
            }
            else
            {
                this.Min = mGridPolygon.BoundingBox.Min.y;
                this.Max = mGridPolygon.BoundingBox.Max.y;
            }

            // The loops rely on the collection being in ascending position order. Min becomes the
            // last component below xPos that shows a handle, and Max the first one above it.
            // Example: components at 0, 4 (no handle), 6, 10 (moved) and 15 give Min 6 and Max 15.
            if (MovingBetweenNeighbours)
            {
                double xPos = MovedNetComponent.Position;
                foreach (NetComponent nc in ncSegsCollection)
                {
                    if (nc.Position >= xPos)
                    {
                        break;
                    }
                    if (nc.NeedShowHandle)
                    {
                        this.Min = nc.Position;
                    }
                }
                foreach (NetComponent nc in ncSegsCollection)
                {
                    if (nc.Position <= xPos)
                    {
                        continue;
                    }
                    if (nc.NeedShowHandle)
                    {
                        this.Max = nc.Position;
                        break;
                    }
                }
            }
            // The first and last components are unbounded on their outer side, which overrides
            // both the box and the neighbours.
            if (MovedNetComponent == first)
            {
                this.Min = double.MinValue;
            }
            if (MovedNetComponent == last)
            {
                this.Max = double.MaxValue;
            }
        }

        public override IEnumerable<VisualDrawingElement> GetDrawingElements()
        {
            if (!mIsValid)
            {
                throw new Exception("No drawing elements for an invalid position!");
            }

            // With a view manager for the owner group, only the straight targets are drawn,
            // through its first SegmentCenterLines view, or nothing if there is no such view.
            // Without one, the shifted component, straight targets and arc targets are drawn. The
            // Select calls are deferred, so they read the target lists as they are when
            // enumerated.
            ViewManager viewMan = ViewManager.GetViewManager(this.GridPolygon.OwnerGroup);
            if (viewMan != null)
            {
                GridObjectView segmentView = viewMan.GetViews(GMViewTypes.SegmentCenterLines, GMEntities.All).FirstOrDefault();
                if (segmentView != null)
                {
                    return this._ssTargets.Select(ls => segmentView.CreateVisualLine(ls, null));
                }
                return new VisualDrawingElement[] { };
            }

            return this.MovedNetComponent.CreateOffsetedDrawingElements(this._offset, true)
            .Concat(this._ssTargets.Select(ls => GMUtils.GetStraightSegmentVisualLine(ls, this.GridPolygon)))
            .Concat(this._arcsTargets.Select(arc => GMUtils.GetArcSegmentVisualArc(arc, this.mGridPolygon)));
        }
    }
}
