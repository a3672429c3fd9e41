/*
 * Pairs serializable H3D objects with proxies, converting each way through serialization or
 * deserialization contexts.
 */
namespace Welnevan.H3D
{
   public interface IH3DProxy
   {
      IH3DSerializable ToObject( H3DDeserializationContextBase context );
   }

   public interface IH3DSerializable
   {
      IH3DProxy ToProxy( H3DSerializationContextBase context );
   }
}
