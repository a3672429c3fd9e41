/*
 * Holds an XmlNode and can attach it to a given parent node.
 */
using System.Xml;

namespace Welnevan.Serialization
{
    public interface IXmlNodeHolder
    {
        XmlNode Node { get; }

        void AddToParent(XmlNode pParent);
    }
}
