/*
 * Builds a batch that, for each polygon in a grid polygon group, deletes the segments with a loose
 * end, meaning a start or end node with fewer than two edges.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;

namespace RenviRen.Structure.GridManager.Commands
{
    public class GDeleteUnfixedSegmentsCommand : BatchCommand
    {
        public GDeleteUnfixedSegmentsCommand(GridPolygonGroup gpg)
            : base(false)
        {
            foreach (GridPolygon gp in gpg)
            {
                var segmentGroupAction =
                    new DeleteSegmentGroupAction(gp, GetUnfixedSegments(gp));

                Commands.Add(segmentGroupAction);
            }
        }

        private static IEnumerable<Segment> GetUnfixedSegments(GridPolygon gp)
        {
            // The query is lazy, so edge counts are read whenever the action enumerates it, not
            // when this constructor runs.
            return from s in gp.AllSegments
                   where s.StartNetNode.EdgeCount < 2
                   || s.EndNetNode.EdgeCount < 2
                   select s;
        }
    }
}
