using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace RenviRen.Structure.Templates
{
    /// <summary>
    /// The wireframe group that holds the elements of one template product.
    /// </summary>
    public class TemplateWireframeObject : WireframeObject
    {
        /// <summary>
        /// Written as a reference: the product is owned by the structure's products.
        /// </summary>
        [Ref]
        public TemplateProduct TemplateProduct { get; set; }

        public TemplateWireframeObject() : base() { }
    }
}
