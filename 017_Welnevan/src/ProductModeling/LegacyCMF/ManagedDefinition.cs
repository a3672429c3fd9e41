using System;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// A managed definition object that makes products from parameters: the library asks it for
    /// empty or real parameters, whether the product may be cached, and the product itself.
    /// </summary>
    public abstract class ManagedDefinition<TParameters, TProduct> : ManagedObject, IManagedDefinitionObject
    {
        /// <summary>
        /// The parameters used when none are given; by default those without the id.
        /// </summary>
        protected virtual TParameters CreateEmptyParameterObject(string id)
        {
            return CreateEmptyParameterObject();
        }

        protected virtual TParameters CreateEmptyParameterObject()
        {
            throw new DefinitionImplementationException(GetType());
        }

        /// <summary>
        /// Turns what the caller gave into parameters; by default only parameters themselves
        /// are taken.
        /// </summary>
        protected virtual TParameters TryCreateRealParameterObject(object maybeProxyParameters, ICreationContext creationContext)
        {
            return maybeProxyParameters is TParameters ? (TParameters)maybeProxyParameters : default(TParameters);
        }

        protected virtual TProduct CreateProductObject(TParameters parameters, ICreationContext creationContext)
        {
            return CreateProductObject(parameters);
        }

        protected virtual TProduct CreateProductObject(TParameters parameters)
        {
            throw new DefinitionImplementationException(GetType());
        }

        /// <summary>
        /// Products that duplicate themselves may be cached, whatever the parameters.
        /// </summary>
        protected virtual bool IsProductCacheable(TParameters parameters, ICreationContext creationContext)
        {
            return typeof(TProduct).Implements<IDuplicatable>();
        }

        /// <summary>
        /// Definitions that are only read from their files don't write themselves.
        /// </summary>
        protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
        {
            throw new NotSupportedException($"{GetType().Name} can't be serialized!");
        }

        bool IManagedDefinitionObject.IsProductCacheable(object parameters, ICreationContext creationContext)
        {
            return IsProductCacheable((TParameters)parameters, creationContext);
        }

        object IManagedDefinitionObject.CreateEmptyParameterObject(string id)
        {
            return CreateEmptyParameterObject(id);
        }

        object IManagedDefinitionObject.TryCreateRealParameterObject(string id, object maybeParameters, ICreationContext creationContext)
        {
            return TryCreateRealParameterObject(maybeParameters, creationContext);
        }

        object IManagedDefinitionObject.CreateProductObject(object parameters, ICreationContext creationContext)
        {
            return CreateProductObject((TParameters)parameters, creationContext);
        }
    }

    /// <summary>
    /// A managed definition whose product takes no parameters; its parameters are its id.
    /// </summary>
    public abstract class ManagedDefinition<TProduct> : ManagedDefinition<DefinitionId, TProduct>
    {
        protected override DefinitionId CreateEmptyParameterObject(string id)
        {
            return new DefinitionId(id);
        }

        protected override DefinitionId TryCreateRealParameterObject(object maybeProxyParameters, ICreationContext creationContext)
        {
            return maybeProxyParameters as DefinitionId;
        }

        protected override TProduct CreateProductObject(DefinitionId parameters)
        {
            return CreateProductObject();
        }

        protected virtual TProduct CreateProductObject()
        {
            throw new DefinitionImplementationException(GetType());
        }
    }
}
