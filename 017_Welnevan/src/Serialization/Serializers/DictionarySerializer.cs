/*
 * Writes each dictionary entry as an item element holding a key part and a value part, each passed
 * to DefaultSerializer.SerializeMember with the dictionary's generic key or value type and a node
 * type chosen by PartType. Reading comes in two forms. DeserializeConcrete resolves every part at
 * once into a new dictionary. DeserializeWeak keeps each entry as a WeakItemPair of unresolved
 * parts, which AddItemInstanceByWeakItem later turns into objects, dropping any entry whose key or
 * value is not found. GetAvailableObjects reports the keys and values with the same Ref or Child
 * choice used when writing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Welnevan.DebugUtils;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Dictionaries as "item" elements with a "key" and a "value", each written like a field;
    /// with [WeakCollection] the keys, the values or both are stored as references (values and
    /// strings excepted).
    /// </summary>
    internal class DictionarySerializer : CollectionSerializerBase
    {
        /// <summary>
        /// Returns the generic arguments of the binding GetBoundType yields for
        /// IDictionary&lt;,&gt;; every caller uses index 0 as the key type and index 1 as the value
        /// type.
        /// </summary>
        private static Type[] GetArguments(Type dictionaryType)
        {
            return dictionaryType.GetBoundType(typeof(IDictionary<,>)).GetGenericArguments();
        }

        /// <summary>
        /// The element type definition is the key type, taken from the runtime type of the object
        /// rather than from a declared type.
        /// </summary>
        protected override Type GetElementTypeDefinition(object pSerializedObject)
        {
            return GetArguments(pSerializedObject.GetType())[0];
        }

        /// <summary>
        /// The capacity is not used; the instance comes from the parameterless constructor, and a
        /// non-public one is accepted because nonPublic is true.
        /// </summary>
        protected internal override ICollection CreateCollection(Type pConcreteType, int pCapacity)
        {
            return (ICollection)Activator.CreateInstance(pConcreteType, true);
        }

        /// <summary>
        /// A weak key or value is stored as a reference, unless it is a value or a string: these
        /// have no identity to refer to and are written in place.
        /// </summary>
        private static NodeType PartType(NodeType weakness, NodeType weakBit, object part)
        {
            // Only a set weak bit together with an identity-bearing runtime type gives Ref. With
            // WeakKeys set, a string key "a" gives Child and is written in place, while a class
            // instance gives Ref. A null part has no type, so HasNoIdentity is false and a set
            // weak bit still gives Ref.
            return (weakness & weakBit) != 0 && !HasNoIdentity(part?.GetType()) ? NodeType.Ref : NodeType.Child;
        }

        private static bool HasNoIdentity(Type type)
        {
            // A null type returns false, so null parts count as having identity here.
            return type != null && (type.IsValueType || type == typeof(string));
        }

        protected override void SerializeElements(SerializationContext ctx, XmlElement node, NodeType weakness, Type definedElementType, IEnumerable collection)
        {
            // Key and value types come from the runtime collection type, not from
            // definedElementType.
            var arguments = GetArguments(collection.GetType());
            foreach (DictionaryEntry entry in (IDictionary)collection)
            {
                // One item element per entry, with the key written before the value; the item is
                // appended only after both parts are in it.
                var item = ctx.Document.CreateElement(SpecialNames.Element);
                DefaultSerializer.SerializeMember(ctx, item, SpecialNames.Key, entry.Key, arguments[0], PartType(weakness, NodeType.WeakKeys, entry.Key));
                DefaultSerializer.SerializeMember(ctx, item, SpecialNames.Value, entry.Value, arguments[1], PartType(weakness, NodeType.WeakValues, entry.Value));
                node.AppendChild(item);
            }
        }

        public override IEnumerable<Tuple<object, NodeType>> GetAvailableObjects(object obj, NodeType nodeType, SerializationContext ctx)
        {
            // Childless node types report no objects at all.
            if (FieldSerializationInfoAttribute.IsChildlessNodetype(nodeType))
                return NoObjects;
            var dictionary = (IDictionary)obj;
            // Keys come first, then values, each tagged with its own weak bit, and nulls are
            // dropped after tagging. ToArray evaluates the query at once, so later changes to the
            // dictionary do not alter the result.
            return dictionary.Keys.Cast<object>().Select(k => new Tuple<object, NodeType>(k, PartType(nodeType, NodeType.WeakKeys, k)))
                .Concat(dictionary.Values.Cast<object>().Select(v => new Tuple<object, NodeType>(v, PartType(nodeType, NodeType.WeakValues, v))))
                .Where(t => t.Item1 != null)
                .ToArray();
        }

        /// <summary>
        /// A key or value: a global object or a value written as an attribute, an element of
        /// its own, or (when weak) the id of an object stored elsewhere.
        /// </summary>
        private static WeakCollectionItem ReadPart(XmlNode item, string name, Type declaredType, bool weak, DeserializationContext ctx)
        {
            // The attribute form is checked first. A name known to the profile as a global object
            // wins over everything else. Otherwise the text is a Guid id when the part is weak and
            // has identity, or when the declared type's serializer does not write attributes.
            // Failing both, it is the value itself. For a weak part declared as int, HasNoIdentity
            // is true, so the attribute is deserialized in place. new Guid throws FormatException
            // on text that is not a Guid.
            var attribute = item.Attributes[name];
            if (attribute != null)
            {
                object value;
                if (ctx.Profile.TryGetGlobalObject(attribute.Value, out value))
                    return new FakeWeakCollectionItem(value);
                if ((weak && !HasNoIdentity(declaredType)) || !ctx.Profile.GetSerializer(declaredType).SerializesToAttribute)
                    return new ObjectReference(new Guid(attribute.Value));
                return new FakeWeakCollectionItem(ctx.Profile.GetSerializer(declaredType).Deserialize(attribute, ctx, declaredType));
            }
            // The element form applies when there is no attribute; a type attribute on the element
            // overrides the declared type.
            var element = item[name];
            // An item with neither an attribute nor a child element of this name is malformed.
            Expect.ShouldNotBeNull(element, $"Dictionary item without {name}!");
            var typeAttribute = SpecialNames.GetTypeAttribute(element);
            var type = typeAttribute != null ? ctx.Profile.FindType(typeAttribute.Value) : declaredType;
            return new FakeWeakCollectionItem(ctx.Profile.GetSerializer(type, declaredType).Deserialize(element, ctx, type));
        }

        protected override object DeserializeConcrete(XmlNodeList elements, Type pConcreteType, DeserializationContext pContext)
        {
            // Both parts are read with weak false, so an ObjectReference comes back only when the
            // declared type's serializer does not write attributes. The found flags are not
            // checked. Because the indexer assigns, a repeated key keeps the last value read.
            var arguments = GetArguments(pConcreteType);
            var dictionary = (IDictionary)CreateCollection(pConcreteType, elements.Count);
            foreach (XmlNode item in elements)
            {
                bool found;
                var key = ReadPart(item, SpecialNames.Key, arguments[0], false, pContext).GetObject(pContext, null, out found);
                dictionary[key] = ReadPart(item, SpecialNames.Value, arguments[1], false, pContext).GetObject(pContext, null, out found);
            }
            // The filled dictionary goes through EndConstruction with the concrete type before it
            // is returned.
            return EndConstruction(pConcreteType, dictionary);
        }

        internal override WeakCollectionDefinition DeserializeWeak(XmlNodeList elements, Type pConcreteType, NodeType weakness, DeserializationContext pContext)
        {
            // The parts are read according to their own weak bits, and no object is resolved yet;
            // each entry becomes a WeakItemPair of key and value in document order.
            var arguments = GetArguments(pConcreteType);
            var result = new WeakCollectionDefinition(this, pConcreteType);
            foreach (XmlNode item in elements)
            {
                result.Add(new WeakItemPair(
                    ReadPart(item, SpecialNames.Key, arguments[0], (weakness & NodeType.WeakKeys) != 0, pContext),
                    ReadPart(item, SpecialNames.Value, arguments[1], (weakness & NodeType.WeakValues) != 0, pContext)));
            }
            return result;
        }

        protected override void AddItemInstance(ICollection pCollection, int pIdx, object value)
        {
            // The value must be a DictionaryEntry. Assigning through the indexer lets a duplicate
            // key overwrite the earlier entry instead of throwing.
            var entry = (DictionaryEntry)value;
            ((IDictionary)pCollection)[entry.Key] = entry.Value;
        }

        /// <summary>
        /// An entry whose key or value is missing (and may be ignored) is left out.
        /// </summary>
        internal override void AddItemInstanceByWeakItem(ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, FieldInfo field)
        {
            // Both parts are resolved before the check, so each lookup runs even when the other
            // part is missing.
            var pair = (WeakItemPair)pWeakItem;
            bool keyFound, valueFound;
            var key = pair.Item1.GetObject(pContext, field, out keyFound);
            var value = pair.Item2.GetObject(pContext, field, out valueFound);
            if (keyFound && valueFound)
                ((IDictionary)pCollection)[key] = value;
        }
    }
}
