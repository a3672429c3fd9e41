/*
 * Gives the structure its own wireframe vertex type without adding behaviour: both constructors
 * pass straight to BuildingBlockWireframeVertex, the public one with the coordinates, model, view
 * context and optional custom id.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// A vertex of the structure's wireframe.
    /// </summary>
    public class RenviRenWireframeVertex : BuildingBlockWireframeVertex
    {
        protected internal RenviRenWireframeVertex()
        {
        }

        public RenviRenWireframeVertex(Vect3 pCoords, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pCoords, pModel, pViewContext, pCustomId)
        {
        }
    }
}
