/*
 * Links a template to a product definition from the configurator. The Definition property is
 * marked Skip and only the definition's name is stored in a Child field, so after deserialization
 * the definition is fetched again by that name from the ProductLibrary singleton. Each template
 * product is a new product instance, built with dimensioning and wireframe updates and wrapped in
 * a ScriptTemplateProduct.
 */
using Welnevan.Commands;
using Welnevan.ProductConfigurator;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

namespace RenviRen.Structure.Templates
{
    public class ScriptTemplateDefinition : TemplateDefinition<ScriptTemplateProduct>
    {

        [Skip]
        public ProductDefinition Definition { get; private set; }

        [Child("ProductName")]
        private readonly string _productName;
     
        #region Protected Stuff

        protected ScriptTemplateDefinition()
        {

        }
              
        #endregion

        public ScriptTemplateDefinition(ProductDefinition definition) {
            Definition = definition;
            _productName=definition.Name;
        }

        internal static readonly UpdateOptions UpdateOptions = UpdateOptions.UpdateDimensioning |
            UpdateOptions.UpdateWireframe;

        protected override ScriptTemplateProduct CreateTemplateProduct(ICommandProcessor commandProcessor)
        {
            var inst= Definition.CreateProductInstance(UpdateOptions);
            var product = new ScriptTemplateProduct(inst);
			
        	// The instance's Tag is set to its wrapper, so the two point at each other.
        	inst.Tag=product;
        	return product;
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
        {
			base.AfterFullDeserializationImpl(ctx);
			var lib = ctx.Data.GetSingleton<ProductLibrary>();
			Definition = lib.GetManaged<ProductDefinition>(_productName);
        }
    }
}
