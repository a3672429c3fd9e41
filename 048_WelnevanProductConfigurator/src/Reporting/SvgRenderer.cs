/*
 * Renders a product's drawing to an SVG file in a report folder under the temp directory. When the
 * product has a drawing functionality, RenderDrawing clears the shared visual database and refills
 * it from the first DrawingCanvas through an ElementConverter. RenderSvg then exports whatever the
 * database holds, using the drawing extent as the view box, and returns the path of the new file.
 * Without a product or a drawing functionality, the database is exported as it is.
 */
using System;
using System.Linq;
using Welnevan.ProductConfigurator;
using VisualDrawing;
using GdiDrawingControl;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.ProductConfigurator.Drawing;
using Welnevan.RubyScripting;
using System.IO;

namespace Welnevan.ProductConfigurator.Reporting
{
    public class SvgRenderer
    {
        private ProductInstance Product { get; set; }
        private GdiResourceCache GdiResourceCache { get; set; }
        private GdiUserControl GdiControl { get { return GdiResourceCache.GdiControl; } }
        private VisualDrawingDatabase Drawing { get; set; }
        private DrawingFunctionality Functionality { get; set; }

        public SvgRenderer(GdiResourceCache gdiResourceCache, ProductInstance product = null)
        {
            GdiResourceCache = gdiResourceCache;
            Drawing = GdiResourceCache.Drawing;
            Product = product;


            if (Product != null)
            {
                Functionality = Product.TryGetFunctionality(FunctionalityFlags.Drawing ) as DrawingFunctionality;
            }
        }

        public string RenderSvg()
        {
            RenderDrawing();

            var tempPath = Path.Combine(Path.GetTempPath(), "report");
            // A fresh GUID name on each call keeps repeated renders from overwriting each other's
            // files.
            var fileName = Path.Combine(tempPath, Guid.NewGuid().ToString() + ".svg");

            if(!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            AABB2 size = Drawing.GetExtent();

            SvgExport exportSvg = new SvgExport();
            exportSvg.BackgroundColor = Vect4.Red;
            exportSvg.ViewBox = size;
            exportSvg.RenderBackgroundRect = false;
            exportSvg.StrokeWidthUnit = 1;
            exportSvg.IgnorePictures = true;
            GdiControl.Zoom = 1;
            // The offset comes from the extent's minimum x and maximum y; for an extent from
            // (-5,-2) to (10,8) it is (5,8). Together with zoom 1 it sets up the
            // TransformToControl mapping used for the export.
            GdiControl.Offset = new Vect2(-size.Min.x, size.Max.y);
            string svg = exportSvg.RenderSvg(Drawing, GdiControl.TransformToControl);

            using (StreamWriter file = new StreamWriter(fileName))
                file.Write(svg);

            return fileName;
        }

        private void RenderDrawing()
        {
            if (Functionality != null)
            {
                // The last argument tells the converter whether the product library uses the
                // metric measurement system.
                ElementConverter converter = new ElementConverter(GdiResourceCache, Functionality.Library.Cache, Product.Library.MeasurementSystem == MeasurementSystem.Metric);
                Drawing.Clear();
                // BeginOperation and EndOperation bracket the changes made to the database.
                Drawing.BeginOperation();
                DrawingCanvas drawing = Functionality.Drawings.FirstOrDefault();
                // Only the first canvas is rendered; if there is none, the database stays cleared.
                if (drawing != null) drawing.Render(Drawing, converter);
                Drawing.EndOperation();
                GdiControl.FitInWindow();
            }
        }
    }
}
