using System;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// Creating definitions and products in a context: each call runs one creation context of the
    /// meta through the activities asked for.
    /// </summary>
    public static class CreationExtensions
    {
        public static TDefinition CreateDefinition<TDefinition>(this IProductContext ctx, DefinitionSubEntry ownerEntry = null,
            CreationActivities activities = CreationActivities.CreateDefinition)
            where TDefinition : ComplexComponentDefinition
        {
            var meta = (ComplexComponentMeta)ctx.Library.MetaObjectRegistry.GetClassMeta<TDefinition>();
            return (TDefinition)ctx.CreateDefinition(meta, ownerEntry, activities);
        }

        /// <summary>
        /// A new definition of the meta; the deserializer callback, when given, fills it.
        /// </summary>
        public static ComplexComponentDefinition CreateDefinition(this IProductContext ctx, ComplexComponentMeta meta,
            DefinitionSubEntry ownerEntry = null, CreationActivities activities = CreationActivities.CreateDefinition,
            Action<ProductCreationContext> deserializerCallback = null)
        {
            var creation = meta.CreateProductContext(activities | CreationActivities._0_CreateDefinition, ctx);
            creation.OwnerEntry = ownerEntry;
            creation.DeserializerCallback = deserializerCallback;
            creation.RunAllActivities();
            return creation.Definition;
        }

        /// <summary>
        /// The product of an existing definition, created to the given level; aggregate roots are
        /// looked up in and stored into the cache when caching is on.
        /// </summary>
        public static object CreateProduct(this IProductContext ctx, ComplexComponentDefinition definition, object parameters = null,
            CreationLevel level = CreationLevel.ConstructAndInit)
        {
            var meta = definition.Meta;
            var creation = meta.CreateProductContext((CreationActivities)level & ~CreationActivities._0_CreateDefinition, ctx ?? meta.Library, parameters);
            creation.Definition = definition;
            creation.TryEnableCaching(meta, level);
            creation.RunAllActivities();
            return creation.Product;
        }

        /// <summary>
        /// The product of a new definition of the meta.
        /// </summary>
        public static object CreateProduct(this IProductContext ctx, ComplexComponentMeta meta, object parameters = null,
            CreationLevel level = CreationLevel.ConstructAndInit)
        {
            var creation = meta.CreateProductContext((CreationActivities)level | CreationActivities._0_CreateDefinition, ctx ?? meta.Library, parameters);
            creation.RunAllActivities();
            return creation.Product;
        }

        /// <summary>
        /// The product of the definition stored under the id in the meta's repository.
        /// </summary>
        public static object CreateProduct(this IProductContext ctx, ProductComponentClassMeta meta, EntityId id, object parameters = null,
            CreationLevel level = CreationLevel.ConstructAndInit)
        {
            var repository = meta.GetRepository();
            var definition = (ComplexComponentDefinition)repository.TryGetSingle(id, ctx);
            if (definition == null)
                throw new EntityNotFoundException(repository, id);
            return ctx.CreateProduct(definition, parameters, level);
        }

        /// <summary>
        /// Whether setting the source would drop a reference whose target is missing, which the
        /// context's settings allow to keep: a missing (null) source for a reference.
        /// </summary>
        public static bool IsEscapedMissingReferenceWith(this IProductContext ctx, object source, ValueOption valueOption)
        {
            return ctx != null
                   && ctx.CreationSettings.AllowDanglingReferencesInDefinitions
                   && valueOption == ValueOption.Reference
                   && source == null;
        }
    }
}
