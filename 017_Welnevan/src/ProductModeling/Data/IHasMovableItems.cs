/*
 * Moves an item, identified by its EntityStub, down or up in its order.
 */
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data
{
    public interface IHasMovableItems
    {
        void MoveDown(EntityStub stub);

        void MoveUp(EntityStub stub);
    }
}
