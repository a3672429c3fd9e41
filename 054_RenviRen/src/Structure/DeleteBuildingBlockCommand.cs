using Welnevan.Commands;
using Welnevan.ParametricBlocks;

namespace RenviRen.Structure
{
    /// <summary>
    /// Deletes a block; the wireframe of its chain is rebuilt from the blocks left, or removed
    /// with the chain. Wireframe changes are recorded in this batch, so one undo restores all.
    /// </summary>
    public class DeleteBuildingBlockCommand : DynamicBatchCommand
    {
        readonly Structure _structure;
        readonly BuildingBlock _block;

        public DeleteBuildingBlockCommand(Structure structure, BuildingBlock block)
        {
            _structure = structure;
            _block = block;
        }

        protected override bool FirstExecuteCore()
        {
            BuildingBlockChain chain = _block.Chain;
            ProcessAction(null, () => _structure.Blocks.InvalidateViews());
            _structure.Wireframe.PushCommandProcessor(this);

            ProcessCommand(new DeleteBuildingBlockAction(_structure, _block));

            if (chain.BlockCount > 0)
                _structure.Blocks.CreateModelFromChain(chain);
            else
                _structure.Blocks.RemoveChainModel(chain);

            _structure.Wireframe.PopCommandProcessor();
            ProcessAction(() => _structure.Blocks.InvalidateViews());
            return true;
        }
    }
}
