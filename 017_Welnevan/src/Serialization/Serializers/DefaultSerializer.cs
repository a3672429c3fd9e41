/*
 * Serializes objects to XML by reflection over their instance fields and reads them back into new
 * or existing instances. Each type's field list is computed once and cached. Writing sends every
 * field through SerializeMember, which picks between an attribute and a child element. Reading
 * creates and registers the instance, then fills each field from the first accepted name found as
 * an attribute or element. Guid references and weak collections are handed to the
 * DeserializationContext instead of being set. Fields that found no node are recorded there and
 * passed to an IDeserializationExtender, whose BeforeDeserialization call comes first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Writes an object field by field, its base classes' fields included. A field becomes an
    /// attribute when its value is null, a global object, a reference ([Ref], [Orphan] or an
    /// object already written) or a value its serializer writes as an attribute; otherwise it
    /// becomes a child element, with the value's type when it is not the field's type. Fields
    /// marked [Skip] or [NonSerialized] and delegates are left out.
    /// </summary>
    public class DefaultSerializer : XmlSerializer
    {
        private const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<Type, FieldInfo[]> _fields = new ConcurrentDictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The serialized fields of the type, those of the most derived class first.
        /// </summary>
        internal static FieldInfo[] GetSerializedFields(Type type)
        {
            return _fields.GetOrAdd(type, t =>
            {
                var result = new List<FieldInfo>();
                // Walks from the type up its base chain and stops before object. DeclaredOnly
                // takes each class's own fields once, which also picks up private fields of base
                // classes that a plain GetFields on the derived type would not return.
                for (var current = t; current != null && current != TObject; current = current.BaseType)
                {
                    result.AddRange(current.GetFields(DeclaredFields).Where(f =>
                        !IsDelegate(f.FieldType) && f.FieldType != typeof(Delegate)
                        && !f.FieldType.IsPointer && f.FieldType != typeof(IntPtr)));
                }
                return result.ToArray();
            });
        }

        private static readonly Type TObject = typeof(object);

        /// <summary>
        /// The name the field is written under: the one its attribute gives, else the name of
        /// the field or of the property it backs.
        /// </summary>
        internal static string GetNodeName(FieldInfo field)
        {
            var name = FieldSerializationInfoAttribute.GetFieldInfoAttribute(field).Name;
            if (name != null)
                return name;
            // A compiler-generated field is an auto-property's backing field, so it is written
            // under the name GetAutoPropertyName gives instead of its generated field name.
            return field.IsDefined(typeof(CompilerGeneratedAttribute), false)
                ? FieldSerializationInfoAttribute.GetAutoPropertyName(field)
                : field.Name;
        }

        private static IEnumerable<string> GetAcceptedNames(FieldInfo field)
        {
            // The current name comes first, so on reading it is tried before the alternate names,
            // and the first one found is used.
            yield return GetNodeName(field);
            var accepted = FieldSerializationInfoAttribute.GetFieldInfoAttribute(field).AcceptedNamesArray;
            if (accepted != null)
                foreach (var name in accepted)
                    yield return name;
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            var holder = PrepareRefResultHolder(pObject, pContext, pNodeName);
            foreach (var field in GetSerializedFields(pObject.GetType()))
            {
                var nodeType = FieldSerializationInfoAttribute.GetNodeType(field);
                // Fields are written in GetSerializedFields order, most derived class first.
                if (nodeType != NodeType.Skip)
                    SerializeMember(pContext, holder.Node, GetNodeName(field), field.GetValue(pObject), field.FieldType, nodeType);
            }
            return holder;
        }

        /// <summary>
        /// Writes one value under the name into the node.
        /// </summary>
        internal static void SerializeMember(SerializationContext ctx, XmlElement node, string name, object value, Type declaredType, NodeType nodeType)
        {
            if (IsDelegate(value) || ctx.IsSkipped(value))
                return;
            if (ctx.Profile.TrySerializeGlobalObjectInto(node, value, name, ctx))
                return;

            var actualType = value.GetType();
            // Value types are never looked up, so a value-type value never becomes a reference
            // just because an equal value was written before.
            var known = actualType.IsValueType ? null : ctx[value];
            // An object already written in full, or any value in a Ref or Orphan field, becomes an
            // attribute holding its holder's Id. For example, an object first written as a child
            // element and reached again through another field gets an attribute with that
            // element's Id. An object known only as a stub falls through and is written in full
            // here.
            if (nodeType == NodeType.Ref || nodeType == NodeType.Orphan || (known != null && !known.IsStub))
            {
                if (known == null)
                {
                    // On the first reference a stub holder is registered, so later occurrences
                    // find it.
                    known = nodeType == NodeType.Orphan ? OrphanXmlElementHolder.CreateStub(value) : RefXmlElementHolder.CreateStub(value);
                    ctx[value] = known;
                }
                else
                    known.NotifyReferencedTwice();
                var attribute = ctx.Document.CreateAttribute(name);
                attribute.Value = known.Id.ToString();
                node.Attributes.Append(attribute);
                return;
            }

            var serializer = ctx.Profile.GetSerializer(actualType, declaredType);
            var result = nodeType == NodeType.Child
                ? serializer.Serialize(value, ctx, name)
                : serializer.Serialize(value, ctx, name, nodeType);
            result.AddToParent(node);
            // Only element results get a type attribute, and only when the value's type differs
            // from the declared one; DeserializeField reads it back with FindType to pick the
            // concrete type.
            if (!serializer.SerializesToAttribute && actualType != declaredType)
                AddTypeInfo(ctx, actualType, result.Node);
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            var result = CreateInstance(pConcreteType);
            // The new, empty instance is stored before its fields are read, so it is already
            // registered while nested nodes are deserialized.
            StoreResultOnNeed(pNode, pContext, result);
            return DeserializeIntoObject(pNode, pContext, result);
        }

        public static T DeserializeIntoObject<T>(XmlNode pNode, DeserializationContext pContext, T pObject)
        {
            // For a struct T the fields are set on a boxed copy, so the caller must use the
            // returned value; pObject itself is not changed.
            return (T)DeserializeIntoObject(pNode, pContext, (object)pObject);
        }

        /// <summary>
        /// Fills the fields of the object from the node; references are resolved, and weak
        /// collections built, when the whole document is read.
        /// </summary>
        public static object DeserializeIntoObject(XmlNode pNode, DeserializationContext pContext, object pObject)
        {
            var extender = pObject as IDeserializationExtender;
            extender?.BeforeDeserialization(pContext);

            var missing = new List<MissingFieldInfo>();
            foreach (var field in GetSerializedFields(pObject.GetType()))
            {
                var nodeType = FieldSerializationInfoAttribute.GetNodeType(field);
                // Skip fields and fields with no matching node both end up in the missing list.
                if (nodeType == NodeType.Skip || !DeserializeField(pNode, pContext, pObject, field, nodeType))
                    missing.Add(new MissingFieldInfo(pObject, field, nodeType));
            }

            // Only reference-type instances get their missing fields recorded in the context.
            if (!pObject.GetType().IsValueType)
                pContext.SetMissingFields(pObject, missing.ToArray());
            extender?.AfterPartialDeserialization(pContext, missing.ToArray());
            return pObject;
        }

        private static bool DeserializeField(XmlNode node, DeserializationContext ctx, object owner, FieldInfo field, NodeType nodeType)
        {
            foreach (var name in GetAcceptedNames(field))
            {
                var attribute = node.Attributes?[name];
                if (attribute != null)
                {
                    object value;
                    // A global-object id is set directly. A Ref or Orphan field, or a field type
                    // whose serializer writes elements, means the attribute holds an Id: it is
                    // parsed as a Guid, which throws FormatException on other text, and resolved
                    // later by the context. Otherwise the attribute text is the value itself.
                    if (ctx.Profile.TryGetGlobalObject(attribute.Value, out value))
                        field.SetValue(owner, value);
                    else if (nodeType == NodeType.Ref || nodeType == NodeType.Orphan || !ctx.Profile.GetSerializer(field.FieldType).SerializesToAttribute)
                        ctx.StoreReference(field, owner, new Guid(attribute.Value));
                    else
                        field.SetValue(owner, ctx.Profile.GetSerializer(field.FieldType).Deserialize(attribute, ctx, field.FieldType));
                    return true;
                }

                var element = node[name];
                if (element != null)
                {
                    var typeAttribute = SpecialNames.GetTypeAttribute(element);
                    var type = typeAttribute != null ? ctx.Profile.FindType(typeAttribute.Value) : field.FieldType;
                    var serializer = ctx.Profile.GetSerializer(type, field.FieldType);
                    var value = nodeType == NodeType.Child
                        ? serializer.Deserialize(element, ctx, type)
                        : serializer.Deserialize(element, ctx, type, nodeType);
                    var weak = value as WeakCollectionDefinition;
                    // A weak collection is handed to the context instead of being assigned to the
                    // field now.
                    if (weak != null)
                        ctx.StoreWeakCollection(owner, field, weak);
                    else
                        field.SetValue(owner, value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The field values with the way each field is stored.
        /// </summary>
        public override IEnumerable<Tuple<object, NodeType>> GetAvailableObjects(object obj, NodeType nodeType, SerializationContext ctx)
        {
            if (FieldSerializationInfoAttribute.IsChildlessNodetype(nodeType))
                return NoObjects;
            // ToArray reads the field values at call time, not on enumeration; null values and
            // Skip fields are left out.
            return GetSerializedFields(obj.GetType())
                .Select(f => new Tuple<object, NodeType>(f.GetValue(obj), FieldSerializationInfoAttribute.GetNodeType(f)))
                .Where(t => t.Item1 != null && t.Item2 != NodeType.Skip)
                .ToArray();
        }

        public override bool SerializesToAttribute
        {
            // Always false, so these objects are written as elements, and DeserializeField reads
            // an attribute on a field of such a type as a reference Id.
            get { return false; }
        }
    }
}
