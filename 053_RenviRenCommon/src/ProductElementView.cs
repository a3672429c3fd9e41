/*
 * Abstract 3D view whose root visual wraps the product's visual model under a node that carries
 * the element's Transformation. The ProductDefinitionChanged flag is set at construction and by
 * ProductElement.NotifyProductDefinitionChanged, and it makes CreateOrFindObject build a new root
 * instead of reusing the current one.
 */
using Welnevan.VisualModeler3.Utils;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductConfigurator.VisualModel;

namespace RenviRen.Common
{
    public abstract class ProductElementView : View3D
    {
        internal bool ProductDefinitionChanged { get; set; }


        protected ProductElement ProductElement
        {
            get
            {
                return (ProductElement)ProjectElement;
            }
        }


        public ProductElementView(ProjectElement productElement)
            : base(productElement)
        {
            ProductDefinitionChanged = true;
        }


        public static bool ProductElementIsViewRootObject(VisualObject node)
        {
            object isViewRootObject;
            // True only when the "IsViewRootObject" entry exists and is true; a value that is not
            // a bool makes the cast throw.
            return node.Data.TryGetValue("IsViewRootObject", out isViewRootObject) && (bool)isViewRootObject;
        }


        protected override VisualObject CreateOrFindObject()
        {
            VisualObject res;

            if (VisualObject == null || ProductDefinitionChanged)
            {
                res = new VisualObject(this.ProductElement.Transformation, false)
                {
                    Name = this.GetType().Name
                };

                res.Data["IsViewRootObject"] = true;
                // Needs the element's Product to have already been created by Update.
                VisualModel vm = this.ProductElement.Product.GetFunctionality(Welnevan.ProductConfigurator.FunctionalityFlags.VisualModel) as VisualModel;
                res.Add(vm.RootObject);

                ProductDefinitionChanged = false;
            }
            else
            {
                res = VisualObject;
            }

            return res;
        }
    }
}
