using System.Linq;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks.Balustrading;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class BalustradeTests : BlockModelTests
    {
        [Fact]
        public void ABalustradeOfTwoRailingsBuilds()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.App.GraphicsControl.Renderer.Render();

                // A railing at the origin (4000 long, from x = -2000 to 2000), and a second one
                // brought beside its right end, where it snaps on.
                shown.Choose("Balustrades", "BlockStraight");
                Assert.Same(shown.App.BlockManager.BalustradingPlacementTool, shown.App.GraphicsControl.UserTool);
                shown.MoveAndClick(Vect3F.Zero);
                shown.Choose("Balustrades", "BlockStraight");
                shown.MoveAndClick(new Vect3F(4050, 30, 0));

                var chain = Assert.IsType<BalustradingBlockChain>(shown.App.Structure.Blocks.Chains.Single());
                // The first lands on the pixel nearest the origin, some mm away; the second is
                // 4000 to the right of it.
                var origins = chain.Blocks.Select(b => b.Origo).ToList();
                Assert.Equal(2, origins.Count);
                Assert.InRange(origins[0].x, -50, 50);
                Assert.InRange(origins[0].y, -50, 50);
                Assert.Equal(4000, origins[1].x - origins[0].x, 6);
                Assert.Equal(origins[0].y, origins[1].y, 6);
                // The two railings' slab edges make one line, from 2000 left of the first to 2000
                // right of the second, with its rail line beside it, and the slab has its faces.
                var line = chain.WireframeObject.LinesGroup.SubGroups.Single();
                var contour = line.SlabContourGroup.Edges.SelectMany(e => new[] { e.StartVertex.Coords.x, e.EndVertex.Coords.x }).ToList();
                Assert.Equal(2, line.SlabContourGroup.Edges.Count());
                Assert.Equal(origins[0].x - 2000, contour.Min(), 6);
                Assert.Equal(origins[1].x + 2000, contour.Max(), 6);
                Assert.Equal(2, line.RailLineGroup.Edges.Count());
                Assert.NotEmpty(chain.WireframeObject.SlabBodyGroup.Faces);
            }
        }
    }
}
