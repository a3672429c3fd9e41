/*
 * Loads a DXF file holding an elliptical arc and a line into a drawing through DxfSynchronizer. It
 * then exports elements one at a time with a VisualDrawingDxfExportVisitor into a new DxfModel.
 * The test checks that a failed ConvertSingleElement leaves the visitor usable, so the line
 * visited after it still lands in the exported model.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop;
using VisualDrawing.CADInterop.Export.Dxf2;
using VisualDrawing.Elements;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class SingleElementExportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public SingleElementExportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// An elliptical arc cannot be converted on its own; a line exported afterwards still lands
        /// in the model.
        /// </summary>
        [Fact]
        public void AFailedSingleConversionDoesNotKeepLaterExportsOutOfTheModel()
        {
            var model = new DxfModel();
            // The major axis is 20 along x with ratio 0.5, and an end parameter of π leaves half
            // the ellipse, which the drawing holds as a VisualEllipticalArc.
            model.Entities.Add(new DxfEllipse(new Point3D(0, 0, 0), new Vector3D(20, 0, 0), 0.5) { EndParameter = Math.PI });
            model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(100, 0, 0)));
            string file = Path.Combine(_dir, "arc.dxf");
            DxfWriter.Write(file, model);
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            new DxfSynchronizer(drawing, DxfReader.Read(file), false);

            var exported = new DxfModel();
            var visitor = new VisualDrawingDxfExportVisitor(exported);
            VisualEllipticalArc arc = Assert.Single(drawing.OfType<VisualEllipticalArc>());
            // For this element the conversion throws NotSupportedException instead of returning a
            // result.
            Assert.Throws<NotSupportedException>(() => visitor.ConvertSingleElement(arc));
            Assert.Single(drawing.OfType<VisualLine>()).Accept(visitor);

            // Exactly one DxfLine shows that the export after the failure was written.
            Assert.Single(exported.Entities.OfType<DxfLine>());
        }
    }
}
