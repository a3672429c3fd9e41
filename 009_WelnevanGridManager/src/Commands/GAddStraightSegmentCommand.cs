using System.Linq;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Adds a line, ray or segment to every grid polygon of a command group (all polygons for a
    /// negative group), cut by each polygon's contour.
    /// </summary>
    public class GAddStraightSegmentCommand : GridPolygonGroupCommand
    {
        public GAddStraightSegmentCommand(GridPolygonGroup gpGroup, int pCmdGroup, LineBase2 pDestination)
            : base(gpGroup, true)
        {
            foreach (GridPolygon gridPolygon in gpGroup.GetGridPolygonsInCmdGroup(pCmdGroup, false).ToList())
            {
                var pieces = gridPolygon.ContourPolygon.CutByContour(pDestination);
                if (pieces.Count > 0)
                    Commands.Add(new AddStraightSegmentGroupAction(gridPolygon, false, pieces, false));
            }
        }
    }
}
