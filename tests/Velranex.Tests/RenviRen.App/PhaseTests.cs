/*
 * Drives the RenviRen app's phases through their panels and the graphics control. It covers camera
 * matching by dragging block corners onto a photo in the simple and the complex photo match,
 * placing a block after a trip through the 2-D phase, refusing a file that is no image, the
 * photo-match panel's button layout, the documentation paper size box, and a line drawn in the 2-D
 * phase. Mouse input is raised on the control's surface through ShownRenviRen.Raise, and file
 * dialogs are answered through UserDialogs.Answer. Each instance owns a temporary folder for its
 * files, deleted after the base class is disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenviRen.App;
using RenviRen.Common.Controls;
using RenviRen.Common.Panels;
using RenviRen.Common.Panels.PhotoMatch;
using Velranex.Tests.ParametricBlocksTests;
using VisualDrawing.Elements;
using Welnevan.AppFwExt.Workflow;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.Presentation;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class PhaseTests : BlockModelTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renviren-" + Guid.NewGuid().ToString("N"));

        public PhaseTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// The class declares IDisposable again, so the interface maps here. The base cleanup runs
        /// first, then the folder and the photos in it are removed.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Clicks the phase's accordion button and checks that the phase became current. Single()
        /// throws if no button, or more than one, carries that phase.
        /// </summary>
        private static void ClickPhase(ShownRenviRen shown, Phase phase)
        {
            var button = shown.App.Accordion.Controls.OfType<RenviRenAccordionButton>().Single(b => b.Phase == phase);
            button.PerformClick();
            Assert.Same(phase, shown.App.RootPhaseGroup.CurrentPhase);
        }

        /// <summary>
        /// Searches all descendants by control name. Single() requires exactly one match, and the
        /// cast throws if the match is of another type.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A blank photo of 900 x 600 pixels.
        /// </summary>
        private string Photo()
        {
            string photo = Path.Combine(_dir, "site.png");
            using (var bitmap = new Bitmap(900, 600))
                bitmap.Save(photo, ImageFormat.Png);
            return photo;
        }

        /// <summary>
        /// A block placed and seen from the front left, then the photo-match phase's panel.
        /// </summary>
        private static PhotoMatchPanel PhotoMatchOnABlock(ShownRenviRen shown)
        {
            shown.PlaceBlock();
            shown.LookAt(new Vect3F(0, 0, 1100), new Vect3F(-9000, -14000, 6000));
            ClickPhase(shown, ((RenviRenPhases)shown.App.RootPhaseGroup).PhotoMatch);
            return shown.App.Accordion.Controls.OfType<PhotoMatchPanel>().Single();
        }

        [Fact]
        public void APhotoWithTheBlocksFourCornersPlacedOnItMatchesTheCamera()
        {
            string photo = Photo();
            using (var shown = new ShownRenviRen())
            {
                var panel = PhotoMatchOnABlock(shown);

                // Answer runs the click and hands the photo's path to the file dialog it opens.
                UserDialogs.Answer(() => Find<Button>(panel, "btnLoadBackground").PerformClick(), photo);

                var control = shown.App.GraphicsControl;
                Assert.NotNull(control.BackgroundImage);
                // The view takes the photo's proportions.
                Assert.Equal(1.5, (double)control.Width / control.Height, 1);
                control.Renderer.Render();

                // The block's corner and the ends of its three edges from there, as the tool shows
                // them, and where the photo shows them: as seen by a camera 1.5 m to the left and
                // 2 m nearer, the block moved the other way.
                AABB3F box = new AABB3F(shown.App.Structure.Wireframe.Verts.Select(v => (Vect3F)v.Coords));
                var corners = new[]
                {
                    new Vect3F(box.Min.x, box.Max.y, box.Min.z), new Vect3F(box.Min.x, box.Min.y, box.Min.z),
                    new Vect3F(box.Max.x, box.Max.y, box.Min.z), new Vect3F(box.Min.x, box.Max.y, box.Max.z),
                };
                // The translation is passed by ref to ProjectToViewport, so each corner is
                // projected as if moved by 1500, -2000, 0 without changing the scene.
                var moved = Matrix4F.CreateTranslation(1500, -2000, 0);
                var onPhoto = corners.Select(c => control.Renderer.ProjectToViewport(c, ref moved)).ToArray();

                // The corner must start at least 30 pixels from its photo position, so the drags
                // have work to do and the final check is not passed by chance.
                Assert.InRange(Vect2F.Distance(control.Renderer.ProjectToViewport(corners[1]), onPhoto[1]), 30, 1000);

                // Each is dragged onto the photo: the corner first, which carries the others along.
                foreach (int i in new[] { 0, 3, 2, 1 })
                {
                    Vect2F at = control.Renderer.ProjectToViewport(corners[i]);
                    var surface = control.ImplementingControl.AsControl();
                    ShownRenviRen.Raise(surface, at.x, at.y, MouseButtons.Left, "OnMouseDown");
                    // Move and up are raised together at the target, so each drag reaches its end
                    // in one jump.
                    ShownRenviRen.Raise(surface, onPhoto[i].x, onPhoto[i].y, MouseButtons.Left, "OnMouseMove", "OnMouseUp");
                }

                for (int i = 0; i < 4; i++)
                {
                    Vect2F shown2d = control.Renderer.ProjectToViewport(corners[i]);
                    Assert.InRange(Vect2F.Distance(shown2d, onPhoto[i]), 0, 2);
                }
            }
        }

        [Fact]
        public void SixBlockCornersMovedOntoThePhotoInTheComplexMatchMatchTheCamera()
        {
            string photo = Photo();
            using (var shown = new ShownRenviRen())
            {
                var panel = PhotoMatchOnABlock(shown);
                // Complex definition brings up a ComplexPhotoMatchPanel among the panel's
                // descendants, which has a load button of its own.
                Find<Button>(panel, "btnComplexDefinition").PerformClick();
                var complex = Velranex.Tests.VelranexPart.MainWindowCommands.Descendants(panel).OfType<ComplexPhotoMatchPanel>().Single();
                UserDialogs.Answer(() => Find<Button>(complex, "btnLoadBackground").PerformClick(), photo);
                var control = shown.App.GraphicsControl;
                control.Renderer.Render();

                // Six corners of the block picked on the model, then moved where the photo shows
                // them: as seen by a camera 1.5 m to the left and 2 m nearer.
                var corners = shown.App.Structure.Wireframe.Verts.Select(v => (Vect3F)v.Coords).Take(6).ToArray();
                // Each click picks a corner on the model, in the same order in which the photo
                // positions are listed.
                foreach (var corner in corners)
                    shown.Click(corner);
                var picked = corners.Select(c => control.Renderer.ProjectToViewport(c)).ToArray();
                var moved = Matrix4F.CreateTranslation(1500, -2000, 0);
                var onPhoto = corners.Select(c => control.Renderer.ProjectToViewport(c, ref moved)).ToArray();
                // The eye is saved before the drags, to show afterwards that the camera really
                // moved.
                var eye = control.Camera.EyeLocation;

                Find<Button>(complex, "btnChangePosition").PerformClick();
                var surface = control.ImplementingControl.AsControl();
                // Each is dragged onto the photo in ten moves.
                for (int i = 0; i < corners.Length; i++)
                {
                    ShownRenviRen.Raise(surface, picked[i].x, picked[i].y, MouseButtons.Left, "OnMouseDown");
                    // Ten moves of k/10 of the way each: for a 200 pixel drag every step is 20
                    // pixels, so the tool sees a gradual drag rather than one jump.
                    for (int k = 1; k <= 10; k++)
                        ShownRenviRen.Raise(surface, picked[i].x + (onPhoto[i].x - picked[i].x) * k / 10, picked[i].y + (onPhoto[i].y - picked[i].y) * k / 10, MouseButtons.Left, "OnMouseMove");
                    ShownRenviRen.Raise(surface, onPhoto[i].x, onPhoto[i].y, MouseButtons.Left, "OnMouseUp");
                }

                // The eye must have moved at least 1000 units, against the 1500 and 2000 unit
                // shift of the photo's camera.
                Assert.InRange(Vect3F.Distance(eye, control.Camera.EyeLocation), 1000, double.MaxValue);
                for (int i = 0; i < corners.Length; i++)
                    Assert.InRange(Vect2F.Distance(control.Renderer.ProjectToViewport(corners[i]), onPhoto[i]), 0, 2);
            }
        }

        [Fact]
        public void BackFromThe2DPhaseABlockChosenInTheLibraryIsPlacedWhereTheViewIsClicked()
        {
            using (var shown = new ShownRenviRen())
            {
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                // The phases between are passed through, the photo match among them.
                ClickPhase(shown, phases.Drawing2D);
                ClickPhase(shown, phases.Blocks);
                shown.App.GraphicsControl.Renderer.Render();

                shown.Choose("Building blocks", "PB001");
                shown.MoveAndClick(new Vect3F(1000, 2000, 0));

                var block = Assert.IsType<PB001>(shown.App.Structure.Blocks.Chains.Single().Blocks.Single());
                // The block must lie within 50 units each way of the clicked point (1000, 2000).
                Assert.InRange(block.Origo.x, 950, 1050);
                Assert.InRange(block.Origo.y, 1950, 2050);
            }
        }

        [Fact]
        public void FinishStaysDisabledAfterAFileThatIsNoImage()
        {
            string file = Path.Combine(_dir, "notes.png");
            // The file has a .png name, but its content is plain text.
            File.WriteAllText(file, "no image");
            using (var shown = new ShownRenviRen())
            {
                var panel = PhotoMatchOnABlock(shown);

                var messages = UserDialogs.Answer(() => Find<Button>(panel, "btnLoadBackground").PerformClick(), file);

                // Exactly one message must appear and name the failure, and Finish must remain
                // disabled because no photo was loaded.
                Assert.Contains("cannot be opened", Assert.Single(messages));
                Assert.False(Find<Button>(panel, "btnFinalize").Enabled);
            }
        }

        [Fact]
        public void ThePhotoMatchPanelShowsItsButtonsWhole()
        {
            using (var shown = new ShownRenviRen())
            {
                ClickPhase(shown, ((RenviRenPhases)shown.App.RootPhaseGroup).PhotoMatch);
                var panel = shown.App.Accordion.Controls.OfType<PhotoMatchPanel>().Single();

                // What the panel scrolls, less its vertical scroll bar.
                var scrolled = (ScrollableControl)panel.Controls["bgPanel"];
                // The scroll bar's width is taken off only when the bar is visible, giving the
                // width a button may use without lying under it.
                int width = scrolled.ClientSize.Width - (scrolled.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0);
                var buttons = Velranex.Tests.VelranexPart.MainWindowCommands.Descendants(panel).OfType<ButtonBase>().Where(b => b.Visible).ToList();
                Assert.NotEmpty(buttons);
                // Each visible button's rectangle is carried into bgPanel's client coordinates
                // through screen coordinates, and its right edge must lie between 0 and the usable
                // width.
                Assert.All(buttons, b => Assert.InRange(scrolled.RectangleToClient(b.RectangleToScreen(b.ClientRectangle)).Right, 0, width));
            }
        }

        [Fact]
        public void TheDocumentationPhaseSizeBoxShowsItsPaperSize()
        {
            ShownRenviRen.WithLogoBesideRunner(ShowThePaperSize);
        }

        private void ShowThePaperSize()
        {
            using (var shown = new ShownRenviRen())
            {
                ClickPhase(shown, ((RenviRenPhases)shown.App.RootPhaseGroup).Documentation);
                var box = Find<ComboBox>(shown.Form, "cbPaperSize");
                Assert.Equal("A4", box.Text);

                // The box as it is drawn: the chosen size's text darkens the field left of the arrow.
                using (var image = new Bitmap(box.Width, box.Height))
                {
                    // DrawToBitmap paints the box as it appears on screen, so the check sees the
                    // drawn text rather than the Text property.
                    box.DrawToBitmap(image, new Rectangle(Point.Empty, box.Size));
                    int dark = 0;
                    // Scans the field 2 pixels in from the border, up to the arrow (taken as one
                    // scroll bar's width), counting pixels below half brightness. Ten or more mean
                    // that text was drawn.
                    for (int x = 2; x < box.Width - SystemInformation.VerticalScrollBarWidth; x++)
                        for (int y = 2; y < box.Height - 2; y++)
                            if (image.GetPixel(x, y).GetBrightness() < 0.5f)
                                dark++;
                    Assert.InRange(dark, 10, int.MaxValue);
                }
            }
        }

        [Fact]
        public void ALineDrawnInThe2DPhaseIsKept()
        {
            ShownRenviRen.WithLogoBesideRunner(DrawALine);
        }

        private void DrawALine()
        {
            using (var shown = new ShownRenviRen())
            {
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.PlaceBlock();
                // The documentation's pages take the 2-D view's tools while it is shown.
                ClickPhase(shown, phases.Documentation);
                ClickPhase(shown, phases.Drawing2D);
                var panel = shown.App.Accordion.Controls.OfType<RenviRenCustom2DPanel>().Single();
                var canvas = shown.App.GdiControl;
                // The 2-D phase shows the GDI canvas, which receives the mouse events below.
                Assert.True(canvas.Visible);

                // The drawing's elements are copied first, so the new line can be found as the
                // only element added.
                var before = shown.App.Drawing.ToList();
                Velranex.Tests.VelranexPart.MainWindowCommands.Descendants(panel).OfType<DrawingToolsUC>().Single().rbtnLine.Checked = true;
                foreach (var at in new[] { new Point(100, 100), new Point(300, 200) })
                {
                    // Each point gets two moves, then a press and release. Only one element may
                    // result, so the two clicks together make a single line.
                    ShownRenviRen.Raise(canvas, at.X, at.Y, MouseButtons.None, "OnMouseMove", "OnMouseMove");
                    ShownRenviRen.Raise(canvas, at.X, at.Y, MouseButtons.Left, "OnMouseDown", "OnMouseUp");
                }

                var line = Assert.IsAssignableFrom<VisualLine>(Assert.Single(shown.App.Drawing.Except(before)));

                // Leaving the 2-D phase and coming back must keep the same line object in the
                // drawing.
                ClickPhase(shown, phases.Blocks);
                ClickPhase(shown, phases.Drawing2D);
                Assert.Contains(line, shown.App.Drawing);
            }
        }
    }
}
