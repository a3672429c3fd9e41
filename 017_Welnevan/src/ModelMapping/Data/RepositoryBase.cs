/*
 * Base for repositories of one aggregate root type. A subclass supplies GetAll, Remove and Save,
 * and every default read here (single lookup, stubs, ids, count, containment) is derived from
 * GetAll by a linear scan, so overriding GetAll changes them all. Subclasses report mutations
 * through the protected Fire helpers, which build a RepositoryChangedMessage tagged with the
 * aggregate type and raise Changed. Saving a stub is refused unless overridden, and
 * ToAnyRepository wraps this instance in a non-generic view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.Utils;
using Welnevan.Utils;

namespace Welnevan.ModelMapping.Data {
    public abstract class RepositoryBase<TAggregateRoot> : DisposableBase, IRepository<TAggregateRoot>
    where TAggregateRoot : class, ICanBeEntity
    {

        #region "Properties"
        public ILibrary Library { get; }

        #region IRepositoryBase

        /// <summary>
        /// Resolved from the library's registry on every access, not cached.
        /// </summary>
        public ClassMeta Meta => Library.MetaObjectRegistry.TryGetClassMeta(typeof(TAggregateRoot));

        #endregion
        #endregion

        public abstract IEnumerable<TAggregateRoot> GetAll();

        public virtual TAggregateRoot TryGetSingle(EntityId key, IProductContext customContext = null)
            => GetAll().FirstOrDefault(x => x.Id == key);

        #region implementation of IRepositoryBase

        /// <summary>
        /// Builds the whole stub sequence just to count it, so each read enumerates GetAll in full.
        /// </summary>
        public virtual int Count => GetAllEntityStubs().Count();
        /// <summary>
        /// No modification time is tracked by default; subclasses may override this.
        /// </summary>
        public virtual DateTime? LastWriteTime => null;

        #region EntityStubs

        public virtual IEnumerable<EntityStub> GetAllEntityStubs()
        => GetAll().Select(x => x.GetEntityStub(this));

        public virtual IEnumerable<EntityId> GetAllIds() => GetAllEntityStubs().Select(x => x.Id);

        public virtual EntityStub TryGetEntityStub(EntityId key) => GetAllEntityStubs().FirstOrDefault(stub => stub.Id == key);
        #endregion

        /// <summary>
        /// Starts with an empty handler so the Fire methods can invoke it without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action<RepositoryChangedMessage> Changed = a => { };

        protected RepositoryBase(ILibrary library)
        {
            Library = library;
        }

        public abstract RepositoryChangeInfo Remove(EntityId key);
        public abstract RepositoryChangeInfo Save(TAggregateRoot entity, EntityId originalId = null);
        /// <summary>
        /// Stub saving is unsupported here; only subclasses that override this accept stubs.
        /// </summary>
        public virtual RepositoryChangeInfo Save(EntityStub entityStub, EntityId originalId = null) {
            throw new InvalidOperationException("Saving EntityStub is invalid " +
                $"for {GetType().GetFriendlyName()}!");
        }
        public virtual bool ContainsEntityWithId(EntityId key)
            => GetAllEntityStubs().Any(s => s.Id == key);
        
        protected void FireRemoved(EntityId key) {
            var message = RepositoryChangedMessage.Removed<TAggregateRoot>(key);
            Changed(message);
        }
        protected void FireCreated(EntityId currentId) {
            var message = RepositoryChangedMessage.Created<TAggregateRoot>(currentId);
            Changed(message);
        }
        /// <summary>
        /// Carries both ids so listeners can follow an entity whose id changed during the save.
        /// </summary>
        protected void FireUpdated(EntityId currentId, EntityId originalId) {
            var message = RepositoryChangedMessage.Updated<TAggregateRoot>(currentId, originalId);
            Changed(message);
        }
        protected void InvokeChanged(RepositoryChangedMessage message) => Changed(message);

        #region TypeErasure
        public Type Type => typeof(TAggregateRoot);

        public IAnyRepository ToAnyRepository() => TypeErasedRepositoryImpl<TAggregateRoot>.Create(this);

        #endregion

        #endregion
    }
}
