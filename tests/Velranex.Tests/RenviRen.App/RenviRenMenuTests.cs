/*
 * These tests drive the application through its menus and modal dialogs with UserDialogs, which
 * answers file dialogs with a path and exposes forms for inspection. They cover the export that
 * zips the structure's data XML together with a saved project, saving and reopening a structure
 * emptied by a delete, and the graphics settings form. The settings test changes both the
 * preferences file beside the assembly and the static default render system. It keeps copies of
 * both and restores them in finally. Each instance works in its own temporary directory, which
 * Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Utils;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class RenviRenMenuTests : BlockModelTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renviren-" + Guid.NewGuid().ToString("N"));

        public RenviRenMenuTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// Re-listing IDisposable maps the interface to this method, so the directory is deleted
        /// after the base cleanup.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void TheAmadeusExportWritesTheStructureAsDataXmlWithTheProject()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                string file = Path.Combine(_dir, "facade.xml");

                // Answer runs the click, answers the file dialog with file, and returns the texts
                // of the messages shown, which are compared below.
                var messages = UserDialogs.Answer(
                    () => UserDialogs.MenuItem(shown.App.Menu, "File", "Export", "Export Amadeus").PerformClick(), file);

                Assert.Equal(new[] { "The operation was successful." }, messages);
                using (var zip = new ZipFile(file))
                {
                    // Equal compares sequences, so the archive must hold exactly these two entries
                    // in this order.
                    Assert.Equal(new[] { "data.xml", "projSave.renviren" }, zip.Cast<ZipEntry>().Select(e => e.Name));
                    var data = new XmlDocument();
                    data.Load(zip.GetInputStream(zip.GetEntry("data.xml")));
                    // The structure's types carry the 3-D framework's names, the wireframe its type.
                    XmlNode wireframe = data.DocumentElement.SelectSingleNode("RootObject/Structure/_wireframe");
                    // The attribute is looked up by its prefixed name s:type.
                    Assert.Equal("Framework3D.Geometry.HydroWireframeModel", wireframe.Attributes["s:type"].Value);
                    Assert.Contains("Framework3D.Geometry.Blocks.PB001", data.OuterXml);
                    Assert.DoesNotContain("RenviRen.Structure.RenviRenWireframeEdge", data.OuterXml);
                }
            }
        }

        [Fact]
        public void AStructureWhoseOnlyBlockWasDeletedIsSavedExportedAndOpenedEmpty()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var front = new Vect3F(0, -3000, 1100);
                shown.LookAt(front, new Vect3F(0, -14000, 6000));
                shown.Click(front);
                // Deleting the only block leaves the structure empty before it is saved and
                // exported.
                shown.Find<Button>("pbtnDelete").PerformClick();
                string file = Path.Combine(_dir, "facade" + RenviRen.App.RenviRenApplication.FileExtension);

                UserDialogs.Answer(() => UserDialogs.MenuItem(shown.App.Menu, "File", "Save").PerformClick(), file);
                var messages = UserDialogs.Answer(
                    () => UserDialogs.MenuItem(shown.App.Menu, "File", "Export", "Export Amadeus").PerformClick(), Path.Combine(_dir, "facade.xml"));
                // A block placed after the save must be replaced by the open. An empty result
                // therefore proves that the saved file was loaded.
                shown.PlaceBlock();
                UserDialogs.Answer(() => UserDialogs.MenuItem(shown.App.Menu, "File", "Open...").PerformClick(), file);

                // Exporting an empty structure must still report success.
                Assert.Equal(new[] { "The operation was successful." }, messages);
                Assert.Empty(shown.App.Structure.Blocks.Chains);
            }
        }

        [Fact]
        public void TheSettingsFormOpensWithOpenGLChosenWhereXnaIsAbsent()
        {
            using (var shown = new ShownRenviRen())
            {
                GraphicsSettingsForm settings = null;
                // xnaOffered starts true, so a dialog that never opens cannot pass the false
                // check; settings staying null also catches that case.
                bool openGlChosen = false, xnaOffered = true;

                UserDialogs.Answer(() => UserDialogs.MenuItem(shown.App.Menu, "Extras", "Settings...").PerformClick(), dialog: form =>
                {
                    settings = (GraphicsSettingsForm)form;
                    // Several controls may match rbOpenGl, so Single(r => r.Enabled) requires
                    // exactly one enabled button and reads its Checked.
                    openGlChosen = form.Controls.Find("rbOpenGl", true).Cast<RadioButton>().Single(r => r.Enabled).Checked;
                    xnaOffered = form.Controls.Find("rbXna", true).Single().Enabled;
                });

                Assert.NotNull(settings);
                Assert.True(openGlChosen);
                Assert.False(xnaOffered);
            }
        }

        [Fact]
        public void TheGraphicsChosenInTheSettingsAreThoseOfTheNextStart()
        {
            // The preferences beside the program, as the next test finds them.
            string preferences = Path.Combine(Path.GetDirectoryName(typeof(RenviRen.App.RenviRenApplication).Assembly.Location), "FrameworkPreferences.xml");
            // The original bytes are kept so that finally can put the file back exactly.
            byte[] before = File.ReadAllBytes(preferences);
            var renderSystem = global::Welnevan.VisualModeler3.Presentation.RenderSystem.Default;
            // The most stable mode with the software render system; then "Balanced", "Low (1 MP)" and verbose logging with OpenGL.
            string[] software = { "rbMode3", "rbSoftware" }, logged = { "rbOpenGl", "rbMode2", "rbLowQuality", "chkDebugLog" };
            try
            {
                // Each using block is one start of the application, and the next start reads the
                // choices the previous one stored.
                using (var shown = new ShownRenviRen())
                    ChooseSettings(shown, software, ok: true);

                using (var shown = new ShownRenviRen())
                {
                    Assert.Equal("OPENGL.LLVMPIPE", shown.App.GraphicsControl.RenderSystem.Name);
                    // With ok false the dialog is only read. This confirms that the software
                    // choices were shown checked and leaves them unchanged.
                    Assert.Equal(software, ChooseSettings(shown, software, ok: false));
                    ChooseSettings(shown, logged, ok: true);
                }

                using (var shown = new ShownRenviRen())
                {
                    Assert.Equal("OPENGL.DEBUGLOG", shown.App.GraphicsControl.RenderSystem.Name);
                    Assert.Equal(logged, ChooseSettings(shown, logged, ok: false));
                }
            }
            finally
            {
                // Restoring the preferences keeps later tests from starting with the choices made
                // here.
                File.WriteAllBytes(preferences, before);
                // The next tests' controls take the render system of the start before these.
                global::Welnevan.VisualModeler3.Presentation.RenderSystem.Default = renderSystem;
            }
        }

        /// <summary>
        /// Opens Extras > Settings... and returns which of the named buttons are checked there; with ok, checks them in
        /// turn and presses Ok.
        /// </summary>
        private static string[] ChooseSettings(ShownRenviRen shown, string[] names, bool ok)
        {
            // chosen stays empty if the dialog never opens.
            var chosen = new string[0];
            UserDialogs.Answer(() => UserDialogs.MenuItem(shown.App.Menu, "Extras", "Settings...").PerformClick(), dialog: form =>
            {
                // Find with searchAllChildren true searches the whole control tree. Single then
                // demands exactly one control per name.
                var buttons = names.Select(n => form.Controls.Find(n, true).Single()).ToArray();
                // Any control that isn't a CheckBox is cast to RadioButton, so every name must be
                // one of the two. The result keeps the order of names, which is why callers can
                // compare it with Assert.Equal.
                chosen = buttons.Where(b => (b as CheckBox)?.Checked ?? ((RadioButton)b).Checked).Select(b => b.Name).ToArray();
                if (!ok)
                    return;
                // Buttons are checked in the given order. Radio buttons in one container normally
                // uncheck each other, so the last name checked in a group stays chosen.
                foreach (var button in buttons)
                {
                    if (button is CheckBox box)
                        box.Checked = true;
                    else
                        ((RadioButton)button).Checked = true;
                }
                ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
            });
            return chosen;
        }
    }
}
