/*
 * Collects service descriptors in a list so other code can enumerate them in registration order.
 * Every overload appends exactly one ServiceDescriptor: transient for Register, singleton for
 * RegisterSingleton, built from a type pair or from a ready instance. Nothing is checked or
 * deduplicated, so registering a service twice adds two entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welnevan.DependencyInjection
{
    public class ServiceRegistry : IServiceRegistry, IEnumerable<ServiceDescriptor>
    {
        /// <summary>
        /// Keeps every descriptor in call order, duplicates included.
        /// </summary>
        private readonly List<ServiceDescriptor> _items = new List<ServiceDescriptor>();

        public void Register(ServiceDescriptor item)
        {
            _items.Add(item);
        }

		/// <summary>
		/// The concrete type serves as its own implementation and is registered as transient.
		/// </summary>
		public void Register(Type concreteType)
        {
            Register(concreteType, concreteType);
        }

        public void Register(Type serviceType, Type implementationType)
        {
            _items.Add(ServiceDescriptor.Transient(serviceType, implementationType));
        }

        public void Register<TConcrete>() where TConcrete : class
        {
            Register(typeof(TConcrete));
        }

        /// <summary>
        /// The generic constraints make the compiler confirm that the implementation is assignable
        /// to the service; the Type overloads get no such check here.
        /// </summary>
        public void Register<TService, TImplementation>() where TService : class where TImplementation : class, TService
        {
            Register(typeof(TService), typeof(TImplementation));
        }

        public void RegisterSingleton(Type serviceType, Type implementationType)
        {
            _items.Add(ServiceDescriptor.Singleton(serviceType, implementationType));
        }

        public void RegisterSingleton<TConcrete>() where TConcrete : class
        {
            RegisterSingleton(typeof(TConcrete), typeof(TConcrete));
        }

        public void RegisterSingleton<TService, TImplementation>() where TService : class where TImplementation : class, TService
        {
            _items.Add(ServiceDescriptor.Singleton(typeof(TService), typeof(TImplementation)));
        }

        /// <summary>
        /// Takes an already built object instead of an implementation type.
        /// </summary>
        public void RegisterSingleton(Type serviceType, object singletonInstance)
        {
            _items.Add(ServiceDescriptor.Singleton(serviceType, singletonInstance));
        }

        public void RegisterSingleton<TService>(TService singletonInstance) where TService : class
        {
            _items.Add(ServiceDescriptor.Singleton(typeof(TService), singletonInstance));
        }

        /// <summary>
        /// Hands out the live list's enumerator, so registering during enumeration makes the next
        /// MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator<ServiceDescriptor> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
