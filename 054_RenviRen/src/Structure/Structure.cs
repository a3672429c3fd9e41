using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// The structure of a project: its wireframe, the building blocks placed on it and the template
    /// products. All three are children of the structure, so its views are updated with theirs.
    /// </summary>
    public class Structure : ProjectElement
    {
        private RenviRenWireframeModel _wireframe;

        private BuildingBlocks _blocks;

        private Products _products;

        protected internal Structure()
        {
        }

        public Structure(RenviRenWireframeModel pWireframe, IViewContext pViewContext = null)
            : base(pViewContext)
        {
            _wireframe = pWireframe;
            _blocks = new BuildingBlocks(pWireframe, pViewContext);
            _products = new Products(pViewContext);
            AddChild(_wireframe);
            AddChild(_blocks);
            AddChild(_products);
        }

        public RenviRenWireframeModel Wireframe => _wireframe;

        public BuildingBlocks Blocks => _blocks;

        public Products Products => _products;

        /// <summary>
        /// The groups under the wireframe's root: one per building block chain, template product
        /// or imported object.
        /// </summary>
        public IEnumerable<WireframeGroup> StructureGroups => _wireframe.RootGroup.SubGroups;
    }
}
