using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.ImportExport;
using Welnevan.ImportExport.Import;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.WelnevanImportExport
{
    public class MergeTests
    {
        [Fact]
        public void AnImportedDoubleSidedFaceAwayFromTheOriginMergesIntoOneFaceKeepingItsTexturePoints()
        {
            var directory = Path.Combine(Path.GetTempPath(), "velranex-merge-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            var library = new XmlLibrary();
            library.RegisterVisualModelerImportManager();
            try
            {
                using (var shown = new ShownScene(library))
                {
                    var scene = shown.Scene;
                    // A double-sided face holds its back side on vertices of its own.
                    var square = new global::Welnevan.MathF.Extrusion.ProfileShape(new[] { new Vect2(100, 100), new Vect2(100, 1100), new Vect2(1100, 1100), new Vect2(1100, 100) }, new IList<Vect2>[0]);
                    var face = new Face(square, true, Materials.Default);
                    face.Transform.Translation = new Vect3(0, 0, 500);
                    scene.Add(face);
                    scene.CommitChanges();
                    new ColladaExporter(scene, scene.GetTextureCache(0)).WriteToFile(Path.Combine(directory, "face.dae"));
                    scene.Remove(face);

                    // As the import dialog reads the file and merges its faces.
                    var imported = new ImportGroup(Path.Combine(directory, "face.kmz"));
                    imported.EvaluateSubtree(scene, true, global::Welnevan.VisualModeler3.GeometryModeling.ModelElements.All);

                    // The back side is dropped, though the plane at height 500 does not pass through the origin.
                    var merged = Assert.Single(new Merge(new[] { imported }).MergeFaces());
                    // Each corner keeps the texture point of its triangle, also the corner only the first
                    // triangle of the square has; the face's texture points are its x and y.
                    Assert.All(merged.Vertices, v => Assert.Equal(new global::Welnevan.MathF.LinearAlgebra.Vect2F(v.Position.x, v.Position.y), v.Texture));
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
