/*
 * An internal builder for collections during deserialization. It creates a collection from a
 * concrete type and capacity, adds each item from a weak item by index, and ends with
 * EndConstruction, which returns the final object.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Welnevan.Serialization.Serializers
{
    internal interface ICollectionSerializer
    {
        ICollection CreateCollection(Type concreteType, int capacity);
        void AddItemInstanceByWeakItem(ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, FieldInfo fieldInfo);
        object EndConstruction(Type concreteType, ICollection collection);
    }
}
