using Welnevan.Commands;
using Welnevan.ParametricBlocks;

namespace RenviRen.Structure
{
    /// <summary>
    /// Moves a block: the block at its old place is deleted and its moved copy is added, snapped
    /// to the given block or starting a chain of its own.
    /// </summary>
    public class MoveBuildingBlockCommand : DynamicBatchCommand
    {
        readonly Structure _structure;
        readonly BuildingBlock _toDelete;
        readonly BuildingBlock _toPlace;
        readonly BuildingBlock _snappedBlock;

        public MoveBuildingBlockCommand(Structure structure, BuildingBlock toDelete, BuildingBlock toPlace, BuildingBlock snappedBlock = null)
        {
            _structure = structure;
            _toDelete = toDelete;
            _toPlace = toPlace;
            _snappedBlock = snappedBlock;
        }

        protected override bool FirstExecuteCore()
        {
            ProcessCommand(new DeleteBuildingBlockCommand(_structure, _toDelete));
            ProcessCommand(new AddBuildingBlockCommand(_structure, _toPlace, _snappedBlock));
            return true;
        }
    }
}
