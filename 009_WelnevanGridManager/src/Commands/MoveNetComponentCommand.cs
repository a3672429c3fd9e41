/*
 * Moves a net component by applying a movement descriptor as three grid polygon actions, run in
 * order. The joining segments are deleted, then the straight target segments are added, then the
 * arc target segments. The draw-buffer choice is passed to the base, while each sub-action runs
 * with its own draw buffer off.
 */
using Welnevan.Commands;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    public class MoveNetComponentCommand : DrawingBufferAction
    {
        public MoveNetComponentCommand(NcMovementDescriptor pDescriptor, bool pUseDrawbuffer)
            : base(pDescriptor.GridPolygon, pUseDrawbuffer)
        {
            DeleteSegmentGroupAction deleteJoiningSegments = new DeleteSegmentGroupAction(pDescriptor.GridPolygon, false, pDescriptor.JoiningSegments);

            AddStraightSegmentGroupAction addStraightTargetSegments = new AddStraightSegmentGroupAction(pDescriptor.GridPolygon, false, pDescriptor.StraightSegmentTargets, true);

            AddArcSegmentGroupAction addArcTargetSegments = new AddArcSegmentGroupAction(pDescriptor.GridPolygon, false, pDescriptor.ArcSegmentTargets);

            // The order of these additions is the order of execution: deletion comes before either
            // group of additions.
            Commands.Add(deleteJoiningSegments);
            Commands.Add(addStraightTargetSegments);
            Commands.Add(addArcTargetSegments);
        }
    }
}
