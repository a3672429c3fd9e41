using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
    /// <summary>
    /// Allows to add 'services' to the ObjectManager instances, which reigster some serialization strategies for
    /// for the managed objects or some specific XML structures.
    /// </summary>
    public class ObjectServices
    {
        //this dictionary turns a tuple with types of the manager and the serialization target into an instance of the corresponding service
        private static Dictionary<Tuple<Type, Type>, object> _serializers = new Dictionary<Tuple<Type, Type>, object>(); 

        protected IObjectManager _ownerManager;

        public _IQuickXmlSerializerService CurrentXmlSerializerService { get; internal set; }

        //specify a different priority than zero should be done during module initialization or as a hard-coded property
        //other usages imply relying the results of (existing instances).CombineManagedServices()
        public int SerializationPriority { get; internal set; }

        public ObjectServices(IObjectManager ownerManager)
        {
            _ownerManager = ownerManager;
        }

        public XObject Serialize(object obj, ManagedSerializationContext ctx, string name = null, params object[] args)
        {
            // Only ObjectManagerX sets CurrentXmlSerializerService in the code here. A manager
            // without it cannot serialize through this path.
            return CurrentXmlSerializerService.Serialize(obj, ctx, name, args);
        }

        public object Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
        {
            return CurrentXmlSerializerService.Deserialize(xml, ctx, args);
        }

        public static void RegisterSerializationService(Type serviceType)
        {
            var serviceTypeInterfaces = serviceType.GetInterfaces(false);
            foreach (var service_i in serviceTypeInterfaces.Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IXmlSerializerService<,>)))
            {
                var genericParameterTypes = service_i.GetGenericArguments();
                //generics-based reflection: replacing the service interface with description of assignable types in a pair
                Tuple<Type, Type> pair = new Tuple<Type, Type>(genericParameterTypes[0], genericParameterTypes[1]);

                object serializer = Activator.CreateInstance(serviceType);
                // The registry is static and shared by every library. A later registration for the
                // same pair replaces the earlier one. One instance is created per matching
                // interface, so a type implementing two pairs gets two separate instances.
                _serializers[pair] = serializer;
            }
        }

        private static bool DoWithSerializer<T, TXml, TResult>(Func<IXmlSerializerService<T, TXml>, TResult> fun, out TResult result)
            where TXml : XObject
        {
            object value;
            // The lookup matches the exact pair of types. A service registered for a base type or
            // a base XML type is not found for a derived T.
            Tuple<Type, Type> pair = new Tuple<Type, Type>(typeof(T), typeof(TXml));
            if (_serializers.TryGetValue(pair, out value))
            {
                IXmlSerializerService<T, TXml> serViaT = (IXmlSerializerService<T, TXml>)value;
                result = fun(serViaT);
                return true;
            }
            else
            {
                result = default(TResult);
                return false;
            }
        }

        internal static bool TrySerializeByService<T, TXml>(ManagedSerializationContext ctx, T obj, string name, out TXml result)
            where TXml : XObject
        {
            return DoWithSerializer<T, TXml, TXml>((ser => DoSerialize(ctx, ser, obj, name)), out result);
        }

        internal static bool TryDeserializeByService<T, TXml>(ManagedDeserializationContext ctx, TXml xml, out T result)
            where TXml : XObject
        {
            return DoWithSerializer<T, TXml, T>((ser => DoDeserialize(ctx, ser, xml)), out result);
        }

        private static TXml DoSerialize<TObject, TXml>(ManagedSerializationContext ctx, IXmlSerializerService<TObject, TXml> serializer, TObject obj, string name)
            where TXml : XObject
        {
            // TXml must have a public constructor that takes the name as its single argument. The
            // element is created before the service fills it, so the service only adds content.
            TXml xml = (TXml)Activator.CreateInstance(typeof(TXml), typeof(TXml) == typeof(XElement) ? (object)(XName)name : name);
            serializer.SerializeInto(ctx, obj, xml);
            return xml;
        }

        private static TObject DoDeserialize<TObject, TXml>(ManagedDeserializationContext ctx, IXmlSerializerService<TObject, TXml> serializer, TXml xml)
            where TXml : XObject
        {
            // The object is created by the context before it is filled, so the service populates a
            // managed instance instead of constructing its own.
            TObject result = ctx.Create<TObject>();
            serializer.DeserializeFrom(ctx, xml, result);
            return result;
        }
    }
}
