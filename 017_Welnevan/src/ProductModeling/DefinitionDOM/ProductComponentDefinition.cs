using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    /// <summary>
    /// The definition of a product component: its id and one property definition per property
    /// of its class meta. Products are created from it through its meta; the product proxy is an
    /// instance of the meta's instance type built on the component handle.
    /// </summary>
    public abstract class ProductComponentDefinition : ComplexComponentDefinition, ICanBeEntity, IDuplicatable
    {
        private PropertyDefinition[] _properties = new PropertyDefinition[0];

        public EntityId Id { get; set; }

        public new ProductComponentClassMeta Meta
        {
            get { return (ProductComponentClassMeta)base.Meta; }
            protected set { base.Meta = value; }
        }

        /// <summary>
        /// The property definitions, in the order of the meta's properties.
        /// </summary>
        public PropertyDefinition[] Properties => _properties;

        public override IEnumerable<DefinitionSubEntry> SubEntries => _properties;

        internal override void Init(MetaObjectRegistry registry)
        {
            Meta = (ProductComponentClassMeta)registry.GetClassMeta(GetType());
            _properties = Meta.CreatePropertyDefinitions(this);
        }

        public PropertyDefinition TryGetPropertyDefinition(string name)
        {
            return _properties.FirstOrDefault(p => p.Name == name);
        }

        public PropertyDefinition GetPropertyDefinition(string name)
        {
            var result = TryGetPropertyDefinition(name);
            if (result == null)
                throw new ArgumentException($"{this} has no property {name}!", nameof(name));
            return result;
        }

        /// <summary>
        /// The definition of the property that holds the entity id.
        /// </summary>
        public PropertyDefinition GetIdPropertyDefinition()
        {
            var idMeta = Meta.IdProperty;
            if (idMeta == null)
                throw new InvalidOperationException($"{this} has no id property!");
            return _properties.First(p => p.Meta == idMeta);
        }

        protected override IProductComponentProxy ActivateNonScriptedProxyInstanceImpl(ComponentHandle handle)
        {
            return (IProductComponentProxy)Activator.CreateInstance(Meta.InstanceClrType, handle);
        }

        object IDuplicatable.Duplicate(DuplicationContext ctx)
        {
            return Duplicate(ctx);
        }

        /// <summary>
        /// A new definition of the same class (of the context's library, when it has one) with
        /// duplicates of the property values.
        /// </summary>
        public virtual ProductComponentDefinition Duplicate(DuplicationContext ctx)
        {
            var meta = (ComplexComponentMeta)Meta;
            if (ctx.Library != null && meta.Library != ctx.Library)
                meta = (ComplexComponentMeta)ctx.Library.GetClassMeta(Meta.DefinitionClrType);
            var clone = (ProductComponentDefinition)ctx.CreateDefinition(meta);
            ctx.StoreClone(this, clone);
            if (OwnerProperty != null)
                clone.AssignToProperty(ctx.TryFindClone<PropertyDefinition>(OwnerProperty));
            Meta.DuplicateDefinition(ctx, this, clone);
            if (ctx.Settings.GetOrCreate<DefinitionDuplicationSettings>().DuplicateEntityQualifiedPathValues)
                clone.ARQPCalculated = ARQPCalculated;
            return clone;
        }

        /// <summary>
        /// Calculates the paths of all sub entries again, even when they are calculated.
        /// </summary>
        public void ForceCalculateEntityQualifiedPathForEachSubentry()
        {
            CalculateARQPForEachSubentry();
        }
    }
}
