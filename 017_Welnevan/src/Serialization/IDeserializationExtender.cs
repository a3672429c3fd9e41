/*
 * Hooks around deserialization: before it starts, after a partial pass with the fields found
 * missing, and after the full pass.
 */
namespace Welnevan.Serialization
{
    public interface IDeserializationExtender
    {
        void BeforeDeserialization(DeserializationContext ctx);
        void AfterPartialDeserialization(DeserializationContext ctx, MissingFieldInfo[] missingFields);
        void AfterFullDeserialization(DeserializationContext ctx);
    }
}
