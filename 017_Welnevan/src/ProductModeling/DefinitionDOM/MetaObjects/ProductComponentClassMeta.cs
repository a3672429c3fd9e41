/*
 * Holds metadata for product component classes: the instance, definition and parameters CLR types,
 * plus the property metas that subclasses register. Setup runs in order. Properties are registered
 * first, then OnMetaInitialized picks the id and display-name properties from them, then
 * OnRegistrationsClosing runs once to notify each property and build Dependencies. Static helpers
 * copy properties between two definitions through their common base meta. It also builds display
 * names with fallbacks and looks up icon resolvers in the service registrations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Welnevan.ModelMapping;
using Welnevan.ModelMapping.Data;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.SafeOperations;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    public abstract class ProductComponentClassMeta : ComplexComponentMeta
    {
        /// <summary>
        /// Computed on the first read of AllReservedIds and reused after that, so later changes in
        /// GetAllReservedIds are not seen.
        /// </summary>
        private HashSet<EntityId> _allReservedIds;
        /// <summary>
        /// Lets OnRegistrationsClosing run its body at most once.
        /// </summary>
        private bool _onRegistrationClosingDone;
        public abstract void DuplicateDefinition(DuplicationContext ctx, ProductComponentDefinition source, ProductComponentDefinition clone, Predicate<PropertyDefinition> sourcePropertyFilter = null, Predicate<PropertyDefinition> destinationPropertyFilter = null);
        public abstract ProductComponentDefinition TryLookupDefinitionObject(EntityId id, IProductContext parentContext);
        public abstract void Product2Parameters(object product, object parameters, ProductCreationContext ctx);

        public PropertyMeta IdProperty { get; private set; }
        public PropertyMeta DisplayNameProperty { get; private set; }

        /// <summary>
        /// Registration order is the order Properties returns, so it decides which property wins in
        /// the FirstOrDefault lookups below.
        /// </summary>
        protected readonly List<PropertyMeta> _properties = new List<PropertyMeta>();
        public override IEnumerable<PropertyMeta> Properties { get { return _properties; } }

        public Type ParametersClrType { get; private set; }
        public override Type DefinitionClrType { get; }
        public bool HasCustomParameters { get; protected set; }
        public bool HasGeneratedStub { get; protected set; }
        public virtual bool NeedsProductForCreatingDefinition { get { return false; } }
        public virtual bool IsGuaranteedNotToReferOtherAggregateRoots
        {
            // Dependencies stays null until OnRegistrationsClosing has run, so reading this
            // earlier throws NullReferenceException.
            get { return !Dependencies.OwnAggregateReferences.Any(); }
        }

        internal ProductComponentDependencyInfo Dependencies { get; private set; }

        protected ProductComponentClassMeta(Type instanceClrType, Type definitionClrType, Type parametersClrType, ClassTraits traits)
            : base(instanceClrType, traits)
        {
            DefinitionClrType = definitionClrType;
            ParametersClrType = parametersClrType;
        }

        /// <summary>
        /// Returns the topmost meta for an aggregate root, if this is an aggregate root description.
        /// </summary>
        public ProductComponentClassMeta RootMeta
        {
            // Not cached: each read calls TryFindAggregateRootBaseMeta again.
            get { return TryFindAggregateRootBaseMeta(); }
        }

        public bool IsReserved(EntityId id)
        {
            return AllReservedIds.Contains(id);
        }

        public IEnumerable<EntityId> AllReservedIds
        {
            get { return _allReservedIds ?? (_allReservedIds = GetAllReservedIds()); }
        }

        protected virtual HashSet<EntityId> GetAllReservedIds()
        {
            return new HashSet<EntityId>();
        }

        protected void RegisterPropertyMeta(PropertyMeta property)
        {
            _properties.Add(property);
        }

        protected TPropertyMeta RegisterPropertyMeta<TPropertyMeta>() where TPropertyMeta : PropertyMeta
        {
            // Returns the new instance, so a subclass can keep a typed reference to a property it
            // has just registered.
            var p = FastActivator.CreateInstance<TPropertyMeta>();
            RegisterPropertyMeta(p);
            return p;
        }

        public override string ToString()
        {
            // Produces μ[prefix<Instance, Definition, Parameters>] using the short names of the
            // three CLR types.
            return "μ[" + GetType().PrefixOfGenericTypeName() + "<" + InstanceClrType.Name + ", " + DefinitionClrType.Name + ", " + ParametersClrType.Name + ">]";
        }

        protected internal virtual PropertyDefinition[] CreatePropertyDefinitions(ProductComponentDefinition definition)
        {
            return new PropertyDefinition[0];
        }

        internal sealed override void OnRegistrationsClosing()
        {
            if (_onRegistrationClosingDone)
            {
                return;
            }
            // The flag is set before base and property callbacks run, so a re-entrant call during
            // those steps returns immediately.
            _onRegistrationClosingDone = true;

            base.OnRegistrationsClosing();
            foreach (var propertyMeta in Properties)
            {
                propertyMeta.OnRegistrationClosing(Registry, this);
            }
            // Built last, after every property has handled closing, because it inspects the fully
            // set-up meta.
            Dependencies = new ProductComponentDependencyInfo(this);
        }

        public static void DuplicatePropertiesOfCommonBaseClass(ProductComponentDefinition source, ProductComponentDefinition clone,
            Predicate<PropertyDefinition> sourcePropertyFilter, Predicate<PropertyDefinition> destinationPropertyFilter, DuplicationContext ctx = null)
        {
            // With no context given, a fresh one is made with all three arguments null.
            ctx = ctx ?? new DuplicationContext(null, null, null);
            // Duplicating through the common base meta limits the copy to the properties both
            // definitions share. If there is no common base, the call throws.
            var x = (ProductComponentClassMeta)ClassMeta.FindCommonBaseClass(source.Meta, clone.Meta);
            if (x == null)
            {
                throw new InvalidOperationException(string.Format("Can't clone a {0} definition into a {1} definition because they have no common base class!", source.Meta, clone.Meta));
            }
            x.DuplicateDefinition(ctx, source, clone, sourcePropertyFilter, destinationPropertyFilter);
        }

        public static void DuplicatePropertiesOfCommonBaseClass(ProductComponentDefinition source, ProductComponentDefinition clone,
            bool skipDefaultProperties = true, bool skipConstructedProperties = true, DuplicationContext ctx = null)
        {
            Predicate<PropertyDefinition> filter;
            if (skipConstructedProperties)
            {
                // With both flags true, a property is copied only if it is not constructed and its
                // value option is not Default. The same filter applies to both source and
                // destination.
                filter = skipDefaultProperties ? (p => !p.Meta.IsConstructedProperty && p.CurrentValueOption != ValueOption.Default) : (p => !p.Meta.IsConstructedProperty);
                    
            }
            else
            {
                filter = skipDefaultProperties ? (p => p.CurrentValueOption != ValueOption.Default) : (p => true);
            }
            DuplicatePropertiesOfCommonBaseClass(source, clone, filter, filter, ctx);
        }

        public PropertyMeta GetPropertyMeta(string name)
        {
            // Throws InvalidOperationException when no property has that name; TryGetPropertyMeta
            // returns null instead.
            return Properties.First(p => p.Name == name);
        }

        public PropertyMeta TryGetPropertyMeta(string name)
        {
            return Properties.FirstOrDefault(p => p.Name == name);
        }

        protected sealed override void OnMetaInitialized()
        {
            base.OnMetaInitialized();
            // The first flagged property wins; the result is null when no property carries the
            // flag.
            IdProperty = Properties.FirstOrDefault(p => p.IsSyncId);
            DisplayNameProperty = Properties.FirstOrDefault(p => p.IsDisplayName);
        }

        public override ILocalizableString GetDisplayName(object productInstance)
        {
            // The display-name value is tried first. An ILocalizableString is returned as is, and
            // any other value goes through ToString, so 42 gives "42". An empty result falls
            // through to the entity id, then to the instance's ToString.
            var displayNameValue = DisplayNameProperty?.GetValueInProduct(productInstance);
            if (displayNameValue != null)
            {
                var localizableString = displayNameValue as ILocalizableString;
                if (localizableString != null)
                {
                    return localizableString;
                }
                else
                {
                    var stringValue = displayNameValue.ToString();
                    if (stringValue != string.Empty)
                    {
                        return new DefaultLocalizableString(stringValue);
                    }
                }
            }

            // HasAll requires the Entity trait to be set; only then is the instance's id used.
            if (Traits.HasAll(ClassTraits.Entity))
            {
                return new DefaultLocalizableString(productInstance.GetId().Value);
            }

            return new DefaultLocalizableString(productInstance.ToString());
        }

        protected override void UnmapStubImpl<TContext, TNode>(TContext ctx, TNode node, EntityStub stub)
        {
            base.UnmapStubImpl(ctx, node, stub);
            // After the base mapping, the stub takes its class simple name from the node and its
            // id from the "Id" key.
            stub.ProductClassSimpleName = ctx.GetSimpleClassNameFrom(node);
            stub.Id = ctx.LookupPrimitive<EntityId>(node , "Id");
        }

        protected internal virtual IEnumerable<IReferenceBetweenAggregateRoots> GetCustomReferences(EntityId from)
        {
            return Enumerable.Empty<IReferenceBetweenAggregateRoots>();
        }

        private IIconSourceResolverBase TryGetResolverImpl(Type serviceParameterType)
        {
            // Closes IIconSourceResolver<> over the given type. The registration is checked first,
            // so a missing resolver gives null rather than a failed GetInstance.
            var resolverType = typeof(IIconSourceResolver<>).MakeGenericType(serviceParameterType);
            if (!Services.HasRegistration(resolverType))
            {
                return null;
            }
            return (IIconSourceResolverBase)Services.GetInstance(resolverType);
        }

        internal sealed override IIconSourceResolverBase TryGetProductInstanceIconSourceResolver()
        {
            // The aggregate root base type is preferred so that all classes under one root share a
            // resolver; otherwise the class's own instance type is used.
            var relevantInstanceTypeForLookup = TryFindAggregateRootBaseMeta()?.InstanceClrType ?? InstanceClrType;
            return TryGetResolverImpl(relevantInstanceTypeForLookup);
        }

        public IIconSourceResolverBase TryGetEntityStubIconSourceResolver()
        {
            // Classes without a stub type have no stub resolver.
            return StubClrType == null ? null : TryGetResolverImpl(StubClrType);
        }
    }
}
