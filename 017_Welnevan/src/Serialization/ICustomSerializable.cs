/*
 * Lets a type write itself into an XmlElement and read itself back, each time with a context and
 * extra parameters.
 */
using System.Xml;

namespace Welnevan.Serialization
{
    public interface ICustomSerializable
    {
        void Serialize(SerializationContext pContext, XmlElement pNode, params object[] pParamters);

        void Deserialize(XmlElement pNode, DeserializationContext pContext, params object[] pParameters);
    }
}
