/*
 * Tests the QuateRex import command against the Revit API types. Each test writes a project with
 * one panel to a temporary file and creates the command class by reflection. It then runs the
 * command and drives the import form it leaves open: it picks the file, sets the update box and
 * starts the import. It then reads the names of the family instances in the panel's family. Each
 * test instance gets its own temporary folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuateRex;
using RennoTix;
using Xunit;
using Velranex.Tests.RenviRenApp;
using WinForms = System.Windows.Forms;

namespace Velranex.Tests.QuateRexTests
{
    public class ImportCommandTests : IDisposable
    {
        /// <summary>
        /// The folder is a GUID in "N" format, and xUnit creates one instance per test, so no two
        /// tests share the file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "P013.xml");
        private readonly UIApplication _ui;

        public ImportCommandTests()
        {
            // The folder has to exist before the project file is written into it.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            var application = new Autodesk.Revit.ApplicationServices.Application();
            // The active document is built on the same application object, and the import places
            // its families into that document.
            _ui = new UIApplication(application) { ActiveUIDocument = new UIDocument(new Document(application)) };
        }

        /// <summary>
        /// The true argument deletes the folder recursively, together with the project file.
        /// </summary>
        public void Dispose() => Directory.Delete(Path.GetDirectoryName(_file), true);

        /// <summary>A panel of the given fillers, each a 1 x 1 m pane of one 10 mm glass layer.</summary>
        private static DRAVATROProject Panel(params string[] fillers)
        {
            // The LocalId "P1" is what the family name "DRAVATRO_Constr_P1" searched for in Import
            // ends with.
            var panel = new DRAVATROConstruction { LocalId = "P1", ConstructionType = "Panel" };
            foreach (string id in fillers)
            {
                var outline = new Polyline3d { IsClosed = true };
                // Four corners at 0 and 1000 on x and y give the closed square outline of each
                // filler.
                foreach (var corner in new[] { new Point3d(0, 0, 0), new Point3d(1000, 0, 0), new Point3d(1000, 1000, 0), new Point3d(0, 1000, 0) })
                    outline.AddSegment(new Segment3d(corner, 0));
                var filler = new DRAVATROFiller { LocalId = id, BoundingPolyline = outline,
                    Position = new Placement3d(new Point3d(0, 0, 0), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1)) };
                filler.AddLayer(new DRAVATROMaterialLayer("Glass", "Glass", new DRAVATROColor(0.5, 0.5, 0.5, "Grey"), 10));
                panel.AddFiller(filler);
            }
            var project = new DRAVATROProject { LocalId = "P013", Name = "P013" };
            project.AddConstruction(panel);
            return project;
        }

        /// <summary>
        /// Runs the import button's command as Revit does, chooses the project's file in the dialog, sets the update
        /// box and starts the import; returns the names of the fillers placed in the panel's family.
        /// </summary>
        private string[] Import(DRAVATROProject project, bool update)
        {
            WcfSerializationHelpers.WriteProjectToFile(project, _file);
            // The command type is looked up by name in the app's assembly; if it is missing,
            // GetType returns null and CreateInstance throws.
            var command = (IExternalCommand)Activator.CreateInstance(typeof(DRAVATRORevitApp).Assembly.GetType("QuateRex.CmdImportProject"));
            string message = "";
            // The command must report Succeeded; the message is passed by reference, as Revit
            // does.
            Assert.Equal(Result.Succeeded, command.Execute(new ExternalCommandData(_ui), ref message, new ElementSet()));
            // Single throws unless exactly one open form has this name.
            var dialog = WinForms.Application.OpenForms.Cast<WinForms.Form>().Single(f => f.Name == "FormImportProject");
            // Answer runs the click and answers the file dialog with _file; no further message may
            // be shown.
            Assert.Empty(UserDialogs.Answer(() => ((WinForms.Button)dialog.Controls.Find("SelectConstruction", true)[0]).PerformClick(), _file));
            ((WinForms.CheckBox)dialog.Controls.Find("UpdateConstructions", true)[0]).Checked = update;
            Assert.Empty(UserDialogs.Answer(() => ((WinForms.Button)dialog.Controls.Find("StartImport", true)[0]).PerformClick()));

            Document document = _ui.ActiveUIDocument.Document;
            // Single also makes the test fail if an update leaves two families with the panel's
            // name.
            Family family = new FilteredElementCollector(document).WherePasses(new ElementClassFilter(typeof(Family))).ToElements()
                .Cast<Family>().Single(f => f.Name == "DRAVATRO_Constr_P1");
            // EditFamily opens the family document; the instance names are sorted so the result
            // does not depend on placement order.
            return new FilteredElementCollector(document.EditFamily(family)).WherePasses(new ElementClassFilter(typeof(FamilyInstance)))
                .ToElements().Select(e => e.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void ThePanelsFillersAreBuiltIntoItsFamily()
        {
            Assert.Equal(new[] { "F1" }, Import(Panel("F1"), false));
        }

        [Fact]
        public void AnUpdateRebuildsTheFamilyOfAPanelImportedBefore()
        {
            Import(Panel("F1"), true);
            // After a first import of F1, an update with F1 and F2 must yield both, so the family
            // is rebuilt and not left as it was.
            Assert.Equal(new[] { "F1", "F2" }, Import(Panel("F1", "F2"), true));
        }
    }
}
