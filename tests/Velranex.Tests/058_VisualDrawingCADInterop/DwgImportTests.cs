/*
 * Checks that ImportForm.ImportAsCollection, given a .dwg path, ends by throwing a
 * NotSupportedException whose message names the file. The import runs on a background thread that
 * stores any exception in a local. The test waits up to 30 seconds for that thread, then deletes
 * the file and checks what was stored.
 */
using System;
using System.IO;
using System.Threading;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop.Import.Forms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class DwgImportTests
    {
        [Fact]
        public void ADwgTheConverterRefusesEndsTheImportWithTheConvertersMessage()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dwg");
            // The file holds only a few fixed bytes under a .dwg name.
            File.WriteAllBytes(file, new byte[] { 0x41, 0x43, 0x31, 0x30, 0x31, 0x38 });
            Exception error = null;
            // A hang is reported instead of stalling the run.
            var import = new Thread(() =>
            {
                try
                {
                    var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
                    var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(0, 0), new Vect2(100, 100)));
                    new ImportForm(file, drawing, device).ImportAsCollection();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }) { IsBackground = true };
            import.Start();

            // Join returns false after 30 seconds. Because the thread is a background thread, a
            // run that never ends doesn't keep the test process alive.
            Assert.True(import.Join(TimeSpan.FromSeconds(30)), "the import does not end");
            File.Delete(file);
            // The error is read only after Join returned true, so the thread's write is visible
            // here. If nothing was thrown, the null fails IsType.
            Assert.IsType<NotSupportedException>(error);
            Assert.Equal("DWG files are not supported: " + file, error.Message);
        }
    }
}
