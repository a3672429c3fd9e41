/*
 * Adapters that expose a typed IRepository<T> through the non-generic IAnyRepository by forwarding
 * each member to the wrapped repository, casting objects to T where a typed argument is needed.
 * Create picks the ordered adapter when the repository also implements IOrderedRepository<T>,
 * which adds index-based access and reordering.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data {

	public class TypeErasedRepositoryImpl<T> : IAnyRepository where T : class, ICanBeEntity {

		public Type Type {
			get { return typeof(T); }
		}

		protected IRepository<T> Repository { get; }

		public IRepositoryBase ActualRepository {
			get { return Repository; }
		}

		/// <summary>
		/// The plain adapter reports true, and the ordered adapter overrides it with false.
		/// </summary>
		public virtual bool UseSafeOperationsIfPossible {
			get { return true; }
		}

		/// <summary>
		/// Protected, so instances come from Create or from the ordered subclass.
		/// </summary>
		protected TypeErasedRepositoryImpl (IRepository<T> repository)
		{
			Repository = repository;
		}

		public static TypeErasedRepositoryImpl<T> Create (IRepository<T> repository)
		{
			var orderedRepository = repository as IOrderedRepository<T>;
			if (orderedRepository == null)
				return new TypeErasedRepositoryImpl<T>(repository);

			return new TypeErasedOrderedRepositoryImpl<T>(orderedRepository);
		}

		/// <summary>
		/// Handlers attach directly to the wrapped repository's event, so a handler added through
		/// one wrapper can be removed through another wrapper around the same repository.
		/// </summary>
		public event Action<RepositoryChangedMessage> Changed {
			add { Repository.Changed += value; }
			remove { Repository.Changed -= value; }
		}

		public object TryGetSingle (EntityId key, IProductContext customContext = null)
		{
			return Repository.TryGetSingle(key, customContext);
		}

		public EntityStub TryGetEntityStub (EntityId key)
		{
			return Repository.TryGetEntityStub(key);
		}

		public IEnumerable<object> GetAll ()
		{
			return Repository.GetAll();
		}

		public IEnumerable<EntityStub> GetAllEntityStubs ()
		{
			return Repository.GetAllEntityStubs();
		}

		public IEnumerable<EntityId> GetAllIds ()
		{
			return Repository.GetAllIds();
		}

		public RepositoryChangeInfo Remove (EntityId key)
		{
			return Repository.Remove(key);
		}

		public RepositoryChangeInfo Save (object entity, EntityId originalId = null)
		{
			// An entity that is not a T fails the cast with InvalidCastException.
			return Repository.Save((T)entity, originalId);
		}

		public RepositoryChangeInfo Save (EntityStub entityStub, EntityId originalId = null)
		{
			return Repository.Save(entityStub, originalId);
		}

		public bool ContainsEntityWithId (EntityId key)
		{
			return Repository.ContainsEntityWithId(key);
		}

		public int Count {
			get { return Repository.Count; }
		}

		public DateTime? LastWriteTime {
			get { return Repository.LastWriteTime; }
		}

		public ILibrary Library {
			get { return ActualRepository.Library; }
		}
	}

	public class TypeErasedOrderedRepositoryImpl<T> : TypeErasedRepositoryImpl<T>, IAnyOrderedRepository where T : class, ICanBeEntity {

		/// <summary>
		/// This cast cannot fail, because the only constructor takes an
		/// IOrderedRepository&lt;T&gt;.
		/// </summary>
		protected new IOrderedRepository<T> Repository {
			get { return (IOrderedRepository<T>)base.Repository; }
		}

		public override bool UseSafeOperationsIfPossible {
			get { return false; }
		}

		internal TypeErasedOrderedRepositoryImpl (IOrderedRepository<T> repository) : base(repository)
		{
		}

		public EntityStub TryGetEntityStub (int index)
		{
			return Repository.TryGetEntityStub(index);
		}

		public object TryGetSingle (int index, IProductContext customContext = null)
		{
			return Repository.TryGetSingle(index, customContext);
		}

		public RepositoryChangeInfo Remove (int index)
		{
			return Repository.Remove(index);
		}

		public void MoveDown (EntityStub stub)
		{
			Repository.MoveDown(stub);
		}

		public void MoveUp (EntityStub stub)
		{
			Repository.MoveUp(stub);
		}

		public RepositoryChangeInfo Save (int index, object value)
		{
			// The value is cast to T, so an object of another type throws InvalidCastException.
			return Repository.Save(index, (T)value);
		}
	}
}
