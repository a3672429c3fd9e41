/*
 * Carries a product context, its library and the entity being filled through XML deserialization
 * of product component definitions. The repository creates one for each definition inside the
 * creation callback, with CurrentEntity set to the new definition, and one shared context when
 * listing stubs.
 */
using System.Xml.Linq;
using Welnevan.ModelMapping.Data.Xml;
using Welnevan.ProductModeling.DefinitionDOM;

namespace Welnevan.ProductModeling.Data.Serialization
{
	public class ProductComponentXmlDeserializerContext : 
					XmlDeserializerContext<ProductComponentXmlDeserializerContext>, IProductComponentDeserializerContext<ProductComponentXmlDeserializerContext, XElement>
	{
		public ILibrary Library { get; }

		public IProductContext ProductContext { get; }

		public ProductComponentXmlDeserializerContext(IProductContext productCreationContext):
			base(productCreationContext.Library.Services)
		{
			ProductContext = productCreationContext;
			// Library is read from the context, so it is the same library whose services were
			// passed to the base.
			Library = ProductContext.Library;
		}

		/// <summary>
		/// Create an instance of the specified definition, without any context, to be used for Deserialization.
		/// </summary>
		public TDefinition CreateDefinition<TDefinition>() where TDefinition : ProductComponentDefinition
		{
			return Library.CreateDefinition<TDefinition>(null, CreationActivities.CreateDefinition);
		}

		public ProductComponentDefinition CurrentEntity { get; set; }
	}
}
