/*
 * Extension methods for the repository layer. They fetch single entities by id and turn a null
 * result into EntityNotFoundException. They resolve repositories from the service container by
 * closing IRepository<> over an entity type, register every concrete repository class in a
 * dependency container, and enumerate or reload the registered repositories. Creation settings are
 * applied by asking the repository's library for a sub-context and passing it to TryGetSingle.
 * Typed IRepository<T> and type-erased IAnyRepository get matching overloads, and the type-erased
 * form is obtained with ToAnyRepository.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data.EntityStubs;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.Data {
	public static class RepositoryExtensions {

		/// <summary>
		/// The Get forms rely on TryGetSingle returning null for an unknown id and turn that into
		/// EntityNotFoundException, so callers never receive null from them.
		/// </summary>
		public static T GetSingle<T> (this IRepository<T> repository, EntityId id) where T : class, ICanBeEntity {
			var single = repository.TryGetSingle(id);
			if (single == null)
				throw new EntityNotFoundException(repository, id);

			return single;
		}

		public static T GetSingle<T> (this IRepository<T> repository, EntityId id, CreationSettings creationSettings) where T : class, ICanBeEntity {
			// The settings take effect only through the sub-context built here, which is passed as
			// the custom context of the lookup.
			var ctx = repository.Library.GetSubContextWithSettings(creationSettings);
			var single = repository.TryGetSingle(id, ctx);
			if (single == null)
				throw new EntityNotFoundException(repository, id);

			return single;
		}

		public static T TryGetSingle<T> (this IRepository<T> repository, EntityId id, CreationSettings creationSettings) where T : class, ICanBeEntity {
			var ctx = repository.Library.GetSubContextWithSettings(creationSettings);
			return repository.TryGetSingle(id, ctx);
		}

		public static object GetSingle (this IAnyRepository repository, EntityId id)
		{
			var single = repository.TryGetSingle(id);
			if (single == null)
				throw new EntityNotFoundException(repository, id);

			return single;
		}

		public static object TryGetSingle (this IAnyRepository repository, EntityId id, CreationSettings creationSettings)
		{
			// IAnyRepository reaches the library through ActualRepository, the wrapped typed
			// repository.
			var ctx = repository.ActualRepository.Library.GetSubContextWithSettings(creationSettings);
			return repository.TryGetSingle(id, ctx);
		}

		public static ProductComponentClassMeta TryGetProductComponentClassMeta (this IRepositoryBase repository)
		{
			// Null when the registry has no class meta for the repository's entity type, or when
			// that meta is not a ProductComponentClassMeta.
			return repository.Library.MetaObjectRegistry.TryGetClassMeta(repository.Type) as ProductComponentClassMeta;
		}

		public static ProductComponentClassMeta TryGetProductComponentClassMeta (this IAnyRepository repository)
		{
			return repository.Library.MetaObjectRegistry.TryGetClassMeta(repository.Type) as ProductComponentClassMeta;
		}

		/// <summary>
		/// Puts stubs whose ids the class meta marks as reserved ahead of all others and keeps each
		/// group in the repository's order. For stubs A, B and C where only B is reserved, the
		/// result is B, A, C. Without a product component meta the stubs come back unsorted.
		/// </summary>
		public static IEnumerable<EntityStub> GetAllEntityStubsSorted (this IAnyRepository repository)
		{
			var classMeta = TryGetProductComponentClassMeta(repository);
			if (classMeta == null)
				return repository.GetAllEntityStubs();

			var special = new List<EntityStub>();
			var normal = new List<EntityStub>();
			foreach (var stub in repository.GetAllEntityStubs()) {
				if (classMeta.IsReserved(stub.Id))
					special.Add(stub);
				else
					normal.Add(stub);
			}
			special.AddRange(normal);
			return special;
		}

		public static IAnyRepository GetRepository (this ILibrary library, Type entityType)
		{
			return library.Services.GetRepository(entityType);
		}

		public static IAnyRepository GetRepository (this Welnevan.DependencyInjection.IServiceLocator services, Type entityType)
		{
			return services.GetRepositoryBase(entityType).ToAnyRepository();
		}

		public static IRepositoryBase GetRepositoryBase (this Welnevan.DependencyInjection.IServiceLocator services, Type entityType)
		{
			// Closes the open IRepository<> over the entity type, so an entity type Foo gives
			// IRepository<Foo>. RegisterAllRepositories registers implementations under that same
			// service type.
			var repoType = typeof(IRepository<>).MakeGenericType(entityType);
			return (IRepositoryBase)services.GetInstance(repoType);
		}

		public static bool TryRemove (this IAnyRepository repository, EntityId id)
		{
			// Checking first means an absent id yields false without calling Remove. True comes
			// only when Remove reports Removed.
			if (!repository.ContainsEntityWithId(id))
				return false;

			return repository.Remove(id) == RepositoryChangeInfo.Removed;
		}

		public static bool TryRemove<T> (this IRepository<T> repository, EntityId id) where T : class, ICanBeEntity
		{
			if (!repository.ContainsEntityWithId(id))
				return false;

			return repository.Remove(id) == RepositoryChangeInfo.Removed;
		}

		public static void ReloadAllFileSystemRepositories (this ILibrary library)
		{
			library.ReloadFileSystemRepositories(library.EnumerateAllFileSystemRepositories());
		}

		public static void ReloadFileSystemRepositories (this ILibrary library, IEnumerable<IAnyRepository> repositories)
		{
			// Repositories are reloaded in the order given by AggregateRootGraph.Order, not in the
			// order they were supplied.
			foreach (var repository in  Welnevan.ProductModeling.DefinitionDOM.AggregateRootGraph.AggregateRootGraph.Order(repositories))
				repository.ActualRepository.Reload();
		}

		///<summary>Some repositories are read-only, and thus cannot be reloaded.</summary>
		public static void Reload (this IRepositoryBase repository)
		{
			var fileSystemRepository = repository as Welnevan.ModelMapping.Data.IFileSystemRepository;
			if (!(repository is Welnevan.ModelMapping.Data.IFileSystemRepository))
				throw new InvalidOperationException(repository.GetType().GetFriendlyName()+" is not a file system repository!");

			fileSystemRepository.Reload();
		}

		public static EntityStub GetEntityStub<T>(this ICanBeEntity entity, IRepository<T> repository) where T : class, ICanBeEntity
		{
			// An entity without an Id is rejected with InvalidOperationException. The stub pairs
			// the id with the type-erased wrapper of the repository.
			if (entity.Id == null)
				throw new InvalidOperationException(string.Format("{0}(): {1} instance is not an entity!", "GetEntityStub", entity));

			return new EntityStub(entity.Id) { Repository = repository.ToAnyRepository() };
		}

		public static EntityStub GetEntityStub<T> (this EntityId entityId, IRepository<T> repository) where T : class, ICanBeEntity
		{
			if (entityId == null)
				throw new InvalidOperationException("GetEntityStub(): not an entity!");

			return new EntityStub(entityId) { Repository = repository.ToAnyRepository() };
		}

		///<summary>Enumerates the sub-interfaces of the given base repo type.</summary>
		internal static IEnumerable<Type> AllSubRepositoryInterfaceTypes (this Welnevan.DependencyInjection.ComponentRegistry components, Type baseRepositoryType)
		{
			// Takes the entity type from the first generic argument, so IRepository<Animal> gives
			// Animal. It then yields IRepository<X> for every registered component type X
			// assignable to that type, leaving out the type itself. The query is deferred and
			// reads components.Types only when enumerated.
			Type entityType = baseRepositoryType.GetGenericArguments()[0];
			return
				from t in components.Types
				where entityType.IsAssignableFrom(t) && t != entityType
				select typeof(IRepository<>).MakeGenericType(t);
		}

		public static bool IsRepositoryInterface(this Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IRepository<>);
		}

		public static void RegisterAllRepositories (this Welnevan.DependencyInjection.IDependencyContainer services, Welnevan.DependencyInjection.ComponentRegistry components, bool asSingleton = true)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			// Only non-generic types that implement some closed IRepository<> are taken, and each
			// is registered under that interface.
			var repoTypesQuery = from t in components.Types
								 where !t.IsGenericType && t.GetInterfaces(true).Any(ti => ti.IsRepositoryInterface())
								 select t;

			// ToArray runs the query once, before any registration is added.
			foreach (Type repo in repoTypesQuery.ToArray()) {
				// Single throws when a class implements more than one closed IRepository<>
				// interface, so each repository class must serve exactly one entity type.
				var repoInterface = repo.GetInterfaces(true).Single(ti => ti.IsRepositoryInterface());

				services.Register(repoInterface, repo, asSingleton);
			}
		}

		public static IEnumerable<IRepositoryBase> EnumerateAllRepositories (this ILibrary library)
		{
			return library.Services.EnumerateAllRepositories();
		}

		public static IEnumerable<IRepositoryBase> EnumerateAllRepositories (this Welnevan.DependencyInjection.IDependencyContainer services)
		{
			// The query is deferred: every enumeration walks the container's registrations again
			// and calls GetInstance for each service type assignable to IRepositoryBase.
			return 
				from registration in services.GetRegistrations()
				where registration.ServiceType.IsAssignableTo<IRepositoryBase>()
				select registration.ServiceType
				into t
				select (IRepositoryBase)services.GetInstance(t);
				
		}

		public static IEnumerable<IAnyRepository> EnumerateAllFileSystemRepositories (this ILibrary library)
		{
			// Resolves one repository for each entry in the library's FileSystemRepositories,
			// using the entry's entity type.
			return
				from entry in library.FileSystemRepositories.Entries
				select library.GetRepository(entry.EntityType);
		}

		public static IEnumerable<IAnyRepository> EnumerateAll_AnyRepositories (this ILibrary library)
		{
			return library.Services.EnumerateAll_AnyRepositories();
		}

		public static IEnumerable<IAnyRepository> EnumerateAll_AnyRepositories (this Welnevan.DependencyInjection.IDependencyContainer services)
		{
			return 
				from registration in services.GetRegistrations()
				where registration.ServiceType.IsAssignableTo<IRepositoryBase>()
				select registration.ServiceType
				into t
				select ((IRepositoryBase)services.GetInstance(t)).ToAnyRepository();

		}

		/// <summary>
		/// Indicates whether the repository can be ordered by mapping discrete indexes
		/// to entities.
		/// </summary>
		/// <param name="repository">The repository to check.</param>
		public static bool IsOrderedRepository (this IAnyRepository repository)
		{
			// True for a TypeErasedOrderedRepositoryImpl, which TypeErasedRepositoryImpl.Create
			// returns when the wrapped repository is an IOrderedRepository<T>.
			return repository is IAnyOrderedRepository;
		}
	}
}
