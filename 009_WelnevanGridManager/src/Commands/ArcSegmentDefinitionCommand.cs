/*
 * Turns one requested arc into add commands for the parts of it that the polygon's contour cuts
 * out. Each part is added by its own AddOneArcSegmentCommand, in the order CutByContour yields the
 * parts.
 */
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    public class ArcSegmentDefinitionCommand : DrawingBufferAction
    {
        public ArcSegmentDefinitionCommand( GridPolygon pGridPolygon, Arc pDestination )
            : this( pGridPolygon, true, pDestination )
        {
        }
        protected internal ArcSegmentDefinitionCommand ( GridPolygon pGridPolygon, bool pUseDrawBuffer, Arc pDestination ) : base( pGridPolygon, pUseDrawBuffer )
        {
            foreach( Arc lArc in pGridPolygon.ContourPolygon.CutByContour( pDestination ) )
            {
                Commands.Add( new AddOneArcSegmentCommand( pGridPolygon, lArc ) );
            }
        }
    }
}
