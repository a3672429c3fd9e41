using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    public class RenviRenWireframeEdge : BuildingBlockWireframeEdge
    {
        protected internal RenviRenWireframeEdge() : base() { }

        public RenviRenWireframeEdge(WireframeVertex pStart, WireframeVertex pEnd, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pStart, pEnd, pModel, pViewContext, pCustomId) { }
    }
}
