/*
 * Writes small DXF models to a per-test temporary folder and reads them back through DxfImport.
 * Each test then checks which visual elements the import yields and what ErrorMessage holds. Every
 * test follows the same order: build DxfModel entities, write them with DxfWriter.Write to a file
 * under _dir, create the import with NewImport, call Read, then inspect either the
 * VisualDrawingDatabase or import.Elements. xUnit builds a new instance per test, so the
 * constructor creates a fresh _dir and Dispose removes it along with everything written inside.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop.Import.Dxf;
using VisualDrawing.Elements;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class LegacyDxfImportTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the Guid as 32 hex digits without hyphens, so each test instance
        /// gets its own folder name.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public LegacyDxfImportTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // The delete is recursive because the folder still holds the .dxf file the test wrote,
            // and a non-recursive delete throws on a non-empty folder.
            Directory.Delete(_dir, true);
        }

        private DxfImport NewImport(string file, VisualDrawingDatabase drawing)
        {
            // The device is a 100 by 100 bitmap over the box from (-100, -100) to (400, 100). That
            // box holds every coordinate these tests write, from x = -30 for the mirrored arc to x
            // = 310 for the triangle.
            var device = new BitmapDrawingDevice(100, 100, new global::Welnevan.Math.Geometry.AABB2(
                new global::Welnevan.Math.LinearAlgebra.Vect2(-100, -100), new global::Welnevan.Math.LinearAlgebra.Vect2(400, 100)));
            return new DxfImport(file, drawing, device);
        }

        /// <summary>
        /// A mirrored arc, a square hatch, a closed triangle that no hatch matches, and a hatch
        /// whose boundary has two arc edges in a row.
        /// </summary>
        [Fact]
        public void MirroredArcsUnmatchedPolylinesAndHatchesWithArcsInARowAreImported()
        {
            var model = new DxfModel();
            // With the extrusion axis (0, 0, -1), the DXF arbitrary axis rule points the object X
            // axis along world -x. The centre (20, 0) therefore lands at x = -20, and the quarter
            // arc from 0 to π/2 runs from (-30, 0) to (-20, 10), which gives the bounding box from
            // -30 to -20 checked below.
            model.Entities.Add(new DxfArc(new Point3D(20, 0, 0), 10, 0, Math.PI / 2) { ZAxis = new Vector3D(0, 0, -1) });
            var square = new DxfHatch();
            square.BoundaryPaths.Add(new DxfHatch.BoundaryPath(BoundaryPathType.Polyline | BoundaryPathType.External)
            {
                PolylineData = new DxfHatch.BoundaryPath.Polyline(true, new[]
                {
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 10, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 10, 0),
                })
            });
            model.Entities.Add(square);
            // No hatch boundary runs through (300, 0), (310, 0) and (310, 10), so this closed
            // polyline has no match and must still come out as a shape reaching x = 310.
            var triangle = new DxfLwPolyline { Closed = true };
            triangle.Vertices.Add(new Point2D(300, 0));
            triangle.Vertices.Add(new Point2D(310, 0));
            triangle.Vertices.Add(new Point2D(310, 10));
            model.Entities.Add(triangle);
            var rounded = new DxfHatch();
            // This path is built from edges rather than polyline data: a line to (110, 0), a
            // quarter arc of radius 5 about (110, 5) up to (115, 5), a second quarter arc straight
            // after it to (110, 10), then a line back to (100, 0). Its leftmost point, x = 100,
            // identifies the resulting shape.
            var path = new DxfHatch.BoundaryPath(BoundaryPathType.External);
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(100, 0), new Point2D(110, 0)));
            path.Edges.Add(new DxfHatch.BoundaryPath.ArcEdge { Center = new Point2D(110, 5), Radius = 5, StartAngle = -Math.PI / 2, EndAngle = 0 });
            path.Edges.Add(new DxfHatch.BoundaryPath.ArcEdge { Center = new Point2D(110, 5), Radius = 5, StartAngle = 0, EndAngle = Math.PI / 2 });
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(110, 10), new Point2D(100, 0)));
            rounded.BoundaryPaths.Add(path);
            model.Entities.Add(rounded);
            string file = Path.Combine(_dir, "legacy.dxf");
            DxfWriter.Write(file, model);

            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var import = NewImport(file, drawing);
            import.Read();

            // An empty ErrorMessage shows the read finished without a reported error; the last
            // test shows the non-empty case.
            Assert.Equal(string.Empty, import.ErrorMessage);
            var arc = Assert.Single(drawing.OfType<VisualSimpleArc>());
            Assert.Equal(-30, arc.BoundingBox.Min.x, 6);
            Assert.Equal(-20, arc.BoundingBox.Max.x, 6);
            Assert.Contains(drawing.OfType<VisualShape>(), s => s.BoundingBox.Max.x == 310);
            Assert.Contains(drawing.OfType<VisualShape>(), s => s.BoundingBox.Min.x == 100);
        }

        /// <summary>
        /// Imported as a collection, an open polyline and a hatch are returned and the drawing is
        /// left alone; a closed polyline that traces the hatch is dropped as in the drawing.
        /// </summary>
        [Fact]
        public void ImportingAsACollectionReturnsPolylinesWithoutAddingThemToTheDrawing()
        {
            var model = new DxfModel();
            var open = new DxfLwPolyline();
            open.Vertices.Add(new Point2D(0, 20));
            open.Vertices.Add(new Point2D(30, 20));
            open.Vertices.Add(new Point2D(30, 40));
            model.Entities.Add(open);
            var square = new DxfHatch();
            square.BoundaryPaths.Add(new DxfHatch.BoundaryPath(BoundaryPathType.Polyline | BoundaryPathType.External)
            {
                PolylineData = new DxfHatch.BoundaryPath.Polyline(true, new[]
                {
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(210, 10, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(200, 10, 0),
                })
            });
            model.Entities.Add(square);
            var outline = new DxfLwPolyline { Closed = true };
            outline.Vertices.Add(new Point2D(200, 0));
            outline.Vertices.Add(new Point2D(210, 0));
            outline.Vertices.Add(new Point2D(210, 10));
            outline.Vertices.Add(new Point2D(200, 10));
            model.Entities.Add(outline);
            string file = Path.Combine(_dir, "collection.dxf");
            DxfWriter.Write(file, model);

            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var import = NewImport(file, drawing);
            import.AddToDatabase = false;
            import.Read();

            Assert.Empty(drawing.OfType<VisualDrawingElement>());
            Assert.Single(import.Elements.OfType<VisualPolyCurve>());
            Assert.Single(import.Elements.OfType<VisualShape>());
        }

        [Fact]
        public void ReadingAFileThatCannotBeOpenedEndsWithTheOpeningError()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            // Nothing is ever written under this name, so opening fails; Read still returns and
            // leaves the reason in ErrorMessage.
            var import = NewImport(Path.Combine(_dir, "missing.dxf"), drawing);
            import.Read();

            Assert.NotEqual(string.Empty, import.ErrorMessage);
        }
    }
}
