/*
 * Saves a visual object made of two blocks as H3D, removes it from the scene and imports the file
 * back as an H3DImportObject, then checks each part's bounding box. Commits happen before
 * serialising and after adding the import. The temporary file is deleted once the ShownScene is
 * disposed.
 */
using System;
using System.IO;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class H3DImportTests
    {
        [Fact]
        public void AVisualObjectSavedAsH3DImportsBackWithItsPartsInPlace()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".visual");
            using (var shown = new ShownScene(new XmlLibrary()))
            {
                var scene = shown.Scene;
                var large = new Block(300, 200, 100, Materials.Red);
                var small = new Block(50, 50, 50, Materials.Blue);
                // The small cube starts at x = 400, so its box runs from (400, 0, 0) to (450, 50,
                // 50).
                small.Transform.Translation = new Vect3(400, 0, 0);
                var visual = new VisualObject();
                visual.Add(large, small);
                scene.Add(visual);
                scene.CommitChanges();
                visual.SerializeH3D(file, scene.GetTextureCache(0));
                scene.Remove(visual);

                var imported = new H3DImportObject(file);
                scene.Add(imported);
                scene.CommitChanges();

                // The asserts take the first box as the large block and the second as the small
                // one.
                var boxes = SceneGraphUtils.AllChildrenInSubtree(imported).OfType<VisualPrimitive>().Select(p => p.BoundingBox).ToList();
                Assert.Equal(2, boxes.Count);
                Assert.Equal(new Vect3F(0, 0, 0), boxes[0].Min);
                Assert.Equal(new Vect3F(300, 200, 100), boxes[0].Max);
                Assert.Equal(new Vect3F(400, 0, 0), boxes[1].Min);
                Assert.Equal(new Vect3F(450, 50, 50), boxes[1].Max);
            }
            File.Delete(file);
        }
    }
}
