/*
 * Extension methods that find the data tools registered for an entity type in the dependency
 * container, either by generic type or at runtime from a repository, register tool collection
 * types, and test trait flags. Lookups return an empty sequence when nothing is registered instead
 * of trying to resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Welnevan.DebugUtils;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DataTools
{
	public static class DataToolExtensions
	{
		public static IEnumerable<IRepositoryTool> GetAllTools<T>(this IDependencyContainer services)
			where T : class, ICanBeEntity
		{
			// Checking the enumerable registration first avoids resolving a collection that was
			// never registered.
			if (!services.HasRegistration<IEnumerable<IRepositoryDataToolCollection<T>>>())
				return Enumerable.Empty<IRepositoryTool>();

			var collections = services.GetAllInstances<IRepositoryDataToolCollection<T>>();
			return collections.SelectMany(c => c.Tools);
		}

		public static IEnumerable<IRepositoryTool> GetAllTools(this IAnyRepository repository)
		{
			// Only aggregate root base types get tools; the closed generic types are built by
			// reflection because the entity type is known only at runtime.
			if (!repository.Library.MetaObjectRegistry.GetClassMeta(repository.Type).IsAggregateRootBaseType)
				return Enumerable.Empty<IRepositoryTool>();

			var s = repository.Library.Services;
			Type toolCollectionT = typeof(IRepositoryDataToolCollection<>).MakeGenericType(repository.Type);
			Type enumerableOfToolCollectionsT = typeof(IEnumerable<>).MakeGenericType(toolCollectionT);
			if (!s.HasRegistration(enumerableOfToolCollectionsT))
				return Enumerable.Empty<IRepositoryTool>();

			var collections = s.GetAllInstances(toolCollectionT).Cast<IRepositoryDataToolCollection>();
			return collections.SelectMany(c => c.Tools);
		}

		public static IEnumerable<IRepositoryTool> GetAllTools(this IRepositoryBase repository)
		{
			return GetAllTools(repository.ToAnyRepository());
		}

		public static IRepositoryTool FindTool<T>(this IDependencyContainer services, string idOrSubstring)
			where T : class, ICanBeEntity
		{
			// Returns the first tool whose Id contains the text, using ordinal case-sensitive
			// matching, or null when none does.
			return services.GetAllTools<T>()
				.FirstOrDefault(tool => tool.Id.Contains(idOrSubstring));
		}

		public static bool HasTraits(this IRepositoryTool tool, DataToolTraits traits)
		{
			// Every requested bit must be set: a tool with Validator and RunOnSave fails a test
			// for Validator and RunOnCI.
			return (tool.Traits & traits) == traits;
		}

		public static void RegisterDataTools(this IDependencyContainer services, IEnumerable<Type> implementationTypes)
		{
			// All types are checked before any registration, so one bad type leaves nothing
			// registered.
			foreach (var implType in implementationTypes)
			{
				if (!implType.IsAssignableTo<IRepositoryDataToolCollection>())
				{
					throw new ArgumentException(
						$"{implType} does not implement {nameof(IRepositoryDataToolCollection)}!", nameof(implementationTypes));
				}
			}

			services.RegisterCollection(typeof(IRepositoryDataToolCollection<>), implementationTypes);
		}

		public static void RegisterDataTools(this IDependencyContainer services, params Type[] implementationTypes)
		{
			services.RegisterDataTools(implementationTypes.AsEnumerable());
		}

		public static Task RunAsync(this IFilterableAggregateRootTool tool, EntityId id)
		{
			return tool.RunAsync(new[] { id });
		}
	}
}
