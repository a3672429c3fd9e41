/*
 * Records, for each product component class meta, which component metas it references directly and
 * which aggregate roots it references or is referenced by, and builds these relations across a
 * whole set of metas. The constructor collects the direct references from the meta's own
 * properties. The nested Builder then fills in the rest in three passes that must run in order:
 * subclass references are merged into base classes from the leaves upward, reverse direct edges
 * are added, and aggregate references are derived by walking the non-aggregate descendants.
 * SetOutEdges sets aggregate references explicitly and adds the matching reverse edges.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    internal class ProductComponentDependencyInfo
    {
        /// <summary>
        /// Stays null until SetOutEdges or Builder.InitAggregateReferences assigns it, so
        /// OwnAggregateReferences returns null before then.
        /// </summary>
        private ProductComponentClassMeta[] _ownAggregateReferences;

        public ProductComponentClassMeta Meta
        {
            get;
        }

        public IEnumerable<ProductComponentClassMeta> HasDirectReferenceFrom => _hasDirectReferenceFrom;

        public IEnumerable<ProductComponentClassMeta> OwnDirectReferences => _ownDirectReferences;

        public IEnumerable<ProductComponentClassMeta> OwnAggregateReferences => _ownAggregateReferences;

        public IEnumerable<ProductComponentClassMeta> HasAggregateReferenceFrom => _hasAggregateReferenceFrom;

        public ProductComponentDependencyInfo(ProductComponentClassMeta meta)
        {
            Meta = meta;
            // A list property counts as a direct reference to its item meta, so a list of
            // component X yields X.
            var compositionMetaz = Meta.Properties.OfType<IListPropertyMeta>().Select(l => l.ValueClassMeta.ItemMeta).OfType<ProductComponentClassMeta>();
            var directMetaz = Meta.Properties.Select(p => p.ValueClassMeta).OfType<ProductComponentClassMeta>();
            // The field initializers have already run at this point, so the set exists; the union
            // and the HashSet remove duplicates when a meta is reached both as a list item and as
            // a single property.
            _ownDirectReferences.UnionWith(compositionMetaz.Union(directMetaz));
        }

        private readonly HashSet<ProductComponentClassMeta> _ownDirectReferences = new HashSet<ProductComponentClassMeta>();

        private readonly HashSet<ProductComponentClassMeta> _hasDirectReferenceFrom = new HashSet<ProductComponentClassMeta>();

        private readonly HashSet<ProductComponentClassMeta> _hasAggregateReferenceFrom = new HashSet<ProductComponentClassMeta>();

        /// <summary>
        /// Replaces the outgoing aggregate edges with the given array and registers this meta as a
        /// referrer on each target; referrer entries added to earlier targets are not removed.
        /// </summary>
        internal void SetOutEdges(params ProductComponentClassMeta[] metaz)
        {
            _ownAggregateReferences = metaz;
            foreach (var meta in metaz)
            {
                meta.Dependencies._hasAggregateReferenceFrom.Add(this.Meta);
            }
        }

        /// <summary>
        /// Depth-first walk from Meta along direct references, never stepping into a meta that is
        /// an aggregate root or its subtype; skipSelf leaves the starting meta out of the result.
        /// </summary>
        public IEnumerable<ProductComponentClassMeta> EnumerateAllNonAggregateDescendants(bool skipSelf = false)
        {
            return Welnevan.Utils.GraphTraversalUtil<ProductComponentClassMeta>.TraverseDepthFirst(Meta, m => m.Dependencies.OwnDirectReferences.Where(x => !x.IsAggregateRootOrSubtype), skipSelf);
        }

        internal class Builder
        {
            public Builder(IEnumerable<ProductComponentClassMeta> metaz)
            {
                _allMetaz = metaz.ToArray();
                _allAggregates = _allMetaz.Where(m => m.IsAggregateRootBaseType).ToArray();
            }

            private readonly ProductComponentClassMeta[] _allMetaz;

            private readonly ProductComponentClassMeta[] _allAggregates;

            private readonly HashSet<ProductComponentClassMeta> _visited = new HashSet<ProductComponentClassMeta>();

            /// <summary>
            /// ConnectSubclasses must run first so that base classes already carry their
            /// subclasses' references when reverse edges and descendants are computed.
            /// </summary>
            public void Build()
            {
                ConnectSubclasses();
                InitHasDirectReferencesFrom();
                InitAggregateReferences();
            }

            private void InitAggregateReferences()
            {
                foreach (var meta in _allMetaz)
                {
                    // Example: aggregate A references non-aggregate B, and B references C, a
                    // subtype of aggregate root R; the walk from A reaches B, finds C, and maps it
                    // to R, giving [R].
                    meta.Dependencies._ownAggregateReferences =
                        meta.Dependencies.EnumerateAllNonAggregateDescendants()
                            .SelectMany(d => d.Dependencies.OwnDirectReferences.Where(r => r.IsAggregateRootOrSubtype))
                            .Select(m => m.TryFindAggregateRootBaseMeta()).Distinct().ToArray();
                }

                foreach (var aggregate in _allAggregates)
                {
                    foreach (var referencedAggregate in aggregate.Dependencies.OwnAggregateReferences)
                    {
                        referencedAggregate.Dependencies._hasAggregateReferenceFrom.Add(aggregate);
                    }
                }

                // Each non-aggregate meta reachable from an aggregate, excluding the aggregate
                // itself, records that aggregate as a referrer.
                foreach (var aggregate in _allAggregates)
                {
                    foreach (var nonAggregate in aggregate.Dependencies.EnumerateAllNonAggregateDescendants(true))
                    {
                        nonAggregate.Dependencies._hasAggregateReferenceFrom.Add(aggregate);
                    }
                }
            }

            private void InitHasDirectReferencesFrom()
            {
                foreach (var meta in _allMetaz)
                {
                    foreach (var refMeta in meta.Dependencies.OwnDirectReferences)
                    {
                        refMeta.Dependencies._hasDirectReferenceFrom.Add(meta);
                    }
                }
            }

            /// <summary>
            /// Qualifies when the meta is unvisited and every one of its subclasses has already
            /// been visited.
            /// </summary>
            private bool IsTemporalClassHierarcyLeaf(ProductComponentClassMeta m)
            {
                return !_visited.Contains(m) && !m.SubClasses.Except(_visited).Any();
            }

            /// <summary>
            /// Visits metas from the bottom up, so references accumulate upward; for C : B : A, C
            /// merges into B first, then B, now holding C's references, merges into A. If no
            /// unvisited meta qualifies, First throws InvalidOperationException.
            /// </summary>
            private void ConnectSubclasses()
            {
                while (_visited.Count < _allMetaz.Length)
                {
                    ProductComponentClassMeta temporalClassHierarcyLeaf = _allMetaz.First(IsTemporalClassHierarcyLeaf);
                    (temporalClassHierarcyLeaf.BaseClass as ProductComponentClassMeta)?.Dependencies._ownDirectReferences.UnionWith(temporalClassHierarcyLeaf.Dependencies.OwnDirectReferences);
                    _visited.Add(temporalClassHierarcyLeaf);
                }
            }
        }
    }
}
