using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.ParametricBlocks;

namespace RenviRen.Structure
{
    /// <summary>
    /// Takes a block out of its chain: it is detached from every block it is connected to, then
    /// removed (the chain goes with it when it becomes empty). Undo puts it back into the same
    /// chain and connects it again.
    /// </summary>
    public class DeleteBuildingBlockAction : Command
    {
        readonly Structure _structure;
        readonly BuildingBlock _block;
        BuildingBlockChain _chain;
        List<Connection> _connections;

        public DeleteBuildingBlockAction(Structure structure, BuildingBlock block)
        {
            _structure = structure;
            _block = block;
        }

        protected override bool ExecuteCore()
        {
            _chain = _block.Chain;
            _connections = _block.Connections.ToList();
            foreach (Connection connection in _connections)
                _block.DetachFrom(connection.AnotherBlock(_block));
            _structure.Blocks.RemoveBlock(_block);
            return true;
        }

        protected override void UnexecuteCore()
        {
            _structure.Blocks.AddBlock(_block, _chain);
            foreach (Connection connection in _connections)
            {
                BuildingBlock other = connection.AnotherBlock(_block);
                _structure.Blocks.SetActiveConnectionFaces(_block, other);
                _block.ConnectTo(other, connection);
            }
        }
    }
}
