/*
 * Acts as the root scene group of a product's visual model and holds the ProductInstance it stands
 * for. Cloning duplicates that reference through the duplication context. The IProductData members
 * read the instance and definition names from Product, so it must be set before they are used.
 */
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.ProductConfigurator.VisualModel
{
    /// <summary>
    /// Product gyokerelem, referenciat tarol az ot leiro ProductInstance-ra
    /// </summary>
    public class ProductRootGroup : VisualObject, IProductData
    {
        public ProductInstance Product { get; internal set; }
        public ProductRootGroup() : base(false) { }
        protected override VisualNode CreateClone()
        {
            return new ProductRootGroup();
        }
        protected override void CopyDataIntoClone(ProductModeling.DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            ((ProductRootGroup)clone).Product = context.Duplicate(Product);
        }

        string IProductData.ProductInstanceName { get { return Product.InstanceName; } }
        string IProductData.ProductDefinitionName { get { return Product.Definition.Name; } }
    }
}
