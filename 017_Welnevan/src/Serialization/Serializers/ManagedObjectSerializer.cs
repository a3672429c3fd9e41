/*
 * Hands managed objects to the library's own XML context in both directions and adapts between its
 * XElement form and this serializer's XmlDocument nodes. Both directions need an XmlLibrary
 * singleton stored in the context's Data first, or they throw InvalidOperationException.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Managed (CMF) objects, written and read by their managers in the library that the
    /// context's data holds (SetSingleton&lt;XmlLibrary&gt;).
    /// </summary>
    internal class ManagedObjectSerializer : XmlSerializer
    {
        private static XmlLibrary GetLibrary(ObjectDictionary data)
        {
            var library = data.GetSingleton<XmlLibrary>();
            if (library == null)
                throw new InvalidOperationException("Managed objects need the library: call ctx.Data.SetSingleton<XmlLibrary>(library) first!");
            return library;
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            // The holder from PrepareRefResultHolder supplies the node that receives the managed
            // output.
            var holder = PrepareRefResultHolder(pObject, pContext, pNodeName);
            var xml = (XElement)new ManagedSerializationContext(GetLibrary(pContext.Data)).Serialize(pObject, pNodeName);
            // ReadNode builds the node in pContext.Document, so its children belong to that
            // document and can be moved without importing.
            var imported = (XmlElement)pContext.Document.ReadNode(xml.CreateReader());
            // Attributes are cloned rather than moved, since an attribute can belong to only one
            // element.
            foreach (XmlAttribute attribute in imported.Attributes)
                holder.Node.Attributes.Append((XmlAttribute)attribute.Clone());
            // AppendChild takes each child out of imported, so the loop ends once imported is
            // empty; children keep their order.
            while (imported.HasChildNodes)
                holder.Node.AppendChild(imported.FirstChild);
            return holder;
        }

        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, Type pConcreteType, params object[] pParameters)
        {
            var library = GetLibrary(pContext.Data);
            // The XmlNode is read back into an XElement for the managed context.
            var xml = XElement.Load(new XmlNodeReader(pNode));
            // GetManagerChecked picks the manager for the concrete type that is requested.
            var result = new ManagedDeserializationContext(library).Deserialize(library.GetManagerChecked(pConcreteType), xml);
            // The node and result go to StoreResultOnNeed before the result is returned.
            StoreResultOnNeed(pNode, pContext, result);
            return result;
        }

        public override bool SerializesToAttribute
        {
            get { return false; }
        }
    }
}
