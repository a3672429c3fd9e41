/*
 * Runs the add-in's export command the way Revit runs a button, on a hand-built curtain wall of
 * four panels. It fills in and clicks the export dialog, then reads the written XML back with
 * WcfSerializationHelpers to check nodes, edges and placement. A second test opens the material
 * dialog with no mappings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuateRex;
using RennoTix;
using Xunit;
using WinForms = System.Windows.Forms;

namespace Velranex.Tests.QuateRexTests
{
    public class ExportCommandTests
    {
        /// <summary>A curtain wall of 2 x 2 panels, 4 x 3 ft each, with its two grid lines and four cells.</summary>
        private static Wall FourPanelWall(Autodesk.Revit.ApplicationServices.Application application)
        {
            var make = application.Create;
            // p[column, row]: the panel corners in the XZ plane.
            var p = new XYZ[3, 3];
            for (int c = 0; c < 3; c++)
                for (int r = 0; r < 3; r++)
                    p[c, r] = new XYZ(4 * c, 0, 3 * r);
            var grid = new CurtainGrid();
            var across = new CurtainGridLine();
            var up = new CurtainGridLine();
            // Each grid line gets two segments: the U line runs across at z = 3 and the V line
            // runs up at x = 4.
            for (int i = 0; i < 2; i++)
            {
                across.AllSegmentCurves.Append(make.NewLineBound(p[i, 1], p[i + 1, 1]));
                up.AllSegmentCurves.Append(make.NewLineBound(p[1, i], p[1, i + 1]));
            }
            grid.UGridLines.Insert(across);
            grid.VGridLines.Insert(up);
            foreach (var (c, r) in new[] { (0, 0), (1, 0), (0, 1), (1, 1) })
            {
                var loop = new CurveArray();
                // The corners go along the bottom, up and back, and (k + 1) % 4 closes the loop at
                // the first corner.
                XYZ[] corners = { p[c, r], p[c + 1, r], p[c + 1, r + 1], p[c, r + 1] };
                for (int k = 0; k < 4; k++)
                    loop.Append(make.NewLineBound(corners[k], corners[(k + 1) % 4]));
                var cell = new CurtainCell();
                cell.CurveLoops.Append(loop);
                grid.Cells.Append(cell);
            }
            // The orientation (0, −1, 0) makes the wall face −Y, which decides the placement
            // checked below.
            return new Wall { CurtainGrid = grid, Orientation = new XYZ(0, -1, 0) };
        }

        [Fact]
        public void ExportCommandWritesTheSelectedCurtainWallAsExchangeModel()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(DRAVATRORevitApp).Assembly.Location), "Export");
            Directory.CreateDirectory(folder);
            // The command writes into this folder beside the add-in; deleting the file first keeps
            // an old file from passing the test.
            string file = Path.Combine(folder, "T013.xml");
            File.Delete(file);
            var application = new Autodesk.Revit.ApplicationServices.Application();
            var ui = new UIApplication(application) { ActiveUIDocument = new UIDocument(new Document(application)) };
            ui.ActiveUIDocument.Selection.Elements.Insert(FourPanelWall(application));

            // As Revit runs a button: the command class by its name in the add-in assembly.
            var command = (IExternalCommand)Activator.CreateInstance(typeof(DRAVATRORevitApp).Assembly.GetType("QuateRex.CmdExportRawProject"));
            string message = "";
            Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData(ui), ref message, new ElementSet()));
            // The dialog is found among the open forms after Execute has returned, so it is shown
            // without blocking.
            var dialog = WinForms.Application.OpenForms.Cast<WinForms.Form>().Single(f => f.Name == "FormExport");
            // The project id becomes the file name T013.xml, and the construction id is the one
            // read back.
            dialog.Controls.Find("ProjectId", true)[0].Text = "T013";
            dialog.Controls.Find("ConstructionId", true)[0].Text = "WALL";
            ((WinForms.Button)dialog.Controls.Find("StartExport", true)[0]).PerformClick();

            DRAVATROConstruction wall = WcfSerializationHelpers.ReadProjectFromFile(file).GetConstructionAt("WALL");
            Assert.Equal("CurtainWall", wall.ConstructionType);
            // Three by three corner points give 9 nodes; each of the three rows and three columns
            // holds two segments, which gives 12 edges.
            Assert.Equal(9, wall.CountNodes());
            Assert.Equal(12, wall.CountEdges());
            // Placed left-handed for a wall facing -Y: from its far bottom corner (8 ft = 2438.4 mm), X back along it.
            Assert.True(wall.Placement.Origin.IsEqual(new Point3d(2438.4, 0, 0)));
            Assert.True(wall.Placement.XAxis.IsEqual(new Vector3d(-1, 0, 0)));
            Assert.True(wall.Placement.ZAxis.IsEqual(new Vector3d(0, 0, 1)));
        }

        [Fact]
        public void MaterialDialogOpensOnAnEmptyMapping()
        {
            using (var form = new FormMaterial())
            {
                form.InitControls(new MaterialMapping(), new SortedDictionary<string, string> { { "Glass", "" } });
                form.Show();
                // With an empty mapping the list view starts without items.
                Assert.Empty(((WinForms.ListView)form.Controls.Find("MaterialMappingListView", true)[0]).Items);
            }
        }
    }
}
