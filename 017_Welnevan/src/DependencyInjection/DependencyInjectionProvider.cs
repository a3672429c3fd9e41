using Welnevan.DependencyInjection.Internal;

namespace Welnevan.DependencyInjection
{
    /// <summary>
    /// Provides the dependency injection container of a library.
    /// </summary>
    public class DependencyInjectionProvider
    {
        public DependencyInjectionProvider()
            : this(new DependencyContainer())
        {
        }

        public DependencyInjectionProvider(IDependencyContainer container)
        {
            Container = container;
        }

        public IDependencyContainer Container { get; }
    }
}
