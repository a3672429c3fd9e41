using System;
using Welnevan.ProductModeling.DefinitionDOM.ValueDefImplementations;

namespace Welnevan.ProductModeling.DefinitionDOM.MetaObjects
{
	/// <summary>
	/// For each Property definition a concrete value option has to be defined.
	/// This value option describes how a concrete Attributevalue can be
	/// delivered by the current product context.
	/// E.g., the value "100" can be delivered
	/// <ul>
	/// <li> as a static value (Kind==STATIC) by the value option instance StaticValueOption</li>
	/// <li> as a reference value (Kind==REFERENCE) by the value option instance ReferenceValueOption</li>
	/// <li> as a default value (Kind==DEFAULT) by the value option instance DefaultValueOption</li>
	/// </ul>
	/// Value options are shared by the concrete products, so this class is not an interface.
	/// </summary>
	public abstract class ValueOption : IEquatable<ValueOption>, IComparable<ValueOption>
	{
        public static readonly ValueOption Default;
        public static readonly ValueOption Reference;
        public static readonly ValueOption Static;
        /// <summary>
        /// Holds the three shared instances ordered by Kind, which FromKind relies on.
        /// </summary>
        public static readonly ValueOption[] All;

		/// <summary>
		/// Returns the kind of this value option.
		/// </summary>
		public abstract ValueOptionKind Kind { get; }

        #region IsCompatible/CreateValueDefImplementation

        /// <summary>
        /// Returns if this value option is compatible with the specified source and property
        /// definition.
        /// </summary>
        /// <param name="source">The source object that defines the specified definition.</param>
        /// <param name="propertyDef">The property definition that will be used with the returned
        /// definition.</param>
        /// <returns>If this value option is compatible with the specified source and property
        /// definition.</returns>
        internal abstract bool IsCompatible(object source, DefinitionSubEntry propertyDef);

        /// <summary>
        /// Create and return an instance of a ValueDefImplementation relative to this ValueOption.
        /// </summary>
        /// <param name="source">The source object.</param>
        /// <param name="propertyDef">The property definition that will be used with the returned
        /// ValueDefImplementation.</param>
        /// <param name="ctx">The context in which the target object shall be searched.</param>
        /// <returns>The new ValueDefImplementation.</returns>
        internal abstract ValueDefImplementation CreateValueDefImplementation(
            object source,
            DefinitionSubEntry propertyDef,
            IProductContext ctx);

        #endregion

        #region Equals, CompareTo and GetHashCode
        /// <summary>
        /// Compares this instance with the other. Instances are equal when they have the
        /// same type.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>True if this is the same as other, false otherwise.</returns>
        public bool Equals(ValueOption other)
        {
            // Equality is by concrete type, not by reference, so any two instances of the same
            // subclass count as equal.
            return null != other && GetType() == other.GetType();
        }

        /// <summary>
        /// Compares this instance with the other. Instances are compared by their Kind.
        /// The instance with lesser kind is sorted before;
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>A number less than 0 if this is before other.
        /// 0 if they are equal, and
        /// greater than 0 if this is after other.</returns>
        public int CompareTo(ValueOption other)
        {
            // A null other throws NullReferenceException. The result is the difference of the two
            // kind values, so only its sign matters.
            return (int)this.Kind - (int)other.Kind;
        }

        /// <summary>
        /// Returns if this instance is equal to another instance. The other instance must be
        /// an instance of ValueOption, first. Then it uses the Equals(ValueOption) method
        /// to decide for equality.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>True, if this instance is equal to obj. False otherwise.</returns>
        public override bool Equals(Object obj)
        {
            return this.Equals(obj as ValueOption);
        }

        public override int GetHashCode()
        {
            // Depends only on the type, matching Equals, so equal options always hash alike.
            return GetType().GetHashCode() * 13;
        }
        #endregion


        /// <summary>
        /// All is built only after the three instances exist, so it never holds null entries.
        /// </summary>
        static ValueOption()
        {
            Default = new DefaultValueOption();
            Reference = new ReferenceValueOption();
            Static = new StaticValueOption();
            All = new ValueOption[]
                      {
                          Default,
                          Reference,
                          Static
                      };
            // Sorting uses CompareTo, so All ends up ordered by Kind whatever the creation order
            // above. FromKind depends on this ordering.
            Array.Sort(All);
        }

        /// <summary>
        /// Returns the intstance of the ValueOption with the specified kind.
        /// </summary>
        /// <param name="kind">The kind that the value option has to have.</param>
        /// <returns>An instance of ValueOption with the requested kind.</returns>
        public static ValueOption FromKind(ValueOptionKind kind)
        {
            // Indexes by the kind's integer value, so each kind's value must equal its position in
            // the sorted array, i.e. the kinds run 0, 1, 2 without gaps. A value outside that
            // range throws IndexOutOfRangeException.
            return All[(int) kind];
        }

        public static bool operator ==(ValueOption left, ValueOption right)
        {
            // object.Equals handles null on either side and then calls the Equals override. Using
            // == here instead would call this operator again without end.
            return object.Equals(left, right);
        }

        public static bool operator !=(ValueOption left, ValueOption right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            return "ValueOption." + Kind;
        }

        /// <summary>
        /// Does nothing here; subclasses may override it to act once a value has been set.
        /// </summary>
        internal virtual void HandleValueSettingDone(object source, DefinitionSubEntry entry)
        {
        }
	}
}
