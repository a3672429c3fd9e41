/*
 * Exercises VisualDrawingDatabase on one layer that holds a line from (0,0) to (10,0) and a half
 * arc from (20,0) to (30,0). It covers picking by point and by window, layer hiding, the layer
 * extent, undo of a layer removal and group selection. Picks take device pixels, so each test
 * first maps world points through the bitmap device's transform with OnScreen. xUnit builds a new
 * instance per test, so every test starts from a fresh drawing and device.
 */
using System;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.VisualDrawingTests
{
    public class VisualDrawingDatabaseTests
    {
        private readonly VisualDrawingDatabase _drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
        /// <summary>
        /// The 100 x 100 bitmap shows the world box from (-10,-30) to (40,20). That box is 50 units
        /// across, so one pixel spans half a world unit.
        /// </summary>
        private readonly BitmapDrawingDevice _device = new BitmapDrawingDevice(100, 100, new AABB2(new Vect2(-10, -30), new Vect2(40, 20)));
        private readonly Guid _layer;
        private readonly VisualLine _line;
        private readonly VisualSimpleArc _arc;

        public VisualDrawingDatabaseTests()
        {
            _layer = _drawing.CreateEmptyLayer();
            VisualGraphicsResource rsc = _drawing.Factory.GetCachedVisualResource(new VisualPen(Vect4.Black));
            _line = _drawing.Factory.GetVisualLine(_layer, 0, null, Matrix3x3.Identity, rsc, new Vect2(0, 0), new Vect2(10, 0));
            // Half circle from (20,0) counter-clockwise through (25,-5) to (30,0).
            _arc = _drawing.Factory.GetVisualSimpleArc(_layer, 0, null, Matrix3x3.Identity, rsc, new Vect2(20, 0), new Vect2(30, 0), new Vect2(25, 0), true);
            _drawing.AddElement(_line);
            _drawing.AddElement(_arc);
        }

        /// <summary>
        /// Maps a world point to a pixel through the device's homogeneous transform. For example, x
        /// = 5 lands (5 - (-10)) / 50 * 100 = 30 pixels from the left edge.
        /// </summary>
        private Vect2 OnScreen(double x, double y) => _device.TransformToDevice.HomogeneTransform(new Vect2(x, y));

        [Fact]
        public void PickOnTheLineFindsItUntilItsLayerIsHidden()
        {
            Hit hit = _drawing.PickVisibleFirst(OnScreen(5, 0), _device);
            Assert.Same(_line, hit.Top);
            Assert.Equal(Hit.Types.Edge, hit.Type);
            // Eight world units above the line is 16 pixels away, and the test expects that to
            // fall outside the pick reach.
            Assert.Null(_drawing.PickVisibleFirst(OnScreen(5, 8), _device));

            _drawing.HideLayer(_layer);
            // Hiding the layer only takes its elements out of the visible picks. PickFirst with
            // the layer named still finds the line.
            Assert.Empty(_drawing.PickVisible(OnScreen(5, 0), _device));
            Assert.Same(_line, _drawing.PickFirst(OnScreen(5, 0), _layer, _device).Top);
        }

        [Fact]
        public void ExtentOfTheLayerIsTheBoxOfTheLineAndTheArc()
        {
            AABB2 box = _drawing.GetExtent(_layer);
            Assert.Equal(0, box.Min.x, 6);
            Assert.Equal(-5, box.Min.y, 6);
            Assert.Equal(30, box.Max.x, 6);
            // Min x is 0 from the line's start and max x is 30 from the arc's end. Min y is -5
            // from the arc's lowest point at (25,-5), and max y is 0 from the line.
            Assert.Equal(0, box.Max.y, 6);
        }

        [Fact]
        public void UndoOfRemoveLayerBringsTheLayerAndItsElementsBack()
        {
            var remove = new RemoveLayerCommand(_layer, _drawing);
            remove.Execute();
            Assert.False(_drawing.ContainsLayer(_layer));
            Assert.Equal(0, _drawing.Count);

            // Unexecute must bring the layer back visible, with the elements in their old order
            // and still pickable. The arc pick at its lowest point checks that last part.
            remove.Unexecute();
            Assert.True(_drawing.IsLayerVisible(_layer));
            Assert.Equal(new VisualDrawingElement[] { _line, _arc }, _drawing.GetElementsFromLayer(_layer));
            Assert.Same(_arc, _drawing.PickVisibleFirst(OnScreen(25, -5), _device).Top);
        }

        [Fact]
        public void AGroupedElementSelectsItsGroupAndReportsEachMember()
        {
            int selected = 0;
            _drawing.ElementSelected += element => selected++;
            // Groups the line and the arc under a fresh id. Execute is called directly, without a
            // command stack.
            new AddGroupCommand(Guid.NewGuid(), new[] { _line.Id, _arc.Id }.ToList(), _drawing).Execute();

            // Selecting the picked line with true selects its whole group, so the handler runs
            // once per member, giving 2.
            _drawing.SelectElement(_drawing.PickVisibleFirst(OnScreen(5, 0), _device), true);
            Assert.Equal(2, selected);
            Assert.Equal(2, _drawing.SelectedCount);

            // With groups suspended, the call with false on the line drops only the line and
            // leaves the arc selected.
            _drawing.SuspendGroups(true);
            _drawing.SelectElement(_line, false);
            Assert.Equal(new[] { _arc.Id }, _drawing.SelectedElementsById);
        }

        [Fact]
        public void AWindowAroundAMovedLineSelectsItWhereItNowLies()
        {
            _line.ExecuteTransform(Matrix3x3.CreateTranslation(0, 15));

            // A window from (-1,14) to (11,16) holds the whole moved line.
            Vect2 a = OnScreen(-1, 14), b = OnScreen(11, 16);
            // The corners are ordered with Min and Abs because the device transform may flip y,
            // which would otherwise give a negative height.
            var window = new Rectangle(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
            Hit hit = Assert.Single(_drawing.Pick(window, true, _layer, _device));
            Assert.Same(_line, hit.Top);
        }
    }
}
