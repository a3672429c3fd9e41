// Licence web service stand-in (stubs/LicenseWeb): a client's request to the seat server, read from UTF-8 XML
// (the element names are the property names).
using System.IO;
using System.Xml.Serialization;

namespace LicenseWeb.Models
{
    public class WSRequest
    {
        public int RequestID { get; set; }
        public string ProductReference { get; set; }
        public string SerialKey { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Email { get; set; }
        public string ExeVersion { get; set; }
        public string DatabaseVersion { get; set; }
        public string PatchNumber1 { get; set; }
        public string PatchNumber2 { get; set; }
        public string ExePlateform { get; set; }

        public WSRequest() { }

        public WSRequest(byte[] data)
        {
            WSRequest read;
            using (var stream = new MemoryStream(data))
                read = (WSRequest)new XmlSerializer(typeof(WSRequest)).Deserialize(stream);
            RequestID = read.RequestID;
            ProductReference = read.ProductReference;
            SerialKey = read.SerialKey;
            Firstname = read.Firstname;
            Lastname = read.Lastname;
            Email = read.Email;
            ExeVersion = read.ExeVersion;
            DatabaseVersion = read.DatabaseVersion;
            PatchNumber1 = read.PatchNumber1;
            PatchNumber2 = read.PatchNumber2;
            ExePlateform = read.ExePlateform;
        }
    }
}
