/*
 * Drives a shown application through ShownRenviRen. The tests place a block, save and reopen
 * structures, export to Collada and 3DS, write a PDF from the documentation phase, and check
 * refusals when licence protection fails. Each instance creates its own temporary directory and
 * removes it with its contents on Dispose. Exports are read back from the zip archives the
 * application writes beside the requested names.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using RenviRen.App;
using RenviRen.Common;
using Velranex.Tests.ParametricBlocksTests;
using Welnevan.AppFwExt.Workflow;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class RenviRenApplicationTests : BlockModelTests, IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "renviren-" + Guid.NewGuid().ToString("N"));

        public RenviRenApplicationTests() => Directory.CreateDirectory(_dir);

        /// <summary>
        /// The class lists IDisposable again, so the interface maps to this method rather than the
        /// base one. It calls base.Dispose first, then deletes the directory recursively so
        /// leftover files do not block the delete.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void AStructureWithOneBlockSavedAndOpenedAgainHasThatBlock()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                string file = Path.Combine(_dir, "facade" + RenviRenApplication.FileExtension);
                Assert.True(shown.App.SaveStructure(file));
                var saved = shown.App.Structure;

                Assert.True(shown.App.OpenStructure(file));

                Assert.NotSame(saved, shown.App.Structure);
                var block = Assert.IsType<PB001>(shown.App.Structure.Blocks.Chains.Single().Blocks.Single());
                Assert.Equal(4000.0, block.Width);
                Assert.Equal(file, shown.App.SavedFileName);
            }
        }

        [Fact]
        public void AStructureJustSavedIsNotModified()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                Assert.True(shown.App.IsStructureModified);

                Assert.True(shown.App.SaveStructure(Path.Combine(_dir, "facade" + RenviRenApplication.FileExtension)));

                Assert.False(shown.App.IsStructureModified);
            }
        }

        [Fact]
        public void AfterAnOpenTheToolbarsDeleteRemovesTheClickedBlockOfTheOpenedStructure()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                string file = Path.Combine(_dir, "facade" + RenviRenApplication.FileExtension);
                Assert.True(shown.App.SaveStructure(file));
                Assert.True(shown.App.OpenStructure(file));
                var front = new Vect3F(0, -3000, 1100);
                // The camera aims at the middle of the block's front, at y = -3000 and 1100 high,
                // from in front and above. It then renders, so the click's projected pixel lands
                // on the block.
                shown.LookAt(front, new Vect3F(0, -14000, 6000));

                shown.Click(front);
                // The toolbar's Delete acts on the block the click selected. Afterwards no chain
                // may remain in the reopened structure.
                shown.Find<System.Windows.Forms.Button>("pbtnDelete").PerformClick();

                Assert.Empty(shown.App.Structure.Blocks.Chains);
            }
        }

        [Fact]
        public void TheSceneIsExportedToColladaAndTo3DSWithItsGeometry()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();

                string dae = Path.Combine(_dir, "facade.dae");
                Assert.True(shown.App.ExportCollada(dae));
                // The Collada file is written zipped, with its textures, as a .kmz beside it.
                using (var zip = new ZipFile(Path.ChangeExtension(dae, ".kmz")))
                {
                    // The archive must hold exactly one .dae entry. The only check on its XML is
                    // that it contains a triangles element.
                    ZipEntry entry = zip.Cast<ZipEntry>().Single(e => e.Name.EndsWith(".dae"));
                    string xml = new StreamReader(zip.GetInputStream(entry)).ReadToEnd();
                    Assert.Contains("<triangles", xml);
                }

                string file3ds = Path.Combine(_dir, "facade.3ds");
                Assert.True(shown.App.Export3DS(file3ds));
                // The 3DS file goes zipped too, as a .zip beside it.
                using (var zip = new ZipFile(Path.ChangeExtension(file3ds, ".zip")))
                {
                    ZipEntry entry = zip.Cast<ZipEntry>().Single(e => e.Name.EndsWith(".3ds"));
                    var data = new MemoryStream();
                    zip.GetInputStream(entry).CopyTo(data);
                    Assert.True(VertexCountOf3DS(data.ToArray()) > 0);
                }
            }
        }

        /// <summary>
        /// The vertices of the 3DS file's meshes: the counts of its vertex-list chunks (0x4110).
        /// </summary>
        private static int VertexCountOf3DS(byte[] data)
        {
            int count = 0;
            // Scans every byte offset for the little-endian id 0x4110. A match also needs its
            // length field at i + 2 to equal 8 plus 12 times the two-byte count at i + 6: eight
            // bytes of id, length and count, then 12 bytes per vertex. For example, a count of 4
            // needs a length of 56. The loop bound keeps all eight header bytes inside the array.
            for (int i = 0; i + 8 <= data.Length; i++)
                if (data[i] == 0x10 && data[i + 1] == 0x41 && BitConverter.ToInt32(data, i + 2) == 8 + BitConverter.ToUInt16(data, i + 6) * 12)
                    count += BitConverter.ToUInt16(data, i + 6);
            return count;
        }

        [Fact]
        public void TheDocumentationPanelWritesAPdf()
        {
            ShownRenviRen.WithLogoBesideRunner(WriteDocumentation);
        }

        private void WriteDocumentation()
        {
            using (var shown = new ShownRenviRen())
            {
                shown.PlaceBlock();
                var phases = (RenviRenPhases)shown.App.RootPhaseGroup;
                shown.App.CommandStack.Execute(new SequentialTransitCommand(phases.Documentation, false));
                string pdf = Path.Combine(_dir, "facade.pdf");

                // After writing, the panel opens the PDF with the desktop's viewer; there is none
                // here, so it shows its message box, which is closed.
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                // This Windows Forms timer ticks through the message loop that the message box's
                // modal loop keeps pumping. Every 100 ms it closes each modal form, so that Export
                // can return.
                closer.Tick += (s, e) =>
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                        form.Close();
                };
                closer.Start();
                shown.App.DocumentationPanel.Export(pdf);
                closer.Stop();

                // ASCII decoding is enough to find the header and object keywords. Bytes of binary
                // streams just become unmatched characters.
                string text = Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
                Assert.StartsWith("%PDF", text);
                // The drawing page is one image filling the page's frame.
                Assert.Contains("/Subtype/Image", text);
            }
        }

        /// <summary>
        /// Forces IsProtectionOn to true, so the application's licence checks run in this test.
        /// </summary>
        private class ProtectedRenviRen : RenviRenApplication
        {
            public override bool IsProtectionOn => true;
        }

        /// <summary>
        /// A dedicated exception type lets the asserts tell a refusal apart from any other failure.
        /// </summary>
        private class LicenceRefusedException : Exception { }

        [Fact]
        public void WithProtectionOnAndAProtectionThatRefusesAnExportIsRefused()
        {
            // ProtectionFactory is static, so it is set back to null in finally to keep it from
            // reaching other tests.
            ContentApplication.ProtectionFactory = new TestProtectionFactory();
            try
            {
                using (var shown = new ShownRenviRen(new ProtectedRenviRen()))
                {
                    // The failed-check handler throws, which carries the refusal out of Export3DS
                    // and SaveStructure to the asserts.
                    shown.App.Protection.LicenceCheckFailed += () => throw new LicenceRefusedException();
                    // The licence is checked before the file dialog opens.
                    Assert.Throws<LicenceRefusedException>(() => shown.App.Export3DS());
                    Assert.Throws<LicenceRefusedException>(() => shown.App.SaveStructure(Path.Combine(_dir, "x.renviren")));
                    // Neither refused call may have written a file into the freshly created test
                    // directory.
                    Assert.Empty(Directory.GetFiles(_dir));
                }
            }
            finally
            {
                ContentApplication.ProtectionFactory = null;
            }
        }
    }
}
