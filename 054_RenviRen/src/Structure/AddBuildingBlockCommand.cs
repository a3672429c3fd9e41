/*
 * Runs AddBuildingBlockAction as a nested step of a batch, with view invalidation before and after
 * it, then rebuilds the wireframe of the chain the block ended up in.
 */
using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using RenviRen.Structure;

namespace RenviRen.Structure
{
	public class AddBuildingBlockCommand : DynamicBatchCommand
	{
		readonly Structure _structure;
		readonly BuildingBlock _block;
		readonly BuildingBlock _snappedBlock;

		public AddBuildingBlockCommand(Structure structure, BuildingBlock block, BuildingBlock snappedBlock = null)
		{
			_structure = structure;
			_block = block;
			_snappedBlock = snappedBlock;
		}
		
		protected override bool FirstExecuteCore()
		{
			ProcessAction(null, () => _structure.Blocks.InvalidateViews());
			// The push and the pop at the end must stay paired around the nested action and the
			// model rebuild.
			_structure.Wireframe.PushCommandProcessor(this);

            ProcessCommand(new AddBuildingBlockAction(_structure, _block, _snappedBlock));

		    // Uses _block.Chain as set by the nested action, so this line must come after it.
		    _structure.Blocks.CreateModelFromChain(_block.Chain);

			_structure.Wireframe.PopCommandProcessor();
			ProcessAction(() => _structure.Blocks.InvalidateViews());

			return true;
		}
	}
}
