using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.Utils;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// Abstract base class for CMF definition managers, basing its creation on static methods.
    /// Subclasses will have to implement the CreateProductObject() method.
    /// </summary>
    public abstract class StaticDefinitionManager<TParameters, TProduct> : ObjectManager, IDefinitionManager
        where TParameters : class
        where TProduct : class
    {
        /// <summary>
        /// Gets the object manager for the product class.
        /// </summary>
        public IObjectManager ProductObjectManager { get; }

        /// <summary>
        /// Gets the object manager for the parameter class.
        /// </summary>
        public IObjectManager ParameterObjectManager { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticDefinitionManager&lt;TParameters, TProduct&gt;"/> class.
        /// </summary>
        protected StaticDefinitionManager() :
            base(typeof(StaticDefinitionManager<TParameters, TProduct>))
        {
            // Managers for both generic types are built once per definition manager instance.
            ProductObjectManager = new ObjectManager(typeof(TProduct));
            ParameterObjectManager = new ObjectManager(typeof(TParameters));
        }

        /// <summary>
        /// Tries to create a <see cref="TParameters" /> instance from user input (which is thus known to be of type <see cref="TParameters" />).
        /// This method may be overridden by "normal" <see cref="StaticDefinitionManager{TParameters, TProduct}"/>
        /// subclasses in order to enable parameter "smart-cast".
        /// </summary>
        protected virtual TParameters TryCreateRealParameterObject(object maybeParameters, ICreationContext creationContext)
            => maybeParameters as TParameters;

        /// <summary>
        /// Creates the product based on the specified parameters. This method can be overridden by
        /// "normal" <see cref="StaticDefinitionManager{TParameters, TProduct}"/> subclasses.
        /// </summary>
        protected virtual TProduct CreateProductObject(TParameters parameters, ICreationContext creationContext)
            => CreateProductObject(parameters);

        /// <summary>
        /// Creates the product based on the specified parameters. This method should be overridden by
        /// "static" <see cref="StaticDefinitionManager{TParameters, TProduct}"/> subclasses.
        /// </summary>
        protected virtual TProduct CreateProductObject(TParameters parameters)
        {
            // Reached only when a subclass overrides neither CreateProductObject overload.
            throw new DefinitionImplementationException(GetType());
        }

        /// <summary>
        /// Gets a value indicating whether the specified parameter may be cached.
        /// This method can be overridden by <see cref="StaticDefinitionManager{TParameters, TProduct}"/> subclasses.
        /// </summary>
        protected virtual bool IsProductCacheable(TParameters parameters, ICreationContext creationContext)
        {
            // By default only products that can duplicate themselves count as cacheable, whatever
            // the parameters are.
            return typeof(TProduct).Implements<IDuplicatable>();
        }

        #region IProductCreator Members

        /// <summary>
        /// This method always throws.
        /// </summary>
        object IDefinitionManager.CreateEmptyParameterObject(object definition)
        {
            // Static managers have no empty parameter form; parameters must come through
            // TryCreateRealParameterObject.
            throw new CMFException("StaticDefinitionManager.CreateEmptyParameterObject() called", (System.Exception)null);
        }

        /// <summary>
        /// Tries to create a <see cref="TParameters" /> instance from user input (which is thus known to be of type <see cref="TParameters" />).
        /// This method may be overridden by "normal" <see cref="StaticDefinitionManager{TParameters, TProduct}"/>
        /// subclasses in order to enable parameter "smart-cast".
        /// </summary>
        object IDefinitionManager.TryCreateRealParameterObject(object definition, object maybeParameters, ICreationContext creationContext)
        {
            // The definition argument is dropped; this manager serves one fixed parameter and
            // product pair.
            return TryCreateRealParameterObject(maybeParameters, creationContext);
        }

        /// <summary>
        /// Creates the product based on the specified parameters. This method can be overridden by
        /// "normal" <see cref="StaticDefinitionManager{TParameters, TProduct}"/> subclasses.
        /// </summary>
        object IDefinitionManager.CreateProductObject(object definition, object parameters, ICreationContext creationContext)
        {
            // Direct cast: parameters of another type throw InvalidCastException here, unlike the
            // as-cast in TryCreateRealParameterObject.
            return CreateProductObject((TParameters)parameters, creationContext);
        }

        /// <summary>
        /// Gets a value indicating whether the specified parameter may be cached.
        /// This method can be overridden by <see cref="StaticDefinitionManager{TParameters, TProduct}"/> subclasses.
        /// </summary>
        bool IDefinitionManager.IsProductCacheable(object definition, object parameters, ICreationContext creationContext)
        {
            // Same direct cast as for creation, so a non-TParameters argument throws rather than
            // reporting false.
            return IsProductCacheable((TParameters)parameters, creationContext);
        }
        #endregion

        /// <summary>
        /// Returns the name of this object as a string.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
