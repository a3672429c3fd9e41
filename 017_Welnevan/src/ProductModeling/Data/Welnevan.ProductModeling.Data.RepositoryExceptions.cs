/*
 * Exceptions for a failed lookup and a failed removal. Both keep the repository and the entity id
 * for whoever catches them.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class EntityNotFoundException : Exception
    {
        public object Repository { get; }
        public EntityId EntityId { get; }

        public EntityNotFoundException(object repository, EntityId entityId)
            : base($"Could not find entity with {nameof(entityId)} == {entityId} in {repository}!")
        {
            Repository = repository;
            EntityId = entityId;
        }
    }

    public class RepositoryRemoveFailedException : Exception
    {
        public EntityId Id { get; }
        public IRepositoryBase Repository { get; }

        public RepositoryRemoveFailedException(IRepositoryBase repository, EntityId id, Exception innerException = null)
            : base($"Failed to delete {id} from {repository.Type} repository.", innerException)
        {
            Repository = repository;
            Id = id;
        }
    }
}
