/*
 * Gives the structure its own wireframe face type without adding behaviour: both constructors pass
 * straight to BuildingBlockWireframeFace, handing on the vertices, edges, model, view context and
 * optional custom id unchanged.
 */
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// A face of the structure's wireframe.
    /// </summary>
    public class RenviRenWireframeFace : BuildingBlockWireframeFace
    {
        protected internal RenviRenWireframeFace()
        {
        }

        public RenviRenWireframeFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pVerts, pEdges, pModel, pViewContext, pCustomId)
        {
        }
    }
}
