/*
 * Produces a duplicate, returned as object, from a DuplicationContext.
 */
namespace Welnevan.ProductModeling
{
    public interface IDuplicatable
    {
        object Duplicate(DuplicationContext ctx);
    }
}
