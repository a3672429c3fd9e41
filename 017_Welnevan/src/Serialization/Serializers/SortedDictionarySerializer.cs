namespace Welnevan.Serialization.Serializers
{
    /// <summary>
    /// Sorted dictionaries, written like dictionaries; read back with the default comparer of
    /// the key type.
    /// </summary>
    internal class SortedDictionarySerializer : DictionarySerializer
    {
    }
}
