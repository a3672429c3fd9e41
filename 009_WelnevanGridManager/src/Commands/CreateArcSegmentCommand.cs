/*
 * Builds one composite command that reworks an arc-segment operation on the descriptor's grid
 * polygon. It first checks the descriptor, then queues three sub-actions: delete the joining
 * segments, add straight segments, add arc segments.
 */
using System;
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.Commands
{
    public class CreateArcSegmentCommand : DrawingBufferAction
    {
        /// <summary>
        /// Public entry point that always turns the draw buffer on.
        /// </summary>
        public CreateArcSegmentCommand(ArcSegmentOperationDescriptor pDescriptor)
            : this(pDescriptor, true)
        {

        }

        protected internal CreateArcSegmentCommand(ArcSegmentOperationDescriptor pDescriptor, bool pUseDrawBuffer)
            : base(pDescriptor.GridPolygon, pUseDrawBuffer)
        {

            // An invalid descriptor throws here, before any sub-action is created or queued.
            if (!pDescriptor.IsValid)
            {
                throw new Exception("Trying to execute by an invalid CreateArcSegmentDescriptor");
            }

            // Hands the delete action a new list instead of the descriptor's own collection.
            List<Segment> joiningSegments = new List<Segment>(pDescriptor.JoiningSegments);
            DeleteSegmentGroupAction deleteSegmentGroup = new DeleteSegmentGroupAction(mGridPolygon, false, joiningSegments);
            AddStraightSegmentGroupAction addStraightSegmentGroup = new AddStraightSegmentGroupAction(mGridPolygon, false, pDescriptor.StraightSegmentDestinations, true);
            AddArcSegmentGroupAction addArcSegmentGroup = new AddArcSegmentGroupAction(mGridPolygon, false, pDescriptor.ArcSegmentDestinations);

            // Deletion is queued before both additions.
            Commands.Add(deleteSegmentGroup);
            Commands.Add(addStraightSegmentGroup);
            Commands.Add(addArcSegmentGroup);
        }

    }
}
