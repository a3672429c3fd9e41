using System.Xml;
using Welnevan.Utils;

namespace Welnevan.Serialization.Serialization
{
    /// <summary>
    /// Writing values of a serialized node.
    /// </summary>
    public static class SerializationExtensions
    {
        public static void AddAttribute(this XmlNode node, string name, double value)
        {
            XmlHelper.AddAttribute(node, name, value);
        }
    }
}
