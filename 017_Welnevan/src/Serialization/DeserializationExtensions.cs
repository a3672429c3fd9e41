using System.Xml;
using Welnevan.Utils;

namespace Welnevan.Serialization.Deserialization
{
    /// <summary>
    /// Reading values of a serialized node.
    /// </summary>
    public static class DeserializationExtensions
    {
        public static double GetDoubleAttribute(this XmlNode node, string name)
        {
            return XmlHelper.GetDoubleAttribute(node, name);
        }
    }
}
