/*
 * Renames an aggregate root by giving it a new id and then pointing every reference found by the
 * RobustReferenceFinder at that id. References are found before the id changes, since the finder
 * locates the root's graph node by its current id. The root is then saved with the old id passed
 * along. Each reference is offered to the static CustomRenameHandlers before falling back to
 * SetTo(newId). Referrers are saved one FindResult at a time, and a
 * ReopenInvalidatedDocumentsMessage is published at the end when an event aggregator was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.Messages;

namespace Welnevan.ProductModeling.DefinitionDOM.SafeOperations
{
    /// <summary>
    /// The SafeRenamer is a VERY useful utility class that can be used to rename an AR (identified by
    /// Type/Guid or simply by its ProductComponentDefinition instance) and update any references towards it
    /// with the new Name/Id. No dead references should remain after renaming.
    /// The SafeRenamer internally uses the RobustReferenceFinder.
    /// </summary>
    public class SafeRenamer
    {
        private readonly CoreEvents.IEventAggregator _eventAggregator;

        public RobustReferenceFinder Finder { get; private set; }

        /// <summary>
        /// Static and shared by all SafeRenamer instances; the first handler returning true claims
        /// a reference.
        /// </summary>
        public static readonly List<RenameHandler> CustomRenameHandlers = new List<RenameHandler>();

        /// <summary>
        /// originalId and newId are the ids before and after the rename. Returning true skips the
        /// default SetTo and any later handler.
        /// </summary>
        public delegate bool RenameHandler(IReferenceBetweenAggregateRoots reference, EntityId originalId,
            EntityId newId);

        public SafeRenamer(RobustReferenceFinder finder, CoreEvents.IEventAggregator eventAggregator = null)
        {
            Finder = finder;
            _eventAggregator = eventAggregator;
        }

        public void SafeRename<TAggregateRoot>(EntityId oldId, EntityId newId)
            where TAggregateRoot : class, ICanBeEntity
        {
            var aggregateRootDef = Finder.GetDefinitionOrNull<TAggregateRoot>(oldId);
            SafeRename(aggregateRootDef, newId);
        }

        public void SafeRename(EntityId oldId, EntityId newId, Type aggregateRootType)
        {
            // GetDefinitionOrNull with a Type casts directly, so an entity that is not a
            // definition throws InvalidCastException here.
            var aggregateRootDef = Finder.GetDefinitionOrNull(aggregateRootType, oldId);
            SafeRename(aggregateRootDef, newId);
        }

        public void SafeRename(ProductComponentDefinition aggregateRootDef, EntityId newId)
        {
            // Must run before the Id changes, because FindAllReferences looks up the graph node by
            // aggregateRootDef.Id.
            var findResults = Finder.FindAllReferences(aggregateRootDef);
            var originalID = aggregateRootDef.Id;

            // The in-memory definition takes the new id first, and Save receives the old id as its
            // second argument.
            aggregateRootDef.Id = newId;
            aggregateRootDef.Meta.GetRepository().Save(aggregateRootDef, originalID);

            UpdateAllReferences(findResults, originalID, newId);

            if (_eventAggregator != null)
                _eventAggregator.PublishOnCurrentThread(new ReopenInvalidatedDocumentsMessage());
        }

        public void SafeRename<TAggregateRoot>(EntityId oldId, EntityStub newStub)
            where TAggregateRoot : class, ICanBeEntity
        {
            var aggregateRootDef = Finder.GetDefinitionOrNull<TAggregateRoot>(oldId);
            SafeRename(aggregateRootDef, newStub);
        }

        public void SafeRename(EntityId oldId, EntityStub newStub, Type aggregateRootType)
        {
            var aggregateRootDef = Finder.GetDefinitionOrNull(aggregateRootType, oldId);
            SafeRename(aggregateRootDef, newStub);
        }

        public void SafeRename(ProductComponentDefinition aggregateRootDef, EntityStub newStub)
        {
            var findResults = Finder.FindAllReferences(aggregateRootDef);
            var originalID = aggregateRootDef.Id;

            // Here the stub, not the definition, is saved, and aggregateRootDef.Id stays unchanged
            // in memory. References still move to newStub.Id.
            aggregateRootDef.Meta.GetRepository().Save(newStub, originalID);

            UpdateAllReferences(findResults, originalID, newStub.Id);

            if (_eventAggregator != null)
                _eventAggregator.PublishOnCurrentThread(new ReopenInvalidatedDocumentsMessage());
        }

        private static void UpdateAllReferences(IEnumerable<FindResult> findResults, EntityId originalID, EntityId newId)
        {
            foreach (var findResult in findResults)
            {
                foreach (var reference in findResult.References)
                {
                    // Example: renaming X to Y where referrer R holds two references to X gives
                    // one FindResult with two references. With no handlers, both are set to Y and
                    // R is saved once.
                    if (!CustomRenameHandlers.Any(customRenameHandler => customRenameHandler(reference, originalID, newId)))
                        reference.SetTo(newId);
                }

                findResult.Referrer.Meta.GetRepository().Save(findResult.Referrer);
            }
        }
    }
}
