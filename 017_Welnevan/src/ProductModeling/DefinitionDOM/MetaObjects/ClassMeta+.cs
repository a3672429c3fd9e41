/*
 * Gives bit-flag helpers for ClassTraits and an abstract base for metas of complex components,
 * which converts between live product objects, definitions, lightweight EntityStub records and
 * serialized key-value nodes. Public entry points such as UnmapStub, Definition2Stub,
 * Stub2Definition, DuplicateProduct and Product2Definition first create the target object and then
 * pass it to an abstract or virtual member that fills it in. Several virtual members throw
 * NotSupportedException or do nothing here, so a subclass must override the ones its callers
 * reach.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Welnevan.DebugUtils;
using Welnevan.ModelMapping.Data;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.Utils;
using Welnevan.ProductModeling.Utils;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public static class ClassTraitsExtensions
    {
        /// <summary>
        /// True only when every bit of flag is set in traits; with a zero flag it is always true.
        /// </summary>
        public static bool HasAll(this ClassTraits traits, ClassTraits flag)
        {
            return (traits & flag) == flag;
        }

        /// <summary>
        /// True when traits and flag share at least one bit; with a zero flag it is always false.
        /// </summary>
        public static bool HasAny(this ClassTraits traits, ClassTraits flag)
        {
            return (traits & flag) != 0;
        }

        /// <summary>
        /// Traits carrying both PrimitiveValue and ComplexValue are rejected with
        /// InvalidOperationException; every other combination passes silently.
        /// </summary>
        public static void Validate(this ClassTraits traits)
        {
            if (traits.HasAll(ClassTraits.PrimitiveValue | ClassTraits.ComplexValue))
                throw new InvalidOperationException("Not allowed: categories.HasAll(ClassCategory.PrimitiveValue | ClassCategory.ComplexValue)");
        }

        /// <summary>
        /// The options are sorted by the ValueOption enum's underlying values, so the priority
        /// follows the enum's declaration order, not the order of the Add calls. For example,
        /// Handwritten alone yields only Default; ComplexValue with all Entity bits and no
        /// Handwritten yields Default, Reference and Static in enum order; traits with none of
        /// ComplexValue, Handwritten or Entity yield only Static.
        /// </summary>
        public static IEnumerable<ValueOption> GetDefaultValueOptionsInOrderOfPriority(this ClassTraits traits)
        {
            var options = new List<ValueOption>();

            if (traits.HasAny(ClassTraits.ComplexValue | ClassTraits.Handwritten))
                options.Add(ValueOption.Default);

            if (!traits.HasAny(ClassTraits.Handwritten))
            {
                if (traits.HasAll(ClassTraits.Entity))
                    options.Add(ValueOption.Reference);
                options.Add(ValueOption.Static);
            }

            options.Sort();
            return options;
        }
    }

    public abstract class ComplexComponentMeta : ClassMeta
    {
        private Type _stubClrTypeLazy;
        public abstract void MapDefinition<TContext, TNode>(TContext ctx, object source, TNode node)
            where TContext : IKeyValueSerializerContext<TContext, TNode> where TNode : class;
        public abstract void UnmapDefinition<TContext, TNode>(TContext ctx, TNode node, object definition)
            where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class;

        internal abstract void Definition2Product(ComplexComponentDefinition definition, object product, ProductCreationContext ctx);

        internal abstract void InitDefinitionDefaults(ComplexComponentDefinition definition);
        internal abstract ProductCreationContext CreateProductContext(CreationActivities activitiesToPerform, IProductContext parentContext = null, object parameters = null);

        protected internal abstract void DuplicateProductInto(object source, object clone, DuplicationContext ctx);
        protected internal abstract void Product2DefinitionImpl(ComplexComponentDefinition definition, object product, bool overrideDefaults = true, IProductContext ctx = null);
        protected virtual void UnmapStubImpl<TContext, TNode>(TContext ctx, TNode node, EntityStub stub)
            where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class { }
        /// <summary>
        /// The empty stub comes from the overridable CreateEmptyStub and UnmapStubImpl fills it
        /// from the node; the base UnmapStubImpl is empty, so a subclass that does not override it
        /// gets back a blank stub.
        /// </summary>
        public EntityStub UnmapStub<TContext, TNode>(TContext ctx, TNode node)
            where TContext : IKeyValueDeserializerContext<TContext, TNode> where TNode : class
        {
            Expect.ArgShouldNotBeNull(ctx, nameof(ctx));
            Expect.ArgShouldNotBeNull(ctx, nameof(node));

            var stub = CreateEmptyStub();
            UnmapStubImpl(ctx, node, stub);
            return stub;
        }


        protected ComplexComponentMeta(Type instanceClrType, ClassTraits traits) : base(instanceClrType, traits) { }

        public override object CreateUninitializedProduct(ProductCreationContext ctx)
        {
            return ctx.CreateProxyImpl();
        }

        #region Stubs
        public virtual EntityStub CreateEmptyStub()
        {
            return new EntityStub();
        }
        public override Type StubClrType
        {
            get
            {
                // On first read the type is found by building one throwaway stub, so overriding
                // CreateEmptyStub also changes what StubClrType reports.
                if (_stubClrTypeLazy == null)
                    _stubClrTypeLazy = CreateEmptyStub().GetType();
                return _stubClrTypeLazy;
            }
        }
        internal virtual EntityStub Product2Stub(object product) => throw new NotSupportedException();

        /// <summary>
        /// Pairs CreateEmptyStub with the internal overload, which throws NotSupportedException
        /// unless a subclass overrides it.
        /// </summary>
        public EntityStub Definition2Stub(ComplexComponentDefinition definition)
        {
            var stub = CreateEmptyStub();
            Definition2Stub(definition, stub);
            return stub;
        }
        internal virtual void Definition2Stub(ComplexComponentDefinition definition, EntityStub stub) => throw new NotSupportedException();

        /// <summary>
        /// Starts from a fresh default definition object and copies the stub into it; the base
        /// internal overload does nothing, so without an override the default definition comes back
        /// unchanged.
        /// </summary>
        public ComplexComponentDefinition Stub2Definition(EntityStub stub)
        {
            var definition = (ComplexComponentDefinition)CreateDefaultDefinitionObject(null, false);
            Stub2Definition(stub, definition);
            return definition;
        }
        internal virtual void Stub2Definition(EntityStub stub, ComplexComponentDefinition definition) { }
        #endregion

        internal virtual IIconSourceResolverBase TryGetProductInstanceIconSourceResolver()
        {
            return null;
        }

        /// <summary>
        /// Conversions are tried in a fixed order: the instance type converter, then EntityId
        /// targets, then conversion through a definition object. The first non-null result wins,
        /// and null means no conversion applied.
        /// </summary>
        protected override object TryConvertToImpl(object source, Type destType, DefinitionSubEntry ownerEntry)
        {
            var convertedWithInstanceTypeConverter = TryConvertWithInstanceTypeConverter(source, destType);

            if (convertedWithInstanceTypeConverter != null)
                return convertedWithInstanceTypeConverter;

            if (destType == typeof(EntityId))
            {
                if (source is ICanBeEntity entity)
                    return entity.Id ?? EntityId.NullId;

                if (InstanceClrType.IsInstanceOfType(source))
                    return source.TryGetId() ?? EntityId.NullId;
            }

            // Both flags can be true at once: for destType object both hold, and the definition is
            // returned because toDefinition is checked first.
            var toDefinition = destType.IsAssignableFrom(DefinitionClrType);

            var toInstance = destType.IsAssignableFrom(InstanceClrType);

            // A null EntityId aimed at a product-compatible destType yields null instead of
            // building a definition.
            if (toInstance && source is EntityId entityId && entityId.IsNullId)
                return null;

            if ((toDefinition || toInstance)
                && IsConvertibleToDefinitionObject(source))
            {

                var compDef = (ProductComponentDefinition)Convert2DefinitionObject(source, ownerEntry);

                // When only the product type fits, the converted definition is turned into a new
                // product through Library.
                if (toDefinition)
                    return compDef;
                else
                    return Library.CreateProduct(compDef);
            }

            return null;
        }


        /// <summary>
        /// Null, a product whose definition's owner property currently uses the Default option, a
        /// null EntityId and the empty string all ask for default initialization; any other value
        /// does not.
        /// </summary>
        internal override bool ObjectTriggersDefaultInitialization(object obj)
        {
            if (obj == null)
                return true;

            var proxyHandle = obj.TryGetComponentHandle();
            var ownerProp = proxyHandle?.Definition.OwnerProperty;
            if (ownerProp != null && ownerProp.CurrentValueOption == ValueOption.Default)
                return true;

            if (obj is EntityId entityId && entityId.IsNullId)
                return true;

            if (obj is string s && s == "")
                return true;

            return false;
        }

        #region Product2Definition
        public virtual ILocalizableString GetDisplayName(object productInstance)
        {
            return new DefaultLocalizableString(productInstance.ToString());
        }

        internal virtual object Product2Parameters(object product, IProductContext ctx = null)
        {
            return IdentityParameters.Instance;
        }

        internal virtual void Parameters2Product(object parameters, object product, ProductCreationContext ctx) { }

        internal virtual void CallAllConstructMethods(ProductCreationContext ctx) { }

        internal virtual void CallAllInitDefaultsMethods(ProductCreationContext ctx) { }
        
        #endregion

        #region DuplicateProduct

        /// <summary>
        /// The context performs only the proxy-creation activity and carries the source's
        /// definition, so the clone starts as an uninitialized proxy built against that definition.
        /// DuplicateProductInto then copies the state across.
        /// </summary>
        public object DuplicateProduct(object source, DuplicationContext ctx)
        {
            var prodCtx = CreateProductContext(CreationActivities._2_CreateProductProxy);
            prodCtx.Definition = source.GetDefinition();
            var clone = CreateUninitializedProduct(prodCtx);
            DuplicateProductInto(source, clone, ctx);

            return clone;
        }
        #endregion

        #region Product2Definition
        /// <summary>
        /// A null product gives null without creating a definition; otherwise a definition is
        /// created through Library and filled with overrideDefaults left at true.
        /// </summary>
        public object Product2Definition(object product, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null)
        {
            if (product == null)
                return null;

            var definition = Library.CreateDefinition(this, ownerEntry, CreationActivities.CreateDefinition);
            Product2DefinitionImpl(definition, product, ctx: ctx);
            return definition;
        }

        internal virtual void CallAllProductExecutors(ProductCreationContext ctx) { }
        #endregion


        #region CrossDefinition stuff
        /// <summary>
        /// Re-points the proxy's handle at the entry's definition after a static value is set;
        /// non-proxy sources and proxies without a handle are left alone.
        /// </summary>
        internal override void HandleStaticValueSettingDone(object source, DefinitionSubEntry entry)
        {
            if (!(source is IProductComponentProxy proxy)) return;

            var definition = entry.GetSourceAs<ComplexComponentDefinition>();
            if (proxy.Handle != null)
                proxy.Handle.Definition = definition;
        }

        #endregion

        #region IEquatable<object>

        //to be implemented by generated code
        public virtual bool EqualProductInstances(object a, object b)
        {
            throw new NotSupportedException();
        }

        //to be implemented by generated code
        public virtual int GetProductInstanceHashCode(object product)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Produces text such as "(Foo 42)" from the friendly name of InstanceClrType and the
        /// product's id; with no id the space remains, giving "(Foo )".
        /// </summary>
        internal string GetInfoString(object product)
        {
            string id = " " + product.TryGetId()?.ToString();
            return $"({InstanceClrType.GetFriendlyName()}{id})";
        }
    }
}
