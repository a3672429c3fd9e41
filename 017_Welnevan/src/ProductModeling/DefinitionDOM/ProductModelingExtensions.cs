/*
 * Extension helpers over the registry, library and definitions. They register the built-in
 * primitive metas, get repositories from the service locator, and walk definition trees: finding
 * the root, collecting sub-entries recursively and matching entries by aggregate-root-qualified
 * path. Custom reference choices are refreshed by building a product from a root definition and
 * locating each property's owner object in it. Product component metas are ordered into load
 * levels by their aggregate references. Several helpers need aggregate-root metas or precalculated
 * paths and throw InvalidOperationException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM {
    public static class ProductModelingExtensions {
        /// <summary>
        /// Each primitive substitution goes through the non-generic Register(Type); this must run
        /// before CloseRegistrations, or Register throws.
        /// </summary>
        public static MetaObjectRegistry RegisterBuiltinTypes(this MetaObjectRegistry registry) {
            foreach (var substitution in typeof(PrimitiveClassMeta<>).MakeSubstitutionsWithAllPrimitiveTypes()) {
                registry.Register(substitution);
            }
            return registry
                .Register<StringClassMeta>()
                .Register<PrimitiveClassMeta<Math.LinearAlgebra.Vect2>>()
                .Register<PrimitiveClassMeta<Math.LinearAlgebra.Vect3>>()
                .Register<PrimitiveClassMeta<Math.LinearAlgebra.Vect4>>();
        }

        public static IEnumerable<ProductComponentClassMeta> EnumerateAggregateRootBaseMetas(this MetaObjectRegistry registry) {
            return registry.MetaObjects.OfType<ProductComponentClassMeta>().Where(m => m.IsAggregateRootBaseType);
        }

        public static IRepository<T> GetRepository<T>(this IServiceLocator services) where T : class, ICanBeEntity {
            // The other two overloads route here, resolving the IRepository<T> service.
            return services.GetInstance<IRepository<T>>();
        }

        public static IRepository<T> GetRepository<T>(this ILibrary library) where T : class, ICanBeEntity {
            return library.Services.GetRepository<T>();
        }

        public static IRepository<T> GetRepository<T>(this IProductContext context) where T : class, ICanBeEntity {
            return context.Library.Services.GetRepository<T>();
        }

        public static IEnumerable<TDefinition> EnumerateAll<TDefinition>(this ILibrary library) where TDefinition : ProductComponentDefinition {
            // OfType keeps only TDefinition instances from what the meta's repository returns.
            return library.MetaObjectRegistry.GetClassMeta<TDefinition>().GetRepository().GetAll().OfType<TDefinition>();
        }

        public static TDefinition FindDefinition<TDefinition>(this IProductContext context, EntityId id) where TDefinition : ProductComponentDefinition {
            return context.GetRepository<TDefinition>().GetSingle(id);
        }

        public static IEnumerable<EntityId> EnumerateIds<T>(this ILibrary library) {
            return library.GetComplexMeta<T>().GetRepository().GetAllIds();
        }

        public static ProductComponentDefinition FindRootDefinition(this DefinitionSubEntry entry) {
            var result = entry.OwnerProductComponent;
            // Climbs from the entry's owning component through each OwnerProperty to that
            // property's owner. Example: an entry in C, with C held by a property of B and B by a
            // property of A that has no owner, yields A. It returns null when the entry has no
            // owner.
            for (var parent = result?.OwnerProperty?.OwnerProductComponent; parent != null; parent = result.OwnerProperty?.OwnerProductComponent) {
                result = parent;
            }
            return result;
        }

        public static IEnumerable<DefinitionSubEntry> EnumerateAllSubentries(this ComplexComponentDefinition definition, Predicate<DefinitionSubEntry> predicate = null) {
            // A null predicate accepts every entry.
            predicate = predicate ?? (_ => true);
            var result = new List<DefinitionSubEntry>();
            definition.CollectAllSubentries(result, predicate);
            return result;
        }

        /// <summary>
        /// Depth-first pre-order: each entry is tested before the entries of its complex source
        /// definition are visited.
        /// </summary>
        private static void CollectAllSubentries(this ComplexComponentDefinition definition, List<DefinitionSubEntry> result, Predicate<DefinitionSubEntry> predicate) {
            foreach (var entry in definition.SubEntries) {
                if (predicate(entry)) result.Add(entry);
                var sourceDefinition = entry.TryGetSourceAs<ComplexComponentDefinition>();
                if (sourceDefinition == null) continue;
                sourceDefinition.CollectAllSubentries(result, predicate);
            }
        }

        public static object TryFindOwnerInProduct(this DefinitionSubEntry entry, object product) {
            // The entry's own path must already exist; paths on every sub-entry of the root are
            // then recalculated so the comparisons below use current values.
            if (entry.AggregateRootQualifiedPath == null) throw new InvalidOperationException("TryFindOwnerInProduct() needs a pre-calculated AggregateRootQualifiedPath. Need to call it on aggregate root!");
            entry.FindRootDefinition().ForceCalculateEntityQualifiedPathForEachSubentry();
            var productDefinition = ProxyTools.GetDefinition(product);
            return TryFindOwnerInProductImpl(entry, productDefinition, product);
        }

        /// <summary>
        /// Walks the definition and the product side by side, descending through GetValueInProduct.
        /// It returns the product object whose definition holds a sub-entry with the same path, or
        /// null when none matches.
        /// </summary>
        private static object TryFindOwnerInProductImpl(DefinitionSubEntry entry, ComplexComponentDefinition currentDefinition, object product) {
            foreach (var subEntry in currentDefinition.SubEntries) {
                if (subEntry.AggregateRootQualifiedPath == entry.AggregateRootQualifiedPath) return product;
                var sourceComplex = subEntry.TryGetSourceAs<ComplexComponentDefinition>();
                if (sourceComplex == null) continue;
                var subProduct = subEntry.GetValueInProduct(product);
                var resultFromSubentry = TryFindOwnerInProductImpl(entry, sourceComplex, subProduct);
                if (resultFromSubentry != null) return resultFromSubentry;
            }
            return null;
        }

        public static void RefreshCustomReferenceChoices(this PropertyDefinition propertyDefinition, ProductComponentDefinition rootDefinition) {
            // Builds a fresh product from the root at ConstructAndInit level, so the owner object
            // exists when the choices are computed.
            var rootProduct = rootDefinition.CreateProduct(null, null, CreationLevel.ConstructAndInit);
            var ownerProduct = propertyDefinition.TryFindOwnerInProduct(rootProduct);
            propertyDefinition.InitCustomSourceChoices(ownerProduct);
        }

        public static void RefreshAllCustomReferenceChoices(this ProductComponentDefinition editedDefinition, ProductComponentDefinition rootDefinition) {
            // One product is built and shared by every property with a custom source.
            var rootProduct = rootDefinition.CreateProduct(null, null, CreationLevel.ConstructAndInit);
            foreach (var property in editedDefinition.Properties.Where(p => p.HasCustomSource)) {
                var ownerProduct = property.TryFindOwnerInProduct(rootProduct);
                property.InitCustomSourceChoices(ownerProduct);
            }
        }

        public static T DuplicateWithARQPValues<T>(this T definition) where T : ComplexComponentDefinition {
            // Null input gives null; the duplication setting also copies the qualified path
            // values.
            if (definition == null) return null;
            var ctx = new DuplicationContext(definition.Library);
            ctx.Settings.GetOrCreate<DefinitionDuplicationSettings>().DuplicateEntityQualifiedPathValues = true;
            return ctx.Duplicate(definition);
        }

        public static IEnumerable<ProductComponentClassMeta> EnumerateAllBrowsableClassesInHierarchy(this ProductComponentClassMeta rootMeta) {
            return rootMeta.EnumerateAllSubClassesInHierarchy(true, true).Cast<ProductComponentClassMeta>();
        }

        public static DefinitionSubEntry FindSubentryByARQP(this ProductComponentDefinition rootDefinition, string arqp) {
            Expect.ArgShouldNotBeNull(rootDefinition, "rootDefinition");
            Expect.ArgShouldNotBeNull(arqp, "arqp");
            if (!rootDefinition.Meta.IsAggregateRootOrSubtype) throw new InvalidOperationException($"FindSubentryByARQP is invalid for {rootDefinition}!");
            if (!rootDefinition.ARQPCalculated) throw new InvalidOperationException($"ARQPCalculated is not calculated for {rootDefinition}!");
            // EnumerateAllSubentries builds the full list before FirstOrDefault, so the predicate
            // runs on every sub-entry and throws if any of them lacks a path.
            return rootDefinition.EnumerateAllSubentries(e => {
                if (e.AggregateRootQualifiedPath == null) throw new Exception("FindSubentryByARQP(): e.AggregateRootQualifiedPath == null detected!");
                return e.AggregateRootQualifiedPath == arqp;
            }).FirstOrDefault();
        }

        /// <summary>
        /// Order classes in ascending ownership hierarchy level. Items are enumerable by level.
        /// </summary>
        public static IEnumerable<IEnumerable<ProductComponentClassMeta>> GetLevelStructure(IEnumerable<ProductComponentClassMeta> unorderedMetas) {
            // Level 0 holds the metas without own aggregate references. Each later level adds
            // metas that reference the previous level and whose other own references all sit in
            // placed levels. Example: A has no references, B references A, and C references A and
            // B, giving [A], [B], [C].
            var orderedMetas = new List<ProductComponentClassMeta[]>();
            var visited = new HashSet<ProductComponentClassMeta>();
            var aggregates = new HashSet<ProductComponentClassMeta>();

            //Aggregates with references are loaded after all entities
            foreach (var meta in unorderedMetas) {   
                if (meta.Dependencies.OwnAggregateReferences.Any()) aggregates.Add(meta);
                else visited.Add(meta);
            }

            while (visited.Count > 0) {
                var nextLevelMetas = visited.ToArray();
                // The level is added before the scan, so references to metas in this level already
                // count as placed.
                orderedMetas.Add(nextLevelMetas);

                visited.Clear();
                foreach (var meta in nextLevelMetas) {
                    foreach (var parentMeta in meta.Dependencies.HasAggregateReferenceFrom) {
                        //Take care that the parent has no unqualified aggregate references (HasAggregateReferenceFrom is a superset of these)
                        if (!parentMeta.Dependencies.OwnAggregateReferences.Any(c => !c.Equals(parentMeta) && !orderedMetas.Any(l => l.Contains(c))))
                            if (aggregates.Remove(parentMeta) && !visited.Add(parentMeta)) {
                                throw new InvalidOperationException("What the actual fuck?! IMPOSSIBRU!!!");
                            }
                    }
                }
            }

            // Metas never promoted, such as those in reference cycles, form one final level.
            if (aggregates.Count > 0) {
                orderedMetas.Add(aggregates.ToArray());
            }

            return orderedMetas;
        }

        public static Type GetCachingType(this ComplexComponentMeta meta) {
            if (!meta.IsAggregateRootOrSubtype) throw new InvalidOperationException($"{nameof(GetCachingType)}() is invalid for non-aggregates ({meta.InstanceClrType})!");

            // Every variant is cached under the instance type of the aggregate root base meta.
            return meta.TryFindAggregateRootBaseMeta().InstanceClrType;
        }

        public static void RemoveAllVariantsFromGlobalCache(this ILibrary library, ProductComponentDefinition definition, bool dispose = true) {
            Expect.ArgShouldNotBeNull(definition, nameof(definition));
            var meta = definition.Meta;
            if (!meta.IsAggregateRootOrSubtype) throw new InvalidOperationException($"{nameof(RemoveAllVariantsFromGlobalCache)}() is invalid for non-aggregates ({meta.InstanceClrType})!");
            // Does nothing when caching is disabled; the entries are keyed by the lower-case
            // invariant id.
            if (meta.IsCachingEnabled) library.Cache.RemoveAllVariantsOf(meta.GetCachingType(), definition.Id.LowerCaseInvariantValue, dispose);
        }

        public static bool HasAutoGeneratedId(this ProductComponentClassMeta meta) {
            return meta.IdProperty != null
                   && meta.IdProperty.AvailableValueOptions.Contains(ValueOption.Default)
                   && meta.IdProperty.AvailableValueOptions.Contains(ValueOption.Static);
        }

        /// <summary>
        /// Returns the first aggregate root on the owner chain, including the start itself. It
        /// throws when the chain ends first, including when the argument is null.
        /// </summary>
        public static ProductComponentDefinition FindOwnerAggregateRoot(ProductComponentDefinition productComponentDefinition) {
            ProductComponentDefinition result = productComponentDefinition;
            while (productComponentDefinition != null) {
                if (productComponentDefinition.Meta.IsAggregateRootOrSubtype) {
                    return productComponentDefinition;
                }
                productComponentDefinition = productComponentDefinition.OwnerProperty?.OwnerProductComponent;
            }
            throw new Exception($"Could not reach owner aggregate root of: {result}!");
        }
    }
}
