/*
 * Exports a committed 100 by 200 by 300 block with ColladaExporter and removes it from the scene.
 * It then imports the written file back as a ParametricVisualObject and compares the triangle
 * count and bounding box. The import manager is registered on the library before the ShownScene is
 * built from it, and all files live in a temporary folder that the finally block deletes.
 */
using System;
using System.IO;
using System.Linq;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.ImportExport;
using Welnevan.ImportExport.Import;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.WelnevanImportExport
{
    public class ColladaRoundTripTests
    {
        [Fact]
        public void ExportedBlockImportsBackAsItsTwelveTriangles()
        {
            var directory = Path.Combine(Path.GetTempPath(), "velranex-collada-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            var library = new XmlLibrary();
            library.RegisterVisualModelerImportManager();
            // The scene's texture cache comes from a renderer, so the scene is shown in a control.
            try
            {
                using (var shown = new ShownScene(library))
                {
                    var scene = shown.Scene;
                    var block = new Block(100, 200, 300, Materials.Red);
                    scene.Add(block);
                    scene.CommitChanges();
                    new ColladaExporter(scene, scene.GetTextureCache(0)).WriteToFile(Path.Combine(directory, "block.dae"));
                    scene.Remove(block);

                    var kmz = Path.Combine(directory, "block.kmz");
                    // The exporter is handed block.dae, but the file checked and imported is
                    // block.kmz in the same folder.
                    Assert.True(File.Exists(kmz));
                    var imported = new ParametricVisualObject(new ImportParameters(kmz));
                    scene.Add(imported);
                    scene.CommitChanges();

                    var primitives = SceneGraphUtils.AllChildrenInSubtree(imported).OfType<VisualPrimitive>().ToList();
                    // A box has 6 faces of 2 triangles each, so 12 in all, however they are split
                    // among primitives.
                    Assert.Equal(12, primitives.Sum(p => p.Geometry.Mesh.Indices.Length / 3));
                    Assert.Equal(new Vect3F(0, 0, 0), imported.BoundingBox.Min);
                    Assert.Equal(new Vect3F(100, 200, 300), imported.BoundingBox.Max);
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
