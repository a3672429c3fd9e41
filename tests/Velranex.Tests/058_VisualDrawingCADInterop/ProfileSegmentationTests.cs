/*
 * Runs a single DXF entity through EntitySegmentator and checks the contour of the ProfileShape it
 * produces. Segment places the entity in a fresh model and calls CheckAndSetHandles before
 * visiting, because the result is read from Profiles under entity.Handle. The filter limits the
 * visitor to lightweight polylines and hatches.
 */
using System.Linq;
using VisualDrawing.CADInterop;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class ProfileSegmentationTests
    {
        private static global::Welnevan.MathF.Extrusion.ProfileShape Segment(DxfEntity entity)
        {
            var model = new DxfModel();
            model.Entities.Add(entity);
            model.CheckAndSetHandles();
            var segmentator = new EntitySegmentator(new UniformArcSegmentationStrategy())
            {
                Filter = DxfEntityFilter.LwPolyline | DxfEntityFilter.Hatch
            };
            entity.Accept(segmentator);
            return (global::Welnevan.MathF.Extrusion.ProfileShape)segmentator.Profiles[entity.Handle];
        }

        /// <summary>
        /// A slot with round ends, the last vertex closing it with one, and a hatch whose square
        /// polyline path is not flagged closed.
        /// </summary>
        [Fact]
        public void ClosingArcsAndPolylinePathsNotFlaggedClosedAreSegmented()
        {
            var slot = new DxfLwPolyline { Closed = true };
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(0, 0), 0));
            // A bulge of 1 makes the segment to the next vertex a counterclockwise semicircle:
            // from (10, 0) to (10, 10) it swings out to (15, 5).
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(10, 0), 1));
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(10, 10), 0));
            // This bulge belongs to the closing segment back to (0, 0). The semicircle from (0,
            // 10) around (0, 5) reaches x = -5, which the contour's minimum x must show.
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(0, 10), 1));
            Assert.Equal(-5, Segment(slot).Contour.Vertices.Min(v => v.x), 6);

            var hatch = new DxfHatch();
            hatch.BoundaryPaths.Add(new DxfHatch.BoundaryPath(BoundaryPathType.Polyline | BoundaryPathType.External)
            {
                PolylineData = new DxfHatch.BoundaryPath.Polyline(false, new[]
                {
                    new DxfHatch.BoundaryPath.Polyline.Vertex(0, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(10, 0, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(10, 10, 0),
                    new DxfHatch.BoundaryPath.Polyline.Vertex(0, 10, 0),
                })
            });
            // The path not flagged closed must still yield exactly its four corners as the
            // contour.
            Assert.Equal(4, Segment(hatch).Contour.Vertices.Length);
        }
    }
}
