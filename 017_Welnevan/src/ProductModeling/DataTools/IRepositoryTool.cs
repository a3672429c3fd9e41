/*
 * A runnable repository tool with an id, display text, a traits flag set and a link to its owning
 * collection. RunAsync returns a Task.
 */
using System.Threading.Tasks;


namespace Welnevan.ProductModeling.DataTools
{
    public interface IRepositoryTool
    {
        string Id { get; }
        string DisplayName { get; }
        string Description { get; }

        IRepositoryDataToolCollection Collection { get; }

        DataToolTraits Traits { get; }

        Task RunAsync();
    }
}
