/*
 * Shared by the serializer and deserializer contexts, it holds the current definition as a
 * settable property.
 */
using Welnevan.ProductModeling.DefinitionDOM;

namespace Welnevan.ProductModeling.Data.Serialization
{
    public interface IProductComponentSerializaionContextBase
    {
        ProductComponentDefinition CurrentEntity { get; set; }

    }
}
