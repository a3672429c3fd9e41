/*
 * Runs a single-parameter tool method over repository entities and picks how to pass them from the
 * parameter type: as loaded entity instances, as one id per call, or as all ids in one array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DataTools
{
	internal class FilterableAggregateRootTool : RepositoryTool, IFilterableAggregateRootTool
	{
		public bool WorksOnEntityInstance { get; }
		private readonly bool _worksOnSingleId;

		public FilterableAggregateRootTool(RepositoryDataToolCollection collection, MethodInfo method)
			: base(collection, method)
		{
			Type repositoryType = Collection.Repository.Type;
			Type firstArgType = method.GetParameters()[0].ParameterType;
			// A null repository type counts as not taking entities.
			WorksOnEntityInstance = repositoryType?.IsAssignableFrom(firstArgType) ?? false;
			if (!WorksOnEntityInstance && firstArgType == typeof(EntityId))
			{
				_worksOnSingleId = true;
			}
		}

		public override Task RunAsync()
		{
			// With no filter, every id in the repository is processed.
			var ids = Collection.Repository.ToAnyRepository().GetAllIds();
			return RunAsync(ids);
		}

		public Task RunAsync(ICanBeEntity root)
		{
			Expect.ArgShouldNotBeNull(root, nameof(root));
			if (WorksOnEntityInstance)
				return InvokeToolMethodAsync(new object[] { root });

			throw new NotSupportedException($"Can't run data tool {Id} with a {root.GetType().Name} instance!");
		}

		public async Task RunAsync(IEnumerable<EntityId> ids)
		{
			if (WorksOnEntityInstance)
			{
				// Select is lazy, so each root is loaded just before its call, and the calls are
				// awaited one after another.
				var roots = ids.Select(id => Repository.GetSingle(id));
				foreach (var root in roots)
				{
					await InvokeToolMethodAsync(new object[] { root });
				}
			}
			else if (_worksOnSingleId)
			{
				foreach (var id in ids)
				{
					await InvokeToolMethodAsync(new object[] { id });
				}
			}
			else
			{
				// Any other parameter type receives the whole id set in a single call.
				await InvokeToolMethodAsync(new object[] { ids.ToArray() });
			}
		}

		public override string ToString()
		{
			return "[F]" + DisplayName;
		}
	}
}
