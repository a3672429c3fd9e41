/*
 * Gives a type the settable EntityId that repositories require of their entities.
 */
using Welnevan.ProductModeling.Data;

namespace Welnevan.ProductModeling
{
    public interface ICanBeEntity
    {
        EntityId Id { get; set; }
    }
}
