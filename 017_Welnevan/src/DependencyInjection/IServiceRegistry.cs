/*
 * Declares the registration side of the container. Services can be registered by descriptor, by
 * type pair, by concrete type or by ready instance, as transient or singleton, and enumeration
 * lists what was registered. DependencyContainer in this document has a method for each of these
 * signatures.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.DependencyInjection
{
    /// <summary>
    /// Takes service registrations; enumerating it lists them in the order given.
    /// </summary>
    public interface IServiceRegistry : IEnumerable<ServiceDescriptor>
    {
        void Register(ServiceDescriptor item);

        void Register(Type concreteType);

        void Register(Type serviceType, Type implementationType);

        void Register<TConcrete>() where TConcrete : class;

        void Register<TService, TImplementation>() where TService : class where TImplementation : class, TService;

        void RegisterSingleton(Type serviceType, Type implementationType);

        void RegisterSingleton<TConcrete>() where TConcrete : class;

        void RegisterSingleton<TService, TImplementation>() where TService : class where TImplementation : class, TService;

        void RegisterSingleton(Type serviceType, object singletonInstance);

        void RegisterSingleton<TService>(TService singletonInstance) where TService : class;
    }
}
