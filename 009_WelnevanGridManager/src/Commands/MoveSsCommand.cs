/*
 * Moves one straight segment by deleting it and adding the descriptor's destination line, inside a
 * draw buffer. The constructor throws when the descriptor is not valid. The add command is created
 * on the first Execute and reused after that. Unexecute undoes the two steps in reverse order.
 */
using System;
using Welnevan.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    public class MoveSsCommand : GridPolygonCommand
    {
        #region Fields
        private DeleteStraightSegmentCommand mDelCmd;

        private AddStraightSegmentCommand mAddCmd;

        private LineSegment2 mDestination;
        #endregion


        #region Constructors
        public MoveSsCommand(SsMovementDescriptor pDesc)
            : base(pDesc.MovedSegment.OwnerPolygon)
        {
            if (!pDesc.IsValid)
            {
                throw new Exception("Executing command with an invalid descriptor");
            }

            mDelCmd = new DeleteStraightSegmentCommand(mGridPolygon, pDesc.MovedSegment.SegmentLine);

            mDestination = pDesc.Destintation.Clone() as LineSegment2;
            mAddCmd = null;
        }
        #endregion


        public override Result Execute()
        {
            BeginDrawBuffer();

            mDelCmd.Execute();
            // Built only once, so a redo runs the same add command instance that Unexecute
            // reversed.
            if (mAddCmd == null)
            {
                mAddCmd = new AddStraightSegmentCommand(mGridPolygon, false, mDestination);
            }

            mAddCmd.Execute();
            EndDrawBuffer();

            return Success();
        }

        public override void Unexecute()
        {
            BeginDrawBuffer();

            base.Unexecute();
            // The addition is undone before the deletion, mirroring Execute.
            mAddCmd.Unexecute();
            mDelCmd.Unexecute();

            EndDrawBuffer();
        }
    }
}
