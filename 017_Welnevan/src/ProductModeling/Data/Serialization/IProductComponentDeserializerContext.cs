/*
 * A deserialization context for product component definitions. It extends the key-value
 * deserializer context with the library, the product context and a factory for definitions, and
 * TDefinition must derive from ProductComponentDefinition.
 */
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ModelMapping.Data;
using Welnevan.ModelMapping;

namespace Welnevan.ProductModeling.Data.Serialization
{
    /// <summary>
    /// Unlike in the serializer variant, TNode here is invariant rather than contravariant.
    /// </summary>
    public interface IProductComponentDeserializerContext<in TDerivedContext, TNode> 
    : IKeyValueDeserializerContext<TDerivedContext, TNode>, IMappingContext<TDerivedContext>, IProductComponentSerializaionContextBase
        where TDerivedContext : IKeyValueDeserializerContext<TDerivedContext, TNode>
        where TNode : class
    {
        ILibrary Library { get; }

        IProductContext ProductContext { get; }

        TDefinition CreateDefinition<TDefinition>() where TDefinition : ProductComponentDefinition;
    }

}
