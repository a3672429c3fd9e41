/*
 * Exports one folder's Materials.xml and its textures into a zip, imports the zip into another
 * folder, and checks how the two catalogues merge. Each test builds its source and destination
 * through Folder under a private temporary root, which Dispose removes. The first test follows a
 * textured material together with its category and group. The second test mixes entries keyed by
 * Name and entries keyed by ID, and shows that the import still succeeds.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Assembling.Utils;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorAssemblingTests
{
    public class UserContentTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// Creates the folder and writes the literal XML as its Materials.xml; the returned path
        /// serves as the export source or the import target.
        /// </summary>
        private string Folder(string name, string materialsXml)
        {
            var dir = Path.Combine(_root, name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Materials.xml"), materialsXml);
            return dir;
        }

        [Fact]
        public void ExportedMaterialImportsIntoAnotherUsersMaterialsWithItsTexture()
        {
            // Source: one category Wood, a textured Oak pointing at Textures\oak.png, and a group
            // Floors that refers to Oak.
            var source = Folder("export", @"<Materials>
  <MaterialCategories><MaterialCategory ID=""Wood"" RGB=""120, 80, 40"" /></MaterialCategories>
  <Material Name=""Oak"" Category=""Wood"" TextureEnabled=""True"" TexImage=""Textures\oak.png"" />
  <MaterialGroups><MaterialGroup Name=""Floors""><MaterialRef Name=""Oak"" /></MaterialGroup></MaterialGroups>
</Materials>");
            Directory.CreateDirectory(Path.Combine(source, "Textures"));
            // The five bytes need not form an image, because the assertion compares the copied
            // file with them byte for byte.
            var texture = new byte[] { 1, 2, 3, 4, 5 };
            File.WriteAllBytes(Path.Combine(source, "Textures", "oak.png"), texture);
            // The destination's Pine already names the category Wood but has no category element,
            // and its groups are empty.
            var destination = Folder("import", @"<Materials>
  <MaterialCategories />
  <Material Name=""Pine"" Category=""Wood"" />
  <MaterialGroups />
</Materials>");
            var zip = Path.Combine(_root, "materials.zip");

            UserContent.ExportMaterials(zip, source);
            Assert.True(UserContent.ImportMaterials(zip, destination));

            var merged = XDocument.Load(Path.Combine(destination, "Materials.xml"));
            // The existing material keeps its place and the imported one is appended after it.
            Assert.Equal(new[] { "Pine", "Oak" }, merged.Root.Elements("Material").Select(e => (string)e.Attribute("Name")));
            // Single also shows that Wood is added only once after the merge.
            Assert.Equal("Wood", (string)merged.Descendants("MaterialCategory").Single().Attribute("ID"));
            Assert.Equal("Oak", (string)merged.Descendants("MaterialGroup").Single().Element("MaterialRef").Attribute("Name"));
            Assert.Equal(texture, File.ReadAllBytes(Path.Combine(destination, "Textures", "oak.png")));
        }

        /// <summary>
        /// A category or material that has a category of its own is keyed by "Name", one without by
        /// "ID" (MaterialDefinition.Serialize), so a catalogue can hold both kinds.
        /// </summary>
        [Fact]
        public void MaterialsKeyedTheOtherWayDoNotStopTheImport()
        {
            // Metal is keyed by ID and Brushed by Name with a parent category; Steel is keyed by
            // Name and Glass by ID.
            var source = Folder("export", @"<Materials>
  <MaterialCategories>
    <MaterialCategory ID=""Metal"" RGB=""200, 200, 200"" />
    <MaterialCategory Name=""Brushed"" Category=""Metal"" />
  </MaterialCategories>
  <Material Name=""Steel"" Category=""Metal"" />
  <Material ID=""Glass"" RGB=""220, 230, 240"" />
  <MaterialGroups />
</Materials>");
            // The Textures folder is created empty, because no material here refers to a texture.
            Directory.CreateDirectory(Path.Combine(source, "Textures"));
            var destination = Folder("import", @"<Materials>
  <MaterialCategories>
    <MaterialCategory ID=""Wood"" RGB=""120, 80, 40"" />
    <MaterialCategory Name=""Oiled"" Category=""Wood"" />
  </MaterialCategories>
  <Material Name=""Pine"" Category=""Wood"" />
  <MaterialGroups />
</Materials>");
            var zip = Path.Combine(_root, "materials.zip");

            UserContent.ExportMaterials(zip, source);
            // The import must return true even though some entries have no Name or no ID.
            Assert.True(UserContent.ImportMaterials(zip, destination));

            var merged = XDocument.Load(Path.Combine(destination, "Materials.xml"));
            // Only entries keyed the way each query reads are checked; Brushed and Glass are not
            // asserted.
            Assert.Contains("Metal", merged.Descendants("MaterialCategory").Select(e => (string)e.Attribute("ID")));
            Assert.Contains("Steel", merged.Root.Elements("Material").Select(e => (string)e.Attribute("Name")));
        }
    }
}
