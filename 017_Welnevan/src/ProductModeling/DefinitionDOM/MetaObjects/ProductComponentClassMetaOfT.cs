/*
 * Connects the untyped ProductComponentClassMeta API to one component class's three CLR forms:
 * definition (TDefinition), product (TProduct) and parameters (TParameters). Each sealed override
 * casts its object arguments to these types and forwards them to a protected virtual Impl hook,
 * which does nothing by default, so a subclass overrides only the conversions it needs. Several
 * overrides add shared work around the hook. They copy ids between definitions, products and
 * stubs, store created products in the root creation context, and resolve definitions by id
 * through IRepository<TDefinition>. Non-root types pass repository access up to their aggregate
 * root meta. Property definitions are built by handing a PropertyBuilderContext to
 * InitPropertyDefinitionsImpl and collecting its result.
 */
using System;
using Welnevan.Utils;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
public abstract class ProductComponentClassMeta<TDefinition, TProduct, TParameters> :
    ProductComponentClassMeta where TDefinition : ProductComponentDefinition
{
    /// <summary>
    /// Convenience constructor that takes the three CLR types from the generic arguments.
    /// </summary>
    protected ProductComponentClassMeta(ClassTraits enabledTraits )
        : this(typeof(TProduct), typeof(TDefinition), typeof(TParameters), enabledTraits) 
    { }

    protected ProductComponentClassMeta(
        Type productType, Type definitionType, Type parametersType, ClassTraits traits)
        : base(productType, definitionType, parametersType, traits)
    { }

    #region Repository querying

    public override sealed IAnyRepository GetRepository()
    {
        // Aggregate root base types use their own repository, subtypes of a root defer to
        // RootMeta, and any other type reaches the exception below.
        if (IsAggregateRootBaseType)
        {
            return Services.GetInstance<IRepository<TDefinition>>().ToAnyRepository();
        }
        else
        {
            var arMeta = this.RootMeta;
            if (this.IsAggregateRootOrSubtype && arMeta != null)
            { return arMeta.GetRepository(); }
        }

        throw new InvalidOperationException(
            $"Can't get repository for {this}! Not an aggregate root type!");
    }

    #endregion Repository querying
    #region Product/Parameter conversion and instance creation

    internal override sealed object Product2Parameters(object product, IProductContext ctx = null)
    {
        var typedProduct    = (TProduct)product;
        // A new parameters object is created on each call and filled by the hook.
        var typedParameters = FastActivator.CreateInstance<TParameters>();

        Product2ParametersImpl(typedProduct, typedParameters, ctx);
        return typedParameters;
    }

    public override sealed void Product2Parameters(
        object product, object parameters, ProductCreationContext ctx)
    {
        // Fills a parameters object supplied by the caller instead of creating one.
        Product2ParametersImpl((TProduct)product, (TParameters)parameters, ctx);
    }

    internal override sealed void Parameters2Product(
        object parameters, object product, ProductCreationContext ctx)
    {
        var typedProduct    = (TProduct)product;
        var typedParameters = (TParameters)parameters;

        Parameters2ProductImpl(typedParameters, typedProduct, ctx);
    }

    #endregion Product/Parameter conversion
    #region Definition object conversion, instance creation

    public override sealed ProductComponentDefinition TryLookupDefinitionObject(
        EntityId id, IProductContext parentContext)
    {
        // Root base types query the repository directly; any other type finds its aggregate root
        // base meta and repeats the lookup there, throwing if there is none.
        if (this.IsAggregateRootBaseType)
        {
            var repo = Services.GetInstance<IRepository<TDefinition>>();
            var def = repo.TryGetSingle(id, parentContext);
            return def;
        }
        else
        {
            var arMeta = this.TryFindAggregateRootBaseMeta();
            if (arMeta == null)
                throw new InvalidOperationException(
                    $"ProductComponentClassMeta.TryLookupDefinitionObject() is invalid for {DefinitionClrType}: cannot find an aggregate root base type!");

            return arMeta.TryLookupDefinitionObject(id, parentContext);
        }
    }

    #endregion Definition object conversion, instance creation

    internal override sealed void CollectAttachedMetaObjects(AttachedMetaObjectCollector collector)
    {
        base.CollectAttachedMetaObjects(collector);
        
        // Each component class also contributes a list class meta for lists of its items.
        var classMeta = new ProductComponentListClassMeta<TDefinition, TProduct, TParameters>(this);
        collector.Add(classMeta);
    }

    #region New PropertyDefinition instances

    protected internal override sealed PropertyDefinition[] CreatePropertyDefinitions(
        ProductComponentDefinition definition)
    {
        // Property metas called from InitPropertyDefinitionsImpl append to this builder through
        // CreatePropertyDefinition, and Result returns them in call order.
        var builderCtx = new PropertyBuilderContext(definition);
        InitPropertyDefinitionsImpl(builderCtx, (TDefinition)definition);
        return builderCtx.Result;
    }

    #endregion New PropertyDefinition instances
    #region Various conversion and initialization

    public override sealed bool IsConvertibleToDefinitionObject(object source)
    {
        // Accepts definitions, products, ids and id display strings, which are the same cases
        // Convert2DefinitionObject resolves.
        return source is TDefinition
               || source is TProduct
               || source is EntityId
               || (source is string && Data.EntityId.IsDisplayNameStringOfId((string)source));
    }

    public override sealed bool IsConvertibleToEntityReference(object source)
    {
        // Null and EntityId are accepted; any other source needs an id: a definition with a
        // non-null Id, a string EntityId.IsConvertible accepts, or a product with an id. E.g. a
        // definition whose Id is null gives false.
        if (source != null && !(source is EntityId)
            && (source as TDefinition)?.Id == null
            && !(source is string && EntityId.IsConvertible((string)source))
            && !(source is TProduct && ProxyTools.GetId(source) != null)
        )
            return false;
        return true;
    }

    public override sealed ValueDefImplementation CreateStaticValueDefImplementation(
        DefinitionSubEntry ownerProperty, object source, IProductContext ctx)
    {
        TDefinition definitionObject = null;
        var id = source as EntityId;
        // Falls back to the class's Library context when no context is given.
        ctx = ctx ?? Library;

        // Sources that trigger default initialization, and the null id, get a newly created
        // definition; all other sources go through conversion, which throws on failure.
        if (this.ObjectTriggersDefaultInitialization(source) || (id != null && id.IsNullId))
        {
            definitionObject = CreationExtensions.CreateDefinition<TDefinition>(ctx, ownerProperty, CreationActivities.CreateDefinition);
        }
        else
        {
            definitionObject = (TDefinition)this.Convert2DefinitionObject(source, ownerProperty, ctx);
        }

        return new ComplexValueDefImplementation<TDefinition>(ownerProperty, definitionObject);
    }

    public override sealed object CreateDefaultDefinitionObject(
        DefinitionSubEntry ownerEntry = null, bool uninitialized = false)
    {
        // With uninitialized set, the _7_InitProductDefaults activity is left out, so product
        // defaults are not applied.
        return CreationExtensions.CreateDefinition<TDefinition>(
            Library, 
            ownerEntry, 
            uninitialized
                ? CreationActivities.CreateDefinition
                : CreationActivities.CreateDefinition | CreationActivities._7_InitProductDefaults
        );
    }

    public override sealed object Convert2DefinitionObject(
        object source, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null)
    {
        // Tries, in order: the definition itself, a product converted by its own runtime meta,
        // then an id or id display string looked up in the repository; anything else throws.
        var definitionObject = source as TDefinition;

        if (definitionObject == null && InstanceClrType.IsInstanceOfType(source))
        {
            // Looks up the meta of the product's runtime type so that a subclass's own
            // Product2Definition does the conversion.
            var subMeta = (ProductComponentClassMeta)this.GetSubclassMetaFor(source);

            definitionObject = (TDefinition)subMeta.Product2Definition(source, ownerEntry, null);
        }
        
        if (definitionObject != null)
        {
            return definitionObject;
        }


        string stringId = source as string;
        EntityId entityId = source as EntityId;
        // A string is parsed only if it is an id display string; other strings fall through to the
        // final exception.
        if (stringId != null && EntityId.IsDisplayNameStringOfId(stringId))
            entityId = EntityId.FromDisplayString(stringId);

        if (entityId != null)
        {
            var repo = Services.GetInstance<IRepository<TDefinition>>();
            if (repo == null)
                throw new Exception(
                    $"Could not find repository implementation for {typeof(IRepository<TDefinition>).GetFriendlyName()}!");

            // The lookup passes a null context, and a missing entity throws here instead of
            // returning null.
            definitionObject = repo.TryGetSingle(entityId, null);
            if (definitionObject == null)
                throw new Exception(
                    $"Could not find {DefinitionClrType.Name} instance with id {entityId}!");
        }

        if (definitionObject == null)
        {
            throw new Exception(
                $"ProductComponentClassMeta: Failed to convert {source} to a {typeof(TDefinition)} instance!");
        }

        return definitionObject;
    }

    #endregion Various conversion and initialization
    #region Product to Definition

    protected internal override sealed void Product2DefinitionImpl(
        ComplexComponentDefinition definition, object product, bool overrideDefaults = true, IProductContext ctx = null)
    {
        Product2DefinitionImpl((TDefinition)definition, (TProduct)product, overrideDefaults, ctx);

        // After the hook runs, a non-empty string id read from the product replaces the
        // definition's Id; a missing, empty or non-string id leaves it unchanged.
        var idStr = this.IdProperty?.GetValueInProduct(product) as string;
        if (!string.IsNullOrEmpty(idStr))
            ((ProductComponentDefinition)definition).Id = (EntityId)idStr;
    }

    internal override sealed void InitDefinitionDefaults(ComplexComponentDefinition definition)
    {
        InitDefinitionDefaultsImpl((TDefinition)definition);
    }

    #endregion Product to Definition

    #region Definition to Product

    internal override sealed void Definition2Product(
        ComplexComponentDefinition definition, object product, ProductCreationContext ctx
    )
    {
        var typedDefinition = (TDefinition)definition;
        Definition2ProductImpl(typedDefinition, (TProduct)product, ctx);

        var id = typedDefinition.Id;
        // With both an id property and a definition id, the product is stored as a sub-entity
        // under that id and gets id.Value written back; otherwise it is stored as a non-entity
        // subproduct.
        if (IdProperty != null && id != null)
        {
            ctx.Root.StoreSubEntity(product, id);
            IdProperty.SetValueInProduct(product, id.Value);
        }
        else
        {
            ctx.Root.StoreNonEntitySubproduct(product);
        }
    }

    #endregion Definition to Product

    public override sealed void MapDefinition<TContext, TNode>(TContext ctx, object source, TNode node)
    {
        ctx.Map((TDefinition)source, node);
    }

    public override sealed void UnmapDefinition<TContext, TNode>(TContext ctx, TNode node, object definition)
    {
        ctx.Map(node, (TDefinition)definition);
    }

    internal override sealed ClassMeta FindBaseClassMeta()
    {
        var baseType = DefinitionClrType.BaseType;
        // A definition that derives directly from ProductComponentDefinition has no base class
        // meta.
        if (baseType == typeof(ProductComponentDefinition))
            return null;

        return Registry.GetClassMeta(baseType);
    }

    public override sealed void DuplicateDefinition(
        DuplicationContext ctx, ProductComponentDefinition source, ProductComponentDefinition clone,
        Predicate<PropertyDefinition> sourcePropertyFilter = null,
        Predicate<PropertyDefinition> destPropertyFilter = null)
    {
        // Null filters become accept-all predicates so the impl can call them without checks.
        sourcePropertyFilter = sourcePropertyFilter ?? (pd => true);
        destPropertyFilter = destPropertyFilter ?? (pd => true);

        DuplicateDefinitionImpl(
            ctx, (TDefinition)source, (TDefinition)clone, sourcePropertyFilter, destPropertyFilter);
    }

    protected internal virtual void DuplicateDefinitionImpl(
        DuplicationContext ctx, TDefinition source, TDefinition clone,
        Predicate<PropertyDefinition> sourcePropertyFilter, Predicate<PropertyDefinition> destPropertyFilter)
    {
        // The settings are created with defaults if the context has none yet.
        var settings = ctx.Settings.GetOrCreate<DefinitionDuplicationSettings>();
        // The clone's id is produced by ctx.Duplicate rather than copied directly.
        clone.Id = ctx.Duplicate(source.Id);

        // Source and clone properties are paired by index, so both definitions must share this
        // class's property order.
        for (int i = 0; i < this._properties.Count; ++i)
        {
            var sourceProperty = source.Properties[i];
            var cloneProperty = clone.Properties[i];
            
            // Every pair is recorded in the context, even when a filter skips copying its value.
            ctx.StoreClone(sourceProperty, cloneProperty);
            if (sourcePropertyFilter(sourceProperty) && destPropertyFilter(cloneProperty))
            {
                var value = ctx.Duplicate(sourceProperty.Implementation.SourceObject);
                // The duplicated value is set together with the source's value option, so e.g. a
                // Reference value stays a reference in the clone.
                cloneProperty.SwitchValueOptionAndSet(sourceProperty.CurrentValueOption, value, ctx);

                if (settings.DuplicateEntityQualifiedPathValues)
                {
                   cloneProperty.AggregateRootQualifiedPath = sourceProperty.AggregateRootQualifiedPath;
                }
            }
        }

        if (settings.DuplicateEntityQualifiedPathValues)
        {
            clone.ARQPCalculated = source.ARQPCalculated;
        }
    }

    public override sealed ClassMeta GetSubclassMetaFor(object source)
    {
        // Definitions and products resolve to the meta of their exact runtime type; other sources
        // use the base lookup.
        if (source is TDefinition || source is TProduct)
        {
            return Registry.GetClassMeta(source.GetType());
        }

        return base.GetSubclassMetaFor(source);
    }

    internal override sealed ProductCreationContext CreateProductContext(
        CreationActivities activitiesToPerform, IProductContext parentContext = null, object parameters = null)
    {
        // The context is generic over this class's three types, and later casts of ctx.Product and
        // ctx.Definition rely on that.
        return new ProductCreationContext<TDefinition, TProduct, TParameters>(
            this, activitiesToPerform, parentContext, (TParameters)parameters);
    }

    internal override sealed void CallAllConstructMethods(ProductCreationContext ctx)
    {
        CallAllConstructMethodsImpl((TProduct) ctx.Product, (TDefinition) ctx.Definition, ctx);
    }

    internal override sealed void CallAllInitDefaultsMethods(ProductCreationContext ctx)
    {
        CallAllInitDefaultsMethodsImpl((TProduct) ctx.Product, (TDefinition) ctx.Definition, ctx);
    }

    protected internal override sealed void DuplicateProductInto(object source, object clone, DuplicationContext ctx)
    {
        DuplicateProductImpl((TProduct)source, (TProduct)clone, ctx);
    }

    internal override sealed void CallAllProductExecutors(ProductCreationContext ctx)
    {
        CallAllProductExecutorsImpl((TProduct) ctx.Product, ctx);
    }

    #region Equivalence checks and hash codes

    public override sealed bool EqualProductInstances(object a, object b)
    {
        // Two nulls are equal and one null is unequal; otherwise the unproxied runtime types must
        // match before the ids are compared.
        if (a==null && b == null) { return true; }
        if (a!=null && b == null || a == null) { return false; }

        var realAType = ProxyTools.Unproxy(a.GetType());
        var realBType = ProxyTools.Unproxy(b.GetType());
        if (realAType != realBType) { return false; }
        // now it's gonna get greasy...
        var aId = ProxyTools.GetId(a);
        var bId = ProxyTools.GetId(b);
        return aId == bId;
    }

    public override sealed int GetProductInstanceHashCode(object product)
    {
        Expect.ShouldNotBeNull(product, "");
        // Hashing starts from the unproxied type, so a proxy hashes like its real type; a present
        // id is mixed in, e.g. type hash 7 and id hash 3 give 7*31+3 = 220.
        int result  = ProxyTools.Unproxy(product.GetType()).GetHashCode();
        var id = ProxyTools.TryGetId(product);
        if (id != null) { result = result * 31 + id.GetHashCode(); }

        return result;
    }   

    #endregion Equivalence checks and hash codes
    #region Entity Stub support

    internal override sealed EntityStub Product2Stub(object product)
    {
        // The stub's id is taken from the product before the hook fills in the rest.
        var stub = this.CreateEmptyStub();

        stub.Id = ProxyTools.GetId(product);
        Product2StubImpl((TProduct)product, stub);
        
        return stub;
    }

    internal override sealed void Definition2Stub(ComplexComponentDefinition definition, EntityStub stub)
    {
        // The name comes from the definition's own meta, which can be a subclass meta rather than
        // this one.
        stub.ProductClassSimpleName = definition.Meta.SimpleName;
        Definition2StubImpl((TDefinition)definition, stub);
    }

    internal override sealed void Stub2Definition(EntityStub stub, ComplexComponentDefinition definition)
    {
        var typedDefinition = (TDefinition)definition;
        typedDefinition.Id = stub.Id;
        // When the class has an id property and the stub id is neither null nor EntityId.NullId,
        // the id property definition is set as well as Id.
        if (IdProperty != null && stub.Id != null && stub.Id != EntityId.NullId)
            ((ProductComponentDefinition)definition).GetIdPropertyDefinition().Set(
                stub.Id, null);

        Stub2DefinitionImpl(stub, typedDefinition);
    }

    #endregion Entity Stub support
    #region Custom Impl members

    protected virtual void DuplicateProductImpl(TProduct source, TProduct clone, DuplicationContext ctx)
    { }

    protected virtual void Product2StubImpl(TProduct product, EntityStub stub)
    { }

    /// <summary>
    /// The default copies the definition's Id; an override that skips base must set it itself.
    /// </summary>
    protected virtual void Definition2StubImpl(TDefinition definition, EntityStub stub)
    { stub.Id = definition.Id; }

    protected virtual void Stub2DefinitionImpl(EntityStub stub, TDefinition definition)
    { }

    protected virtual void InitPropertyDefinitionsImpl(PropertyBuilderContext builder, TDefinition definition)
    { }

    protected virtual void InitDefinitionDefaultsImpl(TDefinition definition)
    { }

    protected virtual void Definition2ProductImpl(TDefinition definition, TProduct product, IProductContext ctx)
    { }

    protected virtual void Parameters2ProductImpl(TParameters parameters, TProduct product, IProductContext ctx)
    { }

    protected virtual void Product2ParametersImpl(TProduct product, TParameters parameters, IProductContext ctx)
    { }

    protected virtual void CallAllConstructMethodsImpl(TProduct product, TDefinition definition, ProductCreationContext ctx)
    { }

    protected virtual void Product2DefinitionImpl(TDefinition definition, TProduct product, bool overrideDefaults, IProductContext ctx)
    { }

    protected virtual void CallAllInitDefaultsMethodsImpl(
        TProduct originalProduct, TDefinition definition, ProductCreationContext ctx)
    {}

    protected virtual void CallAllProductExecutorsImpl(TProduct product, ProductCreationContext ctx)
    {}


    #endregion Custom Impl members
}

} // namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
