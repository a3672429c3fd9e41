/*
 * Drives ObjectSelectionTool with clicks on a ShownScene, where a click projects a model point
 * into the view and selects what is hit there. The first test shows that a hit picks the right
 * block of two and that a click on empty space clears the selection. The second shows that with
 * SelectionCycling a repeated click on the same spot passes to the next handler, in the order
 * given to SetHandlers. Handlers are set before the tool becomes the control's UserTool.
 */
using System.Linq;
using Velranex.Tests.WelnevanVisualModeler3;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3Utils
{
    public class ObjectSelectionToolTests
    {
        [Fact]
        public void ClickOnABlockSelectsItAndNotItsNeighbour()
        {
            using (var shown = new ShownScene(new Library()))
            {
                // The control loaded the OpenGL back end by name and made its renderer.
                Assert.Equal("OPENGL", shown.Control.RenderSystem.Name);

                var left = new Block(2, 2, 2, Materials.Red);
                var right = new Block(2, 2, 2, Materials.Blue);
                right.Transform.Translation = new Vect3(6, 0, 0);
                shown.Scene.Add(left, right);
                shown.Scene.CommitChanges();
                shown.LookAt(new Vect3F(4, 1, 1), new Vect3F(4, -20, 10));

                var tool = new ObjectSelectionTool(shown.Scene, shown.Scene);
                tool.SetHandlers(new ObjectSelectionTool.SelectionHandler());
                shown.Control.UserTool = tool;

                // After its translation the right block spans x 6 to 8, so (7, 1, 1) is its
                // centre. (1, 1, 1) is the left block's centre, and (4, 1, 1) lies in the gap
                // between x 2 and x 6.
                shown.Click(new Vect3F(7, 1, 1));
                Assert.Equal(new VisualNode[] { right }, tool.SelectedNodes.ToArray());

                shown.Click(new Vect3F(1, 1, 1));
                Assert.Equal(new VisualNode[] { left }, tool.SelectedNodes.ToArray());

                // Between the blocks nothing is hit: the selection is cleared.
                shown.Click(new Vect3F(4, 1, 1));
                Assert.Empty(tool.SelectedNodes);
            }
        }

        /// <summary>
        /// Selects blocks only, where the plain handler takes the topmost node of the hit.
        /// </summary>
        private sealed class BlockSelectionHandler : ObjectSelectionTool.SelectionHandler
        {
            /// <summary>
            /// Returning false for anything but a Block makes the tool pass over the group that
            /// holds the block.
            /// </summary>
            protected override bool CanSelect(VisualNode node, bool multiselection, bool isLasso) => node is Block;
        }

        [Fact]
        public void WithCyclingASecondClickOnTheSameSpotGoesOnToTheNextHandler()
        {
            using (var shown = new ShownScene(new Library()))
            {
                var block = new Block(2, 2, 2, Materials.Red);
                var group = new VisualGroup();
                group.Add(block);
                shown.Scene.Add(group);
                shown.Scene.CommitChanges();
                shown.LookAt(new Vect3F(1, 1, 1), new Vect3F(1, -20, 10));

                var blocks = new BlockSelectionHandler();
                var tool = new ObjectSelectionTool(shown.Scene, shown.Scene) { SelectionCycling = true };
                // The plain handler is asked first, so the first click yields the group. The block
                // handler only comes into play on the repeated click.
                tool.SetHandlers(new ObjectSelectionTool.SelectionHandler(), blocks);
                shown.Control.UserTool = tool;

                shown.Click(new Vect3F(1, 1, 1));
                Assert.Equal(new VisualNode[] { group }, tool.SelectedNodes.ToArray());

                // The first handler would only select the group again, so the block handler takes over.
                shown.Click(new Vect3F(1, 1, 1));
                Assert.Equal(new VisualNode[] { block }, tool.SelectedNodes.ToArray());
                Assert.Same(blocks, tool.CurrentSelectionHandler);
            }
        }
    }
}
