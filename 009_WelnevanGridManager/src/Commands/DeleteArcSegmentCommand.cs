/*
 * Removes one arc segment from a polygon and, if merging is requested, merges the segments left
 * meeting at the arc's two endpoints, undoably.
 */
using System.Collections.Generic;

using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;

using Welnevan.Commands;

namespace Welnevan.GridManager.Commands
{
    public class DeleteArcSegmentCommand : GridPolygonCommand
    {
        private readonly bool mNeedMerge;
        private readonly ICollection<IBoundedCurve2> mOthersToDelete;
        private readonly Arc mDestination;
        private BatchCommand mMergeAction;
        private bool mIsFirstExecute = true;

        public DeleteArcSegmentCommand( GridPolygon pGridPolygon, Arc pDestination, bool pNeedMerge, ICollection<IBoundedCurve2> pOthersToDelete )
            : base( pGridPolygon )
        {
            this.mNeedMerge = pNeedMerge;
            this.mOthersToDelete = pOthersToDelete;
            // The arc is cloned so later changes to the caller's Arc cannot alter what is removed
            // or restored.
            this.mDestination = (Arc)pDestination.Clone();
        }

        
        public override Result Execute()
        {
            mGridPolygon.RemoveArcSegment( mDestination );
            if( mNeedMerge )
            {
                // The merge subcommands are built only on the first Execute, after the arc has
                // been removed, and the same batch is rerun on redo.
                if( mIsFirstExecute )
                {
                    MergeStraightSegmentsSubcommand lMstsc1 = new MergeStraightSegmentsSubcommand( mGridPolygon, mDestination.StartVect, mOthersToDelete );
                    MergeStraightSegmentsSubcommand lMstsc2 = new MergeStraightSegmentsSubcommand( mGridPolygon, mDestination.EndVect, mOthersToDelete );
                    MergeArcSegmentsSubcommand lMasc1 = new MergeArcSegmentsSubcommand( mGridPolygon, mDestination.StartVect, mOthersToDelete );
                    MergeArcSegmentsSubcommand lMasc2 = new MergeArcSegmentsSubcommand( mGridPolygon, mDestination.EndVect, mOthersToDelete );
                    // Straight-segment merges at start and end run before arc merges at start and
                    // end, and all four receive mOthersToDelete.
                    mMergeAction = new BatchCommand( new Command[] { lMstsc1, lMstsc2, lMasc1, lMasc2} );
                    mIsFirstExecute = false;
                }
                mMergeAction.Execute();
            }
            return Success();
        }

        public override void Unexecute()
        {
            // Merges are undone before the arc is put back, the reverse of Execute's order.
            if( mNeedMerge )
                mMergeAction.Unexecute();

            mGridPolygon.AddArcSegment(mDestination);
            base.Unexecute();
        }
    }
}
