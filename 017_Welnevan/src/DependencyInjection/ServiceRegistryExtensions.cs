using System;

namespace Welnevan.DependencyInjection
{
    public static class ServiceRegistryExtensions
    {
        /// <summary>
        /// Registers the implementation as a singleton or as a transient.
        /// </summary>
        public static void Register(this IServiceRegistry services, Type serviceType, Type implementationType, bool asSingleton)
        {
            if (asSingleton)
                services.RegisterSingleton(serviceType, implementationType);
            else
                services.Register(serviceType, implementationType);
        }
    }
}
