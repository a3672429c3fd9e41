/*
 * Checks that ellipses keep their geometry between DXF and the drawing model. One ellipse is read
 * from a DXF file by DxfSynchronizer, and a filled one is built in the drawing. Both are moved by
 * a translation and written by VisualDrawingDxfExportVisitor. The exported entity or hatch edge
 * must then sit at the moved centre with its major axis and ratio unchanged. Each test instance
 * gets its own temporary directory, created in the constructor and deleted in Dispose.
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
    public class EllipseRoundTripTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps separate or parallel runs from sharing the directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public EllipseRoundTripTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Recursive delete, since the written DXF file is still inside.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A full ellipse is imported as an ellipse, moved in the drawing, and exported with its
        /// major axis along X at the moved centre.
        /// </summary>
        [Fact]
        public void AFullEllipseImportsAsAnEllipseAndExportsWhereItWasMoved()
        {
            var model = new DxfModel();
            // Centre (50,30), major axis end point (20,0) relative to the centre and minor ratio
            // 0.5, so the radii are 20 and 10.
            model.Entities.Add(new DxfEllipse(new Point3D(50, 30, 0), new Vector3D(20, 0, 0), 0.5));
            string file = Path.Combine(_dir, "ellipse.dxf");
            // Written to disk and read back so the import goes through an actual DXF read.
            DxfWriter.Write(file, model);

            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            new DxfSynchronizer(drawing, DxfReader.Read(file), false);
            VisualEllipse ellipse = Assert.Single(drawing.OfType<VisualEllipse>());
            // A translation by (10,5) moves the centre to (60,35) and must leave the axis and
            // ratio as they were.
            ellipse.ExecuteTransform(global::Welnevan.Math.LinearAlgebra.Matrix3x3.CreateTranslation(10, 5));

            var exported = new DxfModel();
            ellipse.Accept(new VisualDrawingDxfExportVisitor(exported));

            DxfEllipse dxfEllipse = exported.Entities.OfType<DxfEllipse>().Single();
            Assert.Equal(60, dxfEllipse.Center.X, 6);
            Assert.Equal(35, dxfEllipse.Center.Y, 6);
            Assert.Equal(20, dxfEllipse.MajorAxisEndPoint.X, 6);
            Assert.Equal(0, dxfEllipse.MajorAxisEndPoint.Y, 6);
            Assert.Equal(0.5, dxfEllipse.MinorToMajorRatio, 6);
        }

        /// <summary>
        /// A filled ellipse, twice as wide as high and moved, is hatched within its own outline.
        /// </summary>
        [Fact]
        public void AFilledEllipseIsHatchedWithinItsOwnOutline()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var rsc = drawing.Factory.GetCachedVisualResource(new global::VisualDrawing.Graphics.VisualPen(global::Welnevan.Math.LinearAlgebra.Vect4.Black),
                new global::VisualDrawing.Graphics.VisualBrush(global::Welnevan.Math.LinearAlgebra.Vect4.Black));
            VisualEllipse ellipse = drawing.Factory.GetVisualEllipse(drawing.ActualLayer, 0, null, global::Welnevan.Math.LinearAlgebra.Matrix3x3.Identity, rsc,
                new global::Welnevan.Math.LinearAlgebra.Vect2(50, 30), 20, 10);
            ellipse.Filled = true;
            drawing.AddElement(ellipse);
            ellipse.ExecuteTransform(global::Welnevan.Math.LinearAlgebra.Matrix3x3.CreateTranslation(10, 5));

            var exported = new DxfModel();
            ellipse.Accept(new VisualDrawingDxfExportVisitor(exported));

            DxfHatch hatch = exported.Entities.OfType<DxfHatch>().Single();
            // The hatch must have one boundary path made of exactly one ellipse edge.
            var edge = Assert.IsType<DxfHatch.BoundaryPath.EllipseEdge>(Assert.Single(Assert.Single(hatch.BoundaryPaths).Edges));
            Assert.Equal(60, edge.Center.X, 6);
            Assert.Equal(35, edge.Center.Y, 6);
            Assert.Equal(20, edge.MajorAxisEndPoint.X, 6);
            Assert.Equal(0, edge.MajorAxisEndPoint.Y, 6);
            Assert.Equal(0.5, edge.MinorToMajorRatio, 6);
            // Start to end spans 2π, a full turn, so the edge closes around the whole ellipse.
            Assert.Equal(2 * Math.PI, edge.EndAngle - edge.StartAngle, 6);
        }
    }
}
