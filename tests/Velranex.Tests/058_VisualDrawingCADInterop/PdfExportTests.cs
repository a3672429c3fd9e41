/*
 * Exports a DxfModel holding one line straight to PDF through ExportToPDF and checks the output.
 * The work happens in a temporary folder that the finally block removes even when an assert fails.
 */
using System;
using System.IO;
using VisualDrawing.CADInterop.Export.Pdf;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class PdfExportTests
    {
        [Fact]
        public void ADrawingExportsToAPdfFileInAWritableFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "velranex-pdf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var model = new DxfModel();
                model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(100, 50, 0)));
                string file = Path.Combine(dir, "drawing.pdf");

                model.ExportToPDF(file);

                // Every PDF file starts with the "%PDF" header.
                Assert.StartsWith("%PDF", File.ReadAllText(file));
                // The PDF must be the only file the export leaves in the folder.
                Assert.Single(Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
