/*
 * An object manager for definitions that links to the product and parameter object managers. From
 * a definition it decides whether a product is cacheable, builds parameter objects and creates the
 * product. TryCreateRealParameterObject receives parameters that may be proxies.
 */
namespace Welnevan.ProductModeling.LegacyCMF
{
    public interface IDefinitionManager : IObjectManager, IRegistratable
    {
        IObjectManager ProductObjectManager { get; }
        IObjectManager ParameterObjectManager { get; }

        bool IsProductCacheable(
            object definition,
            object parameters,
            ICreationContext creationContext
        );

        object CreateEmptyParameterObject(object definition);

        object TryCreateRealParameterObject(
            object definition,
            object maybeProxyParameters,
            ICreationContext creationContext
        );

        object CreateProductObject(object definition, object parameters, ICreationContext creationContext);
    }
}
