using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// Overridable creation point for chain wireframes and chains.
    /// </summary>
    public class BuildingBlockChainFactory
    {
        public virtual BuildingBlockWireframeObject CreateWireframeObject()
        {
            return new BuildingBlockWireframeObject();
        }

        public virtual BuildingBlockChain CreateChain(BuildingBlockWireframeObject pObject, IViewContext pViewContext)
        {
            return new BuildingBlockChain(pObject, pViewContext);
        }
    }
}
