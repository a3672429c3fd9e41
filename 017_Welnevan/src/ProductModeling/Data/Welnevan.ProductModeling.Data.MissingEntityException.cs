/*
 * Exception for an entity id that was not found. A non-null custom message goes before the
 * standard text with one space between them, as in "Load failed. Could not find entity with …!".
 */
using System;

namespace Welnevan.ProductModeling.Data
{
    public class MissingEntityException : Exception
    {
        public EntityId Id { get; }

        public MissingEntityException(EntityId id, string customMessage = null)
            : base($"{(customMessage != null ? customMessage + " " : "")}Could not find entity with {id}!")
        {
            Id = id;
        }
    }
}
