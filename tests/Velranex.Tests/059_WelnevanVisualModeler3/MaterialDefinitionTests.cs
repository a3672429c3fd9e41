/*
 * Writes a minimal materials XML into a fresh temporary library root, edits it through a
 * DocumentView and saves. It then opens a second XmlLibrary over the same root to check what was
 * persisted. OpenLibrary registers the materials document before CloseRegistrations, and each call
 * builds a new library, so the second one sees only what Save wrote to disk.
 */
using System;
using System.IO;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Appearance.Content;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class MaterialDefinitionTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The test creates _root itself; Dispose removes it together with the saved XML.
        /// </summary>
        public void Dispose() => Directory.Delete(_root, true);

        private XmlLibrary OpenLibrary()
        {
            var library = new XmlLibrary(new LibraryRoot(_root, "AppData"));
            library.RegisterMaterialDocumentDefinition(Path.Combine("Resources", "Materials.xml"));
            library.CloseRegistrations();
            return library;
        }

        [Fact]
        public void ASavedMaterialKeepsItsWireframeFlagAndDisplayName()
        {
            Directory.CreateDirectory(Path.Combine(_root, "Resources"));
            // The file holds one category, DEFAULT, and no groups; that name is what the edit
            // looks up.
            File.WriteAllText(Path.Combine(_root, "Resources", "Materials.xml"),
                "<Materials><MaterialCategories>" +
                "<MaterialCategory ID=\"DEFAULT\" RGB=\"192, 192, 192\" SpecularColorRGB=\"0, 0, 0\" EmissiveColorRGB=\"0, 0, 0\" SpecularPower=\"0\" Opacity=\"1\" TextureEnabled=\"False\" />" +
                "</MaterialCategories><MaterialGroups /></Materials>");
            var view = DocumentView.Create((ManagedDocument<MaterialCollection>)OpenLibrary().GetAllDocuments<MaterialCollection>().Single());
            var category = view.EditedRootObject.MaterialCategories.Single(c => c.Name == "DEFAULT");
            category.DisplayName = "Plain grey";
            // Glass is created under the DEFAULT category and takes its wireframe flag from the
            // loaded VisualMaterial.
            var glass = view.Create<MaterialDefinition>("Glass", category);
            glass.LoadFromMaterial(new VisualMaterial { DiffuseColor = new Vect3F(0.2f, 0.5f, 0.6f), Alpha = 1, Wireframe = true });
            view.EditedRootObject.Add(glass);
            view.Save(true);

            var reloaded = OpenLibrary();
            Assert.True(reloaded.GetObject<MaterialDefinition>("Glass").Wireframe);
            // The category is fetched as a MaterialDefinition by its name and must keep the
            // display name set before saving.
            Assert.Equal("Plain grey", reloaded.GetObject<MaterialDefinition>("DEFAULT").DisplayName);
        }
    }
}
