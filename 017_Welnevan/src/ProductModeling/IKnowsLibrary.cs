/*
 * Exposes the ILibrary that an object belongs to.
 */
namespace Welnevan.ProductModeling
{
    public interface IKnowsLibrary
    {
        ILibrary Library { get; }
    }
}
