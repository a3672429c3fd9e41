/*
 * Copies the inner straight segments of a source grid polygon into a destination polygon, shifted
 * by an offset, and for a full copy also its arcs. The constructor queues an
 * AddStraightSegmentGroupAction on the inherited Commands list, and queues an
 * AddArcSegmentGroupAction only when every target is copied. Straight segments first pass an
 * orientation filter. When ExtendToContour is set, a segment is cut against the destination
 * contour at each end whose source node has a contour segment. Pieces that come out missing or
 * degenerate are dropped. Arcs are only moved, never cut.
 */
namespace Welnevan.GridManager.Commands {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GridObjects;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;

    public class CopyGridPolygonCommand : DrawingBufferAction {
        public enum CopyTargets {
            OnlyHorizontal,
            OnlyVertical,
            All,
            // The name 039's block parameter update uses: the whole layout goes onto the matched plane.
            MirroringPlanes = All
        }

        /// <summary>
        /// Taken from the destination polygon, and not readonly because IsNullSegment receives it
        /// by ref.
        /// </summary>
        private ApproximateComparer _apx;
        public bool ExtendToContour { get; private set; }

        public CopyGridPolygonCommand(GridPolygon pSrc,
                                      GridPolygon pDest,
                                      Vect2 pOffset,
                                      CopyTargets pCopyTargets = CopyTargets.All,
                                      bool extendToContour = true)
            : base(pDest, true) {
            // Both fields are set before the segment sequence is built, because the lazy
            // enumeration of that sequence reads them.
            ExtendToContour = extendToContour;
            _apx = pDest.Apx;

            AddStraightSegmentGroupAction lAddSegment =
                new AddStraightSegmentGroupAction(pDest,
                                                  false,
                                                  DestStraightSegments(pSrc, pDest, pOffset, pCopyTargets),
                                                  true);
            Commands.Add(lAddSegment);

            // OnlyHorizontal and OnlyVertical copies bring no arcs across.
            if (pCopyTargets != CopyTargets.All) {
                return;
            }

            AddArcSegmentGroupAction lAddArcPart =
                new AddArcSegmentGroupAction(pDest,
                                             false,
                                             DestArcs(pSrc, pOffset));

            Commands.Add(lAddArcPart);
        }

        /// <summary>
        /// Cuts the ray by the destination contour and keeps the first piece. Returns false when
        /// there is no piece or the piece collapses within tolerance.
        /// </summary>
        private Boolean DoCutPls(Ray2 ray, ref LineSegment2 ls) {
            ls = mGridPolygon.ContourPolygon.CutByContour(ray).FirstOrDefault();

            return (ls != null && !ls.IsNullSegment(ref _apx));
        }

        /// <summary>
        /// Returns the offset source line, or null when a contour cut at either end finds nothing.
        /// </summary>
        private LineSegment2 GetDestLineSegment(StraightSegment src, Vect2 offset) {
            LineSegment2 retVal = src.SegmentLine.Offseted(offset);

            if (!ExtendToContour) {
                return retVal;
            }

            if (src.StartNetNode.HasContourSegment) {
                // The ray starts at the far end and points back through the start, so the cut
                // reaches the contour beyond the start.
                Ray2 ray = new Ray2(retVal.End, retVal.Start);

                if (!DoCutPls(ray, ref retVal)) return null;

                // The cut piece may come back in either direction. It is reversed unless it
                // already ends at the ray start, so it again runs start to end before the second
                // cut.
                if (!_apx.Equals(ray.Start, retVal.End)) {
                    retVal.Revert();
                }
            }

            if (src.EndNetNode.HasContourSegment) {
                // The second ray runs from the possibly moved start through the end, so the cut
                // carries the end out to the contour.
                Ray2 ray = new Ray2(retVal.Start, retVal.End);

                if (!DoCutPls(ray, ref retVal)) return null;
            }

            return retVal;
        }

        private IEnumerable<LineSegment2> DestStraightSegments(GridPolygon src,
                                                               GridPolygon dest,
                                                               Vect2 offset,
                                                               CopyTargets copyTargets) {
            ApproximateComparer lApx = dest.Apx;

            foreach (StraightSegment lSrc in src.InnerStraightSegments) {
                // OnlyHorizontal skips any non-horizontal segment and OnlyVertical skips any
                // non-vertical one; All keeps every segment.
                if (lSrc.IsHorizontal == false && copyTargets == CopyTargets.OnlyHorizontal ||
                    lSrc.IsVertical == false && copyTargets == CopyTargets.OnlyVertical) continue;

                LineSegment2 dst = GetDestLineSegment(lSrc, offset);
                if (dst == null || dst.IsNullSegment(ref lApx)) continue;

                yield return dst;
            }
        }

        private static IEnumerable<Arc> DestArcs(GridPolygon pSrc, Vect2 pOffset) {
            foreach (ArcSegment lSrc in pSrc.ArcSegments) {
                // The arc is cloned so that moving the centre leaves the source arc unchanged.
                Arc lArc = lSrc.mArc.Clone() as Arc;
                lArc.Center += pOffset;

                yield return lArc;
            }
        }

        public StraightSegment pSrc { get; set; }
    }
}
