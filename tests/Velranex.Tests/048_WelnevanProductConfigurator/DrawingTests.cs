/*
 * Drives the drawing script interface as a product drawing script does and checks what ends up in
 * the drawing database and in its SVG. Each script first names its drawing and layer and then adds
 * lines, circles and dimensions. The builder's root group is then rendered through an
 * ElementConverter into a GdiResourceCache, and the assertions read its Drawing. The constructor
 * draws one shared scene into _gdi for the first two tests, and PdfReportTests reuses that scene.
 * The remaining tests render their own scenes through Render.
 */
using System.IO;
using System.Linq;
using IronRuby.Builtins;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator;
using Welnevan.ProductConfigurator.Drawing;
using Welnevan.ProductConfigurator.Reporting;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorDrawingTests
{
    public class DrawingTests
    {
        /// <summary>
        /// What a product's drawing functionality hands the drawing script: a builder per drawing
        /// name.
        /// </summary>
        private class Drawings : IDrawingFunctionality
        {
            public readonly DrawingBuilder Front = new DrawingBuilder("front");
            public ProductLibrary Library => null;
            public DrawingBuilder GetDrawingBuilder(string name) => Front;
            public void AddReportUrl(string id, string url) { }
        }

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own builder and
        /// scene.
        /// </summary>
        private readonly Drawings _drawings = new Drawings();
        /// <summary>The drawing of the script's line, circle and dimension.</summary>
        internal readonly GdiResourceCache _gdi = new GdiResourceCache();

        public DrawingTests()
        {
            var script = new DrawingScriptInterface(_drawings, null);
            // The drawing and layer are chosen before any element is added, as in every script
            // here.
            script.Setdrawing("front");
            script.Setlayer("contour");
            script.line2(0, 0, 100, 0);
            script.circle2(50, 50, 25);
            // The dimension runs from (0, 0) to (100, 0); the tests below check its end point and
            // its label 100.
            script.dimension2(0, 0, 100, 0, 20);
            // Rendering happens once, here; the facts only read the result.
            _drawings.Front.RootGroup.Render(_gdi.Drawing, new ElementConverter(_gdi, null));
        }

        [Fact]
        public void ScriptCallsBecomeVisualDrawingElements()
        {
            var elements = _gdi.Drawing.Elements;
            var line = elements.OfType<VisualLine>().Single();
            Assert.Equal(new Vect2(0, 0), line.StartVertex);
            Assert.Equal(new Vect2(100, 0), line.EndVertex);
            var circle = elements.OfType<VisualEllipticalArc>().Single();
            Assert.Equal(new Vect2(50, 50), circle.Center);
            Assert.Equal(25, circle.XRadius);
            var dimension = elements.OfType<VisualDimension>().Single();
            // Only the dimension's end point is checked.
            Assert.Equal(new Vect2(100, 0), dimension.End);
        }

        [Fact]
        public void TheSvgOfTheDrawingHoldsItsElements()
        {
            var file = new SvgRenderer(_gdi).RenderSvg();
            var svg = File.ReadAllText(file);
            // RenderSvg returns the path of a file it wrote, so the test deletes that file after
            // reading it.
            File.Delete(file);

            // The drawn line from x 0 to 100 and the dimension's length label.
            Assert.Matches("<line x1=\"0\" y1=\"[-0-9.]+\" x2=\"100\"", svg);
            // The dimension's label is its measured length, 100.
            Assert.Matches(">100\\s*</text>", svg);
        }

        /// <summary>The drawing: two lines, a circle of radius 150 and a dimension.</summary>
        [Fact]
        public void TheSvgOfAProductDrawingHoldsItsCircle()
        {
            var drawings = new Drawings();
            var gdi = new GdiResourceCache();
            var script = new DrawingScriptInterface(drawings, null);
            script.Setdrawing("front");
            script.Setlayer("contour");
            script.line2(0, 0, 400, 0);
            script.line2(0, 0, 0, 400);
            script.circle2(200, 200, 150);
            script.dimension2(0, 0, 400, 0, 20);
            drawings.Front.RootGroup.Render(gdi.Drawing, new ElementConverter(gdi, null));

            var file = new SvgRenderer(gdi).RenderSvg();
            var svg = File.ReadAllText(file);
            File.Delete(file);
            // The circle about (200, 200), its points at the right, top, left and bottom in turn.
            Assert.Matches("<polyline points=\"350,200 .* 200[.0-9]*,50 .* 50,199[.0-9]* .* 199[.0-9]*,350 ", svg);
        }

        /// <summary>The script's drawing on the contour layer, rendered into a new drawing database.</summary>
        private static GdiResourceCache Render(Drawings drawings, System.Action<DrawingScriptInterface> draw)
        {
            var gdi = new GdiResourceCache();
            var script = new DrawingScriptInterface(drawings, null);
            script.Setdrawing("front");
            script.Setlayer("contour");
            // The caller's drawing runs after the drawing and layer are chosen and before
            // rendering, so everything it adds is in the returned cache.
            draw(script);
            drawings.Front.RootGroup.Render(gdi.Drawing, new ElementConverter(gdi, null));
            return gdi;
        }

        [Fact]
        public void ACircleAboutAPointArrayIsDrawnAboutThatPoint()
        {
            // The centre is given as one Ruby array instead of two numbers, and must give the same
            // circle as circle2(50, 50, 25).
            var gdi = Render(new Drawings(), script => script.circle2(new RubyArray { 50, 50 }, 25));

            var circle = gdi.Drawing.Elements.OfType<VisualEllipticalArc>().Single();
            Assert.Equal(new Vect2(50, 50), circle.Center);
            Assert.Equal(25, circle.XRadius);
        }

        [Fact]
        public void AnOpenPolylineIsDrawnOverTheElementsDrawnBeforeIt()
        {
            var drawings = new Drawings();
            var gdi = Render(drawings, script =>
            {
                script.line2(0, 0, 100, 0);
                // An open polyline, as pline2 hands an open path on.
                drawings.Front.Pline(new[] { new[] { new Vect2F(0, 0), new Vect2F(100, 0), new Vect2F(100, 100) } }, false);
            });

            // The first line is taken; the polyline was added after it, so its drawing priority
            // must be higher.
            var line = gdi.Drawing.Elements.OfType<VisualLine>().First();
            var polyline = gdi.Drawing.Elements.OfType<VisualPolyCurve>().Single();
            Assert.True(polyline.DrawingPriority > line.DrawingPriority);
        }

        /// <summary>
        /// Two drawings in the same style: each draws with resources held by its own database.
        /// </summary>
        [Fact]
        public void EachDrawingDrawsWithTheResourcesOfItsOwnDatabase()
        {
            // Each pass builds a new builder and a new cache, so a graphics resource carried over
            // from the first database would fail the check on the second pass.
            for (int i = 0; i < 2; i++)
            {
                var drawings = new Drawings();
                // Both passes set the same contour colour, so both drawings ask for the same
                // style.
                drawings.Front.SetContourColor(new Vect3(0, 0, 0));
                var gdi = Render(drawings, script => script.line2(0, 0, 100, 0));

                var line = gdi.Drawing.Elements.OfType<VisualLine>().Single();
                Assert.True(gdi.Drawing.ContainsResource(line.GraphicsResource.Id));
            }
        }
    }
}
