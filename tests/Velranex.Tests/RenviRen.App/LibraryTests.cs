using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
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

        [Fact]
        public void AWheelTurnOverTheViewOrTheLibraryListLeavesTheProgramRunning()
        {
            using (var shown = new ShownRenviRen())
            {
                var list = shown.App.BlockManager.LibraryManager.Controls.Find("mListView", true).Single();
                foreach (Control place in new[] { shown.App.GraphicsControl.ImplementingControl.AsControl(), list })
                {
                    Point at = place.PointToScreen(new Point(place.Width / 2, place.Height / 2));
                    var wheel = Message.Create(place.Handle, 0x20A, (IntPtr)(120 << 16), (IntPtr)((at.Y << 16) | at.X));

                    // The application's message filters see the wheel message before it is dispatched.
                    Assert.False(Application.FilterMessage(ref wheel));
                }
                Assert.True(shown.Form.Visible);
            }
        }
    }
}
