/*
 * Pairs an entity type with the name used to show its repository.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class RepositoryInfo
    {
        public string DisplayName { get; }
        public Type EntityType { get; }

        public RepositoryInfo(Type entityType, string displayName = null)
        {
            // Without a display name, the type name plus ".Repository" is used, so type Product
            // gives "Product.Repository".
            DisplayName = displayName ?? (entityType.Name + ".Repository");
            EntityType = entityType;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
