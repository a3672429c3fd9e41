/*
 * A managed, XML-serializable definition object. It answers cacheability for given parameters,
 * creates empty or real parameter objects by id, and creates the product object.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
    public interface IManagedDefinitionObject : IXmlObject, IRegistratable, IDuplicatable
    {
        bool IsProductCacheable(object parameters, ICreationContext creationContext);

        object CreateEmptyParameterObject(string id);

        object TryCreateRealParameterObject(
            string id,
            object maybeParameters,
            ICreationContext creationContext
        );

        object CreateProductObject(object parameters, ICreationContext creationContext);
    }
}
