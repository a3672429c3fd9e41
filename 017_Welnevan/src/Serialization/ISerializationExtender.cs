/*
 * Hooks before and after serialization, each returning a bool.
 */
namespace Welnevan.Serialization
{
    public interface ISerializationExtender
    {
        bool BeforeSerialization(SerializationContext context);
        bool AfterSerialization(SerializationContext context);
    }
}
