using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// The model of a RenviRen design: the wireframe, the building blocks placed on it and the
    /// template products. The three are children of the structure, so a view context set on the
    /// structure reaches them and one serialization writes them all.
    /// </summary>
    public class Structure : StructureComponent
    {
        protected RenviRenWireframeModel _wireframe;
        protected BuildingBlocks _blocks;
        protected Products _products;

        protected internal Structure() { }

        public Structure(RenviRenWireframeModel wireframe, IViewContext viewContext = null)
            : base(viewContext)
        {
            _wireframe = wireframe;
            _blocks = new BuildingBlocks(wireframe, viewContext);
            _products = new Products(viewContext);
            AddChild(_wireframe);
            AddChild(_blocks);
            AddChild(_products);
        }

        public RenviRenWireframeModel Wireframe { get { return _wireframe; } }

        public BuildingBlocks Blocks { get { return _blocks; } }

        public Products Products { get { return _products; } }

        /// <summary>
        /// The groups under the wireframe's root: one per building block chain, template product
        /// or imported object.
        /// </summary>
        public IEnumerable<WireframeGroup> StructureGroups { get { return _wireframe.RootGroup.SubGroups; } }

        protected override void DeepCopyFrom(StructureComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            var structure = (Structure)other;
            _wireframe = context.Duplicate(structure._wireframe);
            _blocks = context.Duplicate(structure._blocks);
            _products = context.Duplicate(structure._products);
        }
    }
}
