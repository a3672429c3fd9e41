/*
 * A typed repository of entity classes keyed by EntityId. T must be a reference type that
 * implements ICanBeEntity, which gives each entity an Id. The change event, library and type come
 * from IRepositoryBase, and ToAnyRepository gives the untyped view.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data
{
    public interface IRepository<T> : 
        IRepositoryBase     
        where T             : class, ICanBeEntity
    {
        T TryGetSingle(
            EntityId            key,
            IProductContext     customContext       = null
        );

        IEnumerable<T> GetAll();

        IEnumerable<EntityStub> GetAllEntityStubs();

        IEnumerable<EntityId> GetAllIds();

        EntityStub TryGetEntityStub(
            EntityId key);

        RepositoryChangeInfo Remove(
            EntityId key
        );


        /// <summary>
        /// An entity can be saved whole or as an EntityStub. Both overloads take an optional
        /// originalId that defaults to null.
        /// </summary>
        RepositoryChangeInfo Save(
            T entity,
            EntityId originalId = null
        );

        RepositoryChangeInfo Save(
            EntityStub entityStub,
            EntityId originalId = null
        );

        int Count { get; }

        bool ContainsEntityWithId(
            EntityId key
        );
    }
}
