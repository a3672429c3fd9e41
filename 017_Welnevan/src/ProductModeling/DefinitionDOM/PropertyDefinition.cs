/*
 * Base for property entries inside a product component definition, passing its name, value meta,
 * value options, visibility, script flag, custom source handling and product value reads to its
 * PropertyMeta. Construction seeds the actual value meta, the default value source and the current
 * value option from that meta.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling.DefinitionDOM {
    public abstract class PropertyDefinition : DefinitionSubEntry {
        public override MetaObjectRegistry Registry => Meta.Registry;

        protected override string SafeDebugName => Meta.ToString();

        public string Name => Meta.Name;

        protected PropertyDefinition(ProductComponentDefinition owner, PropertyMeta meta) : base(owner) {
            // Must be assigned first, because DeclaredValueClassMeta and the following lines read
            // Meta.
            Meta = meta;
            ActualValueClassMeta = DeclaredValueClassMeta;
            // A default value source object exists only when the meta offers the Default option.
            if (Meta.AvailableValueOptions.Contains(ValueOption.Default)) DefaultValueSourceObject = Meta.CreateInitialDefaultValueSourceObject();
            CurrentValueOption = Meta.GetDefaultValueOption();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the owner is not a product component definition.
        /// </summary>
        public override ProductComponentDefinition OwnerProductComponent => (ProductComponentDefinition) Owner;

        public abstract void OnPropertyChanged(ProductComponentDefinition oldValue, ProductComponentDefinition newValue);
        public sealed override ClassMeta DeclaredValueClassMeta => Meta.ValueClassMeta;
        public PropertyMeta Meta { get; }
        public override IEnumerable<ValueOption> AvailableValueOptions => Meta.AvailableValueOptions;

        public override string ToString() {
            return $"{Meta} = {Implementation}";
        }

        protected override object ExecuteCustomSourceEntitySelector(ProductCreationContext ctx, EntityId id) {
            return Meta.ExecuteCustomSourceEntitySelector(ctx, id);
        }

        public override bool HasCustomSource => Meta.Internal_HasCustomEntitySource;

        public bool IsHidden => Meta.IsHidden;

        public override bool IsScript => Meta.IsScript;

        internal override void AssignEntryToSourceObject(object sourceObject) {
            //Note : Virtual reference properties arent of ComplexComponentDefinition type but still reference other instances which may or may not have the "invers" property assigned - they are not of interest here
            (sourceObject as ComplexComponentDefinition)?.AssignToProperty(this);
        }

        /// <summary>
        /// The property name is this entry's segment in the qualified path.
        /// </summary>
        internal override string IdentifierInEntityQualifiedPath => Name;

        public override string FriendlyName => Name;
        
        public void InitCustomSourceChoices(object ownerProduct) {
            if (!Meta.Internal_HasCustomEntitySource) throw new System.InvalidOperationException("InitCustomSourceChoices() invalid for " + this.SafeDebugName + "!");
            // Stores an array snapshot of the choices for the given owner product, which
            // RefreshCustomReferenceChoices finds through TryFindOwnerInProduct.
            _customReferenceChoices = Meta.GetCustomSourceChoices(ownerProduct).ToArray();
        }

        public override object GetValueInProduct(object product) => Meta.GetValueInProduct(product);
    }
}
