/*
 * The typed counterpart of the ordered untyped repository. It adds index-based access, MoveUp and
 * MoveDown to IRepository of T.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data
{
    public interface IOrderedRepository<T> : IRepository<T>, IRepositoryBase where T : class, ICanBeEntity
    {
        EntityStub TryGetEntityStub(
            int index);

        /// <summary>
        /// Unlike the key-based overload, this one gives the product context no default, so callers
        /// must pass it.
        /// </summary>
        T TryGetSingle(
            int index,
            IProductContext customContext
        );

        RepositoryChangeInfo Save(
            int index,
            T value
        );


        RepositoryChangeInfo Remove(
            int index
        );

        void MoveUp(EntityStub stub);

        void MoveDown(EntityStub stub);
    }
}
