using System.Xml;

namespace Welnevan.Serialization
{
    /// <summary>
    /// Serializes an object into a local <value>TProxy</value> type and de-serializes from this proxy type.
    /// The default <value>GetOutputType</value> method returns <value>TProxy</value> type metadata and not original type to avoid infinitive
    /// recursion.
    /// </summary>
    /// <typeparam name="TProxy"></typeparam>
    public abstract class ProxySerializer<TProxy> : XmlSerializer
    {
        /// <summary>
        /// Reads the node as TProxy, then converts it back to the real object.
        /// </summary>
        protected override object DeserializeImpl(XmlNode pNode, DeserializationContext pContext, System.Type pConcreteType, params object[] pParameters)
        {
            object serializedData = pContext.Profile.GetSerializer(typeof(TProxy)).Deserialize(pNode, pContext, typeof(TProxy), pParameters);
            return ProxyToObject(serializedData, pContext);
        }

        protected override IXmlNodeHolder SerializeImpl(object pObject, SerializationContext pContext, string pNodeName, params object[] pParameters)
        {
            object proxy = ObjectToProxy(pObject, pContext);
            // Serialized through the proxy's runtime type; ObjectToProxy must not return null, as
            // the default does, or GetType throws.
            return pContext.Profile.GetSerializer(proxy.GetType()).Serialize(proxy, pContext, pNodeName, pParameters);
        }


        /// <summary>
        /// Never an attribute, so no wrapper serializer is registered for proxies.
        /// </summary>
        public override bool SerializesToAttribute
        {
            get
            {
                return false;
            }
        }

        public virtual object ObjectToProxy(object obj, SerializationContext context)
    {
        return null;
    }

        public virtual object ProxyToObject(object obj, DeserializationContext context)
        {
            return null;
        }
    }
}
