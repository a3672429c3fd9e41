using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Deletes several straight segments of one grid polygon as one undo step. Contour segments
    /// bound the polygon and are kept. With pNeedMerge the segments left split at the ends are
    /// merged, skipping the ones that are deleted too.
    /// </summary>
    public class DeleteStraightSegmentGroupAction : DrawingBufferAction
    {
        public DeleteStraightSegmentGroupAction(GridPolygon pGridPolygon, bool pUseDrawBuffer, bool pNeedMerge, IEnumerable<StraightSegment> pSegments)
            : base(pGridPolygon, pUseDrawBuffer)
        {
            // The lines are taken now: callers may clear their list once this action holds it.
            List<LineSegment2> lines = pSegments.Where(ss => !(ss is ContourSegment)).Select(ss => ss.SegmentLine).ToList();
            List<IBoundedCurve2> others = lines.Cast<IBoundedCurve2>().ToList();

            foreach (LineSegment2 line in lines)
            {
                if (pNeedMerge)
                {
                    Commands.Add(new DeleteStraightSegmentCommand(mGridPolygon, line, others));
                }
                else
                {
                    LineSegment2 target = line;
                    Commands.Add(new Command(() => mGridPolygon.RemoveStraightSegment(target), () => mGridPolygon.AddStraightSegment(target)));
                }
            }
        }
    }
}
