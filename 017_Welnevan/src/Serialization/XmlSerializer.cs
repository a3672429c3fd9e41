/*
 * Provides the base class for XML serializers and the concrete serializers for approximate
 * comparers, arrays, attachments, attribute-wrapped values, collections and custom-serializable
 * objects. The public Serialize and Deserialize methods bracket the abstract SerializeImpl and
 * DeserializeImpl with debugger push and pop calls, so each nested object shows up as one debugger
 * level. Reference objects share one RefXmlElementHolder per object in the SerializationContext. A
 * holder may start as a stub when a weak reference is written first, and it is given a real
 * element when the object is serialized in full. On reading, StoreResultOnNeed registers each
 * result under its id attribute so that those references can resolve. Instances to fill are built
 * through a per-type cache of constructor choices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Welnevan.DebugUtils;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization.Serializers;

namespace Welnevan.Serialization
{
    /// <summary>
    /// Subclasses implement SerializeImpl, DeserializeImpl and SerializesToAttribute, and callers
    /// go through Serialize and Deserialize so the debugger stack stays balanced around the nested
    /// calls.
    /// </summary>
    public abstract class XmlSerializer
    {
        /// <summary>
        /// Returns a holder for either an element or an attribute, depending on
        /// SerializesToAttribute, and pParameters carries extra information such as the NodeType
        /// used by collection serializers.
        /// </summary>
        protected abstract IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters);

        protected abstract object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType,
                                                  params object[] pParameters);

        private static readonly Regex TypeVersionRemover = new Regex(@"(\[[^,]*?,\s*[^,]*?)(,[^\]]*?)(\])");

        /// <summary>
        /// When true, SerializeImpl yields an attribute holder rather than an element, and callers
        /// then place the value in an attribute named "value" instead of a child element.
        /// </summary>
        public abstract bool SerializesToAttribute { get; }

        /// <summary>
        /// Serialize object.
        /// </summary>
        /// <param name="pObject">Object to serialize.</param>
        /// <param name="pContext">Output document.</param>
        public IXmlNodeHolder Serialize(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            // pObject must not be null, since GetType on a null reference throws a
            // NullReferenceException.
            var concreteType = pObject.GetType();

            // The push before SerializeImpl and the pop after it keep the debugger stack in step
            // with the nesting of objects, and both are labelled with the node name and the
            // runtime type.
            pContext.Debugger.Push(pNodeName, concreteType.ToString());
            pContext.RememberType(concreteType);

            var res = SerializeImpl(pObject, pContext, pNodeName, pParameters);
            pContext.Debugger.Pop();
            return res;
        }

        /// <summary>
        /// Deserializes from an xml element.
        /// </summary>
        /// <param name="pNode">Element.</param>
        /// <param name="pConcreteType">Type of the deserialized instance.</param>
        /// <returns>Deserialized instance.</returns>
        public object Deserialize(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            // Non-element nodes, such as the XmlAttribute that AttributeWrapperSerializer passes
            // in, have null Attributes, so the type lookup is skipped for them and the debugger
            // gets a null label.
            var typeAttr = pNode.Attributes != null ? SpecialNames.GetTypeAttribute(pNode) : null;

            pContext.Debugger.Push(pNode.Name, typeAttr != null ? typeAttr.Value : null);
            var res = DeserializeImpl(pNode, pContext, pConcreteType, pParameters);
            pContext.Debugger.Pop();
            return res;
        }

        /// <summary>
        /// Defaults to true, and subclasses can override it to opt out.
        /// </summary>
        public virtual bool WrapAmbiguousAttributes
        {
            get { return true; }
        }

        /// <summary>
        /// A shared empty result, so the default GetAvailableObjects allocates nothing per call.
        /// </summary>
        protected static readonly Tuple<object, NodeType>[] NoObjects = new Tuple<object, NodeType>[0];

        /// <summary>
        /// Lists objects that would need to be persisted if a certain object is to be persisted
        /// </summary>
        public virtual IEnumerable<Tuple<object, NodeType>> GetAvailableObjects(object obj, NodeType nodeType,
                                                                                     SerializationContext ctx)
        {
            return NoObjects;
        }

        public IEnumerable<object> GetChildObjects(object obj, NodeType nodeType, SerializationContext ctx)
        {
            // Keeps only the entries marked NodeType.Child and drops the pairing, so weakly held
            // objects are never returned here.
            return GetAvailableObjects(obj, nodeType, ctx).Where(t => t.Item2 == NodeType.Child).Select(t => t.Item1);
        }

        protected internal static bool IsDelegate(object obj)
        {
            // A null object counts as not being a delegate.
            return obj != null && IsDelegate(obj.GetType());
        }

        /// <summary>
        /// Tests, whether given type instance represents a System.Delegate
        /// </summary>
        protected internal static bool IsDelegate(System.Type type)
        {
            // Only the direct base type is compared, which matches ordinary delegate types because
            // they derive from MulticastDelegate, while MulticastDelegate itself (whose base is
            // Delegate) does not match.
            return type.BaseType == typeof (MulticastDelegate);
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse as one and a half on any machine locale, and
        /// text that is not a number throws a FormatException.
        /// </summary>
        protected static double D(string s) { return double.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

        protected static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

        protected static int I(string s) { return int.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

        protected static string Format(string s, params object[] pars) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, s, pars); }

        /// <summary>
        /// Type information can only be attached to elements, so an attribute node (whose
        /// Attributes is null) throws, and the attribute value is the simplified form of the type's
        /// FullName.
        /// </summary>
        protected internal static void AddTypeInfo(SerializationContext pContext, System.Type concreteType, XmlNode childNode)
        {
            if (childNode.Attributes == null)
                throw new Exception("Something is accidently serialized to an attribute :(");

            var typeattr = SpecialNames.CreateTypeAttribute(pContext.Document);
            var shortTypeName = SimplifiedTypeName(concreteType);
            typeattr.Value = shortTypeName;
            childNode.Attributes.Append(typeattr);
        }

        private static System.Reflection.ConstructorInfo[] GetAllConstructors(Type type)
        {
            // Non-public constructors are included, so types with only private or protected
            // constructors can still be instantiated during deserialization.
            return type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                        System.Reflection.BindingFlags.NonPublic);
        }

        /// <summary>
        /// Maps each type to its constructor choice, so the reflection scan runs once per type.
        /// </summary>
        private static readonly Dictionary<System.Type, ConstructorInvocationInfo> _ctrInvocationData = new Dictionary<System.Type, ConstructorInvocationInfo>();

        /// <summary>
        /// Decides once per type how an instance is created: either through a constructor whose
        /// parameters are all optional, called with their default values, or through Activator.
        /// </summary>
        private class ConstructorInvocationInfo
        {
            private readonly System.Type _type;
            private readonly object[] _defaultValues;
            private readonly System.Reflection.ConstructorInfo _ctrInfo;

            public ConstructorInvocationInfo(System.Type type)
            {
                _type = type;

                // When a parameterless constructor exists, or the type is a value type, _ctrInfo
                // stays null and Invoke falls back to Activator.CreateInstance.
                if (!GetAllConstructors(type).Any(ctor => ctor.GetParameters().Length == 0) && !type.IsValueType)
                {
                    // A constructor matches only if every one of its parameters is optional; for
                    // Foo(int a = 3, string b = null), Invoke calls it with the values [3, null].
                    if (GetAllConstructors(type).Any(ctor => ctor.GetParameters().All(p => p.IsOptional)))
                    {
                        this._ctrInfo = GetAllConstructors(type).First(ctor => ctor.GetParameters().All(p => p.IsOptional));
                        _defaultValues = _ctrInfo.GetParameters().Select(p => p.DefaultValue).ToArray();
                    }
                    else
                        throw new Exception(string.Format("Type {0} has no appropriate constructor for deserialization! (parameterless ctr. or a ctr. with all default values set)", type));
                }
            }

            /// <summary>
            /// Activator.CreateInstance with nonPublic set to true can use a private parameterless
            /// constructor, and for a value type it returns the zero-initialised value.
            /// </summary>
            public object Invoke()
            {
                if (_ctrInfo != null)
                    return _ctrInfo.Invoke(_defaultValues);
                else
                    return Activator.CreateInstance(_type, true);
            }
        }

        protected static object CreateInstance(System.Type pConcreteType)
        {
            ConstructorInvocationInfo ctrInfo;

            // The entry is stored only after ConstructorInvocationInfo has been built
            // successfully.
            if (!_ctrInvocationData.TryGetValue(pConcreteType, out ctrInfo))
            {
                ctrInfo = new ConstructorInvocationInfo(pConcreteType);
                _ctrInvocationData[pConcreteType] = ctrInfo;
            }

            return ctrInfo.Invoke();
        }

        /// <summary>
        /// A fresh element is created on every call: an existing holder receives it through Unstub,
        /// and otherwise a new holder is registered for the object, without the IsStub check or the
        /// shared-reference marking that PrepareRefResultHolder performs.
        /// </summary>
        public static RefXmlElementHolder FindOrCreateRefHolder(object pObject, SerializationContext pContext, string pNodeName)
        {
            Expect.ShouldNotBeNull(pObject, "");

            var node = pContext.Document.CreateElement(pNodeName);

            var holder = pContext[pObject];
            if (holder != null)
            {
                holder.Unstub(node);
            } else {
                holder = new RefXmlElementHolder(node, pObject);
                pContext[pObject] = holder;
            }
            return holder;
        }

        protected internal static RefXmlElementHolder PrepareRefResultHolder(object pObject, SerializationContext pContext,
                                                              string pNodeName)
        {
            // There are three cases: if the object has not been seen, a new holder is created and
            // registered; if it has a stub holder from an earlier weak reference, the stub
            // receives a real element named pNodeName; otherwise the existing element is reused.
            var holder = pContext[pObject];

            XmlElement node;

            if (holder == null)
            {
                node = pContext.Document.CreateElement(pNodeName);
                holder = new RefXmlElementHolder(node, pObject);
                pContext[pObject] = holder;
            }
            else 
            {
                RefXmlElementHolder xmlHolder = holder;
                if (xmlHolder.IsStub)
                {
                    node = pContext.Document.CreateElement(pNodeName);
                    xmlHolder.Unstub(node);
                } else
                {
                    node = holder.Node;
                }

                // Any second encounter, whether it turns a stub into a real element or reuses an
                // existing one, marks the object as referenced more than once.
                xmlHolder.NotifyReferencedTwice();
            }
            return holder;
        }

        /// <summary>
        /// Results read from an element that has an id attribute are stored under that Guid, so
        /// that weak references written as that id can resolve to them, and other results are
        /// stored without an id.
        /// </summary>
        protected static void StoreResultOnNeed(XmlNode pNode, DeserializationContext pContext, object result)
        {
            var idAttr = SpecialNames.GetIdAttribute(pNode);
            if (idAttr != null)
            {
                // A malformed id string makes the Guid constructor throw a FormatException.
                var guid = new Guid(idAttr.Value);
                pContext.StoreObject(result, guid);
            }
            else
                pContext.StoreObject(result);
        }

        internal static string SimplifiedTypeName(Type type)
        {
            return Utils.IOUtils.GetSimplifiedTypeName(type.FullName);
        }
    }
}

namespace Welnevan.Serialization.Serializers
{
    using System.Xml;
    using System.IO;

    /// <summary>
    /// Writes the comparer's epsilon twice, as readable invariant-culture text and in base64 form,
    /// and reads the base64 form back first.
    /// </summary>
    internal sealed class ApxSerializer : XmlSerializer 
    {
        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pAdditionalInfos)
        {
            var comp = (Math.ApproximateComparer)pObject;
            var elem = pContext.Document.CreateElement(pNodeName);

            var e = pContext.Document.CreateAttribute("epsilon");
            e.Value = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", comp.Eps);
            var eb = pContext.Document.CreateAttribute("epsilon_base64");
            // The base64 attribute is written from the same double that DeserializeImpl later
            // reads through FromBase64String<double>.
            var base64 = Utils.IOUtils.ToBase64String(comp.Eps);
            eb.Value = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", base64);

            elem.Attributes.Append(e);
            elem.Attributes.Append(eb);

            return new XmlElementHolder(elem);
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            double eps;
            var epsNode = pNode.Attributes.GetNamedItem("epsilon_base64");

            if (epsNode != null)
            {
                eps = Utils.IOUtils.FromBase64String<double>(epsNode.Value);
            }
            else
            {
                // When epsilon_base64 is absent, the value is parsed from the _eps attribute, and
                // if that attribute is missing too, epsNode is null and reading its Value throws.
                epsNode = pNode.Attributes.GetNamedItem("_eps");
                eps = double.Parse(epsNode.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
            }

            return new Welnevan.Math.ApproximateComparer(eps);
        }

        public override bool SerializesToAttribute
        {
            get {return false;}
        }
    }

    /// <summary>
    /// During reading, items are collected into a List&lt;T&gt;, which EndConstruction then copies
    /// into a T[] of exactly the item count.
    /// </summary>
    internal sealed class ArraySerializer : CollectionSerializerBase
    {
        protected override System.Type GetElementTypeDefinition(object pSerializedObject)
        {
            // During deserialization this receives the List<T> built by CreateList rather than an
            // array, and for that list the first generic argument gives the element type.
            if (pSerializedObject is Array)
            {
                var type = pSerializedObject.GetType();
                Expect.ShouldBeTrue(type.IsArray, "");
                return type.GetElementType();
            }
            else 
            {                
                return pSerializedObject.GetType().GetGenericArguments()[0];
            }
        }

        /// <summary>
        /// For an int[] target this yields a List&lt;int&gt; with the given capacity, because
        /// CreateList takes the element type of an array type.
        /// </summary>
        protected internal override System.Collections.ICollection CreateCollection(System.Type pConcreteType, int pCapacity)
        {
            return CreateList(pConcreteType, pCapacity);
        }

        /// <summary>
        /// The index is ignored, and items are appended in document order.
        /// </summary>
        protected override void AddItemInstance(System.Collections.ICollection pCollection, int pIdx, object value)
        {
            ((System.Collections.IList)pCollection).Add(value);
        }

        internal override void AddItemInstanceByWeakItem(System.Collections.ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, System.Reflection.FieldInfo field)
        {
            var list = (System.Collections.IList)pCollection;
            bool isResultAvailable;
            // Items whose object is not available are not added, so every later item moves one
            // position forward in the resulting list.
            var result = pWeakItem.GetObject(pContext, field, out isResultAvailable);
            if (isResultAvailable)
            {
                list.Add(result);
            }
        }

        protected override object EndConstruction(System.Type concreteType, System.Collections.ICollection collection)
        {
            // For concreteType int[] holding three items, Activator builds a new int[3], and
            // CopyTo fills it starting at index 0.
            var arr = (Array)Activator.CreateInstance(concreteType, collection.Count);
            collection.CopyTo(arr, 0);

            return arr;
        }
    }

    /// <summary>
    /// The object's element carries only a reference, and the payload is written to and read from a
    /// separate stream through SaveAttachment and LoadAttachment.
    /// </summary>
    public abstract class AttachmentSerializer : XmlSerializer
    {
        /// <summary>
        /// Save an attachment to output stream
        /// </summary>
        /// <param name="pOutputStream">Stream to save attachment to</param>
        /// <param name="pAttachment">Attachment to save</param>
        public abstract void SaveAttachment(Stream pOutputStream, object pAttachment);

        /// <summary>
        /// Load an attachment from input stream
        /// </summary>
        /// <param name="pInputStream">strea from which attachment shall be loaded</param>
        public abstract object LoadAttachment(Stream pInputStream);

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            // Every attachment is marked as referenced twice, even on its first sight, so it is
            // handled like a shared object, and DeserializeImpl expects an id attribute on its
            // element.
            var holder = PrepareRefResultHolder(pObject, pContext, pNodeName);
            holder.NotifyReferencedTwice();

            // Registers the object with the context as an attachment; its bytes are not placed in
            // the XML here.
            pContext.NotifyIsAttachment(pObject);

            return holder;
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            // The element's id attribute selects the attachment stream, and a malformed value
            // makes the Guid constructor throw.
            var guid = new Guid(SpecialNames.GetIdAttribute(pNode).Value);
            object res = null;
            // The using block disposes the attachment stream as soon as LoadAttachment returns.
            using (var strm = pContext.GetAttachmentStream(guid))
            {
                res = LoadAttachment(strm);
            }

            StoreResultOnNeed(pNode, pContext, res);
            return res;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }

    public class ImageAttachmentSerializer : AttachmentSerializer
    {
        public override void SaveAttachment(Stream pOutputStream, object pAttachment)
        {
            Image img = (Image)pAttachment;
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            // The image is always re-encoded as PNG, whatever its original format.
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

            pOutputStream.Write(stream.ToArray(), 0, stream.ToArray().Length);
        }

        public override object LoadAttachment(System.IO.Stream pInputStream)
        {
            return Image.FromStream(pInputStream);
        }
    }

    public class ByteArrayAttachmentSerializer : AttachmentSerializer
    {
        public override void SaveAttachment(Stream pOutputStream, object pAttachment)
        {
            // The MemoryStream wraps the given byte array, and its contents are copied unchanged
            // to the output.
            System.IO.MemoryStream stream = new System.IO.MemoryStream((byte[])pAttachment);
            pOutputStream.Write(stream.ToArray(), 0, stream.ToArray().Length);
        }

        public override object LoadAttachment(System.IO.Stream pInputStream)
        {
            return Utils.IOUtils.ConvertStreamToByteArray(pInputStream);
        }
    }
    

    /// <summary>
    /// Turns a serializer that writes an attribute into one that writes an element, producing a
    /// pNodeName element that holds the value in an attribute named "value".
    /// </summary>
    public sealed class AttributeWrapperSerializer : XmlSerializer
    {
        XmlSerializer _wrappedSerializer;
        const string ValueStr = "value";

        internal AttributeWrapperSerializer(XmlSerializer wrappedSerializer)
        {
            // Only attribute-producing serializers are accepted, which is what allows
            // SerializeImpl to cast the wrapped result to XmlAttributeHolder.
            if (!wrappedSerializer.SerializesToAttribute)
                throw new ArgumentException("wrappedSerializer");

            this._wrappedSerializer = wrappedSerializer;
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pAdditionalInfos)
        {
            var holder = (XmlAttributeHolder) _wrappedSerializer.Serialize(pObject, pContext, ValueStr, pAdditionalInfos);

            var node = pContext.Document.CreateElement(pNodeName);
            // The attribute created under the name "value" is attached to the new element.
            holder.AddToParent(node);

            return new XmlElementHolder(node);
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            // The XmlAttribute node itself is passed to the wrapped serializer, and if the "value"
            // attribute is missing, null is passed instead.
            return _wrappedSerializer.Deserialize(pNode.Attributes[ValueStr], pContext, pConcreteType, pParameters);
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }

    

    /// <summary>
    /// Writes each element of a collection as an "item" child, either in full or, for weak
    /// collections, as a reference id, and reads it back through the collection hooks that
    /// subclasses supply.
    /// </summary>
    public abstract class CollectionSerializerBase : XmlSerializer, ICollectionSerializer
    {
        public CollectionSerializerBase()
        {
        }

        protected abstract System.Type GetElementTypeDefinition(object pSerializedObject);

        /// <summary>
        /// Builds a List of the element type, taken from an array type or from the first generic
        /// argument, so for Dictionary&lt;K,V&gt; the result would be a List&lt;K&gt;.
        /// </summary>
        protected static System.Collections.ICollection CreateList(System.Type concreteType, int capacity)
        {
            System.Type elementType;
            if (concreteType.IsArray)
                elementType = concreteType.GetElementType();
            else
                elementType = concreteType.GetGenericArguments()[0];

            return (System.Collections.ICollection)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType), capacity);
        }

        /// <summary>
        /// The default expects pConcreteType to have a public constructor taking an int capacity.
        /// </summary>
        protected internal virtual System.Collections.ICollection CreateCollection(System.Type pConcreteType, int pCapacity)
        {
            return (System.Collections.ICollection)Activator.CreateInstance(pConcreteType, pCapacity);
        }

        System.Collections.ICollection ICollectionSerializer.CreateCollection(System.Type pConcreteType, int pCapacity)
        {
            return CreateCollection(pConcreteType, pCapacity);
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext,
                                                         string pNodeName, params object[] pAdditionalInfos)
        {
            Expect.ShouldNotBeNull(pObject != null);

            RefXmlElementHolder holder = PrepareRefResultHolder(pObject, pContext, pNodeName);
            XmlElement elem = holder.Node;
            
            // The first additional value, when one is given, is the NodeType, and without it the
            // collection is treated as owning its elements (NodeType.Child).
            var nodeType = pAdditionalInfos.Length > 0 ? (NodeType) pAdditionalInfos[0] : NodeType.Child;

            var definedElementType = GetElementTypeDefinition(pObject);
            var collection = (System.Collections.IEnumerable)pObject;

            SerializeElements(pContext, elem, nodeType, definedElementType, collection);

            return holder;
        } 

        /// <summary>
        /// A child collection exposes each of its elements as a child, while a weak collection
        /// exposes none, so its elements are not persisted on its account.
        /// </summary>
        public override IEnumerable<Tuple<object, NodeType>> GetAvailableObjects(object obj, NodeType nodeType, SerializationContext ctx)
        {
            if (nodeType == NodeType.Child)
            {
                // Generic collections of reference types match IEnumerable<object> through
                // covariance, and other collections, including those of value types, go through
                // Cast, which boxes each element.
                var li = obj as IEnumerable<object> ?? ((System.Collections.IEnumerable)obj).Cast<object>();
                return li.Select(o => new Tuple<object, NodeType>(o, NodeType.Child));
            }
            else
                return NoObjects;
        }

        protected virtual void SerializeElements(SerializationContext ctx, XmlElement node, NodeType weakness,
                                                 Type definedElementType, System.Collections.IEnumerable collection)
        {
            foreach (var obj in collection)
            {
                // Delegates and objects the context skips produce no item element at all.
                if (IsDelegate(obj) || ctx.IsSkipped(obj))
                    continue;

                XmlElement chld = ctx.Document.CreateElement("item");

                // Objects the profile knows as global are written into the item by the profile
                // itself and are appended without type information.
                if (!ctx.Profile.TrySerializeGlobalObjectInto(chld, obj, "value", ctx))
                {
                    var actualType = obj.GetType();
                    // Value types, and strings in child collections, are written by value, while
                    // strings in weak collections fall through to the reference branch.
                    if (actualType.IsValueType || (weakness == NodeType.Child && actualType == typeof(string)))
                        //this is a value type, try to serialize it directly
                    {
                        // A weak collection that holds value types fails this check.
                        Expect.ShouldBeTrue(weakness == NodeType.Child, "Simple collection marked as [WeakCollection], but value types are stored!");

                        var ser = ctx.Profile.GetSerializer(actualType, definedElementType);

                        // An attribute serializer puts the value on the item as "value"; an
                        // element serializer produces its own "item" element, which replaces chld.
                        var valueAttrNameOrElemName = ser.SerializesToAttribute ? "value" : "item";

                        var wrapped = ser.Serialize(obj, ctx, valueAttrNameOrElemName);
                        if (ser.SerializesToAttribute)
                            wrapped.AddToParent(chld);
                        else
                            chld = (XmlElement)wrapped.Node;
                    
                    }
                    else if (weakness != NodeType.Child)
                    // not a value type, just save reference if Weak Serialization
                    {
                        // An object not seen before gets a stub holder, so that if it is
                        // serialized in full later, PrepareRefResultHolder fills the stub and the
                        // id written here resolves.
                        RefXmlElementHolder holder = ctx[obj];

                        if (holder == null)
                        {
                            holder = RefXmlElementHolder.CreateStub(obj);
                            ctx[obj] = holder;
                        } else
                        {
                            holder.NotifyReferencedTwice();
                        }
                        
                        var att = ctx.Document.CreateAttribute("value");
                        // The item carries only the holder's id in its "value" attribute, which
                        // DeserializeWeak later parses as a Guid.
                        att.Value = holder.Id.ToString();

                        chld.Attributes.Append(att);
                    }
                    else
                    // not a valuetype and not weak serialization, try to serialize real thing as normal object child
                    {
                        // For reference types in child collections, the element serializer is
                        // expected to return a RefXmlElementHolder, since its result is cast to
                        // one here.
                        chld =
                            ((RefXmlElementHolder)ctx.Profile.GetSerializer(actualType, definedElementType).Serialize(
                                obj, ctx, "item")).Node;
                    }

                    node.AppendChild(chld);

                    // Type information is added only when the runtime type differs from the
                    // declared one; for a List<Shape> holding a Circle, the item records Circle so
                    // that reading selects Circle's serializer.
                    if (definedElementType != actualType) AddTypeInfo(ctx, actualType, chld);
                }
                else
                    node.AppendChild(chld);
            }
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType,
                                                   params object[] pParameters)
        {
            Expect.ShouldBeTrue(pNode is XmlElement);

            // The NodeType comes from the first parameter and defaults to Child, mirroring the
            // writing side.
            var weakness = pParameters.Length > 0 ? (NodeType) pParameters[0] : NodeType.Child;
            // Only direct child elements named "item" are read, in document order.
            var items = pNode.SelectNodes("item");

            // A weak collection returns a WeakCollectionDefinition of references instead of the
            // finished collection, and it is not stored through StoreResultOnNeed.
            if (weakness != NodeType.Child)
                return DeserializeWeak(items, pConcreteType, weakness, pContext);

            // Registered like the holder on writing, so references to the collection resolve.
            var result = DeserializeConcrete(items, pConcreteType, pContext);
            StoreResultOnNeed(pNode, pContext, result);
            return result;
        }

        protected virtual object DeserializeConcrete(XmlNodeList elements, System.Type pConcreteType, DeserializationContext pContext)
        {
            // The new collection's capacity is the number of item elements.
            var newCollection = this.CreateCollection(pConcreteType, elements.Count);
            // The element type is taken from the newly created collection, which for arrays is the
            // intermediate List<T>.
            Type definedElementType = GetElementTypeDefinition(newCollection);

            int i = 0;

            foreach (XmlNode pChildNode in elements)
            {
                object result;
                var globalXmlAttr = pChildNode.Attributes["value"];
                // A "value" attribute is tried first as the name of a global object; only when
                // that fails is the item deserialized normally.
                if (globalXmlAttr == null || !pContext.Profile.TryGetGlobalObject(globalXmlAttr.Value, out result))
                {
                    var valueTypeAttr = SpecialNames.GetTypeAttribute(pChildNode);
                    // An item's type attribute overrides the declared element type, matching the
                    // type information written by SerializeElements.
                    var instType = valueTypeAttr != null
                                       ? pContext.Profile.FindType(valueTypeAttr.Value)
                                       : definedElementType;

                    var ser = pContext.Profile.GetSerializer(instType, definedElementType);

                    // Attribute serializers read the "value" attribute, and element serializers
                    // read the whole item node.
                    if (ser.SerializesToAttribute)
                    {
                        Expect.ShouldNotBeNull(globalXmlAttr);
                        result = ser.Deserialize(globalXmlAttr, pContext, instType);
                    }
                    else
                        result = ser.Deserialize(pChildNode, pContext, instType);
                }

                AddItemInstance(newCollection, i, result);
                i++;
            }
            return EndConstruction(pConcreteType, newCollection);
        }

        protected abstract void AddItemInstance(System.Collections.ICollection pCollection, int pIdx, object value);

        internal abstract void AddItemInstanceByWeakItem(System.Collections.ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, System.Reflection.FieldInfo field);

        void ICollectionSerializer.AddItemInstanceByWeakItem(System.Collections.ICollection pCollection, WeakCollectionItem pWeakItem, int pIdx, DeserializationContext pContext, System.Reflection.FieldInfo field)
        {
            AddItemInstanceByWeakItem(pCollection, pWeakItem, pIdx, pContext, field);
        }

        internal virtual WeakCollectionDefinition DeserializeWeak(XmlNodeList elements, System.Type pConcreteType, NodeType weakness, DeserializationContext pContext)
        {
            // Each entry is either an already known global object or an ObjectReference to a Guid,
            // to be resolved later through AddItemInstanceByWeakItem.
            var newCollection = new WeakCollectionDefinition(this, pConcreteType);
            foreach (XmlNode pChildNode in elements)
            {
                var xmlAttribute = pChildNode.Attributes["value"];
                Expect.ShouldNotBeNull(xmlAttribute);

                object globalResult;
                if (pContext.Profile.TryGetGlobalObject(xmlAttribute.Value, out globalResult))
                {
                    var item = new FakeWeakCollectionItem(globalResult);
                    newCollection.Add(item);
                } else {
                    // A value that is neither a global object name nor a valid Guid makes the Guid
                    // constructor throw a FormatException.
                    Guid guidResult = new Guid(xmlAttribute.Value);
                    newCollection.Add(new ObjectReference(guidResult));
                }
            }
            return newCollection;
        }

        /// <summary>
        /// By default the collection built during reading is itself the result, and ArraySerializer
        /// overrides this to copy it into an array.
        /// </summary>
        protected virtual object EndConstruction(System.Type concreteType, System.Collections.ICollection collection)
        {
            return collection;
        }

        object ICollectionSerializer.EndConstruction(System.Type concreteType, System.Collections.ICollection collection)
        {
            return EndConstruction(concreteType, collection);
        }
    }

    /// <summary>
    /// Hands the element's content to the object's own ICustomSerializable implementation, while
    /// the holder lookup and result registration stay here.
    /// </summary>
    public class CustomSerializer : XmlSerializer
    {
        public static readonly CustomSerializer Instance = new CustomSerializer();

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pAdditionalInfos)
        {
            // The object's node comes from the shared holder, so repeated references to the same
            // object reuse one element.
            var holder = PrepareRefResultHolder(pObject, pContext, pNodeName);
            var resultingNode = holder.Node;

            ((ICustomSerializable)pObject).Serialize(pContext, resultingNode, pAdditionalInfos);
            return holder;
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            // The instance is created through the cached constructor choice, so the type needs a
            // parameterless constructor or one whose parameters all have defaults.
            object res = CreateInstance(pConcreteType);
            ((ICustomSerializable)res).Deserialize((XmlElement)pNode, pContext, pParameters);
            // The result is registered only after its own Deserialize call has returned.
            StoreResultOnNeed(pNode, pContext, res);
            return res;
        }

        public override bool SerializesToAttribute {get {return false;}}
    }
}
