/*
 * Exercises drawing elements of a VisualDrawingDatabase built on the GDI factory. Ellipses,
 * circles, dots and elliptical arcs are added to the actual layer and checked in several ways: by
 * rendering into a BitmapDrawingDevice and reading pixels, by their bounding boxes, by snapping
 * and picking, and by dragging arc ends. Two tests check how the factory caches and clears pen and
 * brush resources. xUnit builds a new instance for each test, so each test gets a fresh drawing
 * and its own black-pen resource from the constructor.
 */
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.VisualDrawingTests
{
    public class VisualElementsTests
    {
        private readonly VisualDrawingDatabase _drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
        private readonly VisualGraphicsResource _rsc;

        public VisualElementsTests()
        {
            // The black-pen resource handed to the elements the drawing tests create.
            _rsc = _drawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black));
        }

        [Fact]
        public void AnEllipseOutlineIsDrawnWhereTheEllipseLies()
        {
            // Centre (15,-5) with radii 10 and 5, so the rightmost point is (25,-5) and the top
            // (15,0).
            VisualEllipse ellipse = _drawing.Factory.GetVisualEllipse(_drawing.ActualLayer, 0, null, Matrix3x3.Identity, _rsc, new Vect2(15, -5), 10, 5);
            // Outline only, so the check below looks at edge pixels rather than a filled interior.
            ellipse.Filled = false;
            _drawing.AddElement(ellipse);
            // A 100x100 bitmap over world (-10,-30) to (40,20), 50 units each way, so one pixel
            // covers half a unit.
            using (var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-10, -30), new Vect2(40, 20))))
            {
                _drawing.DrawVisibleLayers(device);

                // The right and the top end of the outline.
                foreach (Vect2 world in new[] { new Vect2(25, -5), new Vect2(15, 0) })
                {
                    Vect2 p = device.TransformToDevice.HomogeneTransform(world);
                    // Searches the 3x3 pixels around the point, so an outline one pixel off after
                    // the cast to int still counts; any dark pixel there means the outline was
                    // drawn.
                    Assert.Contains(Enumerable.Range(-1, 3).SelectMany(dx => Enumerable.Range(-1, 3), (dx, dy) => device.Bitmap.GetPixel((int)p.x + dx, (int)p.y + dy)),
                        pixel => pixel.GetBrightness() < 0.5f);
                }
            }
        }

        [Fact]
        public void ARotatedCircleOrEllipseKeepsABoxAroundItsWholeOutline()
        {
            Matrix3x3 eighthTurn = Matrix3x3.CreateRotation(System.Math.PI / 4);
            VisualCircle circle = _drawing.Factory.GetVisualCircle(_drawing.ActualLayer, 0, null, eighthTurn, _rsc, new Vect2(0, 0), 10);
            VisualEllipse ellipse = _drawing.Factory.GetVisualEllipse(_drawing.ActualLayer, 0, null, eighthTurn, _rsc, new Vect2(0, 0), 10, 5);
            _drawing.AddElement(circle);
            _drawing.AddElement(ellipse);

            // The circle reaches 10 on each side, the ellipse turned by 45 degrees about 7.9.
            foreach (var (element, reach) in new (VisualDrawingElement, double)[] { (circle, 10.0), (ellipse, 7.9) })
            {
                // For radii 10 and 5 turned by 45 degrees the half extent is sqrt(10²·½ + 5²·½) =
                // sqrt(62.5) ≈ 7.906, so 7.9 is just inside it; the box may be larger but not
                // smaller.
                AABB2 box = element.BoundingBox;
                Assert.True(box.Min.x <= -reach && box.Max.x >= reach && box.Min.y <= -reach && box.Max.y >= reach, element + ": " + box);
            }
        }

        [Fact]
        public void APlainPenResourceIsNotTheCachedOneWithOtherSelectionPens()
        {
            // As the line tool of the CAD import caches it: a gray pen, green when selected.
            Vect4 gray = new Vect4(0.5, 0.5, 0.5, 1);
            VisualGraphicsResource lineTool = _drawing.Factory.GetCachedVisualResource(new VisualPen(gray), new VisualPen(new Vect4(0, 1, 0, 1)),
                new VisualPen(new Vect4(0, 0, 1, 1)), new VisualPen(new Vect4(1, 0, 0, 1)), null, null, null, null, null);

            // Only the main pen is given, so this request differs from the line tool's even though
            // both share the gray main pen.
            VisualGraphicsResource plain = _drawing.Factory.GetCachedVisualResource(new VisualPen(gray));

            Assert.NotSame(lineTool, plain);
            Assert.Equal(gray, plain.VSelectedPen.Color);
            // A second identical request must return the same cached object.
            Assert.Same(plain, _drawing.Factory.GetCachedVisualResource(new VisualPen(gray)));
        }

        [Fact]
        public void PensAndBrushesSetToNoneLeaveTheResourceWithoutThem()
        {
            VisualGraphicsResource rsc = _drawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black), new VisualBrush(Vect4.White));

            // Null for every pen and brush slot clears them, which HasPen and HasBrush then
            // report.
            rsc.SetPens(null, null, null, null);
            rsc.SetBrushes(null, null, null, null);

            Assert.False(rsc.HasPen);
            Assert.False(rsc.HasBrush);
        }

        [Fact]
        public void AFilledRectangleDotIsFilledOnScreen()
        {
            _drawing.AddElement(_drawing.Factory.GetVisualDot(_drawing.ActualLayer, 0, _rsc, new Vect2(0, 0), VisualDot.DotType.FilledRectangle, 10));
            using (var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-50, -50), new Vect2(50, 50))))
            {
                _drawing.DrawVisibleLayers(device);

                // The dot's centre maps to the middle of the bitmap, where a filled dot must leave
                // a dark pixel.
                Vect2 p = device.TransformToDevice.HomogeneTransform(new Vect2(0, 0));
                Assert.True(device.Bitmap.GetPixel((int)p.x, (int)p.y).GetBrightness() < 0.5f);
            }
        }

        [Fact]
        public void DraggingAnEndOfAClockwiseArcMovesThatEndOnly()
        {
            // A quarter arc drawn clockwise from the top (0,10) to the right (10,0).
            VisualEllipticalArc arc = _drawing.Factory.GetVisualEllipticalArc(_drawing.ActualLayer, 0, null, Matrix3x3.Identity, _rsc, new Vect2(0, 0), 10, 10, 90, -90);
            _drawing.AddElement(arc);

            // Dragging the start handle must move only the start vertex; the end stays at (10,0).
            arc.Move(new Vect2(-10, 0), new Hit(arc, Hit.Types.StartGismo));
            AssertNear(new Vect2(-7.0711, 7.0711), arc.GetStartVertex());
            AssertNear(new Vect2(10, 0), arc.GetEndVertex());

            // Then the end handle: the start keeps its new place and the end lands at 315 degrees
            // on the radius-10 circle (7.0711 = 10·cos 45°).
            arc.Move(new Vect2(0, -10), new Hit(arc, Hit.Types.EndGismo));
            AssertNear(new Vect2(-7.0711, 7.0711), arc.GetStartVertex());
            AssertNear(new Vect2(7.0711, -7.0711), arc.GetEndVertex());
        }

        [Fact]
        public void AnArcTwiceAsWideAsHighSnapsToItsOwnEdge()
        {
            // The upper half of an ellipse 10 wide and 5 high about (5,5).
            VisualEllipticalArc arc = _drawing.Factory.GetVisualEllipticalArc(_drawing.ActualLayer, 0, null, Matrix3x3.Identity, _rsc, new Vect2(5, 5), 10, 5, 0, 180);
            _drawing.AddElement(arc);
            using (var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-10, -10), new Vect2(20, 20))))
            {
                // A point 0.2 above the arc's top, within snap distance 0.5, snaps to the edge at
                // the top, (5,10).
                SnapResult top = _drawing.Snap(new Vect2(5, 10.2), 0.5, new[] { _drawing.ActualLayer }, device);
                Assert.Equal(SnapType.Edge, top.Type);
                AssertNear(new Vect2(5, 10), top.Location);
                Vect2 onEdge = _drawing.Snap(new Vect2(10, 9.5), 0.5, new[] { _drawing.ActualLayer }, device).Location;
                // Whatever point the snap returns must satisfy the ellipse equation ((x-5)/10)² +
                // ((y-5)/5)² = 1 to six digits.
                Assert.Equal(1, System.Math.Pow((onEdge.x - 5) / 10, 2) + System.Math.Pow((onEdge.y - 5) / 5, 2), 6);
            }
        }

        [Fact]
        public void AnArcOverAngleZeroRunsFromItsStartOverZeroToItsEnd()
        {
            // From 300 degrees over 90 to 30: the right of the circle, not the 270 degrees left of it.
            VisualEllipticalArc arc = _drawing.Factory.GetVisualEllipticalArc(_drawing.ActualLayer, 0, null, Matrix3x3.Identity, _rsc, new Vect2(0, 0), 10, 10, 300, 90);
            _drawing.AddElement(arc);

            AABB2 box = arc.BoundingBox;
            // The arc spans 300 to 30 degrees through 0, so its leftmost points are the ends at x
            // = 10·cos 60° = 5; an arc the other way round would reach -10.
            Assert.True(box.Min.x > 4.99 && box.Max.x > 9.9, box.ToString());
            // Its edge is picked on both sides of angle 0.
            using (var device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-20, -20), new Vect2(20, 20))))
            {
                // (10,0) is angle 0, (8.66,-5) is 330 degrees and (8.66,5) is 30 degrees, the
                // arc's end; picking must work on both sides of the wrap at 0.
                foreach (Vect2 world in new[] { new Vect2(10, 0), new Vect2(8.66, -5), new Vect2(8.66, 5) })
                {
                    Assert.Same(arc, _drawing.PickVisibleFirst(device.TransformToDevice.HomogeneTransform(world), device)?.Top);
                }
            }
        }

        private static void AssertNear(Vect2 expected, Vect2 actual)
        {
            // Three decimals are enough for expected values such as 7.0711.
            Assert.Equal(expected.x, actual.x, 3);
            Assert.Equal(expected.y, actual.y, 3);
        }
    }
}
