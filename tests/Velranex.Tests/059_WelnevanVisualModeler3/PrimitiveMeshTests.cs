/*
 * Evaluates parametric primitives against a library that has the visual modeler managers
 * registered, then checks the meshes they produce. The checks cover which corners each mesh part
 * holds, vertex normals, bounding boxes, collapsed triangles, and geometry read back from a
 * binary-serialized file. Evaluate is the shared entry point. Corners turns a mesh part's run of
 * indices into its triangles' corner positions, three per triangle.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class PrimitiveMeshTests
    {
        /// <summary>
        /// A 10 by 10 square wound counter-clockwise from the origin. Hole sits in its middle, from
        /// 4 to 6 on each axis, and is wound the other way.
        /// </summary>
        private static readonly Vect2[] Square = { new Vect2(0, 0), new Vect2(10, 0), new Vect2(10, 10), new Vect2(0, 10) };
        private static readonly Vect2[] Hole = { new Vect2(4, 4), new Vect2(4, 6), new Vect2(6, 6), new Vect2(6, 4) };

        /// <summary>
        /// Each call uses a fresh Library. The primitive must also be a VisualPrimitive, because
        /// the mesh is read from its Geometry after EvaluateGeometry has filled it for all model
        /// elements.
        /// </summary>
        private static global::Welnevan.VisualModeler3.GeometryModeling.Mesh Evaluate(IParametricPrimitive primitive)
        {
            var library = new Library();
            library.RegisterVisualModelerManagers();
            primitive.EvaluateGeometry(new PrimitiveEvaluationContext(library, ModelElements.All));
            return ((VisualPrimitive)primitive).Geometry.Mesh;
        }

        private static Vect3F[] Corners(global::Welnevan.VisualModeler3.GeometryModeling.Mesh mesh, TriangleList part)
        {
            // FirstTriangleIndex is taken as a position in Indices, with three indices per
            // triangle. For example, a part starting at 6 with 2 triangles reads indices 6 to 11
            // and returns six positions.
            return Enumerable.Range(part.FirstTriangleIndex, 3 * part.TriangleCount).Select(i => mesh.Vertices[mesh.Indices[i]].Position).ToArray();
        }

        [Fact]
        public void AnImportedGeometryFileLoadsWhileOneNamingAForeignTypeIsRefused()
        {
            // Two uniquely named temporary files. One holds a block's serialized geometry. The
            // other holds a serialized FileInfo, which the import must refuse with a
            // SerializationException.
            string saved = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".geo");
            string foreign = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".geo");
            try
            {
                var block = new Block(300, 200, 100);
                Evaluate(block);
                using (var stream = System.IO.File.Create(saved))
                    new BinaryFormatter().Serialize(stream, block.Geometry);
                using (var stream = System.IO.File.Create(foreign))
                    new BinaryFormatter().Serialize(stream, new System.IO.FileInfo(saved));
                // ImportedPrimitive`1 is looked up by name and closed over CompositeTransform3D.
                // Each instance is then built with a file path as its only constructor argument.
                var imported = typeof(Block).Assembly.GetType("Welnevan.VisualModeler3.Primitives.ImportedPrimitive`1").MakeGenericType(typeof(CompositeTransform3D));

                Assert.Equal(block.Geometry.Mesh.Indices, Evaluate((IParametricPrimitive)Activator.CreateInstance(imported, saved)).Indices);
                Assert.Throws<SerializationException>(() => Evaluate((IParametricPrimitive)Activator.CreateInstance(imported, foreign)));
            }
            finally
            {
                // Deleting in finally removes both files even when an assertion fails. File.Delete
                // does nothing for a path that does not exist.
                System.IO.File.Delete(saved);
                System.IO.File.Delete(foreign);
            }
        }

        [Fact]
        public void NegativeHeightKeepsEachSurfaceGroupOnItsOwnFaces()
        {
            var profile = new ProfileShape(new Loop(Square));

            // Prism groups: sides, top (z = height), bottom (z = 0).
            var prism = Evaluate(new Prism(profile, -5));
            // With height -5 the top group lies at z = -5, below the bottom group at z = 0. Each
            // group must therefore follow its role, not the sign of the height.
            Assert.All(Corners(prism, prism.MeshParts[1]), p => Assert.Equal(-5f, p.z));
            Assert.All(Corners(prism, prism.MeshParts[2]), p => Assert.Equal(0f, p.z));

            // Pyramid groups: sides, each with the apex, then the bottom (z = 0).
            var pyramid = Evaluate(new Pyramid(profile, -5, new Vect2(5, 5)));
            var sides = Corners(pyramid, pyramid.MeshParts[0]);
            // Each side triangle, read three corners at a time, must include the apex, which sits
            // at z = -5 for this height.
            for (int t = 0; t < sides.Length; t += 3)
                Assert.Contains(sides.Skip(t).Take(3), p => p.z == -5f);
            Assert.All(Corners(pyramid, pyramid.MeshParts[1]), p => Assert.Equal(0f, p.z));
        }

        [Fact]
        public void PyramidWithAHoleKeepsTheOuterAndTheHoleCornersInItsBottom()
        {
            var profile = new ProfileShape(new Loop(Square), new[] { new Loop(Hole) });

            var mesh = Evaluate(new Pyramid(profile, 5, new Vect2(5, 5)));

            // The bottom's corners are flattened to x and y, deduplicated and sorted. They must
            // then be exactly the four square corners plus the four hole corners.
            var bottom = Corners(mesh, mesh.MeshParts[1]).Select(p => new Vect2(p.x, p.y)).Distinct().OrderBy(p => p.x).ThenBy(p => p.y);
            Assert.Equal(Square.Concat(Hole).OrderBy(p => p.x).ThenBy(p => p.y), bottom);
        }

        [Fact]
        public void DoubleSidedFaceShadesItsBackTrianglesWithTheDownwardVertices()
        {
            var mesh = Evaluate(new Face(new ProfileShape(new Loop(Square)), true));

            // The front triangles' indices fill the first half and the back ones the second half.
            // Each half points only at vertices carrying its own normal, up or down.
            int half = mesh.Indices.Length / 2;
            Assert.All(mesh.Indices.Take(half), i => Assert.Equal(Vect3F.UnitZ, mesh.Vertices[i].Normal));
            Assert.All(mesh.Indices.Skip(half), i => Assert.Equal(-Vect3F.UnitZ, mesh.Vertices[i].Normal));
        }

        [Fact]
        public void TruncatedPrismBoxHoldsTheCornerThatASlopedTopRaises()
        {
            // Top plane z = 20 - x + y: over the square it is 20 at (0, 0) and (10, 10), but 30 at (0, 10).
            var top = new global::Welnevan.Math.Geometry.Plane3(new Vect3(0, 0, 20), new Vect3(1, -1, 1));

            var mesh = Evaluate(new TruncatedPrism(new ProfileShape(new Loop(Square)), top));

            Assert.Equal(30f, mesh.Vertices.Max(v => v.Position.z), 3);
            // The box is checked apart from the vertices, so a box that stops short of the raised
            // corner fails here even when a vertex reaches 30.
            Assert.Equal(30f, mesh.BoundingBox.Max.z, 3);
        }

        [Fact]
        public void TwistedTubeKeepsWholeWallsAndItsEndCap()
        {
            var profile = new ProfileShape(new Loop(new[] { new Vect2(-1, -1), new Vect2(1, -1), new Vect2(1, 1), new Vect2(-1, 1) }));
            var path = new Path(new[] { new Vect3(0, 0, 0), new Vect3(10, 5, 3) }, null);

            var mesh = Evaluate(new Tube(profile, path, new[] { 0.0, 0.6 }, false, false));

            // Every triangle, read three indices at a time, must have three distinct corner
            // positions. A collapsed triangle reports its start index and its corners in the
            // failure message.
            for (int t = 0; t < mesh.Indices.Length; t += 3)
            {
                var corners = mesh.Indices.Skip(t).Take(3).Select(i => mesh.Vertices[i].Position).ToArray();
                Assert.True(corners.Distinct().Count() == 3, $"triangle at {t} collapses: {string.Join(" ", corners)}");
            }
            // Groups: start cap, walls, end cap; both caps are the profile's two triangles.
            Assert.Equal(2, mesh.MeshParts[0].TriangleCount);
            Assert.Equal(2, mesh.MeshParts[2].TriangleCount);
        }
    }
}
