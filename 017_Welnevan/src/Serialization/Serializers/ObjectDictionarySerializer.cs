/*
 * Serializes an ObjectDictionary by reading its private _data field and handing that
 * Dictionary<string, object> to whatever serializer the profile registers for that type, so the
 * XML matches that of a plain dictionary. Reading goes the same way in reverse and sets the result
 * into a new ObjectDictionary. If the dictionary serializer returns a WeakCollectionDefinition
 * instead, it is tagged with this serializer. The ICollectionSerializer members here then create
 * an empty ObjectDictionary, add each pair whose key and value both resolve, and return the
 * collection unchanged.
 */
using System.Linq;
using System.Reflection;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Welnevan.Serialization.Deserialization;
using Welnevan.Serialization.Serialization;
using Tuple=System.Tuple;
using System.Data;
using Action=System.Action;


namespace Welnevan.Serialization.Serializers
{
    public class ObjectDictionarySerializer : XmlSerializer, ICollectionSerializer
    {
        /// <summary>
        /// The field is found by the name _data; if ObjectDictionary renames it, GetField returns
        /// null and both SerializeImpl and DeserializeImpl fail with a NullReferenceException.
        /// </summary>
        private static readonly FieldInfo DataField = typeof(ObjectDictionary).GetField("_data", BindingFlags.GetField | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        protected override IXmlNodeHolder SerializeImpl(
            object pObject,
            SerializationContext pContext,
            string pNodeName,
            params object[] pParameters)
        {
            var s = pContext.Profile.GetSerializer(typeof(Dictionary<string, object>));
            var d = (Dictionary<string, object>)DataField.GetValue(pObject);
            return s.Serialize(d, pContext, pNodeName, pParameters);
        }

        protected override object DeserializeImpl(XmlNode pNode,
            DeserializationContext pContext,
            Type pConcreteType,
            params object[] pParameters)
        {
            object o = pContext.Profile.GetSerializer(typeof(Dictionary<string, object>)).Deserialize(pNode, pContext, typeof(Dictionary<string, object>), pParameters);
            var wcd = o as WeakCollectionDefinition;
            if (wcd != null)
            {
                wcd.AssignedSerializer = this;
                return wcd;
            }
            var data = (Dictionary<string, object>)o;
            var dict = new ObjectDictionary();
            DataField.SetValue(dict, data);
            return dict;
        }

        public override IEnumerable<Tuple<object, NodeType>> GetAvailableObjects(object obj, NodeType nodeType, SerializationContext ctx)
        {
            if (FieldSerializationInfoAttribute.IsChildlessNodetype(nodeType))
                return NoObjects;

            var dict = (ObjectDictionary)obj;
            // A clear flag gives true here: with WeakKeys unset, keys are reported as
            // NodeType.Child, and with it set, as NodeType.Ref. Values follow the same rule with
            // WeakValues.
            bool weakKeys = (nodeType & NodeType.WeakKeys) == 0;
            bool weakValues = (nodeType & NodeType.WeakValues) == 0;

            // Keys come first, then values; a dictionary {"a": x} with neither weak flag set
            // yields ("a", Child) and then (x, Child).
            var result = FormatStuff(dict.Keys, weakKeys).Concat(
                             FormatStuff(dict.Values, weakValues));
            return result;
        }

        private static IEnumerable<Tuple<object, NodeType>> FormatStuff(IEnumerable<object> asd, bool child)
        {
            var nt = child ? NodeType.Child : NodeType.Ref;
            return asd.Select(o => new Tuple<object, NodeType>(o, nt));
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }


        ICollection ICollectionSerializer.CreateCollection(Type pConcreteType, int pCapacity)
        {
            return new ObjectDictionary();
        }

        void ICollectionSerializer.AddItemInstanceByWeakItem(ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, FieldInfo field)
        {
            var dict = (ObjectDictionary)pCollection;
            var pair = (WeakItemPair)pWeakItem;

            bool keyFound;
            var key = (string)pair.Item1.GetObject(pContext, field, out keyFound);
            bool valFound;
            object val = pair.Item2.GetObject(pContext, field, out valFound);

            // A pair is dropped unless both key and value resolve, and when a key repeats, the
            // indexer keeps the last value.
            if (keyFound && valFound)
                dict[key] = val;
        }

        object ICollectionSerializer.EndConstruction(Type concreteType, ICollection collection)
        {
            return collection;
        }
    }
}
