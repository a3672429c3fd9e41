/*
 * Extension helpers that go from a product proxy to its component handle, and from there to the
 * definition, meta, library, id, entity stub, display name, icon, parameters and a property
 * handle. Strict helpers reject null and objects that are not proxies, while the Try variants
 * return null. Several helpers first accept definitions, entity stubs or custom entities directly.
 * The last two helpers walk the definition tree upward to the nearest aggregate root, or collect
 * the child aggregate roots below a definition.
 */
using System;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.Data;
using Welnevan.DebugUtils;
using System.Collections.Generic;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM {

    public static class ProxyTools
    {
        public static ComponentHandle GetComponentHandle(this object productInstance)
        { 
            // Null throws first; a non-proxy then throws in EnsureProxy.
            Expect.ArgShouldNotBeNull(productInstance, nameof(productInstance));
            return EnsureProxy(productInstance).Handle;
        }

        public static ComponentHandle TryGetComponentHandle(this object maybeProductInstance)
        {
            Expect.ArgShouldNotBeNull(maybeProductInstance, nameof(maybeProductInstance));
            // Null is still rejected, but a non-proxy yields a null handle instead of throwing.
            return (maybeProductInstance as IProductComponentProxy)?.Handle;
        }

        public static bool IsProductInstance(this object maybeProductInstance) =>
            maybeProductInstance is IProductComponentProxy;

        public static EntityId GetIdSafe(IProductContext ctx, object maybeProductInstance)
        {
            // A null instance gives a null id only when the context allows dangling references.
            // Otherwise the null goes on to GetId.
            if (maybeProductInstance == null && ctx != null && ctx.CreationSettings.AllowDanglingReferencesInDefinitions)
                return null;
            else
                return GetId(maybeProductInstance);
        }
        public static EntityStub GetEntityStubSafe(IProductContext ctx, object productInstance)
        {
            if (productInstance == null && ctx != null && ctx.CreationSettings.AllowDanglingReferencesInDefinitions)
                return null;
            else
                return GetEntityStub(productInstance);
        }

        /// <summary>
        /// Returns null instead of throwing when the object is not a proxy or its definition is not
        /// a ProductComponentDefinition.
        /// </summary>
        public static EntityId TryGetId(this object maybeProductInstance) =>
            // .Definition is null if maybeProductInstance == null
            (maybeProductInstance?.TryGetComponentHandle()?.Definition as ProductComponentDefinition)?.Id;

        private static IProductComponentProxy EnsureProxy(object productInstance)
        {
            var proxy = productInstance as IProductComponentProxy;
            // The message names ctx.CreateProduct<T>(), because only instances created through it
            // carry the proxy interface.
            if (!(productInstance is IProductComponentProxy))
                throw new InvalidOperationException($"GetComponentHandle(): {productInstance} is not a Product instance, or was not created by ctx.CreateProduct<T>()!");
            return proxy;
        }
        /// <summary>
        /// Return the ComplexValueDefinition instance out of a product proxy instance.
        /// </summary>
        public static ComplexComponentDefinition GetDefinition(this object productInstance) => GetComponentHandle(productInstance).Definition;
        /// <summary>
        /// Return the ILibrary instance out of a product proxy instance.
        /// </summary>
        public static ILibrary GetLibrary(this object productInstance) => GetComponentHandle(productInstance).Meta.Library;

        public static EntityId GetId(this object obj)
        {
            // Definitions, stubs and custom entities carry their id directly and are checked in
            // that order.
            if (obj is ProductComponentDefinition def)
                return def.Id;
            else if (obj is EntityStub stub)
                return stub.Id;
            else if (obj is ICustomEntity ie)
                return ie.Id;
            // Anything else must be a proxy whose definition is a ProductComponentDefinition;
            // otherwise GetDefinition or the cast throws.
            return ((ProductComponentDefinition)obj.GetDefinition()).Id;
        }
        public static ILocalizableString GetDisplayName(this object productInstance)
        {
            Expect.ArgShouldNotBeNull(productInstance, nameof(productInstance));

            // The component meta is tried first, then the custom entity's own display name.
            var ldstr = productInstance.TryGetComponentHandle()?.Meta.GetDisplayName(productInstance)
                ?? (productInstance as ICustomEntity)?.GetDisplayName();

            // The ToString fallback means a non-null string is returned even for objects with no
            // product meta.
            return ldstr ?? new DefaultLocalizableString(productInstance.ToString());
        }

        public static EntityStub GetEntityStub(this object productInstance)
        {
            Expect.ArgShouldNotBeNull(productInstance, nameof(productInstance));

            // A stub is returned as is, without a lookup.
            var maybeStub = productInstance as EntityStub;
            if (maybeStub != null)
                return maybeStub;
            var meta = productInstance.TryGetComponentHandle()?.Meta;
            if (meta == null)
                throw new InvalidOperationException($"Unable to find complex meta for {productInstance.GetType()} instance!");
            // The meta builds a new stub from the live instance.
            return meta.Product2Stub(productInstance);
        }

        public static object GetIconSource(this object productInstance)
        {
            var meta = productInstance.TryGetComponentHandle()?.Meta;
            // The meta's icon resolver wins. A custom entity is asked only when that gives null,
            // so the result can still be null.
            var res = meta?.TryGetProductInstanceIconSourceResolver()?.GetIconSource(productInstance);
            if (res == null)
                res = (productInstance as ICustomEntity)?.GetIconSource();
            return res;
        }
        /// <summary>
        /// The stub's CLR type selects the class meta whose stub icon resolver is used.
        /// </summary>
        public static object GetIconSourceFromStub(this ILibrary library, EntityStub stub) =>
            ((ProductComponentClassMeta)library.GetClassMeta(stub.GetType()))?.TryGetEntityStubIconSourceResolver()
            ?.GetIconSource(stub);

        public static PropertyHandle Manage(this object productInstance, string propertyName)
        {
            Expect.ArgShouldNotBeNull(productInstance, nameof(productInstance));
            // Non-proxies throw in EnsureProxy before the handle is built.
            return new PropertyHandle(EnsureProxy(productInstance), propertyName);
        }

        /// <summary>
        /// Returns either the proxied class type if this type is a proxy type, or the type itself.
        /// </summary>
        public static Type Unproxy(this Type type) =>
            type.IsAssignableTo<IProductComponentProxy>() ? type.BaseType : type;

        /// <summary>
        /// A convenience overload of GetInfoString() if the object passed in is actually a 
        /// product instance. It must have been created using CreateProduct() for this to work.
        /// </summary>
        public static string GetInfoString(this IProductComponentProxy productComponentProxy)
        {
            return productComponentProxy.Handle.Meta.GetInfoString(productComponentProxy);
        }
        /// <summary>
        /// A convenience overload of GetInfoString() if the object passed in is actually a 
        /// product instance. It must have been created using CreateProduct() for this to work.
        /// Otherwise, the object's ToString() value is returned.
        /// </summary>
        public static string GetInfoString(this object obj)
        {
            Expect.ArgShouldNotBeNull(obj, nameof(obj));
            // Proxies get their meta's info string; all other objects fall back to ToString.
            if (obj is IProductComponentProxy productComponentProxy)
                return GetInfoString(productComponentProxy);
            else
                return obj.ToString();
        }

        public static object GetParameters(this object product) => 
            product.GetComponentHandle().Meta.Product2Parameters(product, null);

        /// <summary>
        /// The starting definition itself is never returned. For example, def's owner property
        /// belongs to X: if X's meta is an aggregate root or subtype, X is returned; otherwise the
        /// walk goes on from X.
        /// </summary>
        public static ProductComponentDefinition GetParentAggregateRoot(this ComplexComponentDefinition def)
        {
            ComplexComponentDefinition c = def;
            do
            {
                // The null check runs before each step up the chain. A definition without an
                // aggregate-root ancestor gives null.
                if (c == null)
                    return null;
                c = c.OwnerProperty?.Owner;
            }
            while (c != null && !c.Meta.IsAggregateRootOrSubtype);

            // The loop ends on either null or an aggregate-root meta, and this cast assumes such a
            // definition is a ProductComponentDefinition.
            return (ProductComponentDefinition)c;
        }

        public static IEnumerable<ARGHandle> GetChildAggregateRoots(this ComplexComponentDefinition def)
        {
            // Each call uses a new collector, so no results carry over between calls.
            var ctx = new ChildAggregateRootCollector();
            ctx.CollectChildAggregateRoots(def);
            return ctx.ChildAGRs;
        }
    }
}
