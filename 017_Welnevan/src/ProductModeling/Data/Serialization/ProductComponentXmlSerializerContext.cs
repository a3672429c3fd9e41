using System.Xml.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ModelMapping.Data.Xml;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.Data.Serialization
{
	public class ProductComponentXmlSerializerContext : XmlSerializerContext<ProductComponentXmlSerializerContext>,
		IProductComponentSerializerContext<ProductComponentXmlSerializerContext, XElement>
	{
		/// <summary>
		/// This is important to determine whether the result of mapping is an instance of ProductComponentDefinition or ComplexComponentDefinition.
		/// Most specialized instance is CurrentEntity. CurrentProperty is only updated when beginning serialization of a sub entity.
		/// 
		/// This context stack can never by null. During XML serialization, the entry context always is a ProductComponentDefinition. Therefore the contexs is cannot be null during mapping of ComplexComponentDefinitions.
		/// </summary>
		public ProductComponentDefinition CurrentEntity { get; set; }

		/// <summary>
		/// Tells mappers whether the current save creates or updates an entity.
		/// </summary>
		public RepositoryChangeInfo AggregateOperationUnderProgress { get; internal set; }

		/// <summary>
		/// Set only when Save was given an original id, so it is null for plain creates and plain
		/// updates.
		/// </summary>
		public EntityId OriginalIdIfRenamed { get; internal set; }

		/// <summary>
		/// The repository passes its service locator in and then sets CurrentEntity before mapping
		/// begins.
		/// </summary>
		public ProductComponentXmlSerializerContext(IServiceLocator services)
				: base(services)
		{
		}
	}
}
