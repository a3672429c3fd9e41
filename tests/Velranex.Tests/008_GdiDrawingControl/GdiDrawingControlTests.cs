/*
 * Exercises the GDI drawing control and its drawing database: SVG export and PNG saving of a line,
 * a circle and a text, a positioning dialog's initial point, mirror copying, an arc drawn with no
 * resource chosen, rectangle picking of a transformed line, and the horizontal scroll range.
 * Drawings are built through the database's factory with a cached black-pen resource. Tests that
 * need real device coordinates show the control in a 200 by 150 form, fit the drawing in it and
 * pump messages before reading pixels or transforms.
 */
using System.Collections.Generic;
using System.Drawing;
using Rectangle = Welnevan.Math.Geometry.Rectangle;
using System.Linq;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using GdiDrawingControl;
using GdiDrawingControl.CadDrawing;
using GdiDrawingControl.CadDrawing.Commands;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.GdiDrawingControlTests
{
    public class GdiDrawingControlTests
    {
        /// <summary>
        /// A line from (0,0) to (40,0), a circle of radius 10 around (20,20) and the text "Facade"
        /// at (5,35); only the text element is also given the device.
        /// </summary>
        private static VisualDrawingDatabase DrawingWithLineCircleAndText(BitmapDrawingDevice device)
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var layer = drawing.ActualLayer;
            VisualGraphicsResource rsc = drawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black), new VisualBrush(Vect4.White), new VisualFont("Arial", 10, false, false, false));
            drawing.AddElement(drawing.Factory.GetVisualLine(layer, 0, null, Matrix3x3.Identity, rsc, new Vect2(0, 0), new Vect2(40, 0)));
            drawing.AddElement(drawing.Factory.GetVisualCircle(layer, 0, null, Matrix3x3.Identity, rsc, new Vect2(20, 20), 10));
            drawing.AddElement(drawing.Factory.GetVisualText(layer, 0, null, Matrix3x3.Identity, rsc, "Facade", new Vect2(5, 35), 1, device));
            return drawing;
        }

        /// <summary>
        /// The same pen, brush and font combination as the drawing above, asked of the cache each
        /// time.
        /// </summary>
        private static VisualGraphicsResource BlackPen(VisualDrawingDatabase drawing) =>
            drawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black), new VisualBrush(Vect4.White), new VisualFont("Arial", 10, false, false, false));

        [Fact]
        public void SvgExportWritesTheLineTheCircleAndTheText()
        {
            // A 100 by 100 pixel bitmap device showing the 50 by 50 region from the origin.
            var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(0, 0), new Vect2(50, 50)));
            string svg = new SvgExport().RenderSvg(DrawingWithLineCircleAndText(device), device.TransformToDevice);

            // XDocument.Parse throws on malformed XML, so parsing alone checks that the output is
            // well formed.
            XDocument doc = XDocument.Parse(svg);
            Assert.Equal("svg", doc.Root.Name.LocalName);
            var names = doc.Descendants().Select(e => e.Name.LocalName).ToList();
            Assert.Contains("line", names);
            // The circle is expected as an SVG ellipse element.
            Assert.Contains("ellipse", names);
            Assert.Contains(doc.Descendants().Where(e => e.Name.LocalName == "text"), e => e.Value == "Facade");
        }

        [Fact]
        public void SaveImageWritesThePngOfTheDrawnCanvas()
        {
            var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(0, 0), new Vect2(50, 50)));
            using (var form = new Form { ClientSize = new Size(200, 150) })
            using (var canvas = new GdiUserControl(DrawingWithLineCircleAndText(device)) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(canvas);
                form.Show();
                canvas.FitInWindow();
                // DoEvents processes the pending layout and paint messages, so the canvas has been
                // drawn before it is saved.
                Application.DoEvents();

                var png = new MemoryStream();
                canvas.SaveImage(png, ImageFormat.Png);
                // Rewinds the stream so that Bitmap reads the PNG from its first byte.
                png.Position = 0;
                using (var image = new Bitmap(png))
                {
                    Assert.Equal(canvas.Size, image.Size);
                    Assert.Equal(ImageFormat.Png.Guid, image.RawFormat.Guid);
                    // The middle of the line, drawn through the gdi32 calls of the screen device.
                    Vect2 onLine = canvas.Device.TransformToDevice.HomogeneTransform(new Vect2(20, 0));
                    // Looks at the pixel under the line's middle and at the ones just above and
                    // below it, allowing one pixel of rounding; a brightness below 0.5 counts as
                    // drawn.
                    Assert.Contains(Enumerable.Range((int)onLine.y - 1, 3), y => image.GetPixel((int)onLine.x, y).GetBrightness() < 0.5f);
                }
            }
        }

        [Fact]
        public void APositioningDialogKeepsTheGivenPointWhenNothingIsTyped()
        {
            // Nothing is typed, so Point must return the constructor's point exactly.
            using (var dlg = new SimplePositioningDialog(new Vect2(1.234, 5.678)))
            {
                Assert.Equal(1.234, dlg.Point.x);
                Assert.Equal(5.678, dlg.Point.y);
            }
        }

        [Fact]
        public void AMirrorCopyMadeHorizontalIsMirroredOnceAboutTheHorizontalAxis()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            VisualLine line = drawing.Factory.GetVisualLine(drawing.ActualLayer, 0, null, Matrix3x3.Identity, BlackPen(drawing), new Vect2(1, 2), new Vect2(3, 5));
            drawing.AddElement(line);

            // The axis runs through (0,0) and (1,1), and the last argument asks for copies, which
            // are read back from CopiedElements.
            var mirror = new MirrorElementsCommand(new List<VisualDrawingElement> { line }, new Vect2(0, 0), new Vect2(1, 1), drawing, true);
            // The horizontal axis through the origin maps (x,y) to (x,-y), so (1,2) becomes (1,-2)
            // and (3,5) becomes (3,-5); mirroring twice would give the original back.
            mirror.MakeAxisHorizontal();
            mirror.Execute();

            var copy = Assert.IsAssignableFrom<VisualLine>(Assert.Single(mirror.CopiedElements));
            // Compares to six decimal places, leaving room for floating-point error in the
            // transform.
            Assert.Equal(1, copy.GetStartVertex().x, 6);
            Assert.Equal(-2, copy.GetStartVertex().y, 6);
            Assert.Equal(3, copy.GetEndVertex().x, 6);
            Assert.Equal(-5, copy.GetEndVertex().y, 6);
        }

        [Fact]
        public void AnArcDrawnBeforeAnyResourceIsSelectedUsesTheBlackPen()
        {
            using (var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(0, 0), new Vect2(50, 50))))
            {
                // An arc of radius 20 around (50,50), from angle 0 to π, starts at (70,50), which
                // is the pixel column checked below in rows 48 to 52.
                Matrix3x3 atCenter = Matrix3x3.CreateTranslation(50, 50);
                device.DrawArc(20, 20, 0, System.Math.PI, ref atCenter);
                // A dark pixel there shows that a pen was used even though none was selected.
                Assert.Contains(Enumerable.Range(48, 5), y => device.Bitmap.GetPixel(70, y).GetBrightness() < 0.5f);
            }
        }

        [Fact]
        public void ALineScaledUnevenlyIsPickedByARectangleAcrossIt()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            // (0,0)-(40,40) squeezed to a hundredth in y: the line runs from (0,0) to (40,0.4).
            VisualLine line = drawing.Factory.GetVisualLine(drawing.ActualLayer, 0, null, Matrix3x3.CreateScale(1, 0.01), BlackPen(drawing), new Vect2(0, 0), new Vect2(40, 40));
            drawing.AddElement(line);
            using (var form = new Form { ClientSize = new Size(200, 150) })
            using (var canvas = new GdiUserControl(drawing) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(canvas);
                form.Show();
                canvas.FitInWindow();
                Application.DoEvents();

                // (20, 0.2) is the middle of the squeezed line; the 6 by 6 pixel rectangle around
                // its device position crosses it.
                Vect2 middle = canvas.Device.TransformToDevice.HomogeneTransform(new Vect2(20, 0.2));
                var across = new Rectangle(middle.x - 3, middle.y - 3, 6, 6);
                // Picking must apply the element's transform: without it, the line's middle would
                // lie at (20,20), far outside this rectangle.
                Assert.Contains(drawing.PickVisible(across, false, canvas.Device), hit => hit.Top == line);
            }
        }

        [Fact]
        public void TheHorizontalScrollRangeFollowsADrawingThatOnlyGrowsWider()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            using (var form = new Form { ClientSize = new Size(200, 150) })
            using (var canvas = new GdiUserControl(drawing) { Dock = DockStyle.Fill, ScrollBarsEnabled = true })
            {
                form.Controls.Add(canvas);
                form.Show();
                // The lines are added only after the form is shown, so the scroll range must
                // follow the drawing's changes rather than its state at start.
                Application.DoEvents();
                // Two lines along the x axis: the drawing grows from 40 to 100 wide and stays 0 high.
                drawing.AddElement(drawing.Factory.GetVisualLine(drawing.ActualLayer, 0, null, Matrix3x3.Identity, BlackPen(drawing), new Vect2(0, 0), new Vect2(40, 0)));
                drawing.AddElement(drawing.Factory.GetVisualLine(drawing.ActualLayer, 0, null, Matrix3x3.Identity, BlackPen(drawing), new Vect2(0, 0), new Vect2(100, 0)));

                // Only the horizontal bar is checked, because the drawing has no height to scroll.
                Assert.Equal(200, canvas.Controls.OfType<HScrollBar>().Single().Maximum);
            }
        }
    }
}
