/*
 * Adds two RunAsync overloads to a repository tool: one for a single ICanBeEntity root and one for
 * a set of EntityIds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data;


namespace Welnevan.ProductModeling.DataTools
{
    public interface IFilterableAggregateRootTool : IRepositoryTool
    {
        Task RunAsync(ICanBeEntity root);

        Task RunAsync(IEnumerable<EntityId> ids);
    }
}
