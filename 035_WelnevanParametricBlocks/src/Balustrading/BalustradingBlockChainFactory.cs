/*
 * Balustrading version of the chain factory: it makes a BalustradingWireframeObject, and
 * CreateChain wraps one in a BalustradingBlockChain. The cast in CreateChain throws for any other
 * wireframe object type.
 */
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks.Balustrading
{
	public class BalustradingBlockChainFactory : BuildingBlockChainFactory
	{
		public override BuildingBlockWireframeObject CreateWireframeObject()
        {
            return new BalustradingWireframeObject();
        }

        public override BuildingBlockChain CreateChain(BuildingBlockWireframeObject pObject, IViewContext pViewContext)
        {
            return new BalustradingBlockChain((BalustradingWireframeObject)pObject, pViewContext);
        }
	}
}
