using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenviRen.App;
using RenviRen.Common.Controls;
using RenviRen.Tools;
using Velranex.Tests.ParametricBlocksTests;
using VisualDrawing.Elements;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Wireframe;
using Xunit;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Velranex.Tests.RenviRenApp
{
    public class DivisionTests : BlockModelTests
    {
        /// <summary>
        /// The block's front: the plane at y = -3000, from x = -2000 to 2000 and z = 0 to 2200.
        /// </summary>
        internal static CoveringPlane Front(ShownRenviRen shown)
        {
            return shown.App.Structure.StructureGroups.Single().CoveringPlanes
                .Single(cp => cp.IsVertical && cp.BoundingBox.Min.y == -3000 && cp.BoundingBox.Max.y == -3000);
        }

        /// <summary>
        /// A click in the 2-D view on the middle of the unfolded covering plane.
        /// </summary>
        internal static void ClickMiddle(ExtendedDivisionManager manager)
        {
            var box = manager.GridPolygonGroup.Polygons.Single().ContourPolygon.BoundingBox;
            Vect2 middle = manager.GdiControl.Device.TransformToDevice.HomogeneTransform((box.Min + box.Max) / 2);
            // The control passes a move to the tools before it records the position, so the
            // cursor is moved onto the point twice.
            ShownRenviRen.Raise(manager.GdiControl, middle.x, middle.y, MouseButtons.None, "OnMouseMove", "OnMouseMove");
            ShownRenviRen.Raise(manager.GdiControl, middle.x, middle.y, MouseButtons.Left, "OnMouseDown", "OnMouseUp");
        }

        [Fact]
        public void TheDivisionEditorDimensionsASplitPlaneInMillimetres()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.App.Accordion.Controls.OfType<RenviRenAccordionButton>().Single(b => b.Phase == phases.Divisions).PerformClick();
                shown.LookAt(new Vect3F(0, -3000, 1100), new Vect3F(0, -12000, 1100));
                shown.Click(new Vect3F(0, -3000, 1100));
                shown.Find<Button>("btnComplexDefinition").PerformClick();
                var strip = shown.App.DivisionManager.GdiControl.Parent.Controls.OfType<ToolStrip>().Single();
                strip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Vertical bar").PerformClick();
                ClickMiddle(shown.App.DivisionManager);

                // The 4000 mm front, split near its middle, is dimensioned in millimetres: two
                // parts of about 2000 that make up its width, and its height of 2200.
                var sizes = shown.App.DivisionManager.GdiControl.Drawing.OfType<VisualDimension>()
                    .SelectMany(d => d.Collection.OfType<VisualText>()).Select(t => double.Parse(t.Text)).ToList();
                Assert.Contains(2200, sizes);
                var parts = sizes.Where(v => v != 2200).Distinct().ToArray();
                Assert.Equal(2, parts.Length);
                Assert.All(parts, v => Assert.InRange(v, 1980, 2020));
                Assert.Equal(4000, parts.Sum());
            }
        }

        [Fact]
        public void ACoveringPlaneDividedByOneVerticalBarHasTwoPanes()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.App.CommandStack.Execute(new SequentialTransitCommand(phases.Divisions, false));
                var manager = shown.App.DivisionManager;
                Assert.Single(Front(shown).Faces);

                // The front is picked in the 3-D view, and its division is begun from the panel.
                shown.LookAt(new Vect3F(0, -3000, 1100), new Vect3F(0, -12000, 1100));
                shown.Click(new Vect3F(0, -3000, 1100));
                Assert.Equal(new[] { Front(shown) }, manager.SelectedCoveringPlanes);
                shown.Find<Button>("btnComplexDefinition").PerformClick();
                Assert.Equal(ExtendedDivisionManager.State.ComplexDivisionDefinition, manager.CurrentState);

                // The unfolded front, 4000 by 2200, gets a vertical bar through its middle.
                var box = manager.GridPolygonGroup.Polygons.Single().ContourPolygon.BoundingBox;
                Assert.Equal(4000, box.Max.x - box.Min.x, 6);
                manager.SetSegmentPlacementTool(Orientation.Vertical, true);
                ClickMiddle(manager);
                manager.EndComplexDivisionDefinition(true);

                // Two panes of about 2000 each (the click lands on a whole pixel, some mm from the
                // middle), glazed, parted by a bar of the first profile.
                var panes = Front(shown).Faces.Select(f => f.BoundingBox).OrderBy(b => b.Min.x).ToArray();
                Assert.Equal(2, panes.Length);
                Assert.Equal(-2000, panes[0].Min.x, 6);
                Assert.Equal(2000, panes[1].Max.x, 6);
                Assert.Equal(panes[0].Max.x, panes[1].Min.x, 6);
                Assert.InRange(panes[0].Max.x, -20, 20);
                Assert.All(Front(shown).Faces, f => Assert.Equal("Glass", f.ValidResource.ToString()));
                Assert.Contains(shown.App.Structure.StructureGroups.Single().Edges,
                    e => e.BoundingBox.Min.x == panes[0].Max.x && e.BoundingBox.Max.x == panes[0].Max.x
                        && e.ValidResource.ToString() == "Mullion 50");

                // Undone on the application's stack, the front is whole again; redone, divided.
                shown.App.CommandStack.Undo();
                Assert.Single(Front(shown).Faces);
                shown.App.CommandStack.Redo();
                Assert.Equal(2, Front(shown).Faces.Count);

                // The divided structure is saved and opened again with its panes.
                string file = Path.Combine(Path.GetTempPath(), "divided-" + Guid.NewGuid().ToString("N") + RenviRenApplication.FileExtension);
                try
                {
                    Assert.True(shown.App.SaveStructure(file));
                    Assert.True(shown.App.OpenStructure(file));
                    Assert.Equal(2, Front(shown).Faces.Count);
                    Assert.All(Front(shown).Faces, f => Assert.Equal("Glass", f.ValidResource.ToString()));
                }
                finally
                {
                    File.Delete(file);
                }

                // Back in the blocks phase, the view's tool is the blocks' selection tool again.
                shown.App.CommandStack.Execute(new SequentialTransitCommand(phases.Blocks, false));
                Assert.Same(shown.App.BlockManager.SelectionTool, shown.App.GraphicsControl.UserTool);
            }
        }
    }
}
