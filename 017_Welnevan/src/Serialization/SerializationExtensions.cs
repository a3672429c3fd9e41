namespace Welnevan.Serialization.Serialization
{
    /// <summary>
    /// The namespace the serializers import; writing a node's values is XmlHelper's (its AddAttribute extensions).
    /// </summary>
    public static class SerializationExtensions
    {
    }
}
