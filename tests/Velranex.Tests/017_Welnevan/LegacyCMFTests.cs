/*
 * Runs the XmlLibrary on a temporary folder holding one XML swatch document and one script text
 * file. xUnit makes a new instance per test, so each test gets a fresh folder from the constructor
 * and loses it in Dispose. Each library registers its types and document definitions, then calls
 * CloseRegistrations before any lookup. The tests then read managed objects and their products,
 * round-trip a parameter through the serialization contexts, and use a serialization service
 * registered through ObjectServices.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Xunit;

namespace Velranex.Tests.Welnevan
{
    public class LegacyCMFTests : IDisposable
    {
        // A definition document type as the configurator parts declare theirs: a managed
        // collection of managed definitions, each making a product.
        [Managed]
        public class Swatch : ManagedDefinition<Paint>
        {
            /// <summary>
            /// Static, so it is shared across tests and reset before it is counted.
            /// </summary>
            public static int ProductsMade;

            [Id]
            public virtual string Name { get; set; }

            public virtual string Rgb { get; set; }

            /// <summary>
            /// Reads the id and the colour from the element's attributes.
            /// </summary>
            protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
            {
                Name = (string)xml.Attribute("name");
                Rgb = (string)xml.Attribute("rgb");
            }

            /// <summary>
            /// Counts every call so the test can tell how often a product was actually built.
            /// </summary>
            protected override Paint CreateProductObject()
            {
                ProductsMade++;
                return new Paint { Name = Name, Rgb = Rgb };
            }
        }

        public class Paint : IDuplicatable
        {
            public string Name;
            public string Rgb;

            /// <summary>
            /// Returns a new Paint carrying the same name and colour.
            /// </summary>
            public object Duplicate(DuplicationContext ctx) => new Paint { Name = Name, Rgb = Rgb };
        }

        public class PaintXmlService : IXmlSerializerService<Paint, XElement>
        {
            /// <summary>
            /// Only the colour is written and read; Name does not travel through this service.
            /// </summary>
            public void SerializeInto(ManagedSerializationContext ctx, Paint obj, XElement xml) => xml.SetAttributeValue("rgb", obj.Rgb);

            public void DeserializeFrom(ManagedDeserializationContext ctx, XElement xml, Paint obj) => obj.Rgb = (string)xml.Attribute("rgb");
        }

        [Managed]
        public class SwatchBook : ManagedCollection<Swatch>
        {
        }

        /// <summary>
        /// A fresh Guid in the folder name keeps each test instance's files apart.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cmf-" + Guid.NewGuid().ToString("N"));

        public LegacyCMFTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "Swatches"));
            Directory.CreateDirectory(Path.Combine(_root, "Scripts"));
            File.WriteAllText(Path.Combine(_root, "Swatches", "basic.xml"),
                "<SwatchBook><Swatch name='red' rgb='255,0,0'/><Swatch name='blue' rgb='0,0,255'/></SwatchBook>");
            File.WriteAllText(Path.Combine(_root, "Scripts", "setup.rb"), "puts 1");
        }

        public void Dispose()
        {
            Directory.Delete(_root, true);
        }

        [Fact]
        public void LibraryReadsItsDocumentsAndMakesProductsOfTheDefinitions()
        {
            var library = new XmlLibrary(_root) { CachingEnabled = true };
            library.Register<Swatch, SwatchBook>();
            library.Register(new XmlDocumentDefinition(library.GetManager<SwatchBook>(),
                new[] { library.GetManager<SwatchBook>(), library.GetManager<Swatch>() }, Path.Combine("Swatches", "*.xml")));
            TextDocumentDefinition.CreateAndRegister(library, Path.Combine("Scripts", "*.rb"));
            library.CloseRegistrations();

            // The text document's object takes its id from the file name.
            Assert.Equal("puts 1", library.GetManaged<ManagedText>("setup").Text);

            var red = library.GetManaged<Swatch>("red");
            Assert.Equal("255,0,0", red.Rgb);
            Assert.True(LibraryExtensions.IsProxy(red));
            // Sorting descending puts "red" before "blue", so the check does not depend on
            // document order.
            Assert.Equal(new[] { "red", "blue" }, library.GetAllManaged<Swatch>().Select(s => s.Name).OrderByDescending(n => n));
            // The document is named after its file, basic.xml, without the extension.
            Assert.Equal("basic", library.DocumentOf(red).Name);
            Assert.Null(library.GetManaged<Swatch>("green"));

            Swatch.ProductsMade = 0;
            var paint = library.GetObject<Paint>("blue");
            Assert.Equal("0,0,255", paint.Rgb);
            // The two lookups return distinct objects, yet only one CreateProductObject call
            // happens across both, with caching switched on.
            var again = library.GetObject<Paint>("blue");
            Assert.NotSame(paint, again);
            Assert.Equal("0,0,255", again.Rgb);
            Assert.Equal(1, Swatch.ProductsMade);
            Assert.Null(library.GetObject<Paint>("green"));
        }

        [Fact]
        public void AParameterKeepsItsPublicFlagThroughWritingAndReading()
        {
            var library = new XmlLibrary(_root);
            library.Register<GenericParameter>();
            library.CloseRegistrations();

            var ctx = new ManagedSerializationContext(library);
            // The third argument sets the public flag, which the read-back copy must keep.
            var xml = ctx.Serialize(new GenericParameter("width", "1200", true));
            var read = new ManagedDeserializationContext(library).Deserialize<GenericParameter>(xml);

            Assert.Equal("width", read.Name);
            Assert.Equal("1200", read.Value);
            Assert.True(read.IsPublic);
            // A parameter with no value yet is written by its name alone.
            Assert.Null(((XElement)ctx.Serialize(new GenericParameter("depth", null))).Attribute("value"));
        }

        [Fact]
        public void SerializationServiceFillsAnElementOfTheGivenName()
        {
            // The registration is made on ObjectServices itself, not on the library that is
            // created next.
            ObjectServices.RegisterSerializationService(typeof(PaintXmlService));
            var ctx = new ManagedSerializationContext(new XmlLibrary(_root));

            // The element takes the name given here; the service only fills in its attributes.
            var xml = ctx.SerializeAs<Paint, XElement>(new Paint { Rgb = "255,0,0" }, "paint");
            Assert.Equal("paint", xml.Name.LocalName);
            Assert.Equal("255,0,0", (string)xml.Attribute("rgb"));
        }
    }
}
