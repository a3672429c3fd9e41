using System.Linq;
using System.Windows.Forms;
using RenviRen.Common;
using Velranex.Tests.ParametricBlocksTests;
using Velranex.Tests.RenviRenApp;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.Presentation;
using Xunit;

namespace Velranex.Tests.RenviRenToolsTests
{
    /// <summary>
    /// The block tools in RenviRen's 3-D view, in the blocks phase, on a PB001 placed at the
    /// origin: 4000 wide (x from -2000 to 2000), 3000 deep (its front at y = -3000).
    /// </summary>
    public class BlockToolsTests : BlockModelTests
    {
        private static readonly Vect3F FrontMiddle = new Vect3F(0, -3000, 1100);

        private static ShownRenviRen ShowBlock()
        {
            var shown = new ShownRenviRen();
            shown.PlaceBlock();
            shown.LookAt(new Vect3F(0, -3000, 1100), new Vect3F(0, -14000, 6000));
            return shown;
        }

        private static void Mouse(ShownRenviRen shown, Vect3F point, MouseButtons button, params string[] events)
        {
            var pixel = shown.App.GraphicsControl.Renderer.ProjectToViewport(point);
            ShownRenviRen.Raise(shown.App.GraphicsControl.ImplementingControl.AsControl(), pixel.x, pixel.y, button, events);
        }

        private static BuildingBlock SingleBlock(ShownRenviRen shown) =>
            shown.App.Structure.Blocks.Chains.Single().Blocks.Single();

        [Fact]
        public void ABlockBroughtNextToAnotherSnapsToItsSideAndJoinsItsChain()
        {
            using (var shown = ShowBlock())
            {
                // The block chosen in the library goes to the placement tool (BuildingBlockManager
                // does this on the library's selection).
                var tool = shown.App.BlockManager.PlacementTool;
                tool.Block = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance("PB001", shown.App.ViewContext);
                shown.App.GraphicsControl.UserTool = tool;

                // Moved a little beside the right side, it snaps onto it; the click places it.
                Mouse(shown, new Vect3F(4050, 30, 0), MouseButtons.None, "OnMouseMove");
                Mouse(shown, new Vect3F(4050, 30, 0), MouseButtons.Left, "OnMouseDown", "OnMouseUp");

                var blocks = shown.App.Structure.Blocks.Chains.Single().Blocks.ToList();
                Assert.Equal(2, blocks.Count);
                Assert.Equal(new Vect3(4000, 0, 0), blocks[1].Origo);
                Assert.Same(blocks[1], blocks[0].ConnectionFaces[1].ConnectedBuildingBlock);
                Assert.Same(shown.App.BlockManager.SelectionTool, shown.App.GraphicsControl.UserTool);
            }
        }

        [Fact]
        public void AClickSelectsABlockAndTheToolbarsDeleteRemovesIt()
        {
            using (var shown = ShowBlock())
            {
                var block = SingleBlock(shown);
                shown.Click(FrontMiddle);
                Assert.Equal(new[] { block }, shown.App.BlockManager.SelectionTool.SelectedBlocks);

                shown.Find<Button>("pbtnDelete").PerformClick();

                Assert.Empty(shown.App.Structure.Blocks.Chains);
                Assert.Empty(shown.App.BlockManager.SelectionTool.SelectedBlocks);
            }
        }

        [Fact]
        public void ASelectedBlockDraggedToAnotherPlaceIsMovedThere()
        {
            using (var shown = ShowBlock())
            {
                shown.Click(FrontMiddle);

                // Pressed on the selected block and dragged: the placement tool takes a copy,
                // which follows the pointer on the ground and replaces the block where released.
                Mouse(shown, FrontMiddle, MouseButtons.Left, "OnMouseDown", "OnMouseMove");
                Mouse(shown, new Vect3F(-1000, -2000, 0), MouseButtons.Left, "OnMouseMove", "OnMouseUp");

                var moved = SingleBlock(shown);
                Assert.InRange(moved.Origo.x, -1030, -970);
                Assert.InRange(moved.Origo.y, -2030, -1970);
                Assert.Same(shown.App.BlockManager.SelectionTool, shown.App.GraphicsControl.UserTool);
            }
        }

        [Fact]
        public void AClickOnASelectedBlocksWidthDimensionAsksForTheWidthAndSetsIt()
        {
            using (var shown = ShowBlock())
            {
                shown.Click(FrontMiddle);

                // The width dimension runs 899 in front of the block's front, on the ground; a
                // click on it opens the value popup, where 5000 is entered (a popup opened again
                // for a refused value is cancelled).
                int popups = 0;
                var popup = new Timer { Interval = 50 };
                popup.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<ParameterForm>().FirstOrDefault();
                    if (form == null || form.Tag != null)
                        return;
                    form.Tag = ++popups;
                    form.Value = 5000;
                    ((Button)(popups == 1 ? form.AcceptButton : form.CancelButton)).PerformClick();
                };
                popup.Start();
                shown.Click(new Vect3F(0, -3899, 0));
                popup.Dispose();

                Assert.Equal(1, popups);
                Assert.Equal(5000.0, ((PB001)SingleBlock(shown)).Width);
            }
        }
    }
}
