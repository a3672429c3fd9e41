/*
 * Base for definitions that create a typed product: subclasses implement the typed
 * CreateTemplateProduct, and the explicit interface member returns its result as a plain
 * TemplateProduct.
 */
using Welnevan.Commands;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

namespace RenviRen.Structure.Templates {
    public abstract class TemplateDefinition<TTemplateProduct> : SerializationCallbackAdapter, ITemplateDefinition where TTemplateProduct : TemplateProduct  {
        protected abstract TTemplateProduct CreateTemplateProduct(ICommandProcessor commandProcessor);

        TemplateProduct ITemplateDefinition.CreateTemplateProduct(ICommandProcessor commandProcessor) {
            return CreateTemplateProduct(commandProcessor);
        }
    }
}
