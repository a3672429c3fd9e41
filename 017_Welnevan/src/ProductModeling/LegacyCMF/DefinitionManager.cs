/*
 * Manages definition objects. It works out product and parameter types from whether the definition
 * type binds to the two-argument or one-argument generic ManagedDefinition, and builds an object
 * manager for each. Creation and cacheability requests are passed to the definition itself, cast
 * to IManagedDefinitionObject. Parameter-object requests also pass the definition's id, taken from
 * the inherited GetObjectId.
 */
using System;

namespace Welnevan.ProductModeling.LegacyCMF
{
    public class DefinitionManager : XmlObjectManager, IDefinitionManager
    {
        public IObjectManager ProductObjectManager { get; private set; }
        public IObjectManager ParameterObjectManager { get; private set; }

        private static readonly Type ParametricProductDefinitionType = typeof (ManagedDefinition<,>);
        private static readonly Type OnlyProductDefinitionType = typeof (ManagedDefinition<>);

        /// <summary>
        /// The parameter manager is optional and stays null when omitted.
        /// </summary>
        public DefinitionManager(Type definitionType, IObjectManager productObjectManager,
            IObjectManager parameterObjectManager = null) : base(definitionType)
        {
            this.ProductObjectManager = productObjectManager;
            this.ParameterObjectManager = parameterObjectManager;
        }

        private DefinitionManager(Type definitionType, Type productObjectType, Type parameterObjectType) : this(
            definitionType, new ObjectManager(productObjectType),
            (productObjectType != null) ? new ObjectManager(parameterObjectType) : null)
        {
        }

        /// <summary>
        /// Derives the product and parameter types from the definition type; throws
        /// NotImplementedException when the type binds to neither ManagedDefinition form.
        /// </summary>
        public DefinitionManager(Type definitionType) : this(definitionType, GetProductType(definitionType),
            GetParameterType(definitionType))
        {
        }

        object IDefinitionManager.CreateEmptyParameterObject(object definition)
        {
            // An explicit cast, so a definition not implementing IManagedDefinitionObject throws
            // InvalidCastException here.
            var managedDef = (IManagedDefinitionObject) definition;
            string id = GetObjectId(definition);
            return managedDef.CreateEmptyParameterObject(id);
        }

        object IDefinitionManager.TryCreateRealParameterObject(object definition, object maybeProxyParameters,
            ICreationContext creationContext)
        {
            var managedDef = (IManagedDefinitionObject) definition;
            string id = GetObjectId(definition);
            return managedDef.TryCreateRealParameterObject(id, maybeProxyParameters, creationContext);
        }

        object IDefinitionManager.CreateProductObject(object definition, object parameters,
            ICreationContext creationContext)
        {
            return ((IManagedDefinitionObject) definition).CreateProductObject(parameters, creationContext);
        }

        bool IDefinitionManager.IsProductCacheable(object definition, object parameters,
            ICreationContext creationContext)
        {
            return ((IManagedDefinitionObject) definition).IsProductCacheable(parameters, creationContext);
        }

        /// <summary>
        /// Tries the two-argument form first and falls back to the one-argument form, then applies
        /// the matching selector to the bound generic type.
        /// </summary>
        private static Type GetDaType(Type definitionType, Func<Type, Type> resultOnParametricProduct,
            Func<Type, Type> resultOnStaticProduct)
        {
            Type parametricProductDef = definitionType.GetBoundType(ParametricProductDefinitionType);
            if (parametricProductDef == null)
            {
                Type staticProductDef = definitionType.GetBoundType(OnlyProductDefinitionType);
                // A definition type that binds to neither form is rejected here.
                if(staticProductDef == null) throw new NotImplementedException();
                return resultOnStaticProduct(staticProductDef);
            }

            return resultOnParametricProduct(parametricProductDef);
        }

        internal static Type GetProductType(Type definitionType)
        {
            // Two-argument form: the product is the second type argument. One-argument form: the
            // product is the only type argument.
            return GetDaType(definitionType, t => t.GetGenericArguments()[1], t => t.GetGenericArguments()[0]);
        }

        internal static Type GetParameterType(Type definitionType)
        {
            // Two-argument form: the parameter is the first type argument. One-argument form:
            // DefinitionId serves as the parameter type.
            return GetDaType(definitionType, t => t.GetGenericArguments()[0], t => typeof(DefinitionId));
        }
    }
}
