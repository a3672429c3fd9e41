using Welnevan.GridManager.Descriptors;

namespace Welnevan.GridManager.Commands
{
    /// <summary>
    /// Moves one net node: the segments the move removes are deleted, then their moved shapes from
    /// the descriptor are added, as one step inside one draw buffer.
    /// </summary>
    public class MoveNetNodeCommand : DrawingBufferAction
    {
        public MoveNetNodeCommand(ComplexNetNodeMovementDescriptor pDescriptor)
            : base(pDescriptor.GridPolygon, true)
        {
            Commands.Add(new DeleteSegmentGroupAction(mGridPolygon, false, pDescriptor.AllRemovableSegments));
            Commands.Add(new AddStraightSegmentGroupAction(mGridPolygon, false, pDescriptor.StraightSegmentDestinations, true));
            Commands.Add(new AddArcSegmentGroupAction(mGridPolygon, false, pDescriptor.ArcSegmentDestinations));
        }
    }
}
