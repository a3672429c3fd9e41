/*
 * Queues one arc-definition command per given arc. Each is built with pUseDrawBuffer false, so
 * only the flag given to this group action controls buffering.
 */
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math.Geometry;

using Welnevan.Commands;

namespace Welnevan.GridManager.Commands
{
    public class AddArcSegmentGroupAction : DrawingBufferAction
    {
        public AddArcSegmentGroupAction(GridPolygon pGridPolygon, IEnumerable<Arc> pArcDestinations)
            : this(pGridPolygon, true, pArcDestinations)
        {
        }

        public AddArcSegmentGroupAction(GridPolygon pGridPolygon, bool pUseDrawBuffer, IEnumerable<Arc> pArcDestinations)
            : base(pGridPolygon, pUseDrawBuffer)
        {
            // AddRange enumerates pArcDestinations at once, so every nested command exists when
            // the constructor returns.
            Commands.AddRange( pArcDestinations.Select( (Arc arc) =>
            {
                return new ArcSegmentDefinitionCommand( mGridPolygon, false, arc );
            } ) );
        }
    }
}
