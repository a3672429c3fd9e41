using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Welnevan.DebugUtils;
using Welnevan.DependencyInjection;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.Utils;
namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
    /// <summary>
    /// Describes a type of library component (mostly for entities/value objects) with all the traits (flags) required
    /// for the behaviour.
    /// </summary>
    public abstract class ClassMeta : IRegistratable, IEquatable<ClassMeta>
    {
        #region scalars

        public Type InstanceClrType { get; }
        public ClassTraits Traits { get; }

        /// <summary>
        /// Important: Some clr value types are handled like reference types within the metaobjects.
        /// Example: IDimensionedValue providers are handled by reference typically.
        /// </summary>
        public abstract Type DefinitionClrType { get; }

        public virtual Type StubClrType => null;

        public ClassMeta BaseClass { get; internal set; }

        [NotNull, ItemNotNull]
        public IEnumerable<ClassMeta> SubClasses => _subClasses;
        public bool IsHandwritten => Traits.HasAny(ClassTraits.Handwritten);
        #endregion

        internal virtual IEnumerable<Type> SerializationFixtures => Enumerable.Empty<Type>();

        protected readonly object SyncRoot = new object();
        private readonly List<ClassMeta> _subClasses = new List<ClassMeta>();


        protected ClassMeta(Type instanceClrType, ClassTraits traits)
        {
            if (instanceClrType == null) throw new ArgumentNullException(nameof(instanceClrType));

            InstanceClrType = instanceClrType;
            Traits = traits;

            // This sets the base auto-property once. A subclass that overrides
            // InstanceTypeConverter replaces what every getter, including the conversion helpers,
            // will see.
            InstanceTypeConverter = TypeDescriptor.GetConverter(InstanceClrType);
        }

        public bool IsEntity => Traits.HasAny(ClassTraits.Entity);
        /// <summary>
        /// IsAggregateRootOrSubtype is only set in OnRegistrationClosed. Until then it is false, so
        /// every entity counts as a sub-entity.
        /// </summary>
        public bool IsSubEntity => IsEntity && !IsAggregateRootOrSubtype; //NOTE: Entities that are aggregates are per definition also entities and have a meta representation -> we need to exclude them here since they are handles as ReferenceToEntity
        
        internal virtual void CollectAttachedMetaObjects(AttachedMetaObjectCollector collector)
        {
        }

        /// <summary>
        /// We don't call this the .Name property, since this doesn't guarantee unique names. This is
        /// purely for informational purposes and identification of the value definition type.
        /// </summary>
        public string SimpleName => InstanceClrType.GetFriendlyName();

        /// <summary>
        /// Each call returns a new empty array.
        /// </summary>
        public virtual IEnumerable<PropertyMeta> Properties => new PropertyMeta[] { };

        protected virtual IEnumerable<ValueOption> InitAvailableValueOptionsInOrderOfPriority()
        {
            return Traits.GetDefaultValueOptionsInOrderOfPriority();
        }

        ValueOption[] _availableValueOptions;
        public ValueOption[] AvailableValueOptions
        {
            get
            {
                // Double-checked lazy initialisation. The virtual initialiser runs at most once,
                // and every caller gets the same array instance.
                if (_availableValueOptions == null)
                {
                    lock (SyncRoot)
                    {
                        if (_availableValueOptions == null)
                        {
                            _availableValueOptions = InitAvailableValueOptionsInOrderOfPriority().ToArray();
                        }
                    }
                }
                return _availableValueOptions;
            }
        }

        public virtual TypeConverter InstanceTypeConverter { get; }

        public ILibrary Library { get; private set; }
        public MetaObjectRegistry Registry { get; internal set; }

        /// <summary>
        /// This throws if Registry has not been assigned yet.
        /// </summary>
        public IServiceLocator Services => Registry.Services;


        /// <summary>
        /// Registry must be assigned before this is called. InitMetaImpl always runs before
        /// OnMetaInitialized.
        /// </summary>
        internal void Init()
        {
            Library = Registry.Library;
            InitMetaImpl();
            OnMetaInitialized();
        }

        /// <summary>
        /// Runs in ReadWrite context
        /// </summary>
        protected virtual void OnMetaInitialized()
        {
        }

        protected virtual void InitMetaImpl()
        {
        }

        #region Overrides of Object


        public bool Equals(ClassMeta other)
        {
            // Identity is the definition type alone. Two metas with the same DefinitionClrType are
            // equal even if their instance types differ, and GetHashCode follows the same rule.
            return other != null && DefinitionClrType == other.DefinitionClrType;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ClassMeta);
        }

        public override int GetHashCode()
        {
            return DefinitionClrType.GetHashCode();
        }

        public override string ToString()
        {
            // This text appears in messages such as the GetRepository exception.
            return "μ[" + InstanceClrType.GetFriendlyName() + "]";
        }

        #endregion



        /// <summary>
        /// Tests if the given value can be converted to an instance of the Definition class type. Note that
        /// conversion to the instance class type or wrapper objects are not considered.
        /// </summary>
        public virtual bool IsConvertibleToDefinitionObject(object source)
        {
            return TryConvertWithInstanceTypeConverter(source, DefinitionClrType) != null;
        }

        /// <summary>
        /// Tests if a source object can be used as an OwnedEntityRef<this> object
        /// </summary>
        public virtual bool IsConvertibleToEntityReference(object source)
        {
            return false;
        }

        public bool IsPrimitiveType => Traits.HasAny(ClassTraits.PrimitiveValue);
        public bool IsAggregateRootBaseType => Traits.HasAll(ClassTraits.AggregateRootBaseClass);

        public bool IsCachingEnabled => Traits.HasAll(ClassTraits.EnableCaching);
        public bool IsAggregateRootOrSubtype { get; private set; }
        /// <summary>
        /// This is based on the definition type, not the instance type.
        /// </summary>
        public bool IsEnumOrBoolType => DefinitionClrType.IsEnum || DefinitionClrType == typeof(bool);

        /// <summary>
        /// If true, then the class is not able to create new objects
        /// (internal types like enumerator values, for example.)
        /// </summary>
        public bool IsHidden { get; protected set; }
        public bool IsParametric => Traits.HasAny(ClassTraits.Parametric);


        /// <summary>
        /// Runs in READ mode
        /// </summary>
        internal virtual void OnRegistrationsClosing()
        {
        }

        internal virtual bool ObjectTriggersDefaultInitialization(object obj)
        {
            return false;
        }

        public virtual bool IsEmptyValue(object value)
        {
            return value == null;
        }

        /// <summary>
        /// Might return null if it doesn't exist as exception
        /// </summary>
        public virtual object TryParseTrivialString2Product(string str)
        {
            // IsValid is checked first, so an unparsable string yields null rather than an
            // exception. A null converter also yields null.
            if ( InstanceTypeConverter?.IsValid(str) == true)
            {
                return InstanceTypeConverter.ConvertFromInvariantString(str);
            }
            return null;
        }

        public string TryConvertToString(object source)
        {
            return (string)TryConvertTo(source, typeof(string));
        }

        internal virtual ClassMeta FindBaseClassMeta()
        {
            return null;
        }

        internal void ConnectSubClass(ClassMeta subClass)
        {
            // No lock and no duplicate check. Calling this twice with the same subclass lists it
            // twice.
            _subClasses.Add(subClass);
        }

        [NotNull, ItemNotNull]
        public IEnumerable<ClassMeta> AllBaseClassesUpInHierarchy(bool includeSelf = true)
        {
            // The walk goes from the starting class up to the root. Example: for C : B : A, the
            // result is C, B, A, or B, A without self.
            var clazz = includeSelf ? this : BaseClass;
            while (clazz != null)
            {
                yield return clazz;
                clazz = clazz.BaseClass;
            }
        }

        [NotNull, ItemNotNull]
        public IEnumerable<ClassMeta> EnumerateAllSubClassesInHierarchy(bool includeSelf = true, bool skipHidden = false)
        {
            var result = new List<ClassMeta>();

            if (includeSelf)
            {
                // When self is hidden and skipped, its subclasses are still collected.
                if (!skipHidden || !IsHidden) result.Add(this);
            }

            CollectSubClasses(result, skipHidden);

            return result;
        }

        private void CollectSubClasses(List<ClassMeta> result, bool skipHidden)
        {
            foreach (ClassMeta subClass in SubClasses)
            {
                // A hidden subclass is skipped together with its whole subtree, even if its
                // descendants are visible.
                if (!skipHidden || !subClass.IsHidden)
                {
                    result.Add(subClass);
                    subClass.CollectSubClasses(result, skipHidden);
                }
            }
        }

        [CanBeNull]
        public static ClassMeta FindCommonBaseClass(ClassMeta a, ClassMeta b)
        {
            Expect.ArgShouldNotBeNull(a, nameof(a));
            Expect.ArgShouldNotBeNull(b, nameof(b));

            // Null is returned when the two chains share no class.
            var aPath = a.AllBaseClassesUpInHierarchy().ToArray();
            var bPath = b.AllBaseClassesUpInHierarchy().ToArray();

            return aPath.SelectMany(aa => bPath, (aa, bb) => new { aa, bb })
                .Where(c => c.aa.Equals(c.bb))
                .Select(e => e.aa)
                .FirstOrDefault();
        }

        /// <summary>
        /// Inits all non-explicitly-initialized properties of a freshly created product with their initial values
        /// </summary>
        protected internal virtual void InitEmptyProductProperties(object product, ProductCreationContext ctx)
        {
        }

        [CanBeNull]
        public object TryConvertTo(object source, Type destType, DefinitionSubEntry ownerEntry = null)
        {
            // Null and already-assignable sources are handled here, so TryConvertToImpl never
            // receives null or a value of destType.
            if (source == null)
                return null;

            if (destType.IsInstanceOfType(source))
            {
                return source;
            }

            return TryConvertToImpl(source, destType, ownerEntry);
        }


        protected object TryConvertWithInstanceTypeConverter(object source, Type destType)
        {
            Expect.ArgShouldNotBeNull(source, nameof(source));
            // An object that is already of the instance type is returned as it is, before destType
            // is looked at.
            if (InstanceClrType.IsInstanceOfType(source))
                return source;

            var sourceType = source.GetType();

            // A converter is only asked to convert to or from InstanceClrType. Any other pair of
            // types gets null here, so a converter that calls back into this meta cannot recurse
            // forever.
            if (destType != InstanceClrType && sourceType != InstanceClrType)
                return null; //WARNING: prevent endless loop

            // Evaluated once and checked in both branches, so a string that the converter rejects
            // always yields null and never reaches ConvertTo or ConvertFrom.
            var invalidStringSource = source is string && !InstanceTypeConverter.IsValid(source);

            switch (InstanceTypeConverter)
            {
                case BaseNumberConverter num:
                    {
                        //NOTE: BaseNumberConverter is buggy and delivers false positives in CanConvertFrom/CanConvertTo: 
                        //-> It doesn't check if a string is a valid number before converting it to a (e.g.) IntegerConverter
                        if (InstanceTypeConverter.CanConvertTo(destType) && !invalidStringSource)
                        {
                            // ConvertTo is tried before ConvertFrom. Both calls use the invariant
                            // culture, so number strings parse the same whatever the thread
                            // culture is.
                            return num.ConvertTo(null, CultureInfo.InvariantCulture, source, destType);
                        }
                        else if (InstanceTypeConverter.CanConvertFrom(sourceType) && !invalidStringSource)
                        {
                            return InstanceTypeConverter.ConvertFrom(null, CultureInfo.InvariantCulture, source);
                        }
                    }
                    break;
                default:
                    {
                        if (InstanceTypeConverter.CanConvertTo(destType) && !invalidStringSource)
                        {
                            // Unlike the number branch, these overloads take no explicit culture.
                            return InstanceTypeConverter.ConvertTo(source, destType);
                        }
                        else if (InstanceTypeConverter.CanConvertFrom(sourceType) && !invalidStringSource)
                        {
                            return InstanceTypeConverter.ConvertFrom(source);
                        }
                    }
                    break;
            }
            return null;
        }


        /// <returns>null if the source type can't be converted, the preferred value otherwise.</returns>
        protected abstract object TryConvertToImpl(object source, Type destType, [CanBeNull] DefinitionSubEntry ownerEntry);


        public bool IsSubclassOrSame(ClassMeta other)
        {
            // This is true when other is this class or derives from it. Example: with C : B : A,
            // A.IsSubclassOrSame(C) is true.
            return other.AllBaseClassesUpInHierarchy().Contains(this);
        }


        /// <summary>
        /// Used only when changing P values of abstract root entities.<para />
        /// Source is the value object to be sent to the root entity.
        /// </summary>
        /// <param name="source">The source value to be set to that P node</param>
        public virtual ClassMeta GetSubclassMetaFor(object source)
        {
            return this;
        }

        /// <summary>
        /// Runs in ReadWrite context
        /// </summary>
        internal virtual void OnRegistrationClosed()
        {
            // This is computed only after registration closes, because the whole BaseClass chain
            // must be connected first. It is true if this class or any ancestor is an aggregate
            // root base type.
            IsAggregateRootOrSubtype = AllBaseClassesUpInHierarchy().Any(m => m.IsAggregateRootBaseType);
        }

        #region Method overrides that make sense only for aggregate root classes


        /// <summary>
        /// Subclasses need to override this if they are aggregate root base classes
        /// </summary>
        public virtual IAnyRepository GetRepository()
        {
            throw new InvalidOperationException($"{this} has no repository!");
        }

        /// <summary>
        /// This method is only relevant for aggregate entities and product component definitions of value objects
        /// </summary>
        internal virtual void HandleStaticValueSettingDone(object source, DefinitionSubEntry entry)
        {
        }


        #endregion
        public PropertyMeta GetProperty(string name)
        {
            // First throws InvalidOperationException when no property has this name. The
            // comparison is ordinal and case-sensitive.
            return Properties.First(p => p.Name == name);
        }

        public ProductComponentClassMeta TryFindAggregateRootBaseMeta()
        {
            var meta = this;
            // The walk stops at the nearest aggregate root base type going up. The result is null
            // if there is none or if that meta is not a ProductComponentClassMeta.
            while (meta != null && !meta.IsAggregateRootBaseType)
            {
                meta = meta.BaseClass;
            }
            return meta as ProductComponentClassMeta;
        }


        /// <summary>
        /// Creates an ImplementationNode for this ClassMeta at the specified parent node. This method is used for
        /// many, many component types, but not all of them.
        /// </summary>
        /// <param name="source">An optional source value, which can be used by the class meta to create a "preinitialized" (or: prefilled)
        /// value definition implementation</param>
        public abstract ValueDefImplementation CreateStaticValueDefImplementation([CanBeNull] DefinitionSubEntry ownerProperty, [CanBeNull] object source, [CanBeNull] IProductContext ctx);

        /// <param name="source">Optional: if a child entity (e.g. P Child) is expected that should receive data (e.g. from XAML)</param>
        public abstract object Convert2DefinitionObject(object source, DefinitionSubEntry ownerEntry = null, IProductContext ctx = null);
        public abstract object CreateDefaultDefinitionObject(DefinitionSubEntry ownerEntry = null, bool uninitialized = false);

        /// <summary>
        /// Creates a new instance of the product type with all properties set to uninitialized.
        /// This is the base code for creating new objects - the class can also be a product component type (have restrictions).
        /// </summary>
        public abstract object CreateUninitializedProduct(ProductCreationContext ctx);

    }
}
