using System;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// What a created product is cached under besides its type and id: its parameters and the
    /// level it was created to.
    /// </summary>
    public struct ProductCacheKey : IEquatable<ProductCacheKey>, IDuplicatable
    {
        public ProductCacheKey(object parameters, CreationLevel level)
        {
            Parameters = parameters;
            Level = level;
        }

        public object Parameters { get; }

        public CreationLevel Level { get; }

        public bool Equals(ProductCacheKey other) => Level == other.Level && Equals(Parameters, other.Parameters);

        public override bool Equals(object obj) => obj is ProductCacheKey && Equals((ProductCacheKey)obj);

        public override int GetHashCode() => HashCodeUtil.Combine(Level.GetHashCode(), Parameters == null ? 0 : Parameters.GetHashCode());

        public object Duplicate(DuplicationContext ctx) => new ProductCacheKey(ctx.Duplicate(Parameters), Level);

        public override string ToString() => string.Format("{0} {1}", Level, Parameters);
    }
}
