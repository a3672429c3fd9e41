/*
 * Prepare intersects the new segment with every segment of the grid polygon and turns the result
 * into the lists of the base command: subdivision subcommands for contour segments, delete and add
 * targets for straight segments and arcs, and the pieces of the new segment to add. The new
 * segment is cut at its own ends and at every crossing point; pieces that lie on an existing
 * straight segment are left out.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Adds one straight segment to a grid polygon. The segment and every segment it crosses are
    /// split at each crossing point, so that all segments meet only at net nodes; the parts that
    /// run along an existing straight segment are not added again.
    /// </summary>
    public class AddStraightSegmentCommand : SegmentCreatorCommand
    {
        private readonly LineSegment2 mDestination;

        public AddStraightSegmentCommand(GridPolygon pGridPolygon, bool pUseDrawBuffer, LineSegment2 pDestination)
            : base(pGridPolygon, pUseDrawBuffer)
        {
            mDestination = pDestination;
        }

        protected override void Prepare()
        {
            ApproximateComparer apx = mGridPolygon.Apx;
            // A missing segment, or one whose ends are equal within the comparer's tolerance, adds
            // nothing.
            if (mDestination == null || apx.Equals(mDestination.Start, mDestination.End))
                return;

            var splitPoints = new List<Vect2> { mDestination.Start, mDestination.End };
            var covered = new List<LineSegment2>();

            // A copy of the segments is iterated, so the loop does not run over the live
            // collection.
            foreach (Segment segment in mGridPolygon.AllSegments.ToList())
            {
                var straight = segment as StraightSegment;
                var arcSegment = segment as ArcSegment;
                Intersection result = straight != null
                    ? IntersectionUtil.Intersect(mDestination, straight.SegmentLine, ref apx)
                    : IntersectionUtil.Intersect(arcSegment.Arc, mDestination, ref apx);

                var points = new List<Vect2>();
                if (result == IntersectionType.Point)
                {
                    points.Add(result.GetVect2());
                }
                else if (result == IntersectionType.LineSegment)
                {
                    LineSegment2 common = result.GetLineSegment2();
                    points.Add(common.Start);
                    points.Add(common.End);
                    // For a straight segment this is the stretch both lie on; for an arc these are
                    // two crossing points.
                    if (straight != null)
                        covered.Add(common);
                }
                else
                {
                    continue;
                }

                splitPoints.AddRange(points);
                // Points at the segment's own ends are left out, since cutting there would give a
                // piece of zero length.
                List<Vect2> inner = points.Where(p => !apx.Equals(p, segment.Start) && !apx.Equals(p, segment.End)).ToList();
                if (inner.Count > 0)
                    Split(segment, inner);
            }

            // Duplicates are removed only after sorting along the line, because close points are
            // then next to each other.
            List<Vect2> sorted = Vect2.SortOnLine(mDestination.Start, mDestination.End, splitPoints);
            var distinct = new List<Vect2>();
            foreach (Vect2 p in sorted)
            {
                if (distinct.Count == 0 || !apx.Equals(distinct[distinct.Count - 1], p))
                    distinct.Add(p);
            }

            // For a segment from (0,0) to (10,0) crossing another at (4,0) and overlapping a
            // straight segment from (6,0) to (8,0), the points 0, 4, 6, 8, 10 give four pieces,
            // and the one from 6 to 8 is skipped because its center (7,0) lies on a covered
            // stretch.
            for (int i = 0; i < distinct.Count - 1; i++)
            {
                var piece = new LineSegment2(distinct[i], distinct[i + 1]);
                Vect2 center = piece.Center;
                if (!covered.Any(c => c.ContainsPoint(center)))
                    mSsAddTargets.Add(piece);
            }
        }

        private void Split(Segment segment, List<Vect2> points)
        {
            var contour = segment as ContourSegment;
            var straight = segment as StraightSegment;
            var arcSegment = segment as ArcSegment;

            if (contour != null)
            {
                // A single intersection gives at most two points, so a contour segment is cut at
                // one point or two.
                mSubdivisionCmds.Add(points.Count == 1
                    ? new SubdivideContourSubcommand(mGridPolygon, contour.SegmentLine, points[0])
                    : new SubdivideContourSubcommand(mGridPolygon, contour.SegmentLine, points[0], points[1]));
            }
            else if (straight != null)
            {
                LineSegment2 ls = straight.SegmentLine;
                var all = new List<Vect2>(points) { ls.Start, ls.End };
                List<Vect2> sorted = Vect2.SortOnLine(ls.Start, ls.End, all);
                // The old straight segment is deleted and replaced by the pieces between its
                // sorted ends and cut points: cut at 3 on 0 to 10, it gives 0 to 3 and 3 to 10.
                mSsDeleteTargets.Add(ls);
                for (int i = 0; i < sorted.Count - 1; i++)
                    mSsAddTargets.Add(new LineSegment2(sorted[i], sorted[i + 1]));
            }
            else
            {
                // The arc is deleted and replaced by the arcs its Subdivide returns for the cut
                // points.
                mArcDeleteTargets.Add(arcSegment.Arc);
                mArcAddTargets.AddRange(arcSegment.Arc.Subdivide(points, true));
            }
        }
    }
}
