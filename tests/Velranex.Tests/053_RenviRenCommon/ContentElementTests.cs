using System.IO;
using System.Linq;
using System.Xml.Linq;
using RenviRen.Common.Content;
using Welnevan.ProductModeling.LegacyCMF;
using Xunit;

namespace Velranex.Tests.RenviRenCommonTests
{
    public class ContentElementTests
    {
        /// <summary>
        /// A content entry without its own protection level or sales region takes those of the entry that holds
        /// it, also where that entry has them from its own attributes.
        /// </summary>
        [Fact]
        public void ChildrenWithoutOwnAttributesTakeTheLevelAndRegionOfTheirContainer()
        {
            var library = new XmlLibrary(Path.GetTempPath());
            ContentElement.Register(library);
            library.Register(new[] { typeof(ContentElementContainer), typeof(ManagedCollection<ContentElementContainer>),
                typeof(GlassTypes), typeof(ManagedCollection<GlassType>), typeof(GlassType) });
            library.CloseRegistrations();
            var ctx = new ManagedDeserializationContext(library);

            var container = ctx.Deserialize<ContentElementContainer>(
                XElement.Parse("<Group protectionLevel='All' salesRegion='All'><Group id='Windows' /></Group>"));
            var child = container.Elements.Single();
            Assert.Same(container.ProtectionLevel, child.ProtectionLevel);
            Assert.Same(container.SalesRegion, child.SalesRegion);

            var glassTypes = ctx.Deserialize<GlassTypes>(
                XElement.Parse("<GlassTypes protectionLevel='All' salesRegion='All'><GlassType id='Float' /></GlassTypes>"));
            Assert.Same(glassTypes.SalesRegion, glassTypes.Types.Single().SalesRegion);
        }
    }
}
