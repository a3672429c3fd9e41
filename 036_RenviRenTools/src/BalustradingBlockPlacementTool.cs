/*
 * A placement tool for balustrading blocks that differs from the general building-block placement
 * tool only by refreshing the camera frustum on each mouse move, before the base handling runs.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using RenviRen.Structure;
using Welnevan.VisualModeler3.SceneGraph;
using System.Windows.Forms;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.Presentation;

namespace RenviRen.Tools
{
    public class BalustradingBlockPlacementTool : BuildingBlockPlacementTool
    {
        public BalustradingBlockPlacementTool(Structure.Structure structure, IBlockToolContext tools, IBlockController controller)
            : base(structure, tools, controller)
        {
        }

        protected override bool OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            PerspectiveCamera pc = _tools.XnaControl.Camera as PerspectiveCamera;
            // The cast yields null for any other camera type, and the refresh is then skipped; the
            // base handling runs in both cases.
            if (pc != null) pc.UpdateFrustrum();
            return base.OnMouseMove(mousepos, buttons);
        }   
    }
}
