using System;

namespace Welnevan.DependencyInjection
{
    public enum ServiceLifetime
    {
        Transient,
        Singleton
    }

    /// <summary>
    /// One registration: the service type and what provides it (a type to construct, a given
    /// instance, or a creator function), with its lifetime.
    /// </summary>
    public class ServiceDescriptor
    {
        private ServiceDescriptor(Type serviceType, Type implementationType, object instance, Func<object> creator, ServiceLifetime lifetime)
        {
            ServiceType = serviceType ?? throw new ArgumentNullException(nameof(serviceType));
            ImplementationType = implementationType;
            ImplementationInstance = instance;
            ImplementationFactory = creator;
            Lifetime = lifetime;
        }

        public Type ServiceType { get; }

        /// <summary>
        /// The type that is constructed, or the type of the given instance; the service type for a
        /// creator function.
        /// </summary>
        public Type ImplementationType { get; }

        public object ImplementationInstance { get; }

        public Func<object> ImplementationFactory { get; }

        public ServiceLifetime Lifetime { get; }

        public static ServiceDescriptor Transient(Type serviceType, Type implementationType)
        {
            return new ServiceDescriptor(serviceType, implementationType, null, null, ServiceLifetime.Transient);
        }

        public static ServiceDescriptor Transient(Type serviceType, Func<object> creator)
        {
            return new ServiceDescriptor(serviceType, serviceType, null, creator, ServiceLifetime.Transient);
        }

        public static ServiceDescriptor Singleton(Type serviceType, Type implementationType)
        {
            return new ServiceDescriptor(serviceType, implementationType, null, null, ServiceLifetime.Singleton);
        }

        public static ServiceDescriptor Singleton(Type serviceType, object instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));
            return new ServiceDescriptor(serviceType, instance.GetType(), instance, null, ServiceLifetime.Singleton);
        }

        public static ServiceDescriptor Singleton(Type serviceType, Func<object> creator)
        {
            return new ServiceDescriptor(serviceType, serviceType, null, creator, ServiceLifetime.Singleton);
        }
    }
}
