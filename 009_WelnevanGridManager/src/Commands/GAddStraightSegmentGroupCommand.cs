using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Adds several lines, rays or segments to every grid polygon of a command group (all polygons
    /// for a negative group) as one undo step, each cut by the polygon's contour.
    /// </summary>
    public class GAddStraightSegmentGroupCommand : GridPolygonGroupCommand
    {
        public GAddStraightSegmentGroupCommand(GridPolygonGroup gpGroup, int pCmdGroup, IEnumerable<LineBase2> pDestinations)
            : base(gpGroup, true)
        {
            List<LineBase2> destinations = pDestinations.ToList();
            foreach (GridPolygon gridPolygon in gpGroup.GetGridPolygonsInCmdGroup(pCmdGroup, false).ToList())
            {
                List<LineSegment2> pieces = destinations.SelectMany(line => gridPolygon.ContourPolygon.CutByContour(line)).ToList();
                if (pieces.Count > 0)
                    Commands.Add(new AddStraightSegmentGroupAction(gridPolygon, false, pieces, false));
            }
        }
    }
}
