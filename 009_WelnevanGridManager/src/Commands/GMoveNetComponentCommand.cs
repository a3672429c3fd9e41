/*
 * Batch command on a group that adds one MoveNetComponentCommand for each per-polygon descriptor
 * in a group movement descriptor. It runs with the operation semaphore on and invalidates
 * net-component views after each execute and undo.
 */
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Commands
{
    public class GMoveNetComponentCommand : GridPolygonGroupCommand
    {
        protected override GMViewTypes Views2Invalidate
        {
            get
            {
                return GMViewTypes.NetComponents;
            }
        }

        public GMoveNetComponentCommand(GNcMovementDescriptor pDescriptor)
            : base(pDescriptor.GpGroup, true)
        {
            foreach (var ncDescr in pDescriptor.Descriptors)
                Commands.Add(new MoveNetComponentCommand(ncDescr, false));
        }
    }
}
