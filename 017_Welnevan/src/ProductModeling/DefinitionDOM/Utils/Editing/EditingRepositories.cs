/*
 * Supplies three in-memory FakeRepository implementations for editing sessions, each serving
 * EntityStubs without a backing store. StubRepository keeps an ordered, reorderable list of stubs
 * with add and remove. OneElementFakeRepository wraps one definition plus a cached stub of it, and
 * its Save methods replace or update that definition and mark the owning session changed.
 * SingleSelectorChoiceEnumeratorProxyRepository is a read-only view of an entry's reference
 * choices that refreshes them before each enumeration. Successful writes raise a change message
 * through TryInvokeChangedEvent, while unsupported operations throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM.Utils.Editing
{
    public class StubRepository : FakeRepository, IHasMovableItems
    {
        /// <summary>
        /// The order of this list is the order in which stubs are served and moved; Save keeps the
        /// ids unique.
        /// </summary>
        private readonly List<EntityStub> _repositoryItems;

        public override bool UseSafeOperationsIfPossible
        {
            get { return false; }
        }

        public StubRepository(ComplexComponentMeta meta, IEnumerable<EntityStub> repositoryItems = null)
            : base(meta)
        {
            // The incoming sequence is copied, so later adds, removals and moves do not touch the
            // caller's collection.
            _repositoryItems = repositoryItems?.ToList() ?? new List<EntityStub>();
        }

        public override EntityStub TryGetEntityStub(EntityId key)
        {
            // SingleOrDefault returns null for an unknown id and throws InvalidOperationException
            // if two stubs share the id.
            return _repositoryItems.SingleOrDefault(x => x.Id == key);
        }

        public override IEnumerable<EntityStub> GetAllEntityStubs()
        {
            return _repositoryItems;
        }

        public override IEnumerable<EntityId> GetAllIds()
        {
            return _repositoryItems.Select(s => s.Id);
        }

        public override RepositoryChangeInfo Remove(EntityId key)
        {
            // A missing id throws MissingEntityException; the Removed message is raised only after
            // the stub has left the list.
            var item = _repositoryItems.SingleOrDefault(x => x.Id == key);
            if (item == null)
                throw new MissingEntityException(key);
            _repositoryItems.Remove(item);
            TryInvokeChangedEvent(RepositoryChangedMessage.Removed<EntityStub>(item.Id));
            return RepositoryChangeInfo.Removed;
        }

        public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null)
        {
            // A stub whose id is already present is refused with NotSupportedException, so this
            // Save only ever creates and never updates.
            if (_repositoryItems.SingleOrDefault(x => x.Id == entityStub.Id) != null)
                throw new NotSupportedException();

            _repositoryItems.Add(entityStub);
            TryInvokeChangedEvent(RepositoryChangedMessage.Created<EntityStub>(entityStub.Id));
            return RepositoryChangeInfo.Created;
        }

        public override int Count
        {
            get { return _repositoryItems.Count; }
        }

        public void MoveDown(EntityStub stub)
        {
            // For [A, B, C], stub C sits at index 2, which equals Count - 1, so nothing happens;
            // for B the list becomes [A, C, B].
            var index = GetItemIndexBasedOnStub(stub);

            if (index == _repositoryItems.Count - 1)
                return; //al ultimo no se le puede bajar

            _repositoryItems.Swap(index, index + 1);
        }

        /// <summary>
        /// Prefers the stub's own Index and searches the list only when that is -1. A stub that is
        /// still not found throws InvalidOperationException, so MoveUp and MoveDown reject stubs
        /// that are not in this repository.
        /// </summary>
        public int GetItemIndexBasedOnStub(EntityStub stub)
        {
            var index = stub.Index;

            if (index == -1)
                index = _repositoryItems.IndexOf(stub);

            if (index == -1)
                throw new InvalidOperationException(string.Format(
                    "You can't move the the actual item ({0}) in StubRepository!", stub.Id));
            return index;
        }

        /// <summary>
        /// For [A, B, C], moving B up gives [B, A, C]; moving the first item is a no-op.
        /// </summary>
        public void MoveUp(EntityStub stub)
        {
            var index = GetItemIndexBasedOnStub(stub);

            if (index == 0)
                return; //al primero no se le puede subir

            _repositoryItems.Swap(index, index - 1);
        }

        #region NotSuported

        public override IEnumerable<object> GetAll()
        {
            throw new NotSupportedException();
        }

        public override bool ContainsEntityWithId(EntityId key)
        {
            throw new NotSupportedException();
        }

        public override object TryGetSingle(EntityId key, IProductContext customContext = null)
        {
            throw new NotSupportedException();
        }

        public override RepositoryChangeInfo Save(object entity, EntityId originalId = null)
        {
            // Only EntityStub instances are accepted, and they go through the stub Save above; any
            // other object throws.
            var stub = entity as EntityStub;

            if (stub != null)
                return Save(stub, originalId);

            throw new NotSupportedException();
        }

        #endregion
    }

    public class OneElementFakeRepository : FakeRepository
    {
        private ProductComponentDefinition _definition;
        private EntityStub _stubOfDefinition;
        public override bool UseSafeOperationsIfPossible => true;

        /// <summary>
        /// There is always exactly one item: the wrapped definition.
        /// </summary>
        public override int Count => 1;

        public DefinitionEditingSession OwnerSession {get; internal set;}

        /// <summary>
        /// The repository is typed by the root meta of the definition. A stub of the definition is
        /// taken at once, so stub lookups need no conversion.
        /// </summary>
        public OneElementFakeRepository(ProductComponentDefinition definition)
            : base(definition.Meta.RootMeta)
        {
            _definition = definition;
            _stubOfDefinition = definition.ToStub();
        }
        
        public override object TryGetSingle(EntityId key, IProductContext customContext = null)
        {
            // Only the wrapped definition's id matches; every other key yields null rather than
            // throwing.
            if (key != _definition.Id)
                return null;

            return _definition;
        }

        public override EntityStub TryGetEntityStub(EntityId key)
        {
            if (key != _stubOfDefinition.Id)
                return null;

            return _stubOfDefinition;
        }

        public override IEnumerable<object> GetAll()
        {
            return new[] { _definition };
        }

        public override IEnumerable<EntityStub> GetAllEntityStubs()
        {
            return new[] { _stubOfDefinition };
        }

        public override IEnumerable<EntityId> GetAllIds()
        {
            return new[] { _definition.Id };
        }

        #region NotSuported

        public override RepositoryChangeInfo Remove(EntityId key)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// entity must be a ProductComponentDefinition or the cast throws. It replaces the wrapped
        /// definition and the cached stub is rebuilt from it. OwnerSession must already be set, or
        /// TrySetChanged fails with NullReferenceException.
        /// </summary>
        public override RepositoryChangeInfo Save(object entity, EntityId originalId = null)
        {
            _definition = (ProductComponentDefinition) entity;
            _stubOfDefinition = _definition.ToStub();

            TryInvokeChangedEvent(RepositoryChangedMessage.Updated(_definition.Id, originalId, Type));
            OwnerSession.TrySetChanged();

            return RepositoryChangeInfo.Updated;
        }

        /// <summary>
        /// Unlike the object overload, this keeps the same definition instance and copies the
        /// stub's values into it through ItemMeta, then rebuilds the cached stub from the result.
        /// </summary>
        public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null)
        {
            ItemMeta.Stub2Definition(entityStub, _definition);
            _stubOfDefinition = _definition.ToStub();

            TryInvokeChangedEvent(RepositoryChangedMessage.Updated(entityStub.Id, originalId, Type));
            OwnerSession.TrySetChanged();

            return RepositoryChangeInfo.Updated;
        }

        public override bool ContainsEntityWithId(EntityId key)
        {
            return key == _definition.Id;
        }
    }


    public class SingleSelectorChoiceEnumeratorProxyRepository : FakeRepository
    {
        public IDefinitionEditingSession OwnerSession { get; }
        private readonly DefinitionSubEntry _entry; //for making a refresh before enumerating
        /// <summary>
        /// Obtained once in the constructor but invoked on every enumeration, so it reflects
        /// whatever Refresh has reset.
        /// </summary>
        private readonly Func<IEnumerable<EntityStub>> _choiceEnumerator;
        private readonly ILibrary _library;
        public override bool UseSafeOperationsIfPossible => false;

        /// <summary>
        /// The entry must allow the Reference value option, otherwise InvalidOperationException is
        /// thrown. Its declared class meta must be a ComplexComponentMeta, or the cast in the base
        /// call throws.
        /// </summary>
        public SingleSelectorChoiceEnumeratorProxyRepository(IDefinitionEditingSession ownerSession, DefinitionSubEntry entry)
            : base((ComplexComponentMeta)entry.DeclaredValueClassMeta)
        {
            OwnerSession = ownerSession;
            _library = entry.OwnerProductComponent.Library;
            if (!entry.AvailableValueOptions.Contains(ValueOption.Reference))
                throw new InvalidOperationException(
                    $"Can't create SingleSelectorChoiceEnumeratorProxyRepository for {entry}! Reference value option is not allowed!");
            _entry = entry;
            _choiceEnumerator = _entry.GetEntitySourceChoicesEnumerator();
        }


        /// <summary>
        /// Only a PropertyDefinition with a custom source is refreshed; other entries are
        /// enumerated as they are.
        /// </summary>
        void Refresh()
        {
            // If we are editing a custom choices property, we remove all variants from global cache
            // so the definitions are re-served from their owner library instead of caching "old" ones
            // that hold "old" selected entities (and can cause inconsistencies when saving session)
            var property = _entry as PropertyDefinition;
            if (property != null && property.HasCustomSource)
            {
                _library.RemoveAllVariantsFromGlobalCache(OwnerSession.EditedRootDefinition, true);

                var entryRoot = _entry.FindRootDefinition();
                entryRoot.ForceCalculateEntityQualifiedPathForEachSubentry(); //This way _entry will be able to calculate his entity

                property.RefreshCustomReferenceChoices(entryRoot); //This deletes _choicesEnumerator cache of _entry definition
            }
        }

        public override IEnumerable<EntityStub> GetAllEntityStubs()
        {
            Refresh();
            return _choiceEnumerator();
        }

        public override IEnumerable<EntityId> GetAllIds()
        {
            // Each call runs GetAllEntityStubs again, and with it Refresh.
            return GetAllEntityStubs().Select(s => s.Id);
        }

        public override int Count
        {
            // Every read enumerates and refreshes all choices, so counting costs as much as a full
            // GetAllEntityStubs.
            get { return GetAllEntityStubs().Count(); }
        }

        #region NotSuported

        public override object TryGetSingle(EntityId key, IProductContext customContext = null)
        {
            // Lookup by id is not supported here, but it returns null instead of throwing like the
            // other unsupported members.
            return null;
        }

        public override IEnumerable<object> GetAll()
        {
            throw new InvalidRepositoryOperationException(GetType(), "GetAll");
        }

        public override RepositoryChangeInfo Remove(EntityId key)
        {
            throw new InvalidRepositoryOperationException(GetType(), "Remove");
        }

        public override RepositoryChangeInfo Save(object entity, EntityId originalId = null)
        {
            throw new InvalidRepositoryOperationException(GetType(), "Save");
        }

        public override RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null)
        {
            throw new InvalidRepositoryOperationException(GetType(), "Save");
        }

        #endregion
    }
}
