/*
 * Runs a full material round trip between two newly created users. The visual model seeds each
 * user's resources. A textured material is saved into the first user's material document through
 * the document library, exported to a zip, and imported into a second user whose DEFAULT category
 * clashes with the one in the zip. While the import waits on its conflict prompt, a WinForms timer
 * checks the open forms, reads the prompt's text and presses its overwrite button.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.Assembling.Forms;
using Welnevan.ProductConfigurator.Assembling.Utils;
using Welnevan.ProductConfigurator.VisualModel;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Content;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorAssemblingTests
{
    public class NewUserMaterialsTests : IDisposable
    {
        /// <summary>
        /// The folder name is unique for each test instance, and Dispose deletes it recursively
        /// together with everything both users wrote.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>A new user's resources: the Materials.xml the visual model seeds.</summary>
        private string NewUser(string name)
        {
            string resources = Path.Combine(_root, name, "Resources");
            // The manager is created only for what its constructor writes into the folder; the
            // object itself is dropped.
            new BasicScriptedModelingManager(resources);
            return resources;
        }

        [Fact]
        public void AMaterialANewUserMadeImportsIntoAnotherNewUsersMaterials()
        {
            string maker = NewUser("maker");
            // The material as the texture manager saves a new one: its picture copied into the
            // user's textures, the material in the user's material document, of the category DEFAULT.
            Directory.CreateDirectory(Path.Combine(maker, "Textures"));
            using (var picture = new System.Drawing.Bitmap(2, 2))
                picture.Save(Path.Combine(maker, "Textures", "oak.png"), System.Drawing.Imaging.ImageFormat.Png);
            // The library root is the user's folder, not Resources, so the material document is
            // registered by its path relative to that root, under the root name AppData.
            var library = new XmlLibrary(new LibraryRoot(Path.Combine(_root, "maker"), "AppData"));
            library.RegisterMaterialDocumentDefinition(Path.Combine("Resources", "Materials.xml"));
            library.CloseRegistrations();
            // Single throws unless exactly one material document has a root named AppData.
            var view = DocumentView.Create((ManagedDocument<MaterialCollection>)library.GetAllDocuments<MaterialCollection>().Single(d => d.Root.Name == "AppData"));
            // FirstOrDefault passes null as the category if the seeded document has no DEFAULT
            // category.
            var oak = view.Create<MaterialDefinition>("Oak", view.EditedRootObject.MaterialCategories.FirstOrDefault(c => c.Name == "DEFAULT"));
            oak.LoadFromMaterial(new VisualMaterial
            {
                DiffuseColor = new Vect3F(0.5f, 0.3f, 0.1f),
                Alpha = 1,
                TextureData = new TextureData { TextureUrl = Path.Combine("Textures", "oak.png"), TextureScale = new Vect2F(1000, 1000) },
            });
            view.EditedRootObject.Add(oak);
            // The document is written to disk before the export, which reads the user's folder.
            view.Save(true);
            string zip = Path.Combine(_root, "materials.zip");
            UserContent.ExportMaterials(zip, maker);

            // Both users have the category DEFAULT: the import asks, and is told to overwrite it.
            string user = NewUser("user");
            // If no prompt ever appears, this stays null and the StartsWith check below fails.
            string asked = null;
            var timer = new Timer { Interval = 100 };
            // The handler stops the timer before it clicks, so overwrite is pressed only once even
            // if further ticks arrive.
            timer.Tick += (s, e) =>
            {
                Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is MessagePrompt);
                if (prompt == null) return;
                timer.Stop();
                asked = prompt.Controls["lblText"].Text;
                ((Button)prompt.Controls["btnOverwrite"]).PerformClick();
            };
            timer.Start();
            // The import returns only after the prompt has been answered, so the timer is stopped
            // afterwards.
            Assert.True(UserContent.ImportMaterials(zip, user));
            timer.Stop();
            // The prompt text begins with the number of clashing categories: here 1, the DEFAULT
            // category that both users have.
            Assert.StartsWith("1 conflicting material category !", asked);

            var merged = XDocument.Load(Path.Combine(user, "Materials.xml"));
            XElement imported = merged.Root.Elements("Material").Single(e => (string)e.Attribute("Name") == "Oak");
            Assert.Equal("DEFAULT", (string)imported.Attribute("Category"));
            // TexImage is relative to the user's folder, so the file existing there shows that the
            // picture was copied along with the material.
            Assert.True(File.Exists(Path.Combine(user, (string)imported.Attribute("TexImage"))));
        }
    }
}
