/*
 * Removes a template-based product from a structure as an undoable batch. Its wireframe group is
 * taken out of the wireframe first, then the product leaves the structure's product list, with
 * re-adding it as the undo step.
 */
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using RenviRen.Structure.Templates;

namespace RenviRen.Structure.Commands
{
    /// <summary>
    /// Kapselt das löschen einer template basierten ElectricNetwork
    /// </summary>
    public class RemoveTemplateProductCommand : DynamicBatchCommand
    {
        private readonly Structure _structure;

        public TemplateProduct TemplateProduct { get; }

        public RemoveTemplateProductCommand(Structure structure, TemplateProduct template)
        {
            _structure = structure;
            TemplateProduct = template;
        }

        protected override bool FirstExecuteCore()
        {
            // The wireframe group is only removed when it still has a parent group. A group that
            // is already detached is left alone, and the product is still removed from the list.
            if (TemplateProduct.WireframeObject.ParentGroup != null)
            {
                _structure.Wireframe.PushCommandProcessor(this);
                _structure.Wireframe.RemoveGroup(TemplateProduct.WireframeObject);          
                _structure.Wireframe.PopCommandProcessor();                
            }
            
            ProcessAction(
                () => _structure.Products.RemoveProduct(TemplateProduct), 
                () => _structure.Products.AddProduct(TemplateProduct)
                );

            return true;
        }
    }
}
