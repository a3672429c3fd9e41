using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuateRex;

namespace QuateRexExample
{
    /// <summary>
    /// Does Revit's part for the add-in: creates the application objects, starts the add-in (its OnStartup builds
    /// the DRAVATRO ribbon panel), opens a document with a curtain wall of 3 x 2 panels, selects the wall, runs the
    /// command of the panel's export button, and fills and confirms its dialog as a user would. The exchange model
    /// lands in Export/EXAMPLE.xml beside QuateRex.dll.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            var application = new Autodesk.Revit.ApplicationServices.Application();
            var controlled = new UIControlledApplication(new ControlledApplication());
            var addIn = new DRAVATRORevitApp();
            // OnStartup loads the ribbon images with WPF. Mono has no WPF: there the add-in is not started, and the
            // export command runs as its button would run it.
            bool wpf = Type.GetType("System.Windows.Media.Imaging.BitmapImage, PresentationCore") != null;
            if (wpf)
                Console.WriteLine("OnStartup: " + addIn.OnStartup(controlled));
            else
                Console.WriteLine("OnStartup needs WPF (PresentationCore), which this runtime lacks: the ribbon is not built.");

            string folder = Path.GetDirectoryName(typeof(DRAVATRORevitApp).Assembly.Location);
            Directory.CreateDirectory(Path.Combine(folder, "Export"));
            Directory.CreateDirectory(Path.Combine(folder, "Import"));
            string exported = Path.Combine(folder, "Export", "EXAMPLE.xml");
            File.Delete(exported);

            var document = new Document(application);
            var ui = new UIApplication(application) { ActiveUIDocument = new UIDocument(document) };
            ui.ActiveUIDocument.Selection.Elements.Insert(CurtainWall(application, 3, 2, 5.0, 4.0));

            // The export button names the command class; Revit creates it from the add-in assembly.
            string commandClass = wpf ? ExportButtonCommand(controlled) : "QuateRex.CmdExportRawProject";
            var command = (IExternalCommand)Activator.CreateInstance(typeof(DRAVATRORevitApp).Assembly.GetType(commandClass));
            string message = "";
            Result executed = command.Execute(new ExternalCommandData(ui), ref message, new ElementSet());
            Console.WriteLine("Export command: " + executed);

            var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().First(f => f.Name == "FormExport");
            dialog.Controls.Find("ProjectId", true)[0].Text = "EXAMPLE";
            dialog.Controls.Find("ConstructionId", true)[0].Text = "WALL1";
            ((Button)dialog.Controls.Find("StartExport", true)[0]).PerformClick();

            Console.WriteLine(File.Exists(exported) ? "Exchange model: " + exported : "No exchange model written");
            if (wpf)
                addIn.OnShutdown(controlled);
            return File.Exists(exported) ? 0 : 1;
        }

        /// <summary>
        /// The command class of the panel's export button.
        /// </summary>
        private static string ExportButtonCommand(UIControlledApplication controlled)
        {
            return controlled.GetRibbonPanels().SelectMany(p => p.GetItems()).OfType<PushButton>()
                .First(b => b.Data.ClassName.EndsWith("CmdExportRawProject")).Data.ClassName;
        }

        /// <summary>
        /// A vertical curtain wall in the XZ plane from the origin: columns x rows panels of the given width and
        /// height (feet), with its grid lines and one cell per panel.
        /// </summary>
        private static Wall CurtainWall(Autodesk.Revit.ApplicationServices.Application application, int columns, int rows, double width, double height)
        {
            var create = application.Create;
            Func<int, int, XYZ> corner = (c, r) => new XYZ(c * width, 0.0, r * height);
            var grid = new CurtainGrid();
            for (int r = 1; r < rows; r++)
            {
                var line = new CurtainGridLine();
                for (int c = 0; c < columns; c++)
                    line.AllSegmentCurves.Append(create.NewLineBound(corner(c, r), corner(c + 1, r)));
                grid.UGridLines.Insert(line);
            }
            for (int c = 1; c < columns; c++)
            {
                var line = new CurtainGridLine();
                for (int r = 0; r < rows; r++)
                    line.AllSegmentCurves.Append(create.NewLineBound(corner(c, r), corner(c, r + 1)));
                grid.VGridLines.Insert(line);
            }
            for (int c = 0; c < columns; c++)
                for (int r = 0; r < rows; r++)
                {
                    var loop = new CurveArray();
                    loop.Append(create.NewLineBound(corner(c, r), corner(c + 1, r)));
                    loop.Append(create.NewLineBound(corner(c + 1, r), corner(c + 1, r + 1)));
                    loop.Append(create.NewLineBound(corner(c + 1, r + 1), corner(c, r + 1)));
                    loop.Append(create.NewLineBound(corner(c, r + 1), corner(c, r)));
                    var cell = new CurtainCell();
                    cell.CurveLoops.Append(loop);
                    grid.Cells.Append(cell);
                }
            return new Wall { CurtainGrid = grid, Orientation = new XYZ(0, -1, 0), Name = "Curtain wall" };
        }
    }
}
