/*
 * Deletes aggregate roots after neutralizing every reference to them that the
 * RobustReferenceFinder reports, so referrers are saved without pointing at the removed roots.
 * References are collected first and offered to the static CustomDeleteHandlers. Any reference
 * that no handler claims is set to null. Each referrer is saved, and only then are the roots
 * removed from their repository. Each public call publishes one ReopenInvalidatedDocumentsMessage
 * at the end when an event aggregator was supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph;
using Welnevan.ProductModeling.Messages;

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
    /// <summary>
    /// The SafeDeleter is a VERY useful utility class that can be used to delete an AR (identified by
    /// Type/Guid or simply by its ProductComponentDefinition instance) and replace any references towards it
    /// with null/empty strings or specially treated cases (i.e.: applicable structural features get removed).
    /// Therefore, no dead references should remain after deletion, avoiding dangling references. The SafeDeleter
    /// internally uses the RobustReferenceFinder.
    /// </summary>
    public class SafeDeleter
    {
        private readonly CoreEvents.IEventAggregator _eventAggregator;

        public RobustReferenceFinder Finder { get; private set; }

        /// <summary>
        /// Static, so handlers registered here apply to every SafeDeleter. They run in list order,
        /// and the first one returning true claims the reference.
        /// </summary>
        public static readonly List<DeleteHandler> CustomDeleteHandlers = new List<DeleteHandler>();

        /// <summary>
        /// Return true when the handler has dealt with the reference itself; this skips SetToNull
        /// and any later handler. id is the root being deleted.
        /// </summary>
        public delegate bool DeleteHandler(IReferenceBetweenAggregateRoots reference, EntityId id);

        public SafeDeleter(RobustReferenceFinder finder, CoreEvents.IEventAggregator eventAggregator = null)
        {
            Finder = finder;
            // Null is allowed; then no reopen message is published.
            _eventAggregator = eventAggregator;
        }

        public void SafeDelete<TAggregateRoot>(EntityId id) where TAggregateRoot : class, ICanBeEntity
        {
            var aggregateRootDef = Finder.GetDefinitionOrNull<TAggregateRoot>(id);
            // A null lookup result reaches the finder, which throws ArgumentNullException before
            // anything is changed.
            SafeDelete(aggregateRootDef);
        }

        public void SafeDelete(ProductComponentDefinition aggregateRootDef)
        {
            // References are found and neutralized before Remove, so the referrers are saved
            // before the root leaves its repository.
            NeutralizeAllReferences(Finder.FindAllReferences(aggregateRootDef));
            aggregateRootDef.Meta.GetRepository().Remove(aggregateRootDef.Id);
            if (_eventAggregator != null)
                _eventAggregator.PublishOnCurrentThread(new ReopenInvalidatedDocumentsMessage());
        }

        public void SafeDelete<TAggregateRoot>(IEnumerable<EntityId> ids)
            where TAggregateRoot : class, ICanBeEntity
        {
            SafeDelete(typeof(TAggregateRoot), ids);
        }

        public void SafeDelete(IEnumerable<ProductComponentDefinition> aggregateRootDefs)
        {
            SafeDelete(aggregateRootDefs.GroupBy(def => def.Meta.GetRepository().Type, def => def.Id));
        }

        public void SafeDelete(IEnumerable<IGrouping<Type, EntityId>> entries)
        {
            // Each group is fully handled, with its references neutralized and its ids removed,
            // before the next group starts. The message is published once, after all groups.
            foreach (var entry in entries)
                SafeDeleteImpl(entry.Key, entry);

            if (_eventAggregator != null)
                _eventAggregator.PublishOnCurrentThread(new ReopenInvalidatedDocumentsMessage());
        }

        public void SafeDelete(Type aggregateRootType, IEnumerable<EntityId> ids)
        {
            SafeDeleteImpl(aggregateRootType, ids);

            if (_eventAggregator != null)
                _eventAggregator.PublishOnCurrentThread(new ReopenInvalidatedDocumentsMessage());
        }

        private void SafeDeleteImpl(Type aggregateRootType, IEnumerable<EntityId> ids)
        {
            // ids is enumerated twice, here and in the removal loop, so it must yield the same ids
            // both times. Groupings from GroupBy meet this.
            NeutralizeAllReferences(Finder.FindAllReferences(aggregateRootType, ids));

            ARGRepository argRepository;
            if (Finder.Graph.TryGetRepository(aggregateRootType, out argRepository))
            {
                // Removal goes through the repository the graph holds for this type.
                var repo = argRepository.Repository;

                foreach (var id in ids)
                    repo.Remove(id);
            }
            else
                throw new ArgumentException("The specified type is not an aggregate root type or basetype.", "aggregateRootType");
        }

        private static void NeutralizeAllReferences(IEnumerable<FindResult> findResults)
        {
            foreach (var findResult in findResults)
            {
                foreach (var reference in findResult.References)
                {
                    // Any stops at the first handler returning true. With no handlers registered,
                    // every reference is set to null.
                    if (!CustomDeleteHandlers.Any(customDeleteHandler => customDeleteHandler(reference, findResult.Referred.Id)))
                        reference.SetToNull();
                }

                // Saved once per FindResult after all its references are changed. A referrer that
                // pointed at several deleted ids has several FindResults and is saved once for
                // each.
                findResult.Referrer.Meta.GetRepository().Save(findResult.Referrer);
            }
        }
    }
}
