/*
 * Rebuilds a template product's model data from its parameters as an undoable batch, then applies
 * the product's stored Transform to its wireframe object again after the rebuild. Both steps run
 * with this command pushed as the wireframe's command processor.
 */
using Welnevan.Commands;
using Welnevan.Wireframe;
using RenviRen.Structure.Templates;

namespace RenviRen.Structure.Commands
{
    /// <summary>
    /// Ermöglicht die nachträgliche Änderung der TemplateParameters, d.h. geaendert werden die Modelldaten, wie Linien, Knoten, ....
    /// </summary>
    public class UpdateTemplateProductCommand : DynamicBatchCommand
    {
        private readonly TemplateProduct _templateProduct;

        private WireframeModel Wireframe
        {
            // Reached through the product's wireframe object, so the product must already be
            // linked to one before the command executes.
            get { return _templateProduct.WireframeObject.Wireframe; }
        }

        public UpdateTemplateProductCommand(TemplateProduct template)
        {
            _templateProduct = template;
        }

        protected override bool FirstExecuteCore()
        {
            Wireframe.PushCommandProcessor(this);
            _templateProduct.Update(this);
            Wireframe.TransformObject(_templateProduct.WireframeObject, _templateProduct.Transform);
            Wireframe.PopCommandProcessor();

            return true;
        }
    }
}
