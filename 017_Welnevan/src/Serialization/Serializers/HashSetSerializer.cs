using System;
using System.Collections;

namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Hash sets as "item" elements; the items are gathered in a list and the set is made from
    /// it at the end.
    /// </summary>
    internal class HashSetSerializer : ListSerializer
    {
        protected override Type GetElementTypeDefinition(object pSerializedObject)
        {
            return pSerializedObject.GetType().GetGenericArguments()[0];
        }

        protected internal override ICollection CreateCollection(Type pConcreteType, int pCapacity)
        {
            return CreateList(pConcreteType, pCapacity);
        }

        protected override object EndConstruction(Type concreteType, ICollection collection)
        {
            return Activator.CreateInstance(concreteType, collection);
        }
    }
}
