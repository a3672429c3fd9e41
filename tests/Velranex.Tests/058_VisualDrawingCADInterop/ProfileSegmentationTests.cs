/*
 * Checks that EntitySegmentator turns DXF entities into correct profile contours. Each test wraps
 * one entity in a model and segments it with uniform arc segmentation. It then evaluates the
 * profile stored under the entity's handle through a library with the profile and path managers
 * registered. The checks cover closing bulges, hatch polyline paths without the closed flag, and
 * an ellipse whose major axis is not along x.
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
            // Handles are assigned here because the profile is looked up by entity.Handle after
            // segmentation.
            model.CheckAndSetHandles();
            var segmentator = new EntitySegmentator(new UniformArcSegmentationStrategy())
            {
                Filter = DxfEntityFilter.LwPolyline | DxfEntityFilter.Hatch | DxfEntityFilter.Ellipse
            };
            // The entity visits the segmentator, which passes it only if its type is in the
            // filter.
            entity.Accept(segmentator);
            var library = new global::Welnevan.ProductModeling.Library();
            global::Welnevan.ProductModeling.Extensions.MathFExtensions.RegisterProfileAndPathManagers(library);
            return global::Welnevan.MathF.Extrusion.ShapeExtensions.EvaluateProfile(segmentator.Profiles[entity.Handle], library);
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
            // Bulge 1 is a half circle, so the edge from (10,0) to (10,10) bows out to x 15.
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(10, 0), 1));
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(10, 10), 0));
            slot.Vertices.Add(new DxfLwPolyline.Vertex(new Point2D(0, 10), 1));
            // The last vertex's bulge makes the closing edge from (0,10) back to (0,0) a half
            // circle reaching x -5; without that arc the minimum would stay 0.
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
            // The false flag leaves the path unclosed, yet the square must still give its four
            // corners as the contour.
            Assert.Equal(4, Segment(hatch).Contour.Vertices.Length);
        }

        /// <summary>
        /// An ellipse about (50,30) whose major axis, 20 long, points along y, half as wide.
        /// </summary>
        [Fact]
        public void AnEllipseKeepsTheDirectionOfItsMajorAxis()
        {
            // The major axis (0,20) lies along y and ratio 0.5 gives a minor radius of 10 along x,
            // so the outline spans x 40 to 60 and y 10 to 50.
            var outline = Segment(new DxfEllipse(new Point3D(50, 30, 0), new Vector3D(0, 20, 0), 0.5)).Contour.Vertices;
            Assert.Equal(40, outline.Min(v => v.x), 6);
            Assert.Equal(60, outline.Max(v => v.x), 6);
            Assert.Equal(10, outline.Min(v => v.y), 6);
            Assert.Equal(50, outline.Max(v => v.y), 6);
        }
    }
}
