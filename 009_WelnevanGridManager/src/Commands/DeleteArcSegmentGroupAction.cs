/*
 * Deletes several arc segments from one polygon as one action, with one DeleteArcSegmentCommand
 * per segment. When merging, every command receives the same list of all arcs being deleted;
 * without merging the list is null.
 */
using System.Collections.Generic;
using System.Linq;

using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    class DeleteArcSegmentGroupAction : DrawingBufferAction
    {
        /// <summary>
        /// This shorter constructor uses the draw buffer and enables merging.
        /// </summary>
        public DeleteArcSegmentGroupAction(GridPolygon pGridPolygon, IEnumerable<ArcSegment> pArcSegments)
            : this(pGridPolygon, true, pArcSegments, true)
        {
        }


        public DeleteArcSegmentGroupAction(GridPolygon pGridPolygon, bool pUseDrawBuffer, IEnumerable<ArcSegment> pArcSegments, bool pNeedMerge)
            : base( pGridPolygon, pUseDrawBuffer )
        {
            List<IBoundedCurve2> lBoundeds = null;
            if( pNeedMerge )
            {
                lBoundeds = pArcSegments.Select( ( arcs ) => { return arcs.Arc; } ).Cast<IBoundedCurve2>().ToList();
            }
            
            foreach (ArcSegment lArcSegment in pArcSegments)
            {
                DeleteArcSegmentCommand lCommand = new DeleteArcSegmentCommand(mGridPolygon,
                    lArcSegment.Arc, pNeedMerge, lBoundeds);
                Commands.Add(lCommand);
            }
        }
    }
}
