/*
 * Gives the structure its own wireframe edge type without adding behaviour: both constructors pass
 * straight to BuildingBlockWireframeEdge, and the parameterless one can be called only from this
 * assembly or subclasses.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// An edge of the structure's wireframe.
    /// </summary>
    public class RenviRenWireframeEdge : BuildingBlockWireframeEdge
    {
        protected internal RenviRenWireframeEdge()
        {
        }

        public RenviRenWireframeEdge(WireframeVertex pStart, WireframeVertex pEnd, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pStart, pEnd, pModel, pViewContext, pCustomId)
        {
        }
    }
}
