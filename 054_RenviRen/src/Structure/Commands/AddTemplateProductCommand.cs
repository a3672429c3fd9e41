/*
 * Adds a template-based product to a structure as one undoable batch. It creates a wireframe group
 * under the root group and has the definition build the product. It then links the product, the
 * definition and the wireframe object to each other, lets the product build its data, and
 * registers it in the structure's product list. While it runs, this command is pushed as the
 * wireframe's command processor, so wireframe changes made in between are recorded in this batch.
 */
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using RenviRen.Common.Exceptions;
using RenviRen.Structure.Templates;

namespace RenviRen.Structure.Commands
{
    /// <summary>
    /// Kapselt das Hinzufügen eines template basierten Produktes mittels TemplateDefinition objekts. 
    /// </summary>
    public class AddTemplateProductCommand : DynamicBatchCommand
    {
        private readonly Structure _structure;
        private readonly ITemplateDefinition _definition;

        public TemplateProduct TemplateProduct { get; private set; }

        private TemplateWireframeObject _wo;

        public AddTemplateProductCommand(Structure s, ITemplateDefinition definition)
        {
            // Only the definition is checked here, and a null definition throws when the command
            // is constructed rather than when it executes.
            if (definition == null)
                throw new RenviRenArgumentException("TemplateDefinition must be present.");
            _structure = s;
            _definition = definition;
        }

        protected override bool FirstExecuteCore()
        {
            _structure.Wireframe.PushCommandProcessor(this);

            _wo = new TemplateWireframeObject();
            _structure.Wireframe.RootGroup.AddGroup(_wo);

            TemplateProduct = _definition.CreateTemplateProduct(this);
            
            TemplateProduct.WireframeObject = _wo;
            TemplateProduct.TemplateDefinition = _definition;
           
            _wo.TemplateProduct = TemplateProduct;

            TemplateProduct.Update(this);

            ProcessAction(
                () => _structure.Products.AddProduct(TemplateProduct),
                () => _structure.Products.RemoveProduct(TemplateProduct)
                );

            _structure.Wireframe.PopCommandProcessor();

            return true;
        }
    }
}
