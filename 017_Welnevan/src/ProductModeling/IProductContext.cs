/*
 * A context that carries creation settings together with its library.
 */
namespace Welnevan.ProductModeling
{
    public interface IProductContext : IKnowsLibrary
    {
        CreationSettings CreationSettings { get; }
    }
}
