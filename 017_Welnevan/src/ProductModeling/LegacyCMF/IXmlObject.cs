/*
 * Three contracts for XML serialization with System.Xml.Linq. An IXmlObject serializes itself to
 * an XObject and reads itself back from one. IXmlSerializerService writes into and reads from an
 * existing node of type TXml, and _IQuickXmlSerializerService works on objects passed as object.
 */
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    public interface IXmlObject : IRegistratable, IDuplicatable
    {
        // Serialize this object
        XObject Serialize(ManagedSerializationContext ctx, string name, params object[] args);

        // De-serialize this object
        void Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args);

        /// <summary>
        /// Receives the manager and the object that the proxy was created from.
        /// </summary>
        void OnProxyCreated(IObjectManager mgr, object originalObject);

        // Initialize a potentially uninitialized object
        void Initialize(IObjectManager mgr, params object[] args);
    }

    /// <summary>
    /// TXml is limited to XObject types, such as XElement or XAttribute.
    /// </summary>
    public interface IXmlSerializerService<TObject, TXml> where TXml : XObject
    {
        void SerializeInto(ManagedSerializationContext ctx, TObject obj, TXml xml);
        void DeserializeFrom(ManagedDeserializationContext ctx, TXml xml, TObject obj);
    }

    public interface _IQuickXmlSerializerService
    {
        System.Xml.Linq.XObject Serialize(object obj, ManagedSerializationContext ctx, string name,
            params object[] args);

        object Deserialize(System.Xml.Linq.XObject node, ManagedDeserializationContext ctx, params object[] args);
    }
}
