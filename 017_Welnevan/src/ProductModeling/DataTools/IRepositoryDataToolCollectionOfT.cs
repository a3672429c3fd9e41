using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling.DataTools
{
    /// <summary>
    /// The tools registered for the repository of T.
    /// </summary>
    public interface IRepositoryDataToolCollection<T> : IRepositoryDataToolCollection where T : class, ICanBeEntity
    {
        IRepository<T> ActualRepository { get; }
    }
}
