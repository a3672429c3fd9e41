/*
 * Builds small scene graphs by hand, in the shape an executed construction leaves, and runs
 * IFCConstructionExporter on them into a fresh temporary folder. It then reads the written STEP
 * text and checks it for the expected entities with string and regex assertions. The first test
 * exports an edge holding one extruded part cut by a plane. The second exports a fixed glazing
 * with one pane and no edge, while a timer records and closes any message box shown during the
 * export. Each folder is deleted in finally, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConstructionExport.IFC;
using Framework3D.AfterExecution;
using Framework3D.VirtualDatabase;
using Kernel.dotnet;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Xunit;

namespace Velranex.Tests.ConstructionExportTests
{
    public class IfcExportTests : ParametricBlocksTests.BlockModelTests
    {
        /// <summary>
        /// Corners of a w by h rectangle, counterclockwise from the origin; for example,
        /// Rectangle(60, 80) gives (0,0), (60,0), (60,80), (0,80).
        /// </summary>
        private static List<Tuple<double, double>> Rectangle(double w, double h) =>
            new List<Tuple<double, double>> { Tuple.Create(0.0, 0.0), Tuple.Create(w, 0.0), Tuple.Create(w, h), Tuple.Create(0.0, h) };

        /// <summary>
        /// The scene the construction engine leaves after an execution: one edge (a rail) made of
        /// one extruded profile cut square at its far end.
        /// </summary>
        private static Framework ExecutedRail()
        {
            var framework = new Framework();
            // The IDs and descriptions set here are what the regexes below look for in the
            // assembly and member entities.
            var edge = new SG_Edge(null) { Data = new HN_EdgePartPartData { ID = "E-101", Description = "Bottom rail" } };
            var part = new SG_EdgePart(null) { Data = new HN_EdgePartPartData { ID = "P-7", Description = "Rail profile", ArticleType = "ALU-60" } };
            // One boundary, the 60 by 80 rectangle, paired with an empty list of further loops,
            // over an exLength of 1200.
            part.exData.exBoundaries.Add(Tuple.Create(Rectangle(60, 80), new List<List<Tuple<double, double>>>()));
            part.exData.exLength = 1200;
            part.exData.materials.Add(new VisualMaterial());
            // A plane through (0,1200,0) with normal (0,1,0), at the far end of the 1200 length;
            // the test expects it as the IFCBOOLEANRESULT difference and the IFCHALFSPACESOLID.
            part.exData.planCutList.Add(new HN_IFCCuttingPlanPtr(new Vect3(0, 1200, 0), new Vect3(0, 1, 0)));
            var shape = new SG_Shape(null);
            var polygon = new SG_Polygone(null);
            // Three points in the y = 0 plane; the tree built below is root, edge, part, shape,
            // polygon.
            foreach (var p in new[] { new Vect3(0, 0, 0), new Vect3(60, 0, 0), new Vect3(60, 0, 80) })
                polygon.SGPoints.Add(new SG_Point(p.x, p.y, p.z, true));
            shape.AddChild(polygon);
            part.AddChild(shape);
            edge.AddChild(part);
            framework.Wireframe.SceneGraphRoot.AddChild(edge);
            return framework;
        }

        [Fact]
        public void TheIfcExportOfAConstructionWritesAStepFileNamingItsMembers()
        {
            // A GUID-named folder under the temp path, so repeated or parallel runs never share
            // files.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                new IFCConstructionExporter().Export(
                    new ConstructionInfo { Label = "Window 1", Brand = "Brand", Type = TempBuildingTypeEnum.Window },
                    ExecutedRail().Wireframe,
                    new ApplicationInfo { ApplicationName = "VELRANEX", ApplicationOrganization = "Org", ApplicationVersion = "1" },
                    new UserAndOrganizationInfo { UserName = "user", OrganizationName = "Org" },
                    folder);

                // The file name is the construction's Label with the .ifc extension.
                string file = Path.Combine(folder, "Window 1.ifc");
                Assert.True(File.Exists(file));
                string step = File.ReadAllText(file);
                // A STEP physical file starts with the ISO-10303-21; header line.
                Assert.StartsWith("ISO-10303-21;", step);
                Assert.Contains("IFCWINDOW(", step);
                // A STEP entity ends with ';', so [^;]* keeps a match inside one entity: the ID
                // and description must both appear in the same IFCELEMENTASSEMBLY.
                Assert.Matches("IFCELEMENTASSEMBLY\\([^;]*'E-101'[^;]*'Bottom rail'", step);
                Assert.Matches("IFCMEMBER\\([^;]*'P-7'[^;]*'Rail profile'", step);
                Assert.Contains("IFCEXTRUDEDAREASOLID(", step);
                // A difference of two entity references such as #12,#15.
                Assert.Matches("IFCBOOLEANRESULT\\(.DIFFERENCE.,#[0-9]+,#[0-9]+\\)", step);
                Assert.Contains("IFCHALFSPACESOLID(", step);
                Assert.Contains("'ALU-60'", step);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheIfcExportOfAFixedGlazingWithNoEdgeBeforeItWritesItsPane()
        {
            // The glazing hangs directly under the root, with no edge before it in the tree.
            var framework = new Framework();
            var glazing = new SG_FixedGlazing(null) { Data = new HN_FixedGlazingPartData { ID = "G-1", Composition = "4-16-4", Thickness = "24" } };
            var pane = new SG_FixedGlazingComponent(null) { Data = new HN_FixedGlazingComponentPartData { ComponentType = 0, Thickness = "4" }, material = new VisualMaterial() };
            var polygon = new SG_Polygone(null);
            foreach (var p in new[] { new Vect3(0, 0, 0), new Vect3(600, 0, 0), new Vect3(600, 0, 800) })
                polygon.SGPoints.Add(new SG_Point(p.x, p.y, p.z, true));
            pane.AddChild(polygon);
            glazing.AddChild(pane);
            framework.Wireframe.SceneGraphRoot.AddChild(glazing);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // A failed export tells the user in a message box, which is recorded and closed.
            var messages = new List<string>();
            // A Windows Forms timer ticks through the UI thread's message loop, so it fires only
            // while messages are pumped, as a modal message box does.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Matched by type name; each tick records the caption of at most one open box and
                // closes it.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null) { messages.Add(box.Text); box.Close(); }
            };
            timer.Start();
            try
            {
                new IFCConstructionExporter().Export(
                    new ConstructionInfo { Label = "Glazing 1", Brand = "Brand", Type = TempBuildingTypeEnum.Window },
                    framework.Wireframe,
                    new ApplicationInfo { ApplicationName = "VELRANEX", ApplicationOrganization = "Org", ApplicationVersion = "1" },
                    new UserAndOrganizationInfo { UserName = "user", OrganizationName = "Org" },
                    folder);

                // Checked first, so a failed export is reported by its message rather than by a
                // missing file.
                Assert.Empty(messages);
                string step = File.ReadAllText(Path.Combine(folder, "Glazing 1.ifc"));
                Assert.Matches("IFCELEMENTASSEMBLY\\([^;]*'G-1'", step);
                Assert.Contains("IFCPLATE(", step);
                Assert.Contains("'Pane'", step);
            }
            finally
            {
                // Disposing stops the timer, so it cannot tick into a later test.
                timer.Dispose();
                Directory.Delete(folder, true);
            }
        }
    }
}
