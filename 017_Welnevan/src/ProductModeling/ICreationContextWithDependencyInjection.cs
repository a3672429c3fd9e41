/*
 * A creation context that also carries a service locator.
 */
using Welnevan.DependencyInjection;

namespace Welnevan.ProductModeling
{
    public interface ICreationContextWithDependencyInjection : ICreationContext
    {
        IServiceLocator Services { get; }
    }
}
