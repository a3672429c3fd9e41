using RenviRen.Structure;
using Welnevan.ParametricBlocks;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe;
using Welnevan.Wireframe.Scripting;

namespace RenviRen.Tools
{
    /// <summary>
    /// The view context of a structure's 3-D views: its view manager puts the views of the
    /// wireframe's vertices and faces, of its covering planes, of its building blocks and of the
    /// dimensions into the scene, each kind in a world of its own.
    /// </summary>
    public class RenviRenViewContext : BasicViewContext, IViewContext3D
    {
        public RenviRenViewContext(VisualScene scene)
        {
            ViewManager = new ViewManager(scene);
            ViewRegistry.Register(typeof(RenviRenWireframeVertex), new RenviRenWireframeVertexView.Factory());
            ViewRegistry.Register(typeof(RenviRenWireframeFace), new RenviRenWireframeFaceView.Factory());
            ViewRegistry.Register(typeof(CoveringPlane), new CoveringPlaneView.Factory());
            ViewRegistry.Register(typeof(WireframeDimension), new WireframeDimensionView.Factory());
            ViewRegistry.Register(typeof(BuildingBlock), new BuildingBlockView.Factory());
            ViewRegistry.EndViewRegistration();
        }

        public ViewManager ViewManager { get; }

        /// <summary>
        /// The world of the covering plane views, where the covering planes are picked.
        /// </summary>
        public VisualGroup CoveringPlaneWorld
        {
            get { return ViewManager.GetWorld(RenviRenViewTypes.CoveringPlane); }
        }
    }
}
