/*
 * Turns objects into LINQ to XML nodes using the library's per-type managers. SerializeAs first
 * looks for a service registered statically for the exact pair of object type and XML type, and
 * falls back to the manager's own serializer only when none exists. SerializeInto wraps that and
 * appends the result to a parent, while AddId writes an object's id as an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    public class ManagedSerializationContext : ObjectContainer
    {
        public ManagedSerializationContext(ILibrary rootContext) : base(rootContext)
        {
        }

        /// <summary>
        /// Serializes given object and appends it to specified parent XML container
        /// </summary>
        /// <param name="parent">XML container where the serialized object must be appended</param>
        /// <param name="obj">Object to being serialized</param>
        /// <param name="name">Optional name for the XML element</param>
        public void SerializeInto<T, TChildXml>(XContainer parent, T obj, string name)
            where TChildXml : XObject
        {
            // A null object appends nothing, and no serializer is consulted.
            if (obj != null)
            {
                TChildXml childXml = SerializeAs<T, TChildXml>(obj, name);
                parent.Add(childXml);
            }
        }

        public TXml SerializeAs<T, TXml>(T obj, string name)
            where TXml : XObject
        {
            TXml result = default(TXml);
            if (!ObjectServices.TrySerializeByService(this, obj, name, out result))
            {
                // The manager's result must actually be a TXml, otherwise this cast throws
                // InvalidCastException.
                result = (TXml)Serialize<T>(obj, name);
            }
            return result;
        }

        public XObject Serialize(object obj, string name = null, params object[] args)
        {
            // Picks the manager from the object at run time, unlike the generic overload, which
            // picks it from the static type T.
            return Library.GetManagerChecked(obj).AsCMFInternal().Services.Serialize(obj, this, name, args);
        }

        public XObject Serialize<T>(T obj, string name = null, params object[] args)
        {
            return Library.GetManager<T>().AsCMFInternal().Services.Serialize(obj, this, name, args);   
        }

        public void AddId<T>(XElement parent, string attributeName, T obj)
        {
            IObjectManager manager = GetManager<T>();
            string objId = manager.GetObjectId(obj);
            if (objId == null)
            {
                // An object whose manager yields no id cannot be referenced by id, so this throws
                // instead of adding an attribute.
                throw new ObjectHasNoIdException(manager);
            }
            parent.Add(new XAttribute(attributeName, objId));
        }

        public IEnumerable<XObject> SerializeAll<T>(IEnumerable<T> elements, string elementName = null, params object[] args)
            where T : class
        {
            // Select is deferred: nothing is serialized until the result is enumerated, and each
            // enumeration serializes the elements again.
            return elements.Select(e => Serialize<T>(e, elementName, args));
        }
    }
}
