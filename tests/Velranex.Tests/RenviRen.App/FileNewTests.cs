/*
 * Follows File > New after a block has been placed and the structure saved. The menu item is found
 * by its text and clicked. The app must then hold a new, empty structure with no undo history and
 * no saved file name, while the old structure keeps its block. The save to a temporary file runs
 * first, and the file is deleted whatever the outcome.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenviRen.App;
using RenviRen.Common.Controls;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.MathF.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class FileNewTests : BlockModelTests
    {
        [Fact]
        public void FileNewReplacesTheOpenStructureWithAnEmptyOneThatHasNothingToUndo()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.App.GraphicsControl.Renderer.Render();
                shown.Choose("Building blocks", "PB001");
                shown.MoveAndClick(Vect3F.Zero);
                string file = Path.Combine(Path.GetTempPath(), "new-" + System.Guid.NewGuid().ToString("N") + RenviRenApplication.FileExtension);
                try
                {
                    Assert.True(shown.App.SaveStructure(file));
                }
                finally
                {
                    File.Delete(file);
                }
                var old = shown.App.Structure;
                // The placement left an undoable command, so CanUndo being false later shows that
                // New cleared the stack rather than finding it empty.
                Assert.True(shown.App.CommandStack.CanUndo);

                var menu = shown.App.Menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "File");
                menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "New").PerformClick();

                Assert.NotSame(old, shown.App.Structure);
                Assert.Empty(shown.App.Structure.Blocks.Chains);
                Assert.Empty(shown.App.Structure.Wireframe.Edges);
                Assert.False(shown.App.CommandStack.CanUndo);
                Assert.Null(shown.App.SavedFileName);
                // The accordion made again for the new structure's blocks keeps its buttons' width.
                Assert.All(shown.App.Accordion.Controls.OfType<RenviRenAccordionButton>(), b => Assert.Equal(shown.App.Accordion.Width, b.Width));

                // The library places into the new structure.
                shown.Choose("Building blocks", "PB001");
                shown.MoveAndClick(Vect3F.Zero);
                Assert.Single(shown.App.Structure.Blocks.Chains);
                // The old structure still holds only its first block, so the second placement went
                // to the new one alone.
                Assert.Single(old.Blocks.Chains);
            }
        }
    }
}
