using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    public class RenviRenWireframeVertex : BuildingBlockWireframeVertex
    {
        public RenviRenWireframeVertex() : base() { }

        public RenviRenWireframeVertex(Vect3 pCoords, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
            : base(pCoords, pModel, pViewContext, pCustomId) { }
    }
}
