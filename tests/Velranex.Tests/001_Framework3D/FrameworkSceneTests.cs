using System.Linq;
using Framework3D.Geometry;
using Framework3D.Geometry.Blocks;
using Framework3D.Tools;
using Framework3D.VirtualDatabase;
using Kernel.dotnet.SceneGraph;
using RenviRen.Structure;
using Welnevan.Commands;
using Xunit;

namespace Velranex.Tests.Framework3DTests
{
    public class FrameworkSceneTests : ParametricBlocksTests.BlockModelTests
    {
        /// <summary>
        /// The scene of the framework, filled as the editor's InitData and LoadFromAmadeus do.
        /// </summary>
        private static FrameworkScene SceneOf(Framework framework)
        {
            var scene = new FrameworkScene(framework.Structure);
            framework.Wireframe.Scene_Updater = scene.Scene_Updater;
            scene.UpdateAll();
            return scene;
        }

        [Fact]
        public void TheSceneOfAFrameHoldsAnElementForEachEdgeNodeAndInfill()
        {
            var framework = new Framework();
            new WireframeGenerator(framework.Wireframe, null).AddGrid(1200, 1000, 1, 2);

            var model = SceneOf(framework).RootModel.Children;
            // Two columns: top and bottom in two pieces each, three uprights; six nodes.
            Assert.Equal(7, model.OfType<Edge>().Count());
            Assert.Equal(6, model.OfType<Node>().Count());
            Assert.All(framework.Wireframe.AllEdges.Cast<HydroWireframeEdge>(), e => Assert.Contains(e.SceneEdge, model));
            Assert.All(framework.Wireframe.Verts.Cast<HydroWireframeVertex>(), v => Assert.Contains(v.SceneNode, model));
            Assert.All(framework.Wireframe.AllFaces.Cast<HydroWireframeFace>(), f => Assert.Contains(f.SceneInfill, model));
            Assert.Equal(2, model.OfType<Infill>().Count());
            // Each node carries a numbered marker for each edge that ends there.
            HydroWireframeVertex corner = framework.Wireframe.Verts.Cast<HydroWireframeVertex>().First();
            Assert.Equal(corner.EndEdges.EndEdges.Count(e => e.Edge != null), corner.SceneNode.EdgeIDRoot.Children.OfType<EndEdge>().Count());
        }

        [Fact]
        public void TheSceneOfAVerandaHoldsItsBlocksAndTheAngleOfItsLeanTo()
        {
            // A lean-to snapped on a main block, updated as the editor does after placing blocks.
            var framework = new Framework();
            var stack = new CommandStack();
            var main = new PB001();
            stack.Execute(new AddBuildingBlockCommand(framework.Structure, main));
            var leanTo = new PB023();
            leanTo.ActiveConnectionFace = leanTo.ConnectionFaces[0];
            main.ActiveConnectionFace = main.ConnectionFaces[1];
            stack.Execute(new AddBuildingBlockCommand(framework.Structure, leanTo, main));
            framework.InitBlocksDimensions();
            BlockUpdater.UpdateShapeReference(leanTo.Chain);

            var blocks = SceneOf(framework).RootModel.Children.OfType<Block>().ToList();
            Assert.Equal(new object[] { main, leanTo }, blocks.Select(b => b.WireframeRef));
            // The lean-to's angle stands upright beside it, hidden until the block is selected.
            VerticalBillboard angle = blocks[1].Children.OfType<VerticalBillboard>().Single();
            Assert.False(angle.Visible);
            Assert.IsType<AngleDimLabel>(angle.Children.Single().Children.Single());
            Assert.Empty(blocks[0].Children.OfType<VerticalBillboard>());
        }
    }
}
