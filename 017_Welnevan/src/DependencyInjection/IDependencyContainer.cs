/*
 * Declares the container contract: it is at once a service locator, a System.IServiceProvider, a
 * service registry and an enumerable of its service descriptors. Registration takes factory
 * delegates, open generic service types with assemblies or explicit implementation types,
 * singletons, collections, conditional registrations and initializers. GetRegistrations and Verify
 * let callers inspect and check what was registered.
 */
namespace Welnevan.DependencyInjection
{
    using System.Collections.Generic;
    using System.Reflection;
    using Welnevan.DependencyInjection.Internal;

    public interface IDependencyContainer : IServiceLocator, System.IServiceProvider, IServiceRegistry, IEnumerable<ServiceDescriptor>
    {
        bool AllowOverridingRegistrations { get; set; }

        IEnumerable<ServiceDescriptor> GetRegistrations();

        void Verify();
        /// <summary>
        /// The diagnostic flag is the only difference from the parameterless Verify.
        /// </summary>
        void Verify(bool diagnostic);

        /// <summary>
        /// The delegate is called to produce the service instance; the RegisterSingleton forms take
        /// the same kind of delegate.
        /// </summary>
        void Register(System.Type serviceType, System.Func<object> instanceCreator);
        
        void Register<TService>(System.Func<TService> instanceCreator)
            where TService : class;
        
        /// <summary>
        /// Open generic overloads come in pairs: one takes assemblies, the other a list of
        /// implementation types.
        /// </summary>
        void Register(System.Type openGenericServiceType, IEnumerable<Assembly> assemblies);
        
        void Register(System.Type openGenericServiceType, IEnumerable<System.Type> implementationTypes);
        
        void RegisterSingleton<TService>(System.Func<TService> instanceCreator)
            where TService : class;

        void RegisterSingleton(System.Type serviceType, System.Func<object> instanceCreator);

        /// <summary>
        /// The action receives each created TService instance.
        /// </summary>
        void RegisterInitializer<TService>(System.Action<TService> instanceInitializer)
            where TService : class;

        void RegisterSingleton(System.Type openGenericServiceType, IEnumerable<Assembly> assemblies);
        
        void RegisterSingleton(System.Type openGenericServiceType, IEnumerable<System.Type> implementationTypes);
        
        void RegisterCollection(System.Type serviceType, IEnumerable<System.Type> implementationTypes);
        
        void RegisterCollection(System.Type serviceType, IEnumerable<Assembly> assemblies);
        
        /// <summary>
        /// The predicate gets a PredicateContext and returns whether this implementation applies.
        /// </summary>
        void RegisterConditional(System.Type serviceType, System.Type implementationType, System.Predicate<PredicateContext> predicate);
        
        /// <summary>
        /// Adds a single implementation type to a collection registered for the service type.
        /// </summary>
        void AppendToCollection(System.Type serviceType, System.Type implTypeToAppend);
    }
}
