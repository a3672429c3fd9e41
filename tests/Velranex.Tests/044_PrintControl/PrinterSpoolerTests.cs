/*
 * Tests the print spooler on SVG files written to a temporary folder. Constructing a
 * PrinterSpooler opens its preview window and returns once Next is clicked. A Windows Forms timer
 * polls the open forms, acts on the visible preview, clicks Next and closes any message box it
 * finds. The preview's layers, controls and saved settings are read through reflection on private
 * members of the print assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrintControl;
using Velranex.Tests.RenviRenApp;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.PrintControl044
{
    public class PrinterSpoolerTests
    {
        /// <summary>
        /// Reads a static member when target is a Type and an instance member otherwise, trying a
        /// property before a field.
        /// </summary>
        private static object Get(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            PropertyInfo property = type.GetProperty(name, flags);
            if (property != null)
                return property.GetValue(target is Type ? null : target);
            return type.GetField(name, flags).GetValue(target is Type ? null : target);
        }

        /// <summary>
        /// Counts the elements on the layer named by a Layer2D value; Get2DLayer gives the layer id
        /// and GetElementsFromLayer the list, both called by reflection.
        /// </summary>
        private static int CountOnLayer(object framework, string layer)
        {
            object database = Get(framework, "Database2D");
            Type layers = typeof(PrinterSpooler).Assembly.GetType("PrintControl.Layer2D");
            object id = framework.GetType().GetMethod("Get2DLayer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(framework, new[] { Enum.Parse(layers, layer) });
            return ((ICollection)database.GetType().GetMethod("GetElementsFromLayer").Invoke(database, new[] { id })).Count;
        }

        [Fact]
        public void LoadsTheSvgAndLaysItOutOverTheChosenPageGrid()
        {
            string dir = Path.Combine(Path.GetTempPath(), "printspooler" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string svg = Path.Combine(dir, "drawing.svg");
            string loc = Path.Combine(dir, "loc.xml");
            // A line, a polygon and a SYMBOL_1 group holding a circle.
            File.WriteAllText(svg, "<svg xmlns=\"http://www.w3.org/2000/svg\">" +
                "<line x1=\"0\" y1=\"0\" x2=\"3000\" y2=\"0\" stroke=\"black\" stroke-width=\"1\"/>" +
                "<polygon points=\"0,0,3000,0,3000,2000,0,2000\" fill=\"none\" stroke=\"black\" stroke-width=\"1\"/>" +
                "<g id=\"SYMBOL_1\"><circle cx=\"100\" cy=\"100\" r=\"50\" fill=\"none\" stroke=\"black\" stroke-width=\"1\"/></g></svg>");
            File.WriteAllText(loc, "<Localization><data name=\"NextEnabled\" value=\"true\"/></Localization>");

            // -1 marks a count the tick never reached.
            int drawing = -1, grid = -1, gridAfter = -1;
            bool refused = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // With no valid printer the spooler shows the exception's message box instead.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                // refused lets the first assert explain why nothing was counted.
                if (box != null) { refused = true; timer.Stop(); box.Close(); return; }
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MainForm" && f.Visible);
                if (form == null) return;
                timer.Stop();
                object framework = Get(form.GetType(), "Framework");
                drawing = CountOnLayer(framework, "Drawing");
                // The grid is counted before and after the rows and columns change.
                grid = CountOnLayer(framework, "Grid");
                ((NumericUpDown)Get(form, "numUDRow")).Value = 2;
                ((NumericUpDown)Get(form, "numUDColumn")).Value = 3;
                // 2 rows by 3 columns must give 6 grid elements.
                gridAfter = CountOnLayer(framework, "Grid");
                ((Button)Get(form, "btnNext")).PerformClick();
            };
            timer.Start();

            // Blocks until Next closes the preview.
            PrinterSpooler spooler = new PrinterSpooler(loc, svg);

            Assert.False(refused, "the printer was refused: the tests need a printer queue (.ci/run sets one up)");
            Assert.Equal(string.Empty, spooler.ErrorMessage);
            Assert.True(spooler.Next);
            // The line, the polygon and the symbol's circle.
            Assert.Equal(3, drawing);
            Assert.True(grid >= 1);
            Assert.Equal(6, gridAfter);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Opens the print preview on the SVG, hands the shown form and its framework to the
        /// action, then goes on with Next; a message box or an exception dialog is closed and counted.
        /// </summary>
        private static PrinterSpooler Preview(string svgText, Action<Form, object> shown, out int dialogs)
        {
            string dir = Path.Combine(Path.GetTempPath(), "printspooler" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string svg = Path.Combine(dir, "drawing.svg");
            string loc = Path.Combine(dir, "loc.xml");
            File.WriteAllText(svg, svgText);
            File.WriteAllText(loc, "<Localization><data name=\"NextEnabled\" value=\"true\"/></Localization>");

            // closed counts dialogs; done limits the action to one run, because the timer keeps
            // polling so that dialogs raised later are closed too.
            int closed = 0;
            bool done = false;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "ThreadExceptionDialog");
                // Each tick closes at most one dialog and returns, so the preview is handled on a
                // later tick.
                if (box != null) { closed++; box.Close(); return; }
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MainForm" && f.Visible);
                if (form == null || done) return;
                done = true;
                shown(form, Get(form.GetType(), "Framework"));
                ((Button)Get(form, "btnNext")).PerformClick();
            };
            timer.Start();

            PrinterSpooler spooler;
            // The finally stops the timer even when the constructor throws, so it does not go on
            // ticking into later tests.
            try { spooler = new PrinterSpooler(loc, svg); }
            finally { timer.Stop(); }
            dialogs = closed;
            Directory.Delete(dir, true);
            return spooler;
        }

        [Fact]
        public void ASymbolGroupWithoutShapesStillOpensItsFile()
        {
            int drawing = -1;
            object symbol = null;
            // The group has no child shapes, so only the line reaches the drawing layer.
            PrinterSpooler spooler = Preview("<svg xmlns=\"http://www.w3.org/2000/svg\">" +
                "<line x1=\"0\" y1=\"0\" x2=\"3000\" y2=\"2000\" stroke=\"black\" stroke-width=\"1\"/>" +
                "<g id=\"SYMBOL_EMPTY\"></g></svg>",
                (form, framework) =>
                {
                    drawing = CountOnLayer(framework, "Drawing");
                    object svg = Get(Get(form.GetType(), "mSvgManager"), "Svg");
                    // GetSvgElement looks the group up by id in the SVG held by the static
                    // mSvgManager.
                    symbol = svg.GetType().GetMethod("GetSvgElement").Invoke(svg, new object[] { "SYMBOL_EMPTY" });
                }, out int dialogs);

            Assert.Equal(0, dialogs);
            Assert.True(spooler.Next);
            // This file and its one line, not what an earlier preview showed.
            Assert.NotNull(symbol);
            Assert.Equal(1, drawing);
        }

        [Fact]
        public void ADrawingScaleWithDecimalsIsSavedWhenThePreviewCloses()
        {
            PrinterSpooler spooler = Preview("<svg xmlns=\"http://www.w3.org/2000/svg\">" +
                "<line x1=\"0\" y1=\"0\" x2=\"3000\" y2=\"2000\" stroke=\"black\" stroke-width=\"1\"/></svg>",
                (form, framework) =>
                {
                    // What the box holds once the user has typed 41.6 and left it.
                    object scale = Get(form, "dltbDrawingScale");
                    scale.GetType().GetProperty("DoubleValue").SetValue(scale, 41.6);
                }, out int dialogs);

            Assert.Equal(0, dialogs);
            Assert.True(spooler.Next);
            object settings = Get(typeof(PrinterSpooler).Assembly.GetType("PrintControl.Properties.Settings"), "Default");
            // Assert.Equal on object passes only for a boxed int 42, so the 41.6 in the box is
            // saved as the whole number 42.
            Assert.Equal(42, Get(settings, "DrawingScale"));
        }

        [Fact]
        public void ThePreviewDrawsEachLineInTheColourOfTheSvg()
        {
            List<Vect4> colours = null;
            Preview("<svg xmlns=\"http://www.w3.org/2000/svg\">" +
                "<line x1=\"0\" y1=\"0\" x2=\"3000\" y2=\"2000\" stroke=\"black\" stroke-width=\"1\"/>" +
                "<line x1=\"0\" y1=\"2000\" x2=\"3000\" y2=\"0\" stroke=\"rgb(0,0,255)\" stroke-width=\"1\"/></svg>",
                (form, framework) =>
                {
                    object database = Get(framework, "Database2D");
                    Type layers = typeof(PrinterSpooler).Assembly.GetType("PrintControl.Layer2D");
                    object id = framework.GetType().GetMethod("Get2DLayer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(framework, new[] { Enum.Parse(layers, "Drawing") });
                    // The pen colour of each element on the drawing layer.
                    colours = ((VisualDrawingDatabase)database).GetElementsFromLayer((Guid)id).Select(e => e.GraphicsResource.VBasicPen.Color).ToList();
                }, out _);

            // Black and blue, each channel from 0 to 1.
            Assert.Equal(2, colours.Count);
            // rgb(0,0,255) becomes (0, 0, 1, 1): 255 scales to 1, and w is 1 for both colours.
            Assert.Contains(colours, c => c.x == 0 && c.y == 0 && c.z == 0 && c.w == 1);
            Assert.Contains(colours, c => c.x == 0 && c.y == 0 && c.z == 1 && c.w == 1);
        }

        [Fact]
        public void AFileThatIsNoSvgOnlyShowsItsMessage()
        {
            string file = Path.GetTempFileName();
            // The same file serves as both the localization file and the drawing.
            File.WriteAllText(file, "no svg");

            // messages holds what the spooler showed, and the dialog callback fails the test if a
            // form opens.
            List<string> messages = UserDialogs.Answer(() => new PrinterSpooler(file, file),
                dialog: form => Assert.Fail("the preview opened"));

            File.Delete(file);
            Assert.Equal(new[] { "The file is not a valid Svg!" }, messages);
        }
    }
}
