/*
 * Exception for an entity instance that has no id. The message names the instance's runtime type,
 * so passing null throws during construction.
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class MissingIdException : Exception
    {
        public ICanBeEntity Entity { get; }

        public MissingIdException(ICanBeEntity entity)
            : base($"The given {entity.GetType().Name} instance has no id!")
        {
            Entity = entity;
        }
    }
}
