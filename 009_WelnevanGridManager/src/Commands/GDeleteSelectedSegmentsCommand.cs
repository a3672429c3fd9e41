using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Deletes the selected inner straight and arc segments whose entity type passes the filter,
    /// in the polygons of a command group (all polygons for a negative group), merging what their
    /// removal leaves split.
    /// </summary>
    public class GDeleteSelectedSegmentsCommand : GridPolygonGroupCommand
    {
        public GDeleteSelectedSegmentsCommand(GridPolygonGroup gpGroup, int pCmdGroup, GMEntities pEntityFilter)
            : base(gpGroup, true)
        {
            foreach (GridPolygon gridPolygon in gpGroup.GetGridPolygonsInCmdGroup(pCmdGroup, false).ToList())
            {
                List<Segment> selected = gridPolygon.AllSelectedSegments.Where(seg => (seg.EntityType & pEntityFilter) != 0).ToList();
                if (selected.Count > 0)
                    Commands.Add(new DeleteSegmentGroupAction(gridPolygon, false, selected));
            }
        }

        /// <summary>
        /// True when the group has a selected segment that the command could delete.
        /// </summary>
        public static bool Check(GridPolygonGroup gpGroup)
        {
            return gpGroup.Any(gp => gp.AllSelectedSegments.Any());
        }
    }
}
