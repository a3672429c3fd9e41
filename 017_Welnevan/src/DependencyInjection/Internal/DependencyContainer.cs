/*
 * Keeps registrations per service type and turns a requested type into an instance. All
 * registration methods funnel into Add, or into AppendToCollection for collections, under one
 * lock. Resolution runs TryResolve, FindRegistration, Choose and then Create, which returns a
 * registered instance, a cached singleton, a factory result or a new object from Construct.
 * Construct resolves each constructor parameter through the same path, so whole object graphs are
 * built recursively. Every new object passes through Initialize, where the matching initializers
 * run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welnevan.DependencyInjection.Internal
{
    /// <summary>
    /// The dependency injection container: registrations by type, instance or creator function,
    /// transient or singleton; open generic services closed on request; collections resolved as
    /// IEnumerable&lt;T&gt;; constructor injection through the public constructor with the most
    /// parameters. An unregistered concrete class is constructed as a transient.
    /// </summary>
    public class DependencyContainer : IDependencyContainer
    {
        /// <summary>
        /// One candidate for a service type; Condition is null for an ordinary registration.
        /// Instance and Created cache a singleton. Created is kept apart from Instance so that a
        /// factory returning null still runs only once.
        /// </summary>
        private sealed class Registration
        {
            public ServiceDescriptor Descriptor;
            public Predicate<PredicateContext> Condition;
            public object Instance;
            public bool Created;
        }

        /// <summary>
        /// Every descriptor in the order registered, collection members included. Add never removes
        /// from this list, so a replaced registration still shows up in GetRegistrations.
        /// </summary>
        private readonly List<ServiceDescriptor> _descriptors = new List<ServiceDescriptor>();
        /// <summary>
        /// Holds, per service type, any conditional entries plus at most one unconditional entry.
        /// FindRegistration also adds closed generic types here the first time they are resolved.
        /// </summary>
        private readonly Dictionary<Type, List<Registration>> _registrations = new Dictionary<Type, List<Registration>>();
        /// <summary>
        /// Maps an item type to its collection members, all transient. GetAllInstances and requests
        /// for IEnumerable&lt;T&gt; read from it.
        /// </summary>
        private readonly Dictionary<Type, List<Registration>> _collections = new Dictionary<Type, List<Registration>>();
        private readonly List<Tuple<Type, Action<object>>> _initializers = new List<Tuple<Type, Action<object>>>();
        private readonly object _syncRoot = new object();

        /// <summary>
        /// When false, a second unconditional registration of the same service type throws; when
        /// true, it replaces the earlier one.
        /// </summary>
        public bool AllowOverridingRegistrations { get; set; }

        #region registration

        public void Register(ServiceDescriptor item)
        {
            Add(item, null);
        }

        private void Add(ServiceDescriptor item, Predicate<PredicateContext> condition)
        {
            lock (_syncRoot)
            {
                List<Registration> list;
                if (!_registrations.TryGetValue(item.ServiceType, out list))
                    _registrations[item.ServiceType] = list = new List<Registration>();
                else if (condition == null && list.Any(r => r.Condition == null))
                {
                    if (!AllowOverridingRegistrations)
                        throw new InvalidOperationException("Type " + item.ServiceType + " is already registered.");
                    list.RemoveAll(r => r.Condition == null);
                }
                list.Add(new Registration { Descriptor = item, Condition = condition });
                _descriptors.Add(item);
            }
        }

        public void Register(Type concreteType) => Register(concreteType, concreteType);

        public void Register(Type serviceType, Type implementationType) => Add(ServiceDescriptor.Transient(serviceType, implementationType), null);

        public void Register<TConcrete>() where TConcrete : class => Register(typeof(TConcrete));

        public void Register<TService, TImplementation>() where TService : class where TImplementation : class, TService
            => Register(typeof(TService), typeof(TImplementation));

        public void RegisterSingleton(Type serviceType, Type implementationType) => Add(ServiceDescriptor.Singleton(serviceType, implementationType), null);

        public void RegisterSingleton<TConcrete>() where TConcrete : class => RegisterSingleton(typeof(TConcrete), typeof(TConcrete));

        public void RegisterSingleton<TService, TImplementation>() where TService : class where TImplementation : class, TService
            => RegisterSingleton(typeof(TService), typeof(TImplementation));

        public void RegisterSingleton(Type serviceType, object singletonInstance) => Add(ServiceDescriptor.Singleton(serviceType, singletonInstance), null);

        public void RegisterSingleton<TService>(TService singletonInstance) where TService : class
            => RegisterSingleton(typeof(TService), singletonInstance);

        public void Register(Type serviceType, Func<object> instanceCreator) => Add(ServiceDescriptor.Transient(serviceType, instanceCreator), null);

        /// <summary>
        /// The typed creator is wrapped as a Func&lt;object&gt;, and each object it creates is
        /// passed through the initializers.
        /// </summary>
        public void Register<TService>(Func<TService> instanceCreator) where TService : class
            => Register(typeof(TService), () => instanceCreator());

        public void RegisterSingleton<TService>(Func<TService> instanceCreator) where TService : class
            => RegisterSingleton(typeof(TService), () => instanceCreator());

        public void RegisterSingleton(Type serviceType, Func<object> instanceCreator) => Add(ServiceDescriptor.Singleton(serviceType, instanceCreator), null);

        public void Register(Type openGenericServiceType, IEnumerable<Assembly> assemblies)
            => Register(openGenericServiceType, ImplementationsIn(openGenericServiceType, assemblies));

        public void Register(Type openGenericServiceType, IEnumerable<Type> implementationTypes)
            => RegisterClosed(openGenericServiceType, implementationTypes, ServiceLifetime.Transient);

        public void RegisterSingleton(Type openGenericServiceType, IEnumerable<Assembly> assemblies)
            => RegisterSingleton(openGenericServiceType, ImplementationsIn(openGenericServiceType, assemblies));

        public void RegisterSingleton(Type openGenericServiceType, IEnumerable<Type> implementationTypes)
            => RegisterClosed(openGenericServiceType, implementationTypes, ServiceLifetime.Singleton);

        /// <summary>
        /// Each implementation is registered under every closed form of the service that it
        /// implements. For IHandler&lt;&gt; and class H : IHandler&lt;A&gt;, IHandler&lt;B&gt;,
        /// this adds IHandler&lt;A&gt; to H and IHandler&lt;B&gt; to H. For an open class
        /// R&lt;T&gt; : IRepo&lt;T&gt;, it adds IRepo&lt;&gt; to R&lt;&gt;, which FindRegistration
        /// closes on request. Two implementations of the same closed service clash in Add like any
        /// other unconditional pair.
        /// </summary>
        private void RegisterClosed(Type serviceType, IEnumerable<Type> implementationTypes, ServiceLifetime lifetime)
        {
            foreach (Type implementation in implementationTypes)
            {
                foreach (Type service in ServicesOf(serviceType, implementation))
                {
                    Add(lifetime == ServiceLifetime.Singleton
                        ? ServiceDescriptor.Singleton(service, implementation)
                        : ServiceDescriptor.Transient(service, implementation), null);
                }
            }
        }

        /// <summary>
        /// The action runs on every object assignable to TService that the container creates
        /// through a factory or through Construct. Instances registered ready-made are handed out
        /// without it, and a singleton gets it only once.
        /// </summary>
        public void RegisterInitializer<TService>(Action<TService> instanceInitializer) where TService : class
        {
            lock (_syncRoot)
                _initializers.Add(Tuple.Create(typeof(TService), (Action<object>)(o => instanceInitializer((TService)o))));
        }

        public void RegisterCollection(Type serviceType, IEnumerable<Type> implementationTypes)
        {
            foreach (Type implementation in implementationTypes)
                AppendToCollection(serviceType, implementation);
        }

        public void RegisterCollection(Type serviceType, IEnumerable<Assembly> assemblies)
            => RegisterCollection(serviceType, ImplementationsIn(serviceType, assemblies));

        /// <summary>
        /// Collection members are transient and are not checked for duplicates, so appending a type
        /// twice yields it twice.
        /// </summary>
        public void AppendToCollection(Type serviceType, Type implTypeToAppend)
        {
            lock (_syncRoot)
            {
                List<Registration> list;
                if (!_collections.TryGetValue(serviceType, out list))
                    _collections[serviceType] = list = new List<Registration>();
                var descriptor = ServiceDescriptor.Transient(serviceType, implTypeToAppend);
                list.Add(new Registration { Descriptor = descriptor });
                _descriptors.Add(descriptor);
            }
        }

        /// <summary>
        /// The predicate is evaluated on every resolution of the service, not once at registration.
        /// </summary>
        public void RegisterConditional(Type serviceType, Type implementationType, Predicate<PredicateContext> predicate)
            => Add(ServiceDescriptor.Transient(serviceType, implementationType), predicate);

        #endregion

        #region resolution

        public IEnumerable<ServiceDescriptor> GetRegistrations()
        {
            lock (_syncRoot)
                return _descriptors.ToArray();
        }

        public object GetService(Type serviceType)
        {
            object instance;
            return TryResolve(serviceType, out instance) ? instance : null;
        }

        public object GetInstance(Type serviceType)
        {
            object instance;
            if (!TryResolve(serviceType, out instance))
                throw new InvalidOperationException("No registration for type " + serviceType + ".");
            return instance;
        }

        public TService GetInstance<TService>() where TService : class => (TService)GetInstance(typeof(TService));

        /// <summary>
        /// The member list is copied under the lock, and the instances are created outside it.
        /// Creation is eager, so one call creates each transient member once even if the result is
        /// enumerated again.
        /// </summary>
        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            List<Registration> list;
            lock (_syncRoot)
            {
                if (!_collections.TryGetValue(serviceType, out list))
                    return Enumerable.Empty<object>();
                list = list.ToList();
            }
            return list.Select(Create).ToArray();
        }

        public IEnumerable<TService> GetAllInstances<TService>() where TService : class => GetAllInstances(typeof(TService)).Cast<TService>();

        /// <summary>
        /// Unlike TryResolve, this counts neither unregistered concrete classes, which would still
        /// be constructed, nor an IEnumerable&lt;T&gt; without a collection, which would resolve to
        /// an empty array.
        /// </summary>
        public bool HasRegistration(Type serviceType)
        {
            lock (_syncRoot)
            {
                if (_registrations.ContainsKey(serviceType))
                    return true;
                if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    return _collections.ContainsKey(serviceType.GetGenericArguments()[0]);
                return serviceType.IsGenericType && _registrations.ContainsKey(serviceType.GetGenericTypeDefinition());
            }
        }

        public bool HasRegistration<TService>() => HasRegistration(typeof(TService));

        public void Verify() => Verify(false);

        /// <summary>
        /// Creates every registered service once, so that a registration that cannot be resolved
        /// fails here.
        /// </summary>
        public void Verify(bool diagnostic)
        {
            // Open generic definitions are skipped because only their closed forms can be created.
            // Singletons created here stay cached for later requests.
            Type[] services;
            lock (_syncRoot)
                services = _registrations.Keys.Where(t => !t.IsGenericTypeDefinition).ToArray();
            foreach (Type service in services)
                GetInstance(service);
            Type[] collections;
            lock (_syncRoot)
                collections = _collections.Keys.ToArray();
            foreach (Type service in collections)
                GetAllInstances(service).ToArray();
        }

        /// <summary>
        /// Tries three things in order: a registration (exact, or closed from an open generic),
        /// then an IEnumerable&lt;T&gt; built from the collection of T, then construction of any
        /// other concrete class except string. With two IPlugin types appended,
        /// IEnumerable&lt;IPlugin&gt; resolves to an IPlugin[] of two new objects. With none
        /// appended, it resolves to an empty array, never null.
        /// </summary>
        private bool TryResolve(Type serviceType, out object instance)
        {
            Registration registration = FindRegistration(serviceType);
            if (registration != null)
            {
                instance = Create(registration);
                return true;
            }
            if (serviceType.IsGenericType && serviceType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
            {
                Type itemType = serviceType.GetGenericArguments()[0];
                object[] items = GetAllInstances(itemType).ToArray();
                // Builds a typed array rather than object[], so the caller can cast the result to
                // IEnumerable<T>.
                Array array = Array.CreateInstance(itemType, items.Length);
                items.CopyTo(array, 0);
                instance = array;
                return true;
            }
            if (serviceType.IsClass && !serviceType.IsAbstract && !serviceType.ContainsGenericParameters && serviceType != typeof(string))
            {
                instance = Construct(serviceType);
                return true;
            }
            instance = null;
            return false;
        }

        private Registration FindRegistration(Type serviceType)
        {
            lock (_syncRoot)
            {
                List<Registration> list;
                if (_registrations.TryGetValue(serviceType, out list))
                    return Choose(list);
                // Only reached when the closed type has no list of its own. If it has one and
                // Choose finds nothing there, the open registration is not tried.
                if (serviceType.IsGenericType && _registrations.TryGetValue(serviceType.GetGenericTypeDefinition(), out list))
                {
                    Registration open = Choose(list);
                    // An open registration made with an instance or a factory has no generic
                    // implementation type, so it yields nothing here.
                    if (open != null && open.Descriptor.ImplementationType.IsGenericTypeDefinition)
                    {
                        Type closed = open.Descriptor.ImplementationType.MakeGenericType(serviceType.GetGenericArguments());
                        var descriptor = open.Descriptor.Lifetime == ServiceLifetime.Singleton
                            ? ServiceDescriptor.Singleton(serviceType, closed)
                            : ServiceDescriptor.Transient(serviceType, closed);
                        var registration = new Registration { Descriptor = descriptor };
                        // Caches the closed form so later requests take the exact path. A
                        // singleton open registration therefore gives one instance per closed
                        // type, for example one for IRepo<User> and another for IRepo<Order>.
                        _registrations[serviceType] = new List<Registration> { registration };
                        return registration;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The first conditional registration whose predicate accepts wins over any unconditional
        /// one. Otherwise the last unconditional registration is used, and the result is null when
        /// neither exists. Predicates are called in registration order, each with a fresh
        /// PredicateContext.
        /// </summary>
        private static Registration Choose(List<Registration> list)
        {
            return list.FirstOrDefault(r => r.Condition != null && r.Condition(new PredicateContext(false, r.Descriptor.ImplementationType)))
                   ?? list.LastOrDefault(r => r.Condition == null);
        }

        private object Create(Registration registration)
        {
            ServiceDescriptor d = registration.Descriptor;
            if (d.ImplementationInstance != null)
                return d.ImplementationInstance;
            if (d.Lifetime == ServiceLifetime.Singleton)
            {
                // Locking the registration rather than the container stops two racing threads from
                // both creating one singleton, while other singletons can be created in parallel.
                lock (registration)
                {
                    if (!registration.Created)
                    {
                        registration.Instance = CreateNew(d);
                        registration.Created = true;
                    }
                    return registration.Instance;
                }
            }
            return CreateNew(d);
        }

        private object CreateNew(ServiceDescriptor d)
        {
            return d.ImplementationFactory != null ? Initialize(d.ImplementationFactory()) : Construct(d.ImplementationType);
        }

        private object Construct(Type type)
        {
            // Picks the public constructor with the most parameters. Among constructors with equal
            // counts, the first one returned by GetConstructors wins, because the ordering is
            // stable.
            ConstructorInfo ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null)
                throw new InvalidOperationException("Type " + type + " has no public constructor.");
            // Each parameter is resolved recursively, and an optional parameter that cannot be
            // resolved gets its default value. For (ILogger log, int retries = 3) with ILogger
            // registered, log is resolved and retries becomes 3, since int is neither registered
            // nor a class.
            object[] arguments = ctor.GetParameters().Select(p =>
            {
                object value;
                if (TryResolveParameter(p.ParameterType, out value))
                    return value;
                if (p.IsOptional)
                    return p.DefaultValue;
                throw new InvalidOperationException("Cannot resolve parameter " + p.Name + " of " + type + ".");
            }).ToArray();
            return Initialize(ctor.Invoke(arguments));
        }

        private bool TryResolveParameter(Type type, out object value)
        {
            // Registered types and IEnumerable<T> go through TryResolve, and other concrete
            // classes are constructed too. Strings, arrays, delegates and unregistered interfaces
            // fall back to the optional default or to the error.
            if (FindRegistration(type) != null || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                return TryResolve(type, out value);
            if (type.IsClass && !type.IsAbstract && type != typeof(string) && !type.IsArray && !typeof(Delegate).IsAssignableFrom(type))
                return TryResolve(type, out value);
            value = null;
            return false;
        }

        private object Initialize(object instance)
        {
            Tuple<Type, Action<object>>[] initializers;
            lock (_syncRoot)
                initializers = _initializers.ToArray();
            // Every initializer whose type the instance is assignable to runs, in registration
            // order. So an initializer for a base class and one for an interface both run on an
            // object that is both.
            foreach (var initializer in initializers)
            {
                if (initializer.Item1.IsInstanceOfType(instance))
                    initializer.Item2(instance);
            }
            return instance;
        }

        #endregion

        /// <summary>
        /// The closed forms of the service type that the implementation type implements or
        /// derives from; the service type itself when it is not generic.
        /// </summary>
        private static IEnumerable<Type> ServicesOf(Type serviceType, Type implementation)
        {
            if (!serviceType.IsGenericTypeDefinition)
                return new[] { serviceType };
            var result = new List<Type>();
            foreach (Type candidate in implementation.GetInterfaces().Concat(BaseTypes(implementation)))
            {
                if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == serviceType)
                    result.Add(implementation.IsGenericTypeDefinition ? serviceType : candidate);
            }
            return result.Distinct();
        }

        private static IEnumerable<Type> BaseTypes(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                yield return t;
        }

        private static IEnumerable<Type> ImplementationsIn(Type serviceType, IEnumerable<Assembly> assemblies)
        {
            // A non-generic service keeps the concrete classes assignable to it. An open generic
            // service keeps the concrete classes for which ServicesOf finds at least one closed
            // form.
            return assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && ServicesOf(serviceType, t).Any(s => serviceType.IsGenericTypeDefinition || s.IsAssignableFrom(t)))
                .Where(t => serviceType.IsGenericTypeDefinition || serviceType.IsAssignableFrom(t))
                .ToArray();
        }

        /// <summary>
        /// Enumerates a snapshot, so registering while enumerating does not disturb it.
        /// </summary>
        public IEnumerator<ServiceDescriptor> GetEnumerator() => GetRegistrations().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
