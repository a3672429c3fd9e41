using System.Linq;
using RenviRen.App;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    /// <summary>
    /// Blocks chosen in the library pane beside the 3-D view and placed there with the mouse, in
    /// the view the program starts with.
    /// </summary>
    public class LibraryTests : BlockModelTests
    {
        [Fact]
        public void PB001ChosenInTheLibraryIsPlacedWhereTheViewIsClicked()
        {
            using (var shown = new ShownRenviRen())
            {
                // Rendered once, the view has the viewport that picking uses.
                shown.App.GraphicsControl.Renderer.Render();

                shown.Choose("Building blocks", "PB001");
                Assert.Same(shown.App.BlockManager.PlacementTool, shown.App.GraphicsControl.UserTool);
                shown.MoveAndClick(new Vect3F(1000, 2000, 0));

                var block = Assert.IsType<PB001>(shown.App.Structure.Blocks.Chains.Single().Blocks.Single());
                Assert.InRange(block.Origo.x, 950, 1050);
                Assert.InRange(block.Origo.y, 1950, 2050);
                Assert.Same(shown.App.BlockManager.SelectionTool, shown.App.GraphicsControl.UserTool);
            }
        }
    }
}
