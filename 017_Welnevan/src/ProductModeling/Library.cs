using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductModeling.LegacyCMF.Implementation;
using Welnevan.ProductModeling.Utils;
using Welnevan.Utils;

namespace Welnevan.ProductModeling
{
    /// <summary>
    /// The library: registry of object managers, definition managers and class metas, its
    /// services and its object cache. Objects asked for by type are created through the
    /// definition managers that make that type, and are cached when caching is enabled.
    /// </summary>
    public class Library : ILibrary
    {
        private readonly Dictionary<Type, IObjectManager> _managers = new Dictionary<Type, IObjectManager>();
        private readonly List<IObjectManager> _allManagers = new List<IObjectManager>();
        private readonly List<IDefinitionManager> _definitionManagers = new List<IDefinitionManager>();
        private readonly Dictionary<Type, Type> _staticProxyTypes = new Dictionary<Type, Type>();
        private bool _registrationsClosed;

        public Library() : this(new BasicObjectCache())
        {
        }

        public Library(IObjectCache cache)
        {
            Cache = cache ?? new BasicObjectCache();
            IoC = new DependencyInjectionProvider();
            Services.RegisterSingleton<ILibrary>(this);
            FileSystemRepositories = new RepositoryRegistrationData();
            MetaObjectRegistry = new MetaObjectRegistry(this);
            Cache.Init(this);
        }

        public IObjectCache Cache { get; }

        public DependencyInjectionProvider IoC { get; }

        public IDependencyContainer Services => IoC.Container;

        public MetaObjectRegistry MetaObjectRegistry { get; }

        public RepositoryRegistrationData FileSystemRepositories { get; }

        public CreationSettings CreationSettings { get; set; } = new CreationSettings();

        /// <summary>
        /// Whether products made by definition managers are kept in the cache.
        /// </summary>
        public bool CachingEnabled { get; set; }

        public IEnumerable<IObjectManager> Managers => _allManagers;

        ILibrary IKnowsLibrary.Library => this;

        IObjectContainer IObjectContainer.ParentContainer => null;

        #region Registration

        public void Register(IEnumerable<Type> types)
        {
            foreach (var type in types)
                RegisterType(type);
        }

        public void Register(IEnumerable<IRegistratable> registratables)
        {
            foreach (var registratable in registratables)
                RegisterInstance(registratable);
        }

        /// <summary>
        /// A manager type is created and registered; a class meta type goes to the meta
        /// registry; a static proxy type is kept for the type it derives from; any other type
        /// gets the manager that fits it.
        /// </summary>
        protected virtual void RegisterType(Type type)
        {
            if (type.IsAssignableTo<IObjectManager>())
                RegisterInstance((IRegistratable)Activator.CreateInstance(type));
            else if (type.IsAssignableTo<ClassMeta>())
                MetaObjectRegistry.Register((ClassMeta)Activator.CreateInstance(type));
            else if (type.IsAssignableTo<IStaticProxy>())
                _staticProxyTypes[type.BaseType] = type;
            else if (TryGetOwnManager(type) == null)
                RegisterInstance(CreateManagerFor(type));
        }

        protected virtual IObjectManager CreateManagerFor(Type type)
        {
            if (type.GetBoundType(typeof(ManagedDefinition<,>)) != null || type.GetBoundType(typeof(ManagedDefinition<>)) != null)
                return new DefinitionManager(type);
            if (type.IsAssignableTo<IXmlObject>())
                return new XmlObjectManager(type);
            return new ObjectManager(type);
        }

        protected virtual void RegisterInstance(IRegistratable registratable)
        {
            switch (registratable)
            {
                case IObjectManager manager:
                    RegisterManager(manager);
                    break;
                case ClassMeta meta:
                    MetaObjectRegistry.Register(meta);
                    break;
                default:
                    throw new ArgumentException($"{registratable} can't be registered with {GetType().Name}!", nameof(registratable));
            }
        }

        private void RegisterManager(IObjectManager manager)
        {
            // A manager equal to a known one (same class, same object type) takes its place.
            if (_managers.TryGetValue(manager.ObjectType, out var known) && known.Equals(manager))
            {
                if (ReferenceEquals(known, manager))
                    return;
                _allManagers.Remove(known);
                _definitionManagers.Remove(known as IDefinitionManager);
            }
            _managers[manager.ObjectType] = manager;
            _allManagers.Add(manager);
            manager.Init1(this);
            var definitionManager = manager as IDefinitionManager;
            if (definitionManager != null)
            {
                _definitionManagers.Add(definitionManager);
                foreach (var sub in new[] { definitionManager.ProductObjectManager, definitionManager.ParameterObjectManager })
                {
                    if (sub != null && !_managers.ContainsKey(sub.ObjectType))
                        RegisterManager(sub);
                }
            }
            if (_registrationsClosed)
                manager.Init2();
        }

        /// <summary>
        /// Finishes every manager, then the class metas.
        /// </summary>
        public virtual void CloseRegistrations(bool diagnostic = false)
        {
            if (_registrationsClosed)
                return;
            _registrationsClosed = true;
            foreach (var manager in _allManagers.ToArray())
                manager.Init2();
            MetaObjectRegistry.CloseRegistrations();
            if (diagnostic)
                Log.ForClass<Library>().Info("{0}: {1} managers, {2} metas registered", GetType().Name, _allManagers.Count, MetaObjectRegistry.MetaObjects.Count());
        }

        public bool RegistrationsClosed => _registrationsClosed;

        #endregion

        #region Managers

        private IObjectManager TryGetOwnManager(Type type)
        {
            _managers.TryGetValue(type, out var manager);
            return manager;
        }

        /// <summary>
        /// The manager of the type, of its unproxied type or of its nearest registered base type;
        /// null when there is none.
        /// </summary>
        public IObjectManager GetManager(Type type)
        {
            for (var t = type.Unproxy(); t != null; t = t.BaseType)
            {
                var manager = TryGetOwnManager(t);
                if (manager != null)
                    return manager;
            }
            return null;
        }

        public Type GetStaticProxyType(IObjectManager manager)
        {
            _staticProxyTypes.TryGetValue(manager.ObjectType, out var result);
            return result;
        }

        /// <summary>
        /// Whether the property's type, or its element type for a sequence, has a manager.
        /// </summary>
        public bool HasManagedTargetManager(System.Reflection.PropertyInfo property)
        {
            var type = property.PropertyType;
            var enumerableType = type.TryGetAsGenericEnumerableType();
            var targetType = enumerableType != null && GetManager(type) == null ? enumerableType.GetGenericArguments()[0] : type;
            return targetType != typeof(string) && GetManager(targetType) != null;
        }

        #endregion

        #region Objects

        /// <summary>
        /// Looks the managed object up by id, else creates it as a product of the definition
        /// managers that make the type.
        /// </summary>
        public virtual object GetObject(Type type, string id, object parameters = null, ICreationContext creationContext = null)
        {
            var manager = GetManager(type);
            if (id != null && parameters == null && manager != null && manager.HasId)
            {
                var found = FindManagedObject(manager, id);
                if (found != null)
                    return found;
            }
            return CreateProductObject(type, id, parameters, creationContext);
        }

        /// <summary>
        /// The managed object of that manager and id; the plain library holds none.
        /// </summary>
        protected virtual object FindManagedObject(IObjectManager manager, string id)
        {
            return null;
        }

        /// <summary>
        /// Tries the definition managers of the type, highest priority first: the first one whose
        /// definition is found and that accepts the parameters makes the product.
        /// </summary>
        protected object CreateProductObject(Type type, string id, object parameters, ICreationContext creationContext)
        {
            var candidates = _definitionManagers
                .Where(m => type.IsAssignableFrom(m.ProductObjectManager.ObjectType))
                .OrderByDescending(m => (m as ObjectManager)?.Services.SerializationPriority ?? int.MinValue);
            foreach (var definitionManager in candidates)
            {
                object definition = null;
                if (id != null)
                {
                    definition = FindManagedObject(definitionManager, id);
                    if (definition == null)
                        continue;
                }
                else if (parameters is IDefinitionOwner owner && definitionManager.ObjectType.IsInstanceOfType(owner.Definition))
                {
                    definition = owner.Definition;
                    id = definitionManager.HasId ? definitionManager.GetObjectId(definition) : null;
                }
                else if (definitionManager is DefinitionManager)
                    continue;

                var realParameters = parameters == null
                    ? (definition != null ? definitionManager.CreateEmptyParameterObject(definition) : null)
                    : definitionManager.TryCreateRealParameterObject(definition, parameters, creationContext);
                if (parameters != null && realParameters == null)
                    continue;

                var productType = definitionManager.ProductObjectManager.ObjectType;
                var cacheable = CachingEnabled && definitionManager.IsProductCacheable(definition, realParameters, creationContext);
                if (cacheable)
                {
                    var cached = Cache.GetObject(productType, id, realParameters);
                    if (cached != null)
                        return cached.DuplicateMe(this);
                }
                var product = definitionManager.CreateProductObject(definition, realParameters, creationContext);
                if (cacheable && product != null)
                    Cache.StoreObject(productType, product.DuplicateMe(this), id, realParameters);
                return product;
            }
            return null;
        }

        public void StoreObject(Type type, object obj, string id, object parameters = null)
        {
            Cache.StoreObject(type, obj, id, parameters);
        }

        public void ObjectIdChanged(IObjectManager manager, object obj, string prevId)
        {
            Cache.ObjectIdChanged(manager, obj, prevId);
        }

        #endregion
    }
}
