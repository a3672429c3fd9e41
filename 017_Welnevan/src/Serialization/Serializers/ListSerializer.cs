/*
 * Supplies the list-specific steps of collection serialization: the element type, creating an
 * empty list of the concrete type, and appending items either directly or after resolving a weak
 * item.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Lists (IList&lt;T&gt;) as "item" elements, made again as the list's own type.
    /// </summary>
    internal class ListSerializer : CollectionSerializerBase
    {
        protected override Type GetElementTypeDefinition(object pSerializedObject)
        {
            // The element type is the generic argument of the IList<> binding of the runtime type.
            return pSerializedObject.GetType().GetBoundType(typeof(System.Collections.Generic.IList<>)).GetGenericArguments()[0];
        }

        protected internal override ICollection CreateCollection(Type pConcreteType, int pCapacity)
        {
            // A constructor taking an int is used with the capacity when the type has one.
            // Otherwise the parameterless constructor is used, non-public included.
            return pConcreteType.GetConstructor(new[] { typeof(int) }) != null
                ? (ICollection)Activator.CreateInstance(pConcreteType, pCapacity)
                : (ICollection)Activator.CreateInstance(pConcreteType, true);
        }

        /// <summary>
        /// The index is not used; items are appended in the order they arrive.
        /// </summary>
        protected override void AddItemInstance(ICollection pCollection, int pIdx, object value)
        {
            ((IList)pCollection).Add(value);
        }

        internal override void AddItemInstanceByWeakItem(ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, FieldInfo field)
        {
            bool found;
            // Unresolved items are skipped, so every later item ends up one position lower than
            // its place in the document.
            var item = pWeakItem.GetObject(pContext, field, out found);
            if (found)
                ((IList)pCollection).Add(item);
        }
    }
}
