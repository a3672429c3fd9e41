using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GdiDrawingControl;
using PrintControl;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.PrintControl044
{
    public class PrintDrawingExportTests
    {
        /// <summary>
        /// What 008's drawing export writes of a drawing: lines, a circle, an arc, a polycurve of a
        /// line and an arc and a filled shape on one layer, a text on a second.
        /// </summary>
        internal static string ExportedDrawing()
        {
            var device = new BitmapDrawingDevice(400, 300, new AABB2(new Vect2(0, 0), new Vect2(4000, 3000)));
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            VisualDrawingFactory f = drawing.Factory;
            Guid contour = drawing.ActualLayer, labels = Guid.NewGuid();
            VisualGraphicsResource pen = f.GetCachedVisualResource(new VisualPen(Vect4.Black), new VisualBrush(Vect4.Black), new VisualFont("Arial", 10, false, false, false));
            drawing.AddElement(f.GetVisualLine(contour, 0, null, Matrix3x3.Identity, pen, new Vect2(0, 0), new Vect2(3000, 0)));
            drawing.AddElement(f.GetVisualLine(contour, 0, null, Matrix3x3.Identity, pen, new Vect2(3000, 0), new Vect2(3000, 2000)));
            drawing.AddElement(f.GetVisualCircle(contour, 0, null, Matrix3x3.Identity, pen, new Vect2(1000, 1000), 300));
            drawing.AddElement(f.GetVisualEllipticalArc(contour, 0, null, Matrix3x3.Identity, pen, new Vect2(2000, 1000), 400, 400, 0, 90));
            VisualPolyCurve polyCurve = f.GetVisualPolyCurve(Guid.NewGuid(), contour, 0, null, Matrix3x3.Identity, pen);
            polyCurve.AddEndingCurve(f.GetVisualLine(contour, 0, polyCurve, Matrix3x3.Identity, pen, new Vect2(0, 2500), new Vect2(1000, 2500)));
            polyCurve.AddEndingCurve(f.GetVisualSimpleArc(contour, 0, polyCurve, Matrix3x3.Identity, pen, new Vect2(1000, 2500), new Vect2(2000, 2500), 300));
            drawing.AddElement(polyCurve);
            AddTriangle(drawing, pen, new Vect2(3500, 0), new Vect2(4000, 0), new Vect2(4000, 500));
            drawing.AddElement(f.GetVisualText(labels, 0, null, Matrix3x3.Identity, pen, "Facade", new Vect2(500, 1500), 1, device));
            return new SvgExport().RenderSvg(drawing, device.TransformToDevice);
        }

        /// <summary>A filled shape of three corners on the drawing's actual layer.</summary>
        private static void AddTriangle(VisualDrawingDatabase drawing, VisualGraphicsResource pen, Vect2 a, Vect2 b, Vect2 c)
        {
            VisualDrawingFactory f = drawing.Factory;
            VisualShape shape = f.GetVisualShape(drawing.ActualLayer, 0, null, Matrix3x3.Identity, pen);
            shape.SetMainContour(new List<VisualCurve>
            {
                f.GetVisualLine(drawing.ActualLayer, 0, shape, Matrix3x3.Identity, pen, a, b),
                f.GetVisualLine(drawing.ActualLayer, 0, shape, Matrix3x3.Identity, pen, b, c),
                f.GetVisualLine(drawing.ActualLayer, 0, shape, Matrix3x3.Identity, pen, c, a),
            });
            drawing.AddElement(shape);
        }

        private static object Get(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            PropertyInfo property = type.GetProperty(name, flags);
            return property != null ? property.GetValue(target is Type ? null : target) : type.GetField(name, flags).GetValue(target is Type ? null : target);
        }

        /// <summary>
        /// Opens the print preview on the SVG file, hands back the elements it shows on its drawing
        /// layer, and goes on with Next.
        /// </summary>
        private static List<VisualDrawingElement> Preview(string svgText, out PrinterSpooler spooler)
        {
            string dir = Path.Combine(Path.GetTempPath(), "printexport" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string svg = Path.Combine(dir, "drawing.svg");
            string loc = Path.Combine(dir, "loc.xml");
            File.WriteAllText(svg, svgText);
            File.WriteAllText(loc, "<Localization><data name=\"NextEnabled\" value=\"true\"/></Localization>");

            List<VisualDrawingElement> drawn = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MessageBoxForm");
                if (box != null) { timer.Stop(); box.Close(); return; }
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "MainForm" && x.Visible);
                if (form == null) return;
                timer.Stop();
                object framework = Get(form.GetType(), "Framework");
                Type layers = typeof(PrinterSpooler).Assembly.GetType("PrintControl.Layer2D");
                object id = framework.GetType().GetMethod("Get2DLayer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(framework, new[] { Enum.Parse(layers, "Drawing") });
                drawn = ((VisualDrawingDatabase)Get(framework, "Database2D")).GetElementsFromLayer((Guid)id);
                ((Button)Get(form, "btnNext")).PerformClick();
            };
            timer.Start();

            spooler = new PrinterSpooler(loc, svg);
            Directory.Delete(dir, true);
            return drawn;
        }

        [Fact]
        public void ThePrintPreviewShowsTheDrawingTheProgramExported()
        {
            List<VisualDrawingElement> drawn = Preview(ExportedDrawing(), out PrinterSpooler spooler);

            Assert.True(spooler.Next);
            Assert.NotNull(Get(typeof(PrinterSpooler).Assembly.GetType("PrintControl.MainForm"), "mSvgManager"));
            // Every shape of the SVG but its background: the two lines, the circle (its fill and its
            // outline), the arc, the polycurve (its line and its arc), the shape (its fill and its
            // outline) and the text.
            Assert.Equal(10, drawn.Count);
        }

        [Fact]
        public void ThePrintPreviewShowsTheDrawingUpright()
        {
            // 008's SVG of a triangle pointing up, "TOP" above it and "BOTTOM" below.
            var device = new BitmapDrawingDevice(200, 400, new AABB2(new Vect2(0, -1000), new Vect2(2000, 3000)));
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            VisualDrawingFactory f = drawing.Factory;
            Guid layer = drawing.ActualLayer;
            VisualGraphicsResource pen = f.GetCachedVisualResource(new VisualPen(Vect4.Black), new VisualBrush(Vect4.Black), new VisualFont("Arial", 10, false, false, false));
            AddTriangle(drawing, pen, new Vect2(0, 0), new Vect2(2000, 0), new Vect2(1000, 2000));
            drawing.AddElement(f.GetVisualText(layer, 0, null, Matrix3x3.Identity, pen, "TOP", new Vect2(1000, 2500), 1, device));
            drawing.AddElement(f.GetVisualText(layer, 0, null, Matrix3x3.Identity, pen, "BOTTOM", new Vect2(1000, -500), 1, device));

            List<VisualDrawingElement> drawn = Preview(new SvgExport().RenderSvg(drawing, device.TransformToDevice), out _);

            // In the preview's world: the triangle, its base at its bottom, between BOTTOM and TOP.
            VisualSymbol outline = drawn.OfType<VisualSymbol>().First(e => e.Collection.OfType<VisualLine>().Any());
            AABB2 box = outline.BoundingBox, baseLine = outline.Collection.OfType<VisualLine>().Single(l => l.BoundingBox.Height < 1E-9).BoundingBox;
            Func<string, double> y = text => drawn.OfType<VisualSymbol>().Single(e => e.Collection.OfType<VisualText>().Any(t => t.Text.Trim() == text)).BoundingBox.Center.y;
            Assert.Equal(box.Min.y, baseLine.Min.y, 9);
            Assert.True(y("BOTTOM") < box.Min.y && box.Max.y < y("TOP"), $"BOTTOM {y("BOTTOM")}, triangle {box}, TOP {y("TOP")}");
        }

        [Fact]
        public void ThePrintPreviewDrawsSvgArcsOnTheirSide()
        {
            // A small and a large arc from the left to the right end of a chord of 10, radius 10,
            // sweep flag 1: clockwise on the SVG's downward y, so in the preview both rise over
            // the chord, the small one 1.34 high and 10 wide, the large one 18.66 high and 20 wide.
            string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"100\" height=\"100\">"
                + "<path d=\"M 0 50 A 10 10 0 0 1 10 50 Z\" stroke=\"black\" fill=\"none\"/>"
                + "<path d=\"M 40 50 A 10 10 0 1 1 50 50 Z\" stroke=\"black\" fill=\"none\"/></svg>";
            List<VisualDrawingElement> drawn = Preview(svg, out _);

            var paths = drawn.OfType<VisualSymbol>().Where(e => e.Collection.OfType<VisualEllipticalArc>().Any()).OrderBy(e => e.BoundingBox.Min.x).ToList();
            Assert.Equal(2, paths.Count);
            for (int i = 0; i < 2; i++)
            {
                AABB2 chord = paths[i].Collection.OfType<VisualLine>().Single().BoundingBox, arc = paths[i].Collection.OfType<VisualEllipticalArc>().Single().BoundingBox;
                Assert.Equal(chord.Min.y, arc.Min.y, 6);
                Assert.Equal(new[] { 0.134, 1.866 }[i], arc.Height / chord.Width, 2);
                Assert.Equal(new[] { 1.0, 2.0 }[i], arc.Width / chord.Width, 2);
            }
        }
    }
}
