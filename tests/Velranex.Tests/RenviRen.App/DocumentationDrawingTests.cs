/*
 * Checks documentation output. The exported PDF's drawing page must show the placed block's views,
 * and a dimension built from right to left must keep its ends, with its arrows placed according to
 * its length. The export runs inside ShownRenviRen.WithLogoBesideRunner and reaches the
 * Documentation phase through a SequentialTransitCommand. Each instance makes its own temporary
 * folder and deletes it, with its contents, after the base class is disposed.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using RenviRen.App;
using RenviRen.Common.DrawingElements;
using RenviRen.Common.Documentation;
using Velranex.Tests.ParametricBlocksTests;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class DocumentationDrawingTests : BlockModelTests, IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps the folders of separate instances and runs apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renviren-" + Guid.NewGuid().ToString("N"));

        public DocumentationDrawingTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// The class declares IDisposable again, so the interface maps to this method. The base
        /// cleanup runs first, then the folder and the PDF are removed.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void TheDrawingPageOfThePdfShowsTheStructuresViews()
        {
            ShownRenviRen.WithLogoBesideRunner(ExportTheDrawingPage);
        }

        private void ExportTheDrawingPage()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.App.CommandStack.Execute(new SequentialTransitCommand(phases.Documentation, false));
                string pdf = Path.Combine(_dir, "facade.pdf");
                // The panel opens the written PDF with the desktop's viewer; there is none here, so
                // its message box is closed.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                        form.Close();
                };
                closer.Start();
                shown.App.DocumentationPanel.Export(pdf);
                closer.Stop();

                // The drawing page is one RGB image; the block's four views lie in its upper part,
                // above the header.
                var page = PdfReader.Open(pdf, PdfDocumentOpenMode.Import).Pages[0];
                // Single() expects exactly one XObject on the page; a second image would throw
                // here.
                var xobjects = page.Resources.Elements.GetDictionary("/XObject");
                var image = (PdfDictionary)xobjects.Elements.GetReference(xobjects.Elements.Keys.Single()).Value;
                int width = image.Elements.GetInteger("/Width"), height = image.Elements.GetInteger("/Height");
                // UnfilteredValue holds the decoded pixels at three bytes each, so (y * width + x)
                // * 3 indexes a pixel's red byte.
                byte[] rgb = image.Stream.UnfilteredValue;
                int drawn = 0;
                // Scans the top two fifths of the image, 10 pixels in from the edges, counting
                // pixels whose red byte is below 250, that is, not near white. At least 100 such
                // pixels must be found.
                for (int y = 10; y < height * 2 / 5; y++)
                    for (int x = 10; x < width - 10; x++)
                        if (rgb[(y * width + x) * 3] < 250)
                            drawn++;
                Assert.InRange(drawn, 100, int.MaxValue);
            }
        }

        [Fact]
        public void ADimensionDrawnRightToLeftKeepsItsPointsAndItsShortArrowsPointAtThem()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            // The 100 by 100 pixel device maps the square from -500 to 500, so one pixel covers 10
            // drawing units.
            var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-500, -500), new Vect2(500, 500)));
            var rsc = DrawingResourceLibrary.DocumentationDimensionResource(drawing);

            // Long enough for the arrows to sit inside: the points come back as given.
            var start = new Vect2(1000, 0);
            var end = new Vect2(0, 0);
            var dimension = new DrawingDimension(drawing.ActualLayer, 0, null, Matrix3x3.Identity, rsc, start, end,
                start, end, VisualDimension.EndingTypes.Arrow, device, drawing.Factory, 1, 1);
            Assert.Equal(start, dimension.Start);
            Assert.Equal(end, dimension.End);

            // 150 long, so each 100 long arrow is turned outside and points at the other end:
            // from 150 to 250 and from -100 to 0.
            start = new Vect2(150, 0);
            dimension = new DrawingDimension(drawing.ActualLayer, 0, null, Matrix3x3.Identity, rsc, start, end,
                start, end, VisualDimension.EndingTypes.Arrow, device, drawing.Factory, 1, 1);
            // Each arrow shape's outline is reduced to one bounding box, and the boxes are sorted
            // by their left edge so the arrow ending at 0 comes first.
            var arrows = dimension.Collection.OfType<VisualShape>().Select(s => AABB2.Union(s.GetMainContourInWorld().Select(c => c.BoundingBox).ToList())).OrderBy(b => b.Min.x).ToList();
            Assert.Equal(2, arrows.Count);
            Assert.Equal(-100, arrows[0].Min.x, 6);
            Assert.Equal(0, arrows[0].Max.x, 6);
            Assert.Equal(150, arrows[1].Min.x, 6);
            Assert.Equal(250, arrows[1].Max.x, 6);
        }
    }
}
