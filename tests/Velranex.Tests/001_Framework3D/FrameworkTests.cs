/*
 * Tests of the framework wireframe: an XML save and load round trip, generated dimensions, lock
 * dimensions when a sash is stretched or a span is edited, pergola edge classes, rejoining a split
 * edge, and a repeated DXF import. Each test builds its own Framework, most of them through Frame,
 * so no wireframe state is shared between tests. Checks compare sorted coordinate values, or round
 * them to a fixed number of decimals, so that neither vertex order nor floating-point noise
 * decides the outcome.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Framework3D;
using Framework3D.Geometry;
using Framework3D.Tools;
using Framework3D.VirtualDatabase;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using GlmSharp;
using Kernel.dotnet.Framework;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.Framework3DTests
{
    public class FrameworkTests : ParametricBlocksTests.BlockModelTests
    {
        /// <summary>
        /// A framework holding a frame of the given size, split into columns, as the editor's grid
        /// creation makes it.
        /// </summary>
        private static Framework Frame(double width, double height, int columns)
        {
            var framework = new Framework();
            // One row of the given number of columns; for example, Frame(1200, 1000, 2) puts
            // uprights at x 0, 600 and 1200, as the dimension test below expects.
            new WireframeGenerator(framework.Wireframe, null).AddGrid(width, height, 1, columns);
            return framework;
        }

        private static string Key(HydroWireframeEdge edge)
        {
            // The two end coordinates are sorted, so an edge gets the same key whichever way it
            // runs after loading. Two edges with the same ends would make the ToDictionary calls
            // throw.
            var ends = new[] { edge.StartVertex.Coords.ToString(), edge.EndVertex.Coords.ToString() }.OrderBy(s => s);
            return string.Join("-", ends);
        }

        [Fact]
        public void AFrameworkSavedToXmlLoadsBackWithItsVerticesEdgesAndTypes()
        {
            Framework framework = Frame(1200, 1000, 2);
            foreach (HydroWireframeEdge edge in framework.Wireframe.AllEdges)
            {
                // In the two-column frame the only vertical edge at x 600 is the middle upright,
                // so it is the one edge named MULLION.
                var resource = new HydroWireframeEdgeResource { Name = edge.IsVertical && edge.StartVertex.Coords.x == 600 ? "MULLION" : "FRAME" };
                edge.ResourceCollection.SetValidResource(resource, edge);
            }
            // The type names are taken after the resources are set and before saving, so they are
            // what the loaded file must reproduce.
            Dictionary<string, string> types = framework.Wireframe.AllEdges.Cast<HydroWireframeEdge>().ToDictionary(Key, e => e.EdgeTypeName);
            // GetTempFileName creates the file, and the finally block deletes it even when an
            // assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                framework.SaveWireframeToFile(path);
                var loaded = new Framework();
                loaded.LoadWireframeFromFile(path);

                // The vertices are compared as sorted coordinate strings, so their order in the
                // loaded wireframe does not matter.
                Assert.Equal(framework.Wireframe.Verts.Select(v => v.Coords.ToString()).OrderBy(s => s),
                             loaded.Wireframe.Verts.Select(v => v.Coords.ToString()).OrderBy(s => s));
                Assert.Equal(types, loaded.Wireframe.AllEdges.Cast<HydroWireframeEdge>().ToDictionary(Key, e => e.EdgeTypeName));
                // Two columns give two faces.
                Assert.Equal(2, loaded.Wireframe.AllFaces.Count());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GenerateDimensionsGivesTheColumnsAndTheOverallWidthAndHeight()
        {
            DimensionInfo info = Frame(1200, 1000, 2).GenerateDimensions();

            // Along the bottom: the two columns, then one level further out the whole width; up the
            // right side the height.
            DimensionInfoList columns = info.dimensions.Single(d => d.direction == new Vect3(0, 0, -1) && d.OffsetLevel == 0);
            // The chain at offset level 0 holds every upright of the two columns, each 600 wide.
            Assert.Equal(new[] { 0.0, 600.0, 1200.0 }, columns.points.Select(p => p.x));
            DimensionInfoList width = info.dimensions.Single(d => d.direction == new Vect3(0, 0, -1) && d.OffsetLevel == 1);
            // Precision 6 compares to six decimal places, not exactly.
            Assert.Equal(1200.0, Vect3.Distance(width.points[0], width.points[1]), 6);
            DimensionInfoList height = info.dimensions.Single(d => d.direction == new Vect3(1, 0, 0));
            Assert.Equal(new[] { 0.0, 1000.0 }, height.points.Select(p => p.z));
            // A flat frame has no depth to dimension.
            Assert.Equal(3, info.dimensions.Count);
        }

        [Fact]
        public void ALockedColumnKeepsItsWidthWhenTheSashIsWidened()
        {
            var framework = new Framework();
            var sash = new HydroWireframeSash(framework.Wireframe);
            framework.Wireframe.RootGroup.AddGroup(sash);
            // One row of three columns, built inside the sash, with uprights at x 0, 400, 800 and
            // 1200.
            new WireframeGenerator(framework.Wireframe, null).AddGrid(1200, 1000, 0, 0, 1, 3, sash);
            sash.ResetLockTree();
            // Locks the first column, from x 0 to 400.
            Assert.True(sash.HorizontalRoot.LockDimension(new LockDimensionNode(new Vect3(0, 0, 0), new Vect3(400, 0, 0), new Vect3(1, 0, 0), LockOrientation.Horizontal), true));

            // Worked example: the new width is 1500, and 1500 - 400 locked leaves 1100 for the two
            // free columns, so each is 550 wide, giving 400 + 550 = 950.
            Assert.True(sash.StretchSashGrid(new List<Vect3> { new Vect3(0, 0, 0), new Vect3(1500, 0, 0), new Vect3(1500, 0, 1000), new Vect3(0, 0, 1000) }));

            // The locked first column stays 400 wide; the two free ones share the other 1100.
            Assert.Equal(new[] { 0.0, 400.0, 950.0, 1500.0 }, sash.Verts.Select(v => System.Math.Round(v.Coords.x, 6)).Distinct().OrderBy(x => x));
        }

        [Fact]
        public void AVertexOnTheEdgeBetweenTheLeftAreaAndTheMiddleStaysOnItsTransomWhenTheSashIsHeightened()
        {
            var framework = new Framework();
            var sash = new HydroWireframeSash(framework.Wireframe);
            framework.Wireframe.RootGroup.AddGroup(sash);
            // Two rows of one column, so the transom lies at z 500.
            new WireframeGenerator(framework.Wireframe, null).AddGrid(1200, 1000, 0, 0, 2, 1, sash);
            // A sash with a slanted left side, and a vertex on the transom where the middle area
            // begins.
            ((HydroWireframeVertex)sash.Verts.Single(v => v.Coords.x == 0 && v.Coords.z == 1000)).HCoords = new Vect3(200, 0, 1000);
            ((HydroWireframeVertex)sash.Verts.Single(v => v.Coords.x == 0 && v.Coords.z == 500)).HCoords = new Vect3(100, 0, 500);
            // The push and pop around the split make the new vertex and the edges cut from the
            // split belong to the sash.
            framework.Wireframe.PushOperationGroup(sash);
            HydroWireframeVertex vertex = framework.Wireframe.CreateVertexAndSplitExistingEdge(new Vect3(200, 0, 500));
            framework.Wireframe.PopOperationGroup();
            sash.ResetLockTree();

            // Raises the top from 1000 to 1200. The expected transom height of 600 is 500 scaled
            // by 1200 / 1000.
            Assert.True(sash.StretchSashGrid(new List<Vect3> { new Vect3(0, 0, 0), new Vect3(1200, 0, 0), new Vect3(1200, 0, 1200), new Vect3(200, 0, 1200) }));

            // The transom rises to 600 along its whole length.
            Assert.Equal(200, vertex.Coords.x, 6);
            Assert.Equal(600, vertex.Coords.z, 6);
        }

        /// <summary>
        /// A horizontal lock node running along x from 'from' to 'to'.
        /// </summary>
        private static LockDimensionNode Span(double from, double to)
        {
            return new LockDimensionNode(new Vect3(from, 0, 0), new Vect3(to, 0, 0), new Vect3(1, 0, 0), LockOrientation.Horizontal);
        }

        [Fact]
        public void EditingASpanSpreadsTheLockedColumnsInsideItOverTheNewLength()
        {
            var framework = new Framework();
            var sash = new HydroWireframeSash(framework.Wireframe);
            framework.Wireframe.RootGroup.AddGroup(sash);
            // Six columns of 200, with uprights every 200 from 0 to 1200.
            new WireframeGenerator(framework.Wireframe, null).AddGrid(1200, 1000, 0, 0, 1, 6, sash);
            sash.ResetLockTree();
            LockDimensionRoot root = sash.HorizontalRoot;
            Assert.True(root.LockDimension(Span(200, 400), true));
            Assert.True(root.LockDimension(Span(600, 800), true));

            // As the dimension tool does it: the edited span goes into the tree, then takes its
            // new length.
            LockDimensionNode span = root.addNode(Span(0, 1000));
            // Worked example: the span from 0 to 1000 holds two locked 200 columns, so its free
            // length goes from 600 to 1100 - 400 = 700. That gives three gaps of 233.333, with
            // bounds at 233.333, 433.333, 666.667 and 866.667.
            Assert.True(root.SetDimension(span, 1100, EOrientation.Right));

            // The locked columns keep 200; the three free gaps in the span grow alike to 233.33.
            Assert.Equal(new[] { 233.333, 433.333, 666.667, 866.667 },
                         span.Children.SelectMany(c => new[] { c.Plane1.Dx(LockOrientation.Horizontal), c.Plane2.Dx(LockOrientation.Horizontal) }).Select(x => System.Math.Round(x, 3)).OrderBy(x => x));
        }

        [Fact]
        public void APergolaWallHasCornerPostsAtItsFreeSides()
        {
            Framework framework = Frame(1200, 1000, 1);

            // Classifies every edge of the one-column frame as a pergola wall.
            EdgeClass.ModelAnalysis(framework.Wireframe.AllEdges, BuildingTypeEnum.Pergola);

            // A one-column frame has only its two side uprights as vertical edges.
            var posts = framework.Wireframe.AllEdges.Cast<HydroWireframeEdge>().Where(e => e.IsVertical).ToList();
            Assert.Equal(2, posts.Count);
            Assert.All(posts, e => Assert.Equal(EdgeClassEnum.PergolaCornerPost, e.EdgeClass));
        }

        [Fact]
        public void RemovingAVertexPlacedOnAnEdgeJoinsTheEdgeAgain()
        {
            Framework framework = Frame(1200, 1000, 1);
            // Splits the top edge at its middle, so the 4 edges become 5.
            HydroWireframeVertex vertex = framework.Wireframe.CreateVertexAndSplitExistingEdge(new Vect3(600, 0, 1000));
            Assert.Equal(5, framework.Wireframe.AllEdges.Count());

            framework.Wireframe.RemoveVertex(vertex);

            Assert.Equal(4, framework.Wireframe.Verts.Count());
            Assert.Equal(4, framework.Wireframe.AllEdges.Count());
            // After the vertex is removed, the top edge again spans the full 1200 at z 1000.
            Assert.Contains(framework.Wireframe.AllEdges.Cast<HydroWireframeEdge>(), e => e.StartVertex.Coords.z == 1000 && e.EndVertex.Coords.z == 1000 && System.Math.Abs(e.StartVertex.Coords.x - e.EndVertex.Coords.x) == 1200);
            Assert.Single(framework.Wireframe.AllFaces);
        }

        [Fact]
        public void ASecondDxfImportLeavesTheEdgesOfTheFirstAsTheyWere()
        {
            HydroWireframeModel model = new Framework().Wireframe;
            // The line is read from its last point, so it runs right to left and comes in mirrored.
            Assert.True(model.FillWith(new List<List<vec3>> { new List<vec3> { new vec3(0, 0, 0), new vec3(1, 0, 0) } }, 1000, new HydroWireframeConstructionGroup(model)));
            // The first import yields exactly one edge; Single throws if there are more.
            HydroWireframeEdge first = model.AllEdges.Cast<HydroWireframeEdge>().Single();
            Assert.True(first.Mirrored);

            Assert.True(model.FillWith(new List<List<vec3>> { new List<vec3> { new vec3(0, 1, 0), new vec3(1, 1, 0) } }, 1000, new HydroWireframeConstructionGroup(model)));

            Assert.Equal(2, model.AllEdges.Count());
            // The second import, of a line at y 1, must not change the mirrored flag of the first
            // edge.
            Assert.True(first.Mirrored);
        }
    }
}
