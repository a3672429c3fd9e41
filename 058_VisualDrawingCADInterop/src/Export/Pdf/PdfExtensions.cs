using System;
using System.Drawing.Printing;
using System.IO;
using System.Security.AccessControl;
using Welnevan.Utils;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using WW.Math.Geometry;

namespace VisualDrawing.CADInterop.Export.Pdf
{
    /// <summary>
    /// Exports visual drawing elements to PDF file format.
    /// </summary>
    public static class PdfExtensions
    {
        internal const PaperKind DefaultPaperKind = PaperKind.A4;
        /// <summary>
        /// Exports visual drawing elements to the specified file path. If a file at the specified path
        /// already exists it will be overwritten.
        /// </summary>
        /// <param name="model">The model to export.</param>
        /// <param name="path">The path of the file to be created. Must be a valid file path.</param>
        public static void ExportToPDF(this DxfModel model, string path)
        {
            var fullPath = Path.GetFullPath(path);
            // The write right is checked on the containing directory because the file may not
            // exist yet.
            if(!IOUtils.DirectoryHasPermission(Path.GetDirectoryName( fullPath), FileSystemRights.WriteData))
            {
                throw new ArgumentOutOfRangeException("path", "The current user does not have the necessary rights to "+
                                                      "create the specified file: " + fullPath);
            }
            
            // FileMode.Create truncates an existing file. FileShare.Read lets others read the file
            // but not write to it while the export runs.
            using ( var fs = File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
            {
                model.ExportToPDF(fs);
            }
        }
        /// <summary>
        /// Draws the model onto a single page and writes the PDF document to the stream.
        /// </summary>
        /// <param name="model">The model to export.</param>
        /// <param name="stream">The stream the PDF document is written to.</param>
        public static void ExportToPDF(this DxfModel model, Stream stream)
        {
            var bounds = model.CalculateBounds(false);
            var paperSize = PaperSizes.GetPaperSize(DefaultPaperKind);
            const float convertFromInches = 0.39370078F;
            const float convertFromCmToPoints = 28.34645652770996F;
            // paperSize is in hundredths of an inch. Dividing by 100 gives inches, and dividing by
            // 0.3937 gives centimetres, so A4 gives about 21.0 by 29.7.
            float width = paperSize.Width / 100F / convertFromInches;
            float height = paperSize.Height / 100F / convertFromInches;
           
            // The model bounds are mapped inside a 1.27 cm margin on every side, converted to
            // points. The top centre of the bounds is anchored to the top centre of the page.
            var transform = DxfUtil.GetScaleTransform(bounds.Corner1, bounds.Corner2, new Point3D(bounds.Center.X, bounds.Corner2.Y, 0),
                new Point3D(new Vector3D(1.27F, 1.27F, 0.0)*convertFromCmToPoints),
                new Point3D(new Vector3D(width - 1.27F, height - 1.27F, 0.0) * convertFromCmToPoints),
                new Point3D(new Vector3D(width / 2, height - 1.27F, 0.0) * convertFromCmToPoints));
            
            var pdfExporter = new PdfExporter(stream);
            pdfExporter.DrawPage(model, GraphicsConfig.WhiteBackgroundCorrectForBackColor, transform, paperSize);
            pdfExporter.EndDocument();
        }
    }
}
