/*
 * Names and helpers for the serialization namespace. The id attribute is created with the s prefix
 * and the type attribute without one, but both are read by local name and namespace URI.
 * TypeAttrString spells the type attribute with the same prefix, and NullRef starts with "#" like
 * global object names.
 */
using System.Xml;

namespace Welnevan.Serialization
{
    public static class SpecialNames
    {
        public const string NamespaceUri = "http://www.welnevan.com/serialization";
        public const string Prefix = "s";
        public const string DataFileNameInZip = "data.xml";

        public const string Value = "value";
        public const string Element = "item";
        public const string Key = "key";

        public const string TypeAttrString = "s:type";

        public static System.Xml.XmlAttribute CreateIdAttribute(System.Xml.XmlDocument doc)
        {
            return doc.CreateAttribute(Prefix, "id", NamespaceUri);
        }

		public static System.Xml.XmlAttribute GetIdAttribute(System.Xml.XmlNode node)
		{
			return node.Attributes["id", NamespaceUri];
		}

        public static System.Xml.XmlAttribute CreateTypeAttribute(System.Xml.XmlDocument doc)
        {
            // No prefix is given, so the document picks one for the namespace when it is written.
            return doc.CreateAttribute("type", NamespaceUri);
        }

        public static System.Xml.XmlAttribute GetTypeAttribute(System.Xml.XmlNode node)
        {
            return node.Attributes["type", NamespaceUri];
        }

        public static System.Xml.XmlNamespaceManager CreateNamespaceManager(System.Xml.XmlDocument doc)
        {
            // Maps Prefix to the namespace so XPath queries can use "s:".
            XmlNamespaceManager result = new System.Xml.XmlNamespaceManager(doc.NameTable);
            result.AddNamespace(Prefix, NamespaceUri);
            return result;
        }

        public const string NullRef = "#null";
    }
}
