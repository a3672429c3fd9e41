/*
 * Writes three hatches bounded by explicit edges to a temporary DXF and checks that
 * DxfSynchronizer turns each one into a VisualShape. The cases are two boundaries closed by very
 * few edges and one whose first edges double back on themselves. These go through the model
 * cleaning that the synchronizer runs by default. EdgeHatch wraps the given edges in one external
 * boundary path on a new hatch.
 */
using System;
using System.IO;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.CADInterop;
using VisualDrawing.Elements;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class HatchBoundaryCleaningTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "velranex-058-" + Guid.NewGuid().ToString("N"));

        public HatchBoundaryCleaningTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static DxfHatch EdgeHatch(params DxfHatch.BoundaryPath.Edge[] edges)
        {
            var hatch = new DxfHatch();
            var path = new DxfHatch.BoundaryPath(BoundaryPathType.External);
            path.Edges.AddRange(edges);
            hatch.BoundaryPaths.Add(path);
            return hatch;
        }

        /// <summary>
        /// A hatched circle (one full arc edge), a half disc (a line and an arc) and a triangle
        /// that starts with a spike out and back are imported with the model cleaning that the
        /// synchronizer runs by default.
        /// </summary>
        [Fact]
        public void HatchesClosedByFewEdgesOrStartingWithASpikeAreImported()
        {
            var model = new DxfModel();
            // A single arc edge from 0 to 2π radians closes a circle of radius 10 about the
            // origin.
            model.Entities.Add(EdgeHatch(new DxfHatch.BoundaryPath.ArcEdge
            {
                Center = new Point2D(0, 0), Radius = 10, StartAngle = 0, EndAngle = 2 * Math.PI
            }));
            // This is a half disc: a diameter from (40,0) to (60,0), closed by an arc of radius 10
            // over 0 to π.
            model.Entities.Add(EdgeHatch(
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(40, 0), new Point2D(60, 0)),
                new DxfHatch.BoundaryPath.ArcEdge { Center = new Point2D(50, 0), Radius = 10, StartAngle = 0, EndAngle = Math.PI }));
            // The first two edges run out to (105,0) and back, making a zero-area spike before the
            // triangle (100,0), (110,0), (110,10).
            model.Entities.Add(EdgeHatch(
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(100, 0), new Point2D(105, 0)),
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(105, 0), new Point2D(100, 0)),
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(100, 0), new Point2D(110, 0)),
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(110, 0), new Point2D(110, 10)),
                new DxfHatch.BoundaryPath.LineEdge(new Point2D(110, 10), new Point2D(100, 0))));
            string file = Path.Combine(_dir, "hatches.dxf");
            DxfWriter.Write(file, model);

            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            new DxfSynchronizer(drawing, DxfReader.Read(file), false);

            var shapes = drawing.OfType<VisualShape>().ToList();
            Assert.Equal(3, shapes.Count);
            // Only the full circle reaches below y = 0, because the half disc's arc covers the
            // upper half and the triangle sits on y = 0. A minimum of -10 therefore shows the
            // circle kept its lower half.
            Assert.Equal(-10, shapes.Min(s => s.BoundingBox.Min.y), 6);
        }
    }
}
