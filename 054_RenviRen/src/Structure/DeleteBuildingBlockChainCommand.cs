/*
 * Deletes a building block chain as one batch command. While this command is pushed as the
 * wireframe's command processor, it removes the chain and then the chain's model. The chain
 * removal is registered with AddChain as its counterpart, and view invalidation is registered
 * before and after.
 */
using Welnevan.Commands;
using Welnevan.ParametricBlocks;

namespace RenviRen.Structure
{
    /// <summary>
    /// Deletes a whole chain with its blocks and its wireframe group.
    /// </summary>
    public class DeleteBuildingBlockChainCommand : DynamicBatchCommand
    {
        readonly Structure _structure;
        readonly BuildingBlockChain _chain;

        public DeleteBuildingBlockChainCommand(Structure structure, BuildingBlockChain chain)
        {
            _structure = structure;
            _chain = chain;
        }

        protected override bool FirstExecuteCore()
        {
            ProcessAction(null, () => _structure.Blocks.InvalidateViews());
            _structure.Wireframe.PushCommandProcessor(this);

            ProcessAction(() => _structure.Blocks.RemoveChain(_chain), () => _structure.Blocks.AddChain(_chain));
            _structure.Blocks.RemoveChainModel(_chain);

            // The pop must match the push above, so nothing may return between them.
            _structure.Wireframe.PopCommandProcessor();
            ProcessAction(() => _structure.Blocks.InvalidateViews());
            return true;
        }
    }
}
