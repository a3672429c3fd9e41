using Welnevan.AppFwExt.ProjectFramework;

namespace RenviRen.Structure
{
    /// <summary>
    /// The structure of a project: its wireframe and the building blocks placed on it. Both are
    /// children of the structure, so its views are updated with theirs.
    /// </summary>
    public class Structure : ProjectElement
    {
        private RenviRenWireframeModel _wireframe;

        private BuildingBlocks _blocks;

        protected internal Structure()
        {
        }

        public Structure(RenviRenWireframeModel pWireframe, IViewContext pViewContext = null)
            : base(pViewContext)
        {
            _wireframe = pWireframe;
            _blocks = new BuildingBlocks(pWireframe, pViewContext);
            AddChild(_wireframe);
            AddChild(_blocks);
        }

        public RenviRenWireframeModel Wireframe => _wireframe;

        public BuildingBlocks Blocks => _blocks;
    }
}
