// Licence tools stand-in (stubs/LicenseTools): XML serialisation of the licence records, with XmlSerializer.
using System.IO;
using System.Xml.Serialization;

namespace LicenseTools
{
    public static class XMLTools
    {
        public static string SerializeResult<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeString<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
