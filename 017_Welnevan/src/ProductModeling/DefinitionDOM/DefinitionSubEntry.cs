using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.EntityStubs;
using System.Globalization;
using Welnevan.Utils;
using Welnevan.DependencyInjection;
using Welnevan.DebugUtils;

namespace Welnevan.ProductModeling.DefinitionDOM {

    /// <summary>
    /// Abstracts a single, editable value item, plus a kind-of meta information about the type of value items
    /// beneath it (e.g. all value items for value type Source = Produkt will be limited e.g. to actual persisted products).
    /// <para/>
    /// This is where the "polymorphic" nature of a product definition comes in: if the user selects
    /// another value item for this definition, then the value item's value *declared* type
    /// is still always the definition's *declared* value type, but the *actual* value's type
    /// (accessible via the value option) will match the selected value class and value options defined
    /// therein.
    /// <para/>
    /// For list definitions, the DeclaredValueType is the list item type (e.g. SingleItemValueRule),
    /// while a ListDefinitionItem has a DeclaredValueType of its parent ListDefinition.
    /// </summary>
    public abstract class DefinitionSubEntry
    {
        /// <summary>
        /// The actual value currently in effect.
        /// </summary>
        protected ValueDefImplementation _implementation;
        /// <summary>
        /// The selected kind of value assigned (sort of creation method)
        /// </summary>
        protected ValueOption _currentValueOption;
        /// <summary>
        /// This is an abstract value that is only used for the Default value option.
        /// Its ValueDefImplementation is then created with ValueOptions.Default.CreateValueDefImplementation(_defaultValueSourceObject).
        /// </summary>
        private object _defaultValueSourceObject;

        /// <summary>
        /// This is the "master switch" for creating the correct sort of ValueDefImplementations (i.e. definitions of actual dynamic values).
        /// </summary>
        protected ValueDefImplementation CreateValueDefImplementationForCurrentValueOption(object source, IProductContext ctx)
        {
            // Reference entries may legitimately hold a null source (a dangling reference), so
            // only the other value options get a default definition object substituted for null.
            if (_currentValueOption != ValueOption.Reference)
                source = EnsureNotNull(source);
            return _currentValueOption.CreateValueDefImplementation(source, this, ctx);
        }
        /// <summary>
        /// Null is replaced by a fresh default object of the actual value class, so the result is
        /// never null; the object comes from ActualValueClassMeta, not the declared one.
        /// </summary>
        protected object EnsureNotNull(object source)
        {
            return source ?? ActualValueClassMeta.CreateDefaultDefinitionObject();
        }

        protected DefinitionSubEntry(ComplexComponentDefinition owner)
        {
            Owner = owner;
        }

        internal object DefaultValueSourceObject
        {
            get { return _defaultValueSourceObject; }
            // Setting the default source also attaches this entry to it, even while another value
            // option is current.
            set
            {
                _defaultValueSourceObject = value;
                AssignEntryToSourceObject(_defaultValueSourceObject);
            }
        }

        internal void AssignEntryToSourceObject()
        {
            var srcObj = Implementation?.SourceObject;
            if (srcObj != null)
                AssignEntryToSourceObject(srcObj);
        }
        internal virtual void AssignEntryToSourceObject(object sourceObject) { }

        internal void SwitchValueOptionAndSet(ValueOption newValueOption, object source, IProductContext ctx)
        {
            // The option must be one this entry offers; otherwise the call throws and nothing
            // changes.
            if (!AvailableValueOptions.Contains(newValueOption))
                throw new InvalidOperationException($"Value option {newValueOption} can't be selected for an instance in {SafeDebugName}!");
            // A null source for Default falls back to the stored default source object instead of
            // creating a new one.
            if (newValueOption == ValueOption.Default && source == null)
                source = DefaultValueSourceObject;
            // If the context escapes a missing reference, the call returns early and the current
            // option and implementation stay as they are.
            if (ctx.IsEscapedMissingReferenceWith(source, newValueOption))
                return;
            // The option is switched before the implementation is created, because
            // CreateValueDefImplementationForCurrentValueOption reads _currentValueOption.
            _currentValueOption = newValueOption;
            var oldImpl = _implementation;
            _implementation = CreateValueDefImplementationForCurrentValueOption(source, ctx);
            // The actual class meta follows the new implementation's source object, so a subclass
            // source narrows it from the declared meta.
            ActualValueClassMeta = DeclaredValueClassMeta.GetSubclassMetaFor(_implementation.SourceObject);
            AssignEntryToSourceObject();
            // The old implementation is detached only after the new one is in place and assigned,
            // so the entry never sits without an implementation in between.
            oldImpl?.Detach();
            _currentValueOption.HandleValueSettingDone(source, this);
        }

        public bool TrySet(object source, IProductContext ctx = null)
        {
            // Default is included here, so a source that fits Default wins over later options in
            // AvailableValueOptions order.
            var vopt = TryFindCompatibleValueOption(source, true);
            // Here ctx may be null; it is passed on as the receiver of
            // IsEscapedMissingReferenceWith. An escaped missing reference counts as success
            // without changing anything.
            if (vopt == ValueOption.Default && ctx.IsEscapedMissingReferenceWith(source, CurrentValueOption))
                return true;
            // if no valueOption found, try to convert the source to its "string representation"
            if (vopt == null)
            {
                // The fallback uses invariant-culture formatting, so a value like 1.5 becomes
                // "1.5" whatever the thread culture is. A null source becomes an empty string.
                source = string.Format(CultureInfo.InvariantCulture, "{0}", source); // nobody really uses ToString() (except within the debugger, i.e. ReSharper) - better follow suit here (s.a. Rules.Expression etc)
                vopt = TryFindCompatibleValueOption(source, true);
            }

            // Returns false when neither the raw source nor its string form fits any option; Set
            // turns that into an ArgumentException.
            if (vopt == null)
                return false;
            
            SwitchValueOptionAndSet(vopt, source, ctx);
            return true;
        }
        protected virtual string SafeDebugName => ToString();

        public void Set(object source, IProductContext ctx = null)
        {
            if (!TrySet(source, ctx))
                throw new ArgumentException($"No compatible ValueDefImplementation found in {SafeDebugName} for source={source}!", nameof(source));
        }

        /// <summary>
        /// Changes only the stored default source. The current implementation is replaced only
        /// through a later switch to Default.
        /// </summary>
        public void SetDefault(object source, IProductContext ctx = null)
        {
            if (!AvailableValueOptions.Contains(ValueOption.Default))
                throw new InvalidOperationException($"SetDefault() is invalid, because {SafeDebugName} has no ValueOption.Default!");

            // Default itself is excluded from the search, because the default value must be stored
            // as some concrete option's source object.
            var vopt = TryFindCompatibleValueOption(source, false);
            if (vopt == null)
            {
                // Localizable-string values fall back to Static even when no option reports itself
                // compatible.
                if (DeclaredValueClassMeta.InstanceClrType.IsAssignableTo<ILocalizableString>())
                    vopt = ValueOption.Static;
                else
                    throw new InvalidOperationException($"Can't set {source} as default value for {SafeDebugName}!");
            }

            var impl = vopt.CreateValueDefImplementation(source, this, ctx);
            DefaultValueSourceObject = impl.SourceObject;
            // While Default is current, the actual class meta is refreshed. This refresh uses the
            // existing implementation's source object, not the new default.
            if (_currentValueOption == ValueOption.Default)
                ActualValueClassMeta = DeclaredValueClassMeta.GetSubclassMetaFor(_implementation.SourceObject);
        }

        public ValueDefImplementation Implementation => _implementation;

        public ValueOption CurrentValueOption {
            get { return _currentValueOption; }
            set 
            {
                // use existing value as default value for target
                if (_currentValueOption != value)
                {
                    // Switching to Default reuses the stored default source. Any other switch
                    // carries the current source object across, and null is passed for the
                    // context.
                    var valueToUse = value == ValueOption.Default
                        ? DefaultValueSourceObject : _implementation?.SourceObject;
                    SwitchValueOptionAndSet(value, valueToUse, null);
                }
            }
        }

        /// <summary>
        /// Is true if we're using reference value option and the reference is null.
        /// </summary>
        public bool IsDanglingReference => ValueOptionKind.Reference == _currentValueOption.Kind && 
            ((EntityId)_implementation.SourceObject).IsNullId;

        /// <summary>
        /// Abstract declared value type for this value, e.g. for a ExpressionRule.Expression definition
        /// it's the class meta for Expression defined in the path above.
        /// </summary>
        public abstract ClassMeta DeclaredValueClassMeta { get; }

        /// <summary>
        /// The current actual value type for this value, which may depend on the value source
        /// if ValueOption is set to Reference (e.g. ExpressionRule.Expression could be set
        /// as product.Instance1 to an empty eval("") or to a script product ExpressionRule { ... } of
        /// the actual type defined in the script source).
        /// </summary>
        public ClassMeta ActualValueClassMeta { get; protected set; }

        /// <summary>
        /// The owner of this value item is either a ComplexValueDefinition or a ListDefinition.
        /// </summary>
        public ComplexComponentDefinition Owner { get;  }

        /// <summary>
        /// This object is either Default source, or the (potentially cast-converted) source object.
        /// </summary>
        public object DisplaySourceObject =>
            CurrentValueOption == ValueOption.Default ? _defaultValueSourceObject : Implementation.SourceObject;

        /// <summary>
        /// Get the current value as a given type directly.
        /// This is indeterministic, as currently the value's source object type is likely
        /// to change even within the same product (depending on ValueOption settings).
        /// </summary>
        public T GetSourceAs<T>() => (T)Implementation.SourceObject;
        /// <summary>
        /// Returns null instead of throwing when the source object is not a T.
        /// </summary>
        public T TryGetSourceAs<T>() where T : class => Implementation.SourceObject as T;

        /// <summary>
        /// Get current value as a given type by trying to convert it as defined in the classes used.
        /// This is indeterministic, see GetSourceAs() (an actual cast, this is not).
        /// </summary>
        public T ConvertSource<T>() => ConvertSourceImpl<T>(Implementation.SourceObject);
        public T ConvertDisplaySourceObject<T>() => ConvertSourceImpl<T>(DisplaySourceObject);
        private T ConvertSourceImpl<T>(object obj)
        {
            var conv = ActualValueClassMeta.TryConvertTo(obj, typeof(T), this);
            if (conv == null)
                throw new InvalidOperationException($"Could not convert source {obj} to {typeof(T)}!");
            return (T)conv;
        }
        /// <summary>
        /// Unlike ConvertSource, a failed conversion is not reported: a null result is cast to T,
        /// so it gives default for reference types and throws for value types.
        /// </summary>
        public T TryConvertSource<T>() => (T)ActualValueClassMeta.TryConvertTo(Implementation.SourceObject, typeof(T), this);
        
        public abstract MetaObjectRegistry Registry { get; }
        public DependencyInjection.IServiceLocator Services => Registry.Services;

        public abstract string FriendlyName { get; }

        public abstract IEnumerable<ValueOption> AvailableValueOptions { get; }

        internal abstract ValueDefImplementation CreateValueDefImplementation_For_DefaultValueOption(object source);
        internal abstract ValueDefImplementation CreateValueDefImplementation_For_ReferenceValueOption(object source);

        public bool HasSingleAvailableValueOption(ValueOption valueOption) =>
            AvailableValueOptions.TryGetOnlyElement(out var vopt) && vopt == valueOption;

        /// <summary>
        /// With includeDefault false, the first available option must be Default, otherwise this
        /// throws. If Default is the only option, Static is still tried even though it is not
        /// listed.
        /// </summary>
        protected virtual ValueOption TryFindCompatibleValueOption(object source, bool includeDefault = true)
        {
            if (includeDefault)
                return AvailableValueOptions.FirstOrDefault(vop => vop.IsCompatible(source, this));
            else
            {
                using (var avOpt = AvailableValueOptions.GetEnumerator())
                {
                    if (!avOpt.MoveNext() || avOpt.Current != ValueOption.Default)
                        throw new InvalidOperationException("TryFindCompatibleValueOption(): something went really wrong :(");
                    if (!avOpt.MoveNext())
                        return ValueOption.Static.IsCompatible(source, this) ? ValueOption.Static : null;
                    do
                    {
                        if (avOpt.Current.IsCompatible(source, this))
                            return avOpt.Current;
                    } while (avOpt.MoveNext());
                }
            }
            return null;
        }

        /// <summary>
        /// If this is not empty, this definition can only be assigned one of these entity stubs.
        /// The definition's current and available value classes are all restricted to the ClassMeta
        /// derived from the custom entity stubs defined here.
        /// </summary>
        protected EntityStub[] _customReferenceChoices = new EntityStub[0];

        public abstract Object GetValueInProduct(object product);

        public object CreateProduct(IProductContext parentContext = null, object parameters = null, CreationLevel level = CreationLevel.ConstructAndInit) =>
            Implementation.CreateProduct(parentContext, parameters, level);

        /// <summary>
        /// The returned delegate is evaluated lazily, so repository stubs are fetched each time it
        /// is invoked, not when this method is called.
        /// </summary>
        public Func<IEnumerable<EntityStub>> GetEntitySourceChoicesEnumerator()
        {
            if (!AvailableValueOptions.Contains(ValueOption.Reference))
                throw new InvalidOperationException($"Reference value option is not selectable for {SafeDebugName}");

            if (HasCustomSource)
                return () => _customReferenceChoices;
            else
                return () => DeclaredValueClassMeta.GetRepository().GetAllEntityStubs();
        }
        public virtual bool HasCustomSource => false;
        public virtual bool IsScript => false;

        public object SelectEntity(IProductContext ctx, EntityId id, object parameters, CreationLevel level)
        {
            if (HasCustomSource)
            {
                // Custom source selectors need a ProductCreationContext; any other context type
                // throws.
                var cctx = ctx as ProductCreationContext;
                if (cctx == null)
                    throw new Exception("Should have ProductCreationContext here ..");
                return ExecuteCustomSourceEntitySelector(cctx, id);
            }
            else
            {
                // Without a custom source, the actual class meta must be a
                // ProductComponentClassMeta, or the cast throws.
                var declMeta = (ProductComponentClassMeta)ActualValueClassMeta;
                return ctx.CreateProduct(declMeta, id, parameters, level);
            }
        }

        protected virtual object ExecuteCustomSourceEntitySelector(ProductCreationContext ctx, EntityId id)
        {
            throw new InvalidOperationException($"ExecuteCustomSourceEntitySelector() invalid for {SafeDebugName}: custom selector not defined!");
        }

        public string AggregateRootQualifiedPath { get; internal set; }

        internal abstract string IdentifierInEntityQualifiedPath { get; }

        public abstract ProductComponentDefinition OwnerProductComponent { get; }
    }
}
