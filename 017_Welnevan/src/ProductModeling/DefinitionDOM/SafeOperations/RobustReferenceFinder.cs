/*
 * Answers whether an aggregate root is referenced, and which definitions reference it, by reading
 * the incoming edges of its node in the aggregate root graph taken from an ARGAgent at
 * construction. Every public overload first resolves an ARGRepository for the given type through
 * that graph and throws ArgumentException when there is none. Node lookups then go through that
 * repository. The HasReferencesTo overloads only test for any incoming edge. FindAllReferences
 * loads each referring definition and turns each edge label into a reference object, grouped into
 * one FindResult per referrer and referred root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
    /// <summary>
    /// A RobustReferenceFinder is used to find all references towards an AggregateRoot that will (probably)
    /// loose its validity when being deleted or renamed, using the AggregateRootGraph.
    /// </summary>
    public class RobustReferenceFinder
    {
        /// <summary>
        /// Used only by the GetDefinitionOrNull helpers to reach the repository for a type.
        /// </summary>
        private readonly IServiceLocator _services;

        /// <summary>
        /// Taken from agent.Graph once in the constructor and not reassigned within this class.
        /// SafeDeleter and SafeRenamer also read it to resolve repositories.
        /// </summary>
        internal AggregateRootGraph.AggregateRootGraph Graph { get; private set; }

        /// <summary>
        /// Resolves the ARGAgent from the same service locator, so the graph and the repositories
        /// come from one container.
        /// </summary>
        public RobustReferenceFinder(IServiceLocator services) : this(services, services.GetInstance<ARGAgent>())
        {
        }

        public RobustReferenceFinder(IServiceLocator services, ARGAgent agent)
        {
            _services = services;
            Graph = agent.Graph;
        }

        // Return whether or not any references towards the AR with the given id exist.
        #region HasReferencesTo

        public bool HasReferencesTo<TAggregateRoot>(EntityId id)
        {
            return HasReferencesTo(typeof(TAggregateRoot), id);
        }

        public bool HasReferencesTo(ProductComponentDefinition aggregateRootDef)
        {
            // The graph lookup uses the definition's repository type, not its CLR type.
            return HasReferencesTo(aggregateRootDef.Meta.GetRepository().Type, aggregateRootDef.Id);
        }

        public bool HasReferencesTo(Type aggregateRootType, EntityId id)
        {
            ARGRepository argRepository;
            // An unknown type is an error rather than a false result, so callers must pass a type
            // the graph has a repository for.
            if (Graph.TryGetRepository(aggregateRootType, out argRepository))
                return HasReferencesTo(id, argRepository);

            throw new ArgumentException("The specified type is not an aggregate root type or basetype.", "aggregateRootType");
        }

        public bool HasReferencesTo<TAggregateRoot>(IEnumerable<EntityId> ids)
        {
            return HasReferencesTo(typeof(TAggregateRoot), ids);
        }

        public bool HasReferencesTo(IEnumerable<IGrouping<Type, EntityId>> entries)
        {
            // Any stops at the first group with a referenced id, so later groups are not looked
            // up, and a group with an unknown type throws only if it is reached.
            return entries.Any(entry => HasReferencesTo(entry.Key, entry));
        }

        public bool HasReferencesTo(IEnumerable<ProductComponentDefinition> aggregateRootDefs)
        {
            // Grouping here keys on the root meta's definition CLR type, while the
            // FindAllReferences and SafeDeleter overloads key on the repository type. Either key
            // must map to an ARGRepository in the graph.
            return HasReferencesTo(aggregateRootDefs.GroupBy(def => def.Meta.RootMeta.DefinitionClrType, def => def.Id));
        }

        public bool HasReferencesTo(Type aggregateRootType, IEnumerable<EntityId> ids)
        {
            ARGRepository argRepository;
            if (Graph.TryGetRepository(aggregateRootType, out argRepository))
                return HasReferencesTo(ids, argRepository);

            throw new ArgumentException("The specified type is not an aggregate root type or basetype.", "aggregateRootType");
        }

        private static bool HasReferencesTo(EntityId id, ARGRepository repository)
        {
            ARGNode node;
            // An id with no node in the graph counts as unreferenced instead of failing.
            return repository.TryGetNode(id, out node) && node.EdgesIn.Any();
        }

        #endregion

        // Find all references towards the AR with the given id and return information about those references.
        #region FindReferences

        public IEnumerable<FindResult> FindAllReferences<TAggregateRoot>(EntityId id)
            where TAggregateRoot : class, ICanBeEntity
        {
            // If the lookup yields null, for example because the entity is not a
            // ProductComponentDefinition, the next call throws ArgumentNullException.
            var aggregateRootDef = GetDefinitionOrNull<TAggregateRoot>(id);
            return FindAllReferences(aggregateRootDef);
        }

        public IEnumerable<FindResult> FindAllReferences(ProductComponentDefinition aggregateRootDef)
        {
            if (aggregateRootDef == null)
                throw new ArgumentNullException("aggregateRootDef", "The specified entity is probably not an aggregate root.");

            ARGRepository argRepository;
            if (Graph.TryGetRepository(aggregateRootDef.Meta.GetRepository().Type, out argRepository))
                return FindAllReferences(aggregateRootDef, argRepository);

            throw new ArgumentException("The specified entity is not an aggregate root.", "aggregateRootDef");
        }

        public IEnumerable<FindResult> FindAllReferences<TAggregateRoot>(IEnumerable<EntityId> ids)
            where TAggregateRoot : class, ICanBeEntity
        {
            return FindAllReferences(typeof(TAggregateRoot), ids);
        }

        public IEnumerable<FindResult> FindAllReferences(IEnumerable<ProductComponentDefinition> aggregateRootDefs)
        {
            return FindAllReferences(aggregateRootDefs.GroupBy(def => def.Meta.GetRepository().Type, def => def.Id));
        }

        public IEnumerable<FindResult> FindAllReferences(IEnumerable<IGrouping<Type, EntityId>> entries)
        {
            // Results for all groups go into one list that is filled before returning, so callers
            // can change referrers afterwards without affecting what they iterate.
            var findResults = new List<FindResult>();

            foreach (var entry in entries)
                CollectAllReferences(entry.Key, entry, findResults);

            return findResults;
        }

        public IEnumerable<FindResult> FindAllReferences(Type aggregateRootType, IEnumerable<EntityId> ids)
        {
            var findResults = new List<FindResult>();
            CollectAllReferences(aggregateRootType, ids, findResults);

            return findResults;
        }

        private static IEnumerable<FindResult> FindAllReferences(ProductComponentDefinition aggregateRootDef, ARGRepository argRepository)
        {
            ARGNode node;
            // A root with no node has no recorded referrers, so it yields an empty result rather
            // than an error.
            if (!argRepository.TryGetNode(aggregateRootDef.Id, out node))
                return Enumerable.Empty<FindResult>();

            // Keyed by referrer id and repository type, so several edges from one referrer
            // collapse into a single FindResult. For example, two edges from referrer A labelled
            // L1 and L2 give one FindResult for A holding two references.
            var dict = new Dictionary<Tuple<EntityId, Type>, FindResult>();

            foreach (var edge in node.EdgesIn)
            {
                var startNode = edge.Start;

                FindResult findResult;
                var key = Tuple.Create(startNode.EntityId, startNode.Repository.Repository.Type);
                if (!dict.TryGetValue(key, out findResult))
                {
                    // The referrer is loaded once per key. If the loaded entity is not a
                    // ProductComponentDefinition, the edge is skipped, and because no entry is
                    // added, a later edge from the same referrer repeats the lookup.
                    var referrer = startNode.Repository.Repository.TryGetSingle(startNode.EntityId) as ProductComponentDefinition;
                    if (referrer == null)
                        continue;

                    findResult = new FindResult(referrer, aggregateRootDef);
                    dict.Add(key, findResult);
                }

                // Each edge becomes one reference built from the loaded referrer and the edge
                // label. SafeDeleter and SafeRenamer later set these references and then save the
                // referrer.
                var reference = ARGEdge.CreateReferenceBetweenAggregateRootsFromLabel(findResult.Referrer, edge.Label);
                findResult.References.Add(reference);
            }

            return dict.Values;
        }

        private static bool HasReferencesTo(IEnumerable<EntityId> ids, ARGRepository repository)
        {
            ARGNode node;
            // True as soon as any id has a node with an incoming edge; ids without a node are
            // passed over.
            return ids.Any(id => repository.TryGetNode(id, out node) && node.EdgesIn.Any());
        }

        private void CollectAllReferences(Type aggregateRootType, IEnumerable<EntityId> ids, List<FindResult> findResults)
        {
            ARGRepository argRepository;
            if (Graph.TryGetRepository(aggregateRootType, out argRepository))
                CollectAllReferences(ids.Select(id => GetDefinitionOrNull(aggregateRootType, id)), argRepository, findResults);

            else throw new ArgumentException("The specified type is not an aggregate root type or basetype.", "aggregateRootType");
        }

        private static void CollectAllReferences(IEnumerable<ProductComponentDefinition> aggregateRootDefs, ARGRepository argRepository, List<FindResult> findResults)
        {
            foreach (var aggregateRootDef in aggregateRootDefs)
                findResults.AddRange(FindAllReferences(aggregateRootDef, argRepository));
        }

        #endregion

        // Helper methods.
        #region Helpers

        internal ProductComponentDefinition GetDefinitionOrNull<TAggregateRoot>(EntityId id)
            where TAggregateRoot : class, ICanBeEntity
        {
            // The as cast turns an entity that is not a definition into null instead of throwing.
            return _services.GetRepository<TAggregateRoot>().TryGetSingle(id) as ProductComponentDefinition;
        }

        internal ProductComponentDefinition GetDefinitionOrNull(Type aggregateRootType, EntityId id)
        {
            return (ProductComponentDefinition)_services.GetRepository(aggregateRootType).TryGetSingle(id);
        }

        #endregion
    }
}
