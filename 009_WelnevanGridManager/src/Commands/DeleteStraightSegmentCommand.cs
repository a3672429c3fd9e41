using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Removes one straight segment and merges the segments left split at its two endpoints,
    /// unless they are among the others that are deleted as well.
    /// </summary>
    public class DeleteStraightSegmentCommand : GridPolygonCommand
    {
        private readonly LineSegment2 mDestination;
        private readonly ICollection<IBoundedCurve2> mOthersToDelete;
        private BatchCommand mMergeAction;

        public DeleteStraightSegmentCommand(GridPolygon pGridPolygon, LineSegment2 pDestination)
            : this(pGridPolygon, pDestination, null)
        {
        }

        public DeleteStraightSegmentCommand(GridPolygon pGridPolygon, LineSegment2 pDestination, ICollection<IBoundedCurve2> pOthersToDelete)
            : base(pGridPolygon)
        {
            mDestination = (LineSegment2)pDestination.Clone();
            mOthersToDelete = pOthersToDelete;
        }

        public override Result Execute()
        {
            mGridPolygon.RemoveStraightSegment(mDestination);
            // The merges are decided on the first run, after the removal, and replayed on redo.
            if (mMergeAction == null)
            {
                mMergeAction = new BatchCommand(new Command[] {
                    new MergeStraightSegmentsSubcommand(mGridPolygon, mDestination.Start, mOthersToDelete),
                    new MergeStraightSegmentsSubcommand(mGridPolygon, mDestination.End, mOthersToDelete),
                    new MergeArcSegmentsSubcommand(mGridPolygon, mDestination.Start, mOthersToDelete),
                    new MergeArcSegmentsSubcommand(mGridPolygon, mDestination.End, mOthersToDelete) });
            }
            mMergeAction.Execute();
            return Success();
        }

        public override void Unexecute()
        {
            mMergeAction.Unexecute();
            mGridPolygon.AddStraightSegment(mDestination);
            base.Unexecute();
        }
    }
}
