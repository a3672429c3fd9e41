/*
 * Builds one delete command per given segment on a grid polygon, choosing a straight or an arc
 * delete by the segment's runtime type. Each command also receives the geometry of the whole
 * group, so every deletion sees the full set being removed.
 */
namespace Welnevan.GridManager.Commands {
    using System.Collections.Generic;
    using System.Linq;
    using GridObjects;
    using Welnevan.Math.Geometry;

    public class DeleteSegmentGroupAction : DrawingBufferAction {
        public DeleteSegmentGroupAction(GridPolygon pGridPolygon, IEnumerable<Segment> pSegments)
            : this(pGridPolygon, true, pSegments) {}

        public DeleteSegmentGroupAction(GridPolygon pGridPolygon, bool pUseDrawBuffer, IEnumerable<Segment> pSegments)
            : base(pGridPolygon, pUseDrawBuffer) {
            // pSegments is enumerated twice, here and in the loop below, so it must yield the same
            // items each time.
            List<IBoundedCurve2> allSegments = pSegments.Select(seg => seg.RepresentingGeometric).ToList();

            foreach (Segment lSegment in pSegments) {

                StraightSegment lStraightSegment = lSegment as StraightSegment;
                ArcSegment lArcSegment = lSegment as ArcSegment;
                if (lStraightSegment != null) {
                    DeleteStraightSegmentCommand lDeleteSegment = new DeleteStraightSegmentCommand(mGridPolygon,
                                                                                                   lStraightSegment.SegmentLine,
                                                                                                   allSegments);
                    Commands.Add(lDeleteSegment);
                }
                else {
                    // Every item that is not a StraightSegment reaches this branch, so each such
                    // item must be an ArcSegment; any other type leaves lArcSegment null.
                    DeleteArcSegmentCommand lDeleteArc = new DeleteArcSegmentCommand(mGridPolygon,
                                                                                     lArcSegment.Arc,
                                                                                     true,
                                                                                     allSegments);
                    Commands.Add(lDeleteArc);
                }
            }
        }
    }
}
