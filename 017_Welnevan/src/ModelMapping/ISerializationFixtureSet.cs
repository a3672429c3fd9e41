namespace Welnevan.ModelMapping
{
    /// <summary>
    /// A set of nested object and value mappers that together serialize a model: registering the
    /// set registers its mappers.
    /// </summary>
    public interface ISerializationFixtureSet
    {
    }

    /// <summary>
    /// A fixture set for the given serializer context, deserializer context and node type.
    /// </summary>
    public interface ISerializationFixtureSet<TSerializerContext, TDeserializerContext, TNode> : ISerializationFixtureSet
    {
    }
}
