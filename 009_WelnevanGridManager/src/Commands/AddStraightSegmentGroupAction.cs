using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Adds several straight segments to one grid polygon as one undo step. With pCutByContour
    /// each segment is first cut by the polygon contour and only the pieces inside are added.
    /// </summary>
    public class AddStraightSegmentGroupAction : DrawingBufferAction
    {
        public AddStraightSegmentGroupAction(GridPolygon pGridPolygon, IEnumerable<LineSegment2> pDestinations, bool pCutByContour)
            : this(pGridPolygon, true, pDestinations, pCutByContour)
        {
        }

        public AddStraightSegmentGroupAction(GridPolygon pGridPolygon, bool pUseDrawBuffer, IEnumerable<LineSegment2> pDestinations, bool pCutByContour)
            : base(pGridPolygon, pUseDrawBuffer)
        {
            // The pieces are taken now, so later changes to the caller's segments do not alter
            // what is added.
            IEnumerable<LineSegment2> pieces = pCutByContour
                ? pDestinations.SelectMany(ls => pGridPolygon.ContourPolygon.CutByContour(ls))
                : pDestinations.Select(ls => (LineSegment2)ls.Clone());

            foreach (LineSegment2 piece in pieces.ToList())
                Commands.Add(new AddStraightSegmentCommand(mGridPolygon, false, piece));
        }
    }
}
