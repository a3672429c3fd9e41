using System;
using System.Collections.Generic;

namespace Welnevan.DependencyInjection
{
    /// <summary>
    /// Resolves services registered in a container.
    /// </summary>
    public interface IServiceLocator
    {
        object GetInstance(Type serviceType);

        TService GetInstance<TService>() where TService : class;

        IEnumerable<object> GetAllInstances(Type serviceType);

        IEnumerable<TService> GetAllInstances<TService>() where TService : class;

        /// <summary>
        /// Whether the type is registered; IEnumerable&lt;T&gt; counts as registered when a
        /// collection of T is.
        /// </summary>
        bool HasRegistration(Type serviceType);

        bool HasRegistration<TService>();
    }
}
