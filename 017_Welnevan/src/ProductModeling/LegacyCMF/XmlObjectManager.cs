using System;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// The manager of objects that write and read themselves as XML (IXmlObject): serializing
    /// asks the object, deserializing creates an uninitialized object in the context and lets it
    /// read the XML.
    /// </summary>
    public class XmlObjectManager : ObjectManager, _IQuickXmlSerializerService
    {
        public XmlObjectManager(Type objectType)
            : base(objectType)
        {
            Services.CurrentXmlSerializerService = this;
        }

        protected override void OnProxyCreated(object proxy, object originalObject)
        {
            (proxy as IXmlObject)?.OnProxyCreated(this, originalObject);
        }

        public override void InitializeObject(object obj, params object[] args)
        {
            (obj as IXmlObject)?.Initialize(this, args);
        }

        XObject _IQuickXmlSerializerService.Serialize(object obj, ManagedSerializationContext ctx, string name, params object[] args)
        {
            return ((IXmlObject)obj).Serialize(ctx, name, args);
        }

        object _IQuickXmlSerializerService.Deserialize(XObject xml, ManagedDeserializationContext ctx, params object[] args)
        {
            object result = CreateUninitialized(ctx);
            ((IXmlObject)result).Deserialize(xml, ctx, args);
            // An object whose id comes from the document name is stored once it is attached.
            if (!HasId || GetObjectId(result) != null)
                ctx.CurrentDocument?.OnObjectReady(this, result);
            return result;
        }
    }
}
