/*
 * Holds the class metadata objects and maps CLR types and simple names to them. Register adds each
 * meta under its definition and instance types, and under its stub type when that is distinct,
 * then initialises it. CloseRegistrations adds attached metas, seals the registry, runs closing
 * hooks, links base classes and subclasses, runs closed hooks and builds product component
 * dependencies. All Register calls must come before CloseRegistrations, because any later call
 * throws. Lookups by CLR type climb base types and cache the hit, so the type map keeps growing
 * after closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.DefinitionDOM {
    public class MetaObjectRegistry {
        public IEnumerable<ClassMeta> MetaObjects => _allMetaObjects;

        public IDefinitionFactory DefinitionFactory { get; }

        public ILibrary Library { get; }

        public IServiceLocator Services => _serviceRegistry;

        /// <summary>
        /// Holds definition, instance and stub types, plus entries cached by TryGetClassMeta for
        /// derived types.
        /// </summary>
        private readonly Dictionary<Type, ClassMeta> _clr2ClassMeta = new Dictionary<Type, ClassMeta>();
        private readonly Dictionary<string, ClassMeta> _name2ClassMeta = new Dictionary<string, ClassMeta>();
        private readonly List<ClassMeta> _allMetaObjects = new List<ClassMeta>();
        private bool _closed;
        private readonly IDependencyContainer _serviceRegistry;

        public MetaObjectRegistry(ILibrary library) {
            Library = library;
            _serviceRegistry = library.Services;
            DefinitionFactory = new DefinitionFactory(this);
        }

        public MetaObjectRegistry Register(ClassMeta meta) {
            CheckNotClosed();
            var clrType = meta.DefinitionClrType;
            // Only the definition type is checked for duplicates; the instance-type and
            // simple-name entries are plain assignments.
            if (_clr2ClassMeta.ContainsKey(clrType)) throw new InvalidOperationException($"Duplicate meta-registration for {clrType}!");
            
            _allMetaObjects.Add(meta);
            _clr2ClassMeta[clrType] = meta;
            _clr2ClassMeta[meta.InstanceClrType] = meta;
            _name2ClassMeta[meta.SimpleName] = meta;
            // The stub type is mapped only when it is set, is not the generic EntityStub, and is
            // not yet mapped, so the first registration to reach a stub type claims it.
            if (meta.StubClrType != null && meta.StubClrType != typeof(Data.EntityStubs.EntityStub) && !_clr2ClassMeta.ContainsKey(meta.StubClrType)) {
                meta = GetBaseStubMeta(meta);
                _clr2ClassMeta[meta.StubClrType] = meta;
            }
            meta.Registry = this;
            meta.Init();
            return this;
        } 

        /// <summary>
        /// Climbs BaseClass links, as they stand at this point, while the base shares the same stub
        /// type. Example: C derives from B, which derives from A; C and B use stub S and A uses
        /// stub T, so the result for C is B.
        /// </summary>
        private static ClassMeta GetBaseStubMeta(ClassMeta meta) {
            for (;
                meta.BaseClass != null && meta.StubClrType == meta.BaseClass.StubClrType;
                meta = meta.BaseClass) ;
            return meta;
        }

        private void CheckNotClosed() {
            if (_closed) throw new InvalidOperationException("Registration closed!");
        }

        /// <summary>
        /// Climbs BaseType until a mapped type is found and stores the hit under the original type,
        /// so the next lookup is a single dictionary hit. Example: an unregistered D deriving from
        /// a registered X returns X's meta and adds D to the map. Nothing is cached when no
        /// ancestor is mapped.
        /// </summary>
        public ClassMeta TryGetClassMeta(Type clrType) {
            ClassMeta result;
            Type currentType = clrType;
            while (!_clr2ClassMeta.TryGetValue(currentType, out result)) {
                currentType = currentType.BaseType;
                if (currentType == null) {
                    return null; // No registered base type found
                }
            }
            _clr2ClassMeta[clrType] = result;
            return result;
        }

        public ClassMeta GetClassMeta(Type clrType) {
            var result = TryGetClassMeta(clrType);
            if (result == null) throw new ArgumentException("No registered meta for clr type: " + clrType.GetFriendlyName());
            return result;
        }

        public ClassMeta GetClassMeta<T>() {
            return GetClassMeta(typeof(T));
        }

        public ClassMeta GetClassMeta(string simpleKeyTypeName) {
            // The dictionary indexer throws KeyNotFoundException for an unknown name.
            return _name2ClassMeta[simpleKeyTypeName];
        }

        internal MetaObjectRegistry Register(Type metaType) {
            // The type is checked before instantiation; Activator then needs a public
            // parameterless constructor.
            if (!metaType.IsAssignableTo<MetaObjects.ClassMeta>()) throw new ArgumentException($"{metaType} is not a ClassMeta!", nameof(metaType));
            
            CheckNotClosed();
            var meta = (ClassMeta)Activator.CreateInstance(metaType);
            return Register(meta);
        }

        public MetaObjectRegistry Register<TMeta>() where TMeta : ClassMeta, new() {
            CheckNotClosed();

            var meta = FastActivator.CreateInstance<TMeta>();
            return Register(meta);
        }

        public MetaObjectRegistry CloseRegistrations() {
            // Repeated calls return at once, so the closing steps run only once.
            if (_closed) return this;

            //Also register ClassMeta-classes declared within ClassMeta-derived classes
            var attachedMetaObjectCollector = new AttachedMetaObjectCollector(this);
            attachedMetaObjectCollector.CollectAllAttachedMetaObjects();
            // Attached metas whose definition type is already registered are skipped; Register
            // still works here because the closed flag is set only afterwards.
            foreach (var attachedClassMeta in attachedMetaObjectCollector.AllMetaObjects.Where(m => !(_clr2ClassMeta.ContainsKey(m.DefinitionClrType)))) {
                Register(attachedClassMeta);
            }

            // Set before the hooks, so any Register call from a hook throws.
            _closed = true;
            // ToArray snapshots the list before the hooks run.
            foreach (var meta in this.MetaObjects.ToArray()) meta.OnRegistrationsClosing();

            //Establish ClassMeta coupling - Build inheritance hierarchies
            foreach (var meta in this.MetaObjects.ToArray()) {
                // Metas without a base meta stay hierarchy roots.
                var baseMeta = meta.FindBaseClassMeta();
                if (baseMeta == null) continue;
                meta.BaseClass = baseMeta;
                baseMeta.ConnectSubClass(meta);
            }

            // Runs only after every base and subclass link exists, so hooks can rely on the
            // hierarchy.
            foreach (var meta in this.MetaObjects.ToArray()) {
                meta.OnRegistrationClosed();
            }

            //Resolve dependencies between product components
            //It needs to be done after init and after building the inheritance hierarchies since the dependencies are built from them
            var dependencyBuilder = new ProductComponentDependencyInfo.Builder(this.MetaObjects.OfType<ProductComponentClassMeta>());
            // Runs last because the dependencies are built from the initialised metas and their
            // hierarchies.
            dependencyBuilder.Build();
            return this;
        }
    }
}
