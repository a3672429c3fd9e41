/*
 * Describes one property of a product component class at the meta level: its name, CLR value type,
 * flags, allowed value options, and untyped get/set access into a product object. The base class
 * is set up late. OnRegistrationClosing calls DoInit, which resolves the value's class meta from
 * the registry and copies its value options, and members that read ValueClassMeta or
 * AvailableValueOptions depend on that having run. Generic subclasses narrow the untyped object
 * members to typed overloads by casting. They also choose the type that keys the class-meta lookup
 * and the ValueDefImplementation that wraps a default value. The complex and list metas convert
 * product-form defaults to definition form first, while the two parameter metas only set
 * IsParameter.
 */
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
public abstract class PropertyMeta
{
    /// <summary>
    /// CLR type given by the subclass constructor; DoInit uses it as the registry key for
    /// ValueClassMeta unless KeyTypeForMeta is overridden.
    /// </summary>
    private readonly Type _valueClrType;

    protected PropertyMeta(string name, Type valueClrType)
    {
        Name = name;
        _valueClrType = valueClrType;
        // ParameterMeta and ComplexParameterMeta switch this to true in their own constructors.
        IsParameter = false;
    }

    protected internal abstract ValueDefImplementation CreateDefaultValueDefImplementation(
        PropertyDefinition propertyDefinition, object sourceObject);
    public abstract object GetValueInProduct(object ownerProduct);
    public abstract void SetValueInProduct(object ownerProduct, object value);
    
    /// <summary>
    /// Registry, OwnerClassMeta, ValueClassMeta and AvailableValueOptions stay null until DoInit
    /// runs.
    /// </summary>
    public MetaObjectRegistry Registry { get; private set; }
    public ProductComponentClassMeta OwnerClassMeta { get; private set; }
    public ClassMeta ValueClassMeta { get; private set; }
    public string Name { get; }
    public ValueOption[] AvailableValueOptions { get; private set; }
    public bool IsParameter { get; protected set; }
    public bool IsSyncId { get; protected set; }
    public bool IsDisplayName { get; protected set; }
    public bool IsHidden { get; protected set; }
    public bool IsRequired { get; protected set; }
    public bool IsScript { get; protected set; }
    /// <summary>
    /// Key for the class-meta lookup in DoInit; the complex and list subclasses return a definition
    /// type here instead of the value's CLR type.
    /// </summary>
    protected virtual Type KeyTypeForMeta { get { return _valueClrType; } }

    /// <summary>
    /// A property that is populated during the construct phase.
    /// </summary>
    /// <remarks>
    /// This is a hint to a user and a parent configuration that this property must not be
    /// set explicitly.
    /// </remarks>
    public bool IsConstructedProperty { get; protected set; }

    #region Initialization

    internal void DoInit(MetaObjectRegistry registry, ProductComponentClassMeta ownerClassMeta)
    {
        Registry = registry;
        OwnerClassMeta = ownerClassMeta;

        // Registry must be assigned first, and ValueClassMeta must be set before the next line
        // because overrides of InitAvailableValueOptions may read it.
        ValueClassMeta = Registry.GetClassMeta(KeyTypeForMeta);
        // ToArray materializes the options once, so later reads do not re-run an override's
        // enumeration.
        AvailableValueOptions = this.InitAvailableValueOptions().ToArray();
    }

    protected virtual IEnumerable<ValueOption> InitAvailableValueOptions()
    {
        return ValueClassMeta.AvailableValueOptions;
    }

    #endregion Initialization

    /// <summary>
    /// Seed for a property's initial default value; null here, while ComplexPropertyMeta may return
    /// the null id for reference-capable values.
    /// </summary>
    internal virtual object CreateInitialDefaultValueSourceObject()
    {
        return null;
    }

    /// <summary>
    /// Gets the (currently) first of the <see cref="AvailableValueOptions"/> as the
    /// default value option.
    /// </summary>
    public ValueOption GetDefaultValueOption()
    {
        // First() throws if the option array is empty, so every initialized property needs at
        // least one option.
        return AvailableValueOptions.First();
    }

    #region Triplets

    public override string ToString()
    {
        // Reads OwnerClassMeta, so it needs DoInit to have run; e.g. owner SimpleName Car and Name
        // Color give π[Car.Color].
        return $"π[{OwnerClassMeta.SimpleName}.{Name}]";
    }

    /// <summary>
    /// DoInit comes first because ValueClassMeta is only resolved there and is needed by the next
    /// call.
    /// </summary>
    public void OnRegistrationClosing(MetaObjectRegistry registry, ProductComponentClassMeta classMeta)
    {
        DoInit(registry, classMeta);
        ValueClassMeta.OnRegistrationsClosing();
    }

    #endregion Triplets

    #region Custom Selector members

    protected virtual Boolean HasCustomEntitySource => false;
    protected virtual String CustomEntitySourceEnumerator => null;

    /// <summary>
    /// Internal pass-throughs expose the protected custom-selector hooks to other types in the
    /// assembly.
    /// </summary>
    internal bool Internal_HasCustomEntitySource => HasCustomEntitySource;
    internal string Internal_CustomEntitySourceEnumerator => CustomEntitySourceEnumerator;

    #endregion Custom Selector members

    public bool HasOnlyOneAvailablaValueOption(ValueOption valueOption)
    {
        // True only for exactly one option equal to the argument; e.g. [Static] with Static gives
        // true, [Static, Reference] gives false.
        return AvailableValueOptions.Length == 1 && AvailableValueOptions[0] == valueOption;
    }

    /// <summary>
    /// PropertyMeta&lt;TValue,TOwnerProduct&gt; seals an override of this that casts the context's
    /// product and forwards to a typed hook.
    /// </summary>
    internal virtual object ExecuteCustomSourceEntitySelector(ProductCreationContext ctx, EntityId id)
    {
        throw new NotImplementedException();
    }

    internal virtual IEnumerable<EntityStub> GetCustomSourceChoices(object ownerProduct)
    {
        throw new NotImplementedException();
    }
}

public abstract class PropertyMetaBase<TOwnerProduct> : PropertyMeta
{
    protected PropertyMetaBase(string name, Type valueClrType) : base(name, valueClrType)
    {
        // Properties whose CLR type reports IsValueType start out required; reference-typed ones
        // start optional.
        IsRequired = valueClrType.IsValueType;
    }

    #region Value Access

    public virtual object GetValueInProduct(TOwnerProduct ownerProduct)
    {
        // Returns null unless a subclass overrides it to read the value from the product.
        return null;
    }

    public sealed override object GetValueInProduct(object ownerProduct)
    {
        // The untyped overload is sealed so all reads go through the typed one; the cast throws
        // for an owner of another type.
        return GetValueInProduct((TOwnerProduct) ownerProduct);
    }

    #endregion Value Access
}

public abstract class PropertyMeta<TValue, TOwnerProduct> : PropertyMetaBase<TOwnerProduct>
{
    protected PropertyMeta(string name) : base(name, typeof(TValue))
    {}

    #region SetValueInProduct Methods
    
    /// <summary>
    /// Does nothing unless a subclass overrides it to write into the product.
    /// </summary>
    public virtual void SetValueInProduct(TOwnerProduct product, TValue value)
    {
    }

    public sealed override void SetValueInProduct(object ownerProduct, object value)
    {
        // The value is first run through the value class meta's conversion to TValue, so a value
        // of another type can be set when that conversion supports it; the cast below then needs
        // the result to be a TValue.
        var convertedValue = ValueClassMeta.TryConvertTo(value, typeof(TValue), null);
        SetValueInProduct((TOwnerProduct)ownerProduct, (TValue)convertedValue);
    }
    #endregion SetValueInProduct Methods

    #region PropertyDefinition Creation and Initialization

    protected virtual PropertyDefinition<TValue> ActivatePropertyDefinitionInstance(
            ProductComponentDefinition owner)
    {
        return new PropertyDefinition<TValue>(owner, this);
    }

    /// <summary>
    /// Should only be called inside (<see cref="ProductComponentClassMeta{TDefinition,TProduct,TParameters}.InitPropertyDefinitionsImpl(PropertyBuilderContext,TDefinition)"/>.
    /// </summary>
    public PropertyDefinition<TValue> CreatePropertyDefinition(PropertyBuilderContext builder)
    {
        // Overridable factory picks the concrete definition class, e.g. ComplexPropertyDefinition
        // for complex properties.
        var propDef = ActivatePropertyDefinitionInstance(builder.Definition);

        // If the new definition already holds a complex component definition as its value, that
        // child is linked back to this property definition.
        if (propDef.Implementation?.SourceObject is ComplexComponentDefinition)
            ((ComplexComponentDefinition) propDef.Implementation.SourceObject).AssignToProperty(propDef);

        // The order of calls here becomes the order of PropertyBuilderContext.Result.
        builder.AddPropertyDefinition(propDef);

        return propDef;
    }
    
    /// <summary>
    /// ...and internally, this is where we arrive again.
    /// </summary>
    protected internal override ValueDefImplementation CreateDefaultValueDefImplementation(
        PropertyDefinition propertyDefinition, object sourceObject)
    {
        // convert initial values to their own type, e.g. decimal
        // (to preclude erroneously treating them as complex values)
        sourceObject = this.ValueClassMeta.TryConvertTo(
            sourceObject, this.ValueClassMeta.InstanceClrType, propertyDefinition);
        
        return new BasicDefaultValueDefImplementation(propertyDefinition, sourceObject);
    }

    #endregion PropertyDefinition Creation and Initialization
    #region Custom Entity Selector support

    internal sealed override object ExecuteCustomSourceEntitySelector(
        ProductCreationContext ctx, EntityId id)
    {
        // The owner product comes from ctx.Product, which must be a TOwnerProduct for the cast to
        // succeed.
        return ExecuteCustomSourceEntitySelectorImpl(ctx, (TOwnerProduct)ctx.Product, id);
    }

    internal sealed override IEnumerable<EntityStub> GetCustomSourceChoices(object ownerProduct)
    {
        // The context is null when the product has no component handle, and the typed hook
        // receives it as it is.
        ProductCreationContext ownerCtx = ProxyTools.TryGetComponentHandle(ownerProduct)?.CreatorContext;
        return EnumerateCustomSourceChoicesImpl((TOwnerProduct) ownerProduct, ownerCtx);
    }

    protected virtual TValue ExecuteCustomSourceEntitySelectorImpl(
        ProductCreationContext ctx, TOwnerProduct ownerProduct, EntityId id)
    { throw new NotImplementedException(); }

    protected virtual IEnumerable<EntityStub> EnumerateCustomSourceChoicesImpl(
        TOwnerProduct ownerProduct, ProductCreationContext ctx)
    { throw new NotImplementedException(); }

    #endregion Custom Entity Selector support
}

/// <summary>
/// Property whose value is a product component; its class meta is keyed by the definition type
/// TDefinition, and defaults are held in definition form.
/// </summary>
public abstract class ComplexPropertyMeta<TDefinition, TValueProduct, TOwnerProduct> : 
    PropertyMeta<TValueProduct, TOwnerProduct> where TDefinition : ProductComponentDefinition
{
    protected override Type KeyTypeForMeta => typeof(TDefinition);
    /// <summary>
    /// Computed once per instance; it keeps localizable string values from defaulting to the null
    /// id.
    /// </summary>
    private readonly bool _isLocalizableString = typeof(TValueProduct).IsAssignableTo<ILocalizableString>();

    protected ComplexPropertyMeta(string name) : base(name)
    {}

    #region Entries/ValueOptions/Clr-Types
    protected override PropertyDefinition<TValueProduct> ActivatePropertyDefinitionInstance(
            ProductComponentDefinition owner)
    {
        return new ComplexPropertyDefinition<TValueProduct>(owner, this);
    }

    /// <summary>
    /// ...and internally, this is where we arrive again.
    /// </summary>
    protected internal sealed override ValueDefImplementation CreateDefaultValueDefImplementation(
        PropertyDefinition propertyDefinition, object sourceObject)
    {
        // convert initial product values to their definition form to prevent errors in
        // DefaultValueDefImplementationForComplexProductComponent.SetValueImpl()
        if (sourceObject is TValueProduct)
        {
            // Only product-form values are converted; definitions, ids and null pass through
            // unchanged.
            sourceObject = this.ValueClassMeta.Convert2DefinitionObject(
                sourceObject, propertyDefinition);
        }
        
        return new DefaultValueDefImplementationForComplexProductComponent(propertyDefinition, sourceObject);
    }

    internal override object CreateInitialDefaultValueSourceObject()
    {
        // Static takes precedence: with Static available the default is null, with only Reference
        // on a non-localizable value it is EntityId.NullId, and otherwise the base returns null.
        if (AvailableValueOptions.Contains(ValueOption.Static))
        {
            return null;
        }
        else if (AvailableValueOptions.Contains(ValueOption.Reference) && ! _isLocalizableString)
        {
            return EntityId.NullId;
        }

        return base.CreateInitialDefaultValueSourceObject();
    }

    #endregion Entries/ValueOptions/Clr-Types
}

/// <summary>
/// Property holding a list of item products; its class meta is keyed by
/// ListDefinition&lt;TItemProduct&gt;.
/// </summary>
public abstract class ProductComponentListPropertyMeta<TItemProduct, TOwnerProduct> : 
    PropertyMeta<IList<TItemProduct>, TOwnerProduct>, IListPropertyMeta
{
    protected override Type KeyTypeForMeta => typeof(ListDefinition<TItemProduct>);

    /// <summary>
    /// Hides the base property with a cast that requires the registry to have resolved the list key
    /// to a ListClassMeta.
    /// </summary>
    public new ListClassMeta ValueClassMeta => (ListClassMeta)base.ValueClassMeta;

    public virtual ValueOption ItemValueOption => ValueClassMeta.ItemValueOption;

    /// <summary>
    /// Maps a list item's source to a reference: null becomes EntityId.NullId, an EntityId is used
    /// directly, any other object gets its id from ProxyTools, and a source with no id throws.
    /// </summary>
    public ValueDefImplementation CreateReferenceValueDefImplementation(ListDefinitionItem item, object source)
    {
        if (source == null)
        {
            return new ReferenceValueDefImplementation(item, EntityId.NullId);
        }

        var eId = source as EntityId ?? ProxyTools.TryGetId(source);
        if (eId == null)
            throw new InvalidOperationException(
                $"Can not convert {source} to EntityId!");

        return new ReferenceValueDefImplementation(item, eId);
    }

   
    protected ProductComponentListPropertyMeta(string name) : base(name)
    {
    }
    
    protected internal sealed override ValueDefImplementation CreateDefaultValueDefImplementation(
            PropertyDefinition propertyDefinition, object sourceObject)
    {
        // convert initial product values to their definition form to prevent errors
        if (sourceObject is IList<TItemProduct>)
        {
            // A product-form list is turned into its list definition before wrapping; other
            // sources are wrapped as they are.
            sourceObject = this.ValueClassMeta.Convert2DefinitionObject(
                sourceObject, propertyDefinition);
        }

        return new DefaultValueDefImplementationForComplexProductComponent(propertyDefinition, sourceObject);
    }
}

public abstract class ParameterMeta<TValue, TOwnerProduct> : PropertyMeta<TValue, TOwnerProduct>
{
    protected ParameterMeta(string name) : base(name)
    {
        // Only marks the property as a parameter; conversion and value handling are inherited
        // unchanged.
        this.IsParameter = true;
    }
}

public abstract class ComplexParameterMeta<TDefinition, TValueProduct, TOwnerProduct>
    : ComplexPropertyMeta<TDefinition, TValueProduct, TOwnerProduct>
    where TDefinition : ProductComponentDefinition
{
    protected ComplexParameterMeta(string name) : base(name)
    {
        this.IsParameter = true;
    }
}

} // namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
