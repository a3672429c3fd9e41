/*
 * One item of a list definition. The constructor that takes a value source reads the item value
 * option from the owning property's list meta and then calls the inherited Set, which picks a
 * value option and builds the implementation. Index is -1 until OnAdded places the item and
 * returns to -1 after OnRemoved. ToString, FriendlyName, the path identifier and GetValueInProduct
 * all read Index, and only a placed item matches a real list position.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.DefinitionDOM.MetaObjects;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;
using Welnevan.ProductModeling.Data;
using System.Globalization;

namespace Welnevan.ProductModeling.DefinitionDOM
{
    public class ListDefinitionItem : DefinitionSubEntry
    {
        public ListDefinition OwnerList => (ListDefinition)Owner;
        public override MetaObjectRegistry Registry { get; }
        public PropertyDefinition OwnerProperty => Owner.OwnerProperty;
        public IListPropertyMeta OwnerListPropertyMeta { get; internal set; }
        public int Index { get; internal set; }

        public override ProductComponentDefinition OwnerProductComponent => OwnerProperty.OwnerProductComponent;

        /// <summary>
        /// The chained constructor sets Registry and ActualValueClassMeta first, so both are ready
        /// before Set runs.
        /// </summary>
        internal ListDefinitionItem(ListDefinition owner, object valueSource) : this(owner)
        {
            // This must be assigned before Set, because AvailableValueOptions and the reference
            // implementation factory both read it.
            OwnerListPropertyMeta = (IListPropertyMeta)OwnerProperty.Meta;
            _currentValueOption = OwnerListPropertyMeta.ItemValueOption;
            Set(valueSource);
        }
        /// <summary>
        /// Only the actual class meta changes; the implementation and the current value option stay
        /// as they are.
        /// </summary>
        internal void SwitchToSubClassMeta(ClassMeta valueClassMeta)
        {
            ActualValueClassMeta = valueClassMeta;
        }
        internal ListDefinitionItem(ListDefinition owner) : base(owner)
        {
            Registry = owner.Meta.Registry;
            ActualValueClassMeta = DeclaredValueClassMeta;
            // -1 means the item is not placed in a list yet.
            Index = -1;
        }
        /// <summary>
        /// Takes the item's list position and links a complex source definition to the owning
        /// property.
        /// </summary>
        internal void OnAdded(int index)
        {
            Index = index;
            (Implementation.SourceObject as ComplexComponentDefinition)?.AssignToProperty(OwnerProperty);
        }
        internal void OnRemoved()
        {
            // With Index -1, GetValueInProduct never matches a position and returns null, and
            // FriendlyName ends in "[-1]".
            Index = -1;
        }

        /// <summary>
        /// The base version does nothing. This override runs when the default source or a new
        /// implementation is set, and links complex sources to the owning property.
        /// </summary>
        internal override void AssignEntryToSourceObject(object sourceObject)
        {
            base.AssignEntryToSourceObject(sourceObject);
            (sourceObject as ComplexComponentDefinition)?.AssignToProperty(OwnerProperty);
        }

        public sealed override ClassMeta DeclaredValueClassMeta => OwnerList.Meta.ItemMeta;

        /// <summary>
        /// There is only one option. TrySet either takes the item value option or retries with the
        /// invariant string form of the source, and then fails.
        /// </summary>
        public override IEnumerable<ValueOption> AvailableValueOptions => new[] { OwnerListPropertyMeta.ItemValueOption };

        protected override ValueOption TryFindCompatibleValueOption(object source, bool includeDefault = true)
        {
            // List definition items do not have Default or Null value options:
            // if the source is empty, they automatically create a class instance (for List<Product> items).
            source = EnsureNotNull(source);
            // The substituted object is used only for this compatibility test. TrySet still passes
            // the original source on, where a null is replaced again unless the option is
            // Reference.
            return base.TryFindCompatibleValueOption(source, includeDefault);
        }

        internal override ValueDefImplementation CreateValueDefImplementation_For_DefaultValueOption(object source) => 
            throw new NotSupportedException("List definition items have no default value option.");

        internal override ValueDefImplementation CreateValueDefImplementation_For_ReferenceValueOption(object source) =>
            OwnerListPropertyMeta.CreateReferenceValueDefImplementation(this, source);

        public override string ToString()
        {
            var implInfo = "N/A";
            if (Implementation != null)
            {
                // Errors from the implementation are swallowed, so SafeDebugName can still build a
                // name for exception messages.
                try { implInfo = Implementation.ToString(); }
                catch { }
            }
            return $"i[{Index}] = {implInfo}";
        }

        /// <summary>
        /// Counts elements while enumerating. For example, Index 2 returns the third element, and a
        /// shorter list gives null.
        /// </summary>
        public override object GetValueInProduct(object product)
        {
            var list = (IEnumerable<object>) product;
            var i = 0;
            foreach (var item in list)
            {
                if (i == Index)
                    return item;
                i++;
            }
            return null;
        }

        /// <summary>
        /// The owning list's format string is filled with Index using the invariant culture.
        /// </summary>
        internal override string IdentifierInEntityQualifiedPath => 
            string.Format(CultureInfo.InvariantCulture, OwnerList.ItemARQPFormatString, Index);

        /// <summary>
        /// For example, property "Rules" at Index 1 gives "Rules[1]".
        /// </summary>
        public override string FriendlyName => $"{OwnerProperty.Name}[{Index}]";
    }
}
