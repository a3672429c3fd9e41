// Licence web service stand-in (stubs/LicenseWeb): the answer of the web service, sent on by the seat server as
// UTF-8 XML.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace LicenseWeb.Models
{
    public class WSResponse
    {
        public int Result { get; set; }
        public string SerialKey { get; set; }
        public bool AutomaticallyRenewed { get; set; }
        public uint AvailableSeats { get; set; }
        public string ExpirationDate { get; set; }
        public string OfflineDateLimit { get; set; }
        public bool IsSpecial { get; set; }
        public List<int> ModulesActivated { get; set; }

        public byte[] Write()
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(typeof(WSResponse)).Serialize(stream, this);
                return stream.ToArray();
            }
        }
    }
}
