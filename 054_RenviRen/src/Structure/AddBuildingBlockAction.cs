/*
 * Adds a building block to the structure's block collection as an undoable command, optionally
 * snapped to another block. The first run lets the collection choose or create the chain, then
 * stores that chain and the block's connection to the snapped block. A redo replays the addition
 * with those stored values, and undo removes the block again.
 */
using RenviRen.Structure;

using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Welnevan.ProductModeling;

namespace RenviRen.Structure
{
	public class AddBuildingBlockAction : Command
	{
		readonly BuildingBlock _block;
		readonly BuildingBlock _snappedBlock;
		/// <summary>
		/// Chain the block joined on the first run; a redo with nothing snapped puts the block back
		/// into this same chain object.
		/// </summary>
		BuildingBlockChain _chain;
		readonly Structure _structure;
        /// <summary>
        /// Stays null when none of the block's connections joins it to the snapped block; a redo
        /// then passes null to AddBlock.
        /// </summary>
        Connection _connection;

		public AddBuildingBlockAction(Structure structure, BuildingBlock block, BuildingBlock snappedBlock = null)
		{
			_structure = structure;
			_block = block;
			_snappedBlock = snappedBlock;
		}
        /**
         * This method is only called when the action is first created.  
         * Therefore we can perform heavy work here to setup the chain and connection.
         */
        protected override bool FirstExecuteCore()
        {
            _chain = _structure.Blocks.AddBlock(_block, _snappedBlock);

            foreach (Connection connection in _block.Connections)
            {
                if (connection.Connects(_block, _snappedBlock))
                {
                    _connection = connection;
                    // Only the first matching connection is kept.
                    break;
                }
            }

			return true;
		}
        protected override bool ExecuteCore()
        {
            if (_snappedBlock != null)
                _structure.Blocks.AddBlock(_block, _snappedBlock, _connection);
            else
                _structure.Blocks.AddBlock(_block, _chain);

            return true;
        }
        protected override void UnexecuteCore()
        {
            // If this empties the chain, the collection drops it, and a later ExecuteCore
            // registers it again because it is no longer in Chains.
            _structure.Blocks.RemoveBlock(_block, _snappedBlock);
        }
	}
}
