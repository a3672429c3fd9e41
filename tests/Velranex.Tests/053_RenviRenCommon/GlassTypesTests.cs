/*
 * Round-trips a glass type list through the managed XML serialization: it is read from XML,
 * written back out with the same library and read again, and the display name of its single glass
 * type must still be there.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RenviRen.Common.Content;
using Welnevan.ProductModeling.LegacyCMF;
using Xunit;

namespace Velranex.Tests.RenviRenCommonTests
{
    public class GlassTypesTests
    {
        /// <summary>
        /// A brand's glass type list written out and read again still holds its glass types.
        /// </summary>
        [Fact]
        public void GlassTypesWrittenAndReadAgainKeepTheirTypes()
        {
            var library = new XmlLibrary(Path.GetTempPath());
            ContentElement.Register(library);
            // The collection and element types must be registered as well as the list, because the
            // XML nests GlassType entries inside GlassTypes.
            library.Register(new[] { typeof(GlassTypes), typeof(ManagedCollection<GlassType>), typeof(GlassType) });
            // Registration is closed before either context is built from the library.
            library.CloseRegistrations();
            var read = new ManagedDeserializationContext(library).Deserialize<GlassTypes>(
                XElement.Parse("<GlassTypes protectionLevel='' salesRegion=''><GlassType id='Float' displayName='Float glass' protectionLevel='' salesRegion='' /></GlassTypes>"));

            // The root element name given here is the one the test XML uses, so the written XML
            // can be read back as GlassTypes.
            var xml = new ManagedSerializationContext(library).Serialize(read, "GlassTypes");
            var again = new ManagedDeserializationContext(library).Deserialize<GlassTypes>(xml);

            Assert.Equal("Float glass", again.Types.Single().DisplayName);
        }
    }
}
