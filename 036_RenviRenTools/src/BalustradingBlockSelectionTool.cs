/*
 * A selection tool for balustrading blocks that first tries to pick a wireframe vertex on a left
 * click and falls back to ordinary block selection when none is hit. A picked vertex raises
 * VertexClicked, which the tool also handles itself. An end vertex (degree 1) gets a context menu
 * that toggles its wall-connection status. A degree-2 path break point instead toggles whether the
 * balustrading breaks there. The menu handler reads the vertex stored when the menu opened, then
 * asks the controller to rebuild the affected chain or wireframe object from the slab contour.
 */
using System;
using Welnevan.VisualModeler3.Tools;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using RenviRen.Structure;
using Welnevan.ParametricBlocks.Balustrading;
using Welnevan.Wireframe;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using System.Windows.Forms;

namespace RenviRen.Tools
{
    public class BalustradingBlockSelectionTool : BuildingBlockSelectionTool
    {
        /// <summary>
        /// The cast depends on the base controller being an IBalustradingBlockController, as the
        /// constructor requires, and throws for any other type.
        /// </summary>
        public IBalustradingBlockController Controller
        {
            get { return (IBalustradingBlockController)base.Controller; }
        }

        public event Action<RenviRenWireframeVertex> VertexClicked;
        public bool VertexPickingEnabled { get; set; }

        /// <summary>
        /// Written on each vertex click and read later by WallConnectionPressed, which runs only
        /// when the user picks the menu item.
        /// </summary>
        private RenviRenWireframeVertex _lastVertexClicked;

        public BalustradingBlockSelectionTool(Structure.Structure structure, IBlockToolContext tools, IBalustradingBlockController controller)
            : base(structure, tools, controller)
        {
            VertexPickingEnabled = true;
            VertexClicked += OnVertexClicked;
        }
        
        protected override bool OnLeftButtonDown(Vect2F mousepos)
        {               
            var retVal = false;
            if (VertexPickingEnabled == true)
            {
                // Null when the pick ray hits no RenviRenWireframeVertex, which hands the click on
                // to block selection.
                var vertex = PickVertex(mousepos);
                if (vertex != null)
                {
                    if(VertexClicked != null) VertexClicked(vertex);
                    retVal = true;
                }
            }

            // Base selection runs only when no vertex was hit, so clicking a vertex does not also
            // select the block under it.
            if (retVal == false)
            {
                base.OnLeftButtonDown(mousepos);
            }

            // The click is reported as handled whether or not anything was picked or selected.
            return true;
        }

        private RenviRenWireframeVertex PickVertex(Vect2F point)
        {            
            var ray = Control.Renderer.PickRay(point);            
            RenviRenWireframeVertex vx = _tools.ViewContext.ViewManager.PickProjectElement<RenviRenWireframeVertex>(ray, Renderer.Camera, false);
            return vx;
            
        }

        private void OnVertexClicked(RenviRenWireframeVertex vx)
        {
            _lastVertexClicked = vx;
            // Throws if the vertex's resource is not a BalustradingVertexResource.
            var resource = (BalustradingVertexResource)vx.ValidResource;
            var menu = new ContextMenu();

            // check if vertex is contour node
            if (vx.Degree == 1)
            {
                var wallConnectionItem = new MenuItem("Wall Connection", WallConnectionPressed);
                menu.MenuItems.Add(wallConnectionItem);
                // The check mark shows the current status, so picking the item turns it to the
                // other state.
                wallConnectionItem.Checked = resource.NodeStatus == NodeStatuses.WallContourNode;            
                // The menu appears at the last mouse position, in coordinates of the graphics
                // control.
                menu.Show(_tools.XnaControl, new System.Drawing.Point((int)LastMousePos.x, (int)LastMousePos.y));
            }
            else if (vx.Degree == 2 && WireframePath.IsPathBreakPoint(vx) == true)
            {                                    
                    // Toggled directly on the resource, with no menu and no controller update;
                    // vertices of any other degree are ignored.
                    resource.BreakBalustrading = !resource.BreakBalustrading;                
            }
        }

        private void WallConnectionPressed(object sender, EventArgs e)
        {            
            var resource = (BalustradingVertexResource)_lastVertexClicked.ValidResource;
            
            // toggle between wall contour node and null
            if (resource.NodeStatus == NodeStatuses.WallContourNode)          
                resource.NodeStatus = NodeStatuses.Null;            
            else
                resource.NodeStatus = NodeStatuses.WallContourNode;
            
            // When the vertex's wireframe object belongs to a chain, the whole chain is rebuilt;
            // otherwise only that object is rebuilt.
            var bo = WireframeGroupAccess.GetContainerBalustradingWireframeObject(_lastVertexClicked);
            if (bo.Chain != null) Controller.UpdateChainFromSlabContour(bo.Chain);
            else Controller.UpdateWireframeObjectFromSlabContour(bo);
        }
    }
}
