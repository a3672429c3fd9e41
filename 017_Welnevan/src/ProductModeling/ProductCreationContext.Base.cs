using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.Data;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// The context a product is created in: the definition, the product and its parameters, the
    /// creation activities still to run, and the chain of parent contexts up to the root context
    /// of the creation. The typed subclass runs the activities.
    /// </summary>
    public abstract class ProductCreationContext : ObjectContainer, ICreationContextWithDependencyInjection, IProductContext
    {
        protected CreationLevel _cachingLevel;

        protected ProductCreationContext(ComplexComponentMeta meta, CreationActivities activitiesToPerform, IProductContext parentContext = null)
            : base(meta.Library, parentContext as IObjectContainer)
        {
            Meta = meta;
            ActivitiesToPerform = activitiesToPerform;
            ParentContext = parentContext as ProductCreationContext;
            CreationSettings = parentContext?.CreationSettings ?? meta.Library?.CreationSettings ?? CreationSettings.Default;
        }

        public ComplexComponentMeta Meta { get; }

        public MetaObjectRegistry Registry => Meta.Registry;

        public IServiceLocator Services => Library.Services;

        public CreationSettings CreationSettings { get; }

        public ProductCreationContext ParentContext { get; }

        /// <summary>
        /// The outermost context of this creation.
        /// </summary>
        public ProductCreationContext Root => ParentContext?.Root ?? this;

        public ComplexComponentDefinition Definition { get; internal set; }

        public object Product { get; protected set; }

        public object Parameters { get; protected set; }

        public CreationActivities ActivitiesToPerform { get; set; }

        public CreationActivities CurrentActivity { get; protected set; }

        public bool ApplyDefaultInitToDefinition => (ActivitiesToPerform & CreationActivities.ApplyDefaultInitToDefinition) != 0;

        /// <summary>
        /// Set while the definition is being written from the product (no caching then).
        /// </summary>
        public bool SynchroniseDefinitionFromProduct { get; internal set; }

        /// <summary>
        /// The entry that will own the created definition.
        /// </summary>
        public DefinitionSubEntry OwnerEntry { get; internal set; }

        /// <summary>
        /// Fills the definition when the deserialize activity runs.
        /// </summary>
        public Action<ProductCreationContext> DeserializerCallback { get; internal set; }

        private List<KeyValuePair<EntityId, object>> _subproducts = new List<KeyValuePair<EntityId, object>>();

        /// <summary>
        /// Keeps a product with an id made during this creation; the root context holds them.
        /// </summary>
        internal void StoreSubEntity(object product, EntityId id)
        {
            _subproducts.Add(new KeyValuePair<EntityId, object>(id, product));
            StoreObject(product.GetType().Unproxy(), product, id.LowerCaseInvariantValue);
        }

        internal void StoreNonEntitySubproduct(object product)
        {
            _subproducts.Add(new KeyValuePair<EntityId, object>(null, product));
        }

        internal IEnumerable<object> Subproducts
        {
            get
            {
                foreach (var entry in _subproducts)
                    yield return entry.Value;
            }
        }

        internal List<KeyValuePair<EntityId, object>> TakeSubproducts()
        {
            var result = _subproducts;
            _subproducts = new List<KeyValuePair<EntityId, object>>();
            return result;
        }

        internal void RestoreSubproducts(List<KeyValuePair<EntityId, object>> subproducts)
        {
            _subproducts = subproducts;
        }

        internal abstract void TryEnableCaching(ComplexComponentMeta meta, CreationLevel cachingLevel);

        public abstract void RunAllActivities();

        internal abstract IProductComponentProxy CreateProxyImpl();

        internal abstract void SyncParameters();

        /// <summary>
        /// Drops what the creation kept: the creator context of the product.
        /// </summary>
        internal virtual void CleanUp()
        {
            var handle = (Product as IProductComponentProxy)?.Handle;
            if (handle != null && handle.CreatorContext == this)
                handle.CreatorContext = null;
        }
    }
}
