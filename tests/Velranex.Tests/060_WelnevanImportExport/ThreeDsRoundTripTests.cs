/*
 * Exports blocks of known materials to 3DS through _3DSExporter, unzips the result and reads the
 * .3ds back with ModelerImport. It then compares the diffuse colour carried by each imported
 * geometry's material. The first test uses three plain blocks; the second gives one block a
 * texture registered in memory under a name with an umlaut. Both build the scene in a ShownScene,
 * commit before exporting, and work in a temporary folder removed in finally.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.ImportExport;
using Welnevan.ImportExport.Import;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Xunit;

namespace Velranex.Tests.WelnevanImportExport
{
    public class ThreeDsRoundTripTests
    {
        [Fact]
        public void ARedAGreenAndABlueBlockKeepTheirColoursThrough3ds()
        {
            var directory = Path.Combine(Path.GetTempPath(), "velranex-3ds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                using (var shown = new ShownScene(new XmlLibrary()))
                {
                    var scene = shown.Scene;
                    var materials = new[] { Materials.Red, Materials.Green, Materials.Blue };
                    for (int i = 0; i < materials.Length; i++)
                    {
                        var block = new Block(100, 100, 100, materials[i]);
                        // Blocks of side 100 are placed 200 apart along x, at 0, 200 and 400, so
                        // they do not touch.
                        block.Transform.Translation = new Vect3(200 * i, 0, 0);
                        scene.Add(block);
                    }
                    scene.CommitChanges();
                    // The exporter is given blocks.3ds, but its output is read from blocks.zip in
                    // the same folder.
                    new _3DSExporter(scene, scene.GetTextureCache(0)).WriteToFile(Path.Combine(directory, "blocks.3ds"));

                    // The export is zipped; the .3ds inside is what a 3DS import reads.
                    new FastZip().ExtractZip(Path.Combine(directory, "blocks.zip"), directory, null);
                    // The .3ds is searched for in every subfolder of the extraction, and Single
                    // requires exactly one.
                    var import = new ModelerImport(Directory.GetFiles(directory, "*.3ds", SearchOption.AllDirectories).Single(), null);
                    import.ReadFile();

                    // LibraryGeometryIds are read in order and each maps to its material; the loop
                    // below pairs them by position with red, green and blue.
                    var colours = import.LibraryGeometryIds.Select(id => import.Materials[id].DiffuseColor).ToList();
                    Assert.Equal(3, colours.Count);
                    // The file holds 8-bit colours.
                    for (int i = 0; i < materials.Length; i++)
                    {
                        Assert.Equal(materials[i].DiffuseColor.x, colours[i].x, 2);
                        Assert.Equal(materials[i].DiffuseColor.y, colours[i].y, 2);
                        Assert.Equal(materials[i].DiffuseColor.z, colours[i].z, 2);
                    }
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void ABlockTexturedWithAnImageNamedWithAnUmlautKeepsItsColourThrough3ds()
        {
            var directory = Path.Combine(Path.GetTempPath(), "velranex-3ds-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                using (var shown = new ShownScene(new XmlLibrary()))
                {
                    var scene = shown.Scene;
                    var cache = scene.GetTextureCache(0);
                    // A blank 2 by 2 bitmap saved as PNG supplies the texture bytes.
                    byte[] png;
                    using (var bitmap = new System.Drawing.Bitmap(2, 2))
                    using (var stream = new MemoryStream())
                    {
                        bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        png = stream.ToArray();
                    }
                    // The 3ds material is named after the image file, here "grün.png".
                    var url = cache.AddTextureFromSerializedData(png, global::Welnevan.VisualModeler3.Presentation.TextureFormat.Png, "memory://grün").Url;
                    var textured = Materials.Green;
                    textured.TextureData = new TextureData { TextureUrl = url };
                    var red = new Block(100, 100, 100, Materials.Red);
                    red.Transform.Translation = new Vect3(200, 0, 0);
                    // The red block sits 200 along x from the textured one.
                    scene.Add(new Block(100, 100, 100, textured), red);
                    scene.CommitChanges();
                    new _3DSExporter(scene, cache).WriteToFile(Path.Combine(directory, "blocks.3ds"));

                    // As in the first test, the .3ds to read is taken from blocks.zip.
                    new FastZip().ExtractZip(Path.Combine(directory, "blocks.zip"), directory, null);
                    var import = new ModelerImport(Directory.GetFiles(directory, "*.3ds", SearchOption.AllDirectories).Single(), null);
                    import.ReadFile();

                    // The chunk lengths hold the name's UTF-8 bytes, so both materials are read back.
                    var colours = import.LibraryGeometryIds.Select(id => import.Materials[id].DiffuseColor).ToList();
                    Assert.Equal(2, colours.Count);
                    Assert.Contains(colours, c => System.Math.Abs(c.y - Materials.Green.DiffuseColor.y) < 0.01 && c.x < 0.01);
                    Assert.Contains(colours, c => System.Math.Abs(c.x - Materials.Red.DiffuseColor.x) < 0.01 && c.y < 0.01);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
