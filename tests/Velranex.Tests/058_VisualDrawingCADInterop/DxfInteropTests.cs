/*
 * Writes one DXF with a line, a radius-20 quarter arc, a three-vertex open polyline and a hatch
 * whose boundary is a four-corner polyline, then checks two import paths against it. The first
 * test imports with DxfSynchronizer and checks the resulting elements. It then exports them
 * through VisualDrawingDxfExportVisitor into a new model and reads that file back to compare
 * entity types and sizes. The second test reads the same file with DxfImport, which also takes a
 * drawing device, and checks each element's bounding box. Each instance owns a unique temp folder,
 * deleted on Dispose.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop;
using VisualDrawing.CADInterop.Export.Dxf2;
using VisualDrawing.CADInterop.Import.Dxf;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class DxfInteropTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));
        private readonly string _file;

        /// <summary>
        /// A line, a quarter arc, an open polyline and a hatch over a 10 x 5 rectangle.
        /// </summary>
        public DxfInteropTests()
        {
            Directory.CreateDirectory(_dir);
            _file = Path.Combine(_dir, "shapes.dxf");
            var model = new DxfModel();
            model.Entities.Add(new DxfLine(new Point3D(0, 0, 0), new Point3D(100, 0, 0)));
            // The angles are in radians. The arc sweeps from 0 to π/2, that is from (70,50) to
            // (50,70) around (50,50).
            model.Entities.Add(new DxfArc(new Point3D(50, 50, 0), 20, 0, Math.PI / 2));
            var polyline = new DxfLwPolyline();
            polyline.Vertices.Add(new Point2D(0, 20));
            polyline.Vertices.Add(new Point2D(30, 20));
            polyline.Vertices.Add(new Point2D(30, 40));
            model.Entities.Add(polyline);
            var hatch = new DxfHatch();
            // This is a polyline boundary through the corners (200,0), (210,0), (210,5) and
            // (200,5).
            var path = new DxfHatch.BoundaryPath(BoundaryPathType.Polyline | BoundaryPathType.External)
            {
                PolylineData = new DxfHatch.BoundaryPath.Polyline(true, new[]
                {
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 5, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 5, 0),
                })
            };
            hatch.BoundaryPaths.Add(path);
            model.Entities.Add(hatch);
            DxfWriter.Write(_file, model);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static VisualDrawingDatabase NewDrawing()
        {
            return new VisualDrawingDatabase(new GdiVisualDrawingFactory());
        }

        [Fact]
        public void ImportedShapesExportToADxfThatReadsBackToTheSameEntities()
        {
            VisualDrawingDatabase drawing = NewDrawing();
            new DxfSynchronizer(drawing, DxfReader.Read(_file), false);

            var line = Assert.Single(drawing.OfType<VisualLine>());
            Assert.Equal(new Vect2(100, 0), line.EndVertex);
            var arc = Assert.Single(drawing.OfType<VisualSimpleArc>());
            Assert.Equal(new Vect2(50, 50), arc.GetCenter());
            Assert.Equal(20, arc.Radius, 6);
            // Three vertices give two segments, so the poly curve holds two curves.
            Assert.Equal(2, Assert.Single(drawing.OfType<VisualPolyCurve>()).Curves.Count());
            // The hatch becomes a VisualShape whose main contour keeps the four corners.
            Assert.Equal(4, Assert.Single(drawing.OfType<VisualShape>()).MainContourVertexCount);

            var exported = new DxfModel();
            var visitor = new VisualDrawingDxfExportVisitor(exported);
            // ToList takes a snapshot before visiting. Each element's Accept writes its own entity
            // into the exported model.
            foreach (VisualDrawingElement element in drawing.ToList())
                element.Accept(visitor);
            string exportFile = Path.Combine(_dir, "exported.dxf");
            DxfWriter.Write(exportFile, exported);

            DxfModel readBack = DxfReader.Read(exportFile);
            // The type names are sorted so the check doesn't depend on the order in which the
            // visitor added the entities.
            Assert.Equal(new[] { "ARC", "HATCH", "LINE", "LWPOLYLINE" }, readBack.Entities.Select(e => e.EntityType).OrderBy(t => t).ToArray());
            var readLine = readBack.Entities.OfType<DxfLine>().Single();
            Assert.Equal(100, readLine.End.X, 6);
            var readArc = readBack.Entities.OfType<DxfArc>().Single();
            Assert.Equal(20, readArc.Radius, 6);
            Assert.Equal(3, readBack.Entities.OfType<DxfLwPolyline>().Single().Vertices.Count);
            // The hatch must come back with a single boundary path whose polyline data has the
            // four corners.
            Assert.Equal(4, readBack.Entities.OfType<DxfHatch>().Single().BoundaryPaths.Single().PolylineData.Vertices.Count);
        }

        [Fact]
        public void LegacyImportReadsTheSameFile()
        {
            VisualDrawingDatabase drawing = NewDrawing();
            // The device box from (0,0) to (300,100) spans all four shapes.
            var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(0, 0), new Vect2(300, 100)));
            var import = new DxfImport(_file, drawing, device);
            import.Read();

            // An empty message means DxfImport recorded no error.
            Assert.Equal(string.Empty, import.ErrorMessage);
            Assert.Equal(new Vect2(100, 0), Assert.Single(drawing.OfType<VisualLine>()).EndVertex);
            // The box maxima come from the shapes: the arc gives (70,70) from centre (50,50) plus
            // radius 20, the polyline gives (30,40) from its last vertex, and the hatch gives
            // (210,5) from its far corner.
            Assert.Equal(new Vect2(70, 70), Assert.Single(drawing.OfType<VisualSimpleArc>()).BoundingBox.Max);
            Assert.Equal(new Vect2(30, 40), Assert.Single(drawing.OfType<VisualPolyCurve>()).BoundingBox.Max);
            Assert.Equal(new Vect2(210, 5), Assert.Single(drawing.OfType<VisualShape>()).BoundingBox.Max);
        }
    }
}
