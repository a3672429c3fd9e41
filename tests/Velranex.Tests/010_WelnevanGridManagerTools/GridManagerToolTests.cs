/*
 * Drives a NetNodeMovementTool through the real WinForms mouse handlers of a GdiUserControl and
 * checks the centre-line dimensions the group recalculates. Mouse turns world coordinates into
 * device pixels with the canvas's transform and calls the control's protected On… handlers by
 * reflection, so the control's own event path runs. The composite tool and the test share one
 * CommandStack, so the drag becomes an undoable command.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GdiDrawingControl;
using VisualDrawing;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.Tools;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;
using Orientation = Welnevan.Math.Geometry.Orientation;

namespace Velranex.Tests.GridManagerToolTests
{
    public class GridManagerToolTests
    {
        /// <summary>
        /// Lengths are kept in the model's order, unsorted, so the expected arrays fix that order
        /// too.
        /// </summary>
        private static double[] HorizontalDimensions(GridPolygonGroup group)
        {
            return group.ExtendedModel.Dimensions2CenterLines
                .Where(d => d.Orientation == Orientation.Horizontal)
                .Select(d => d.Length)
                .ToArray();
        }

        /// <summary>
        /// Raises the control's own mouse event at the screen point of a world position.
        /// </summary>
        private static void Mouse(GdiUserControl canvas, string eventName, double x, double y, MouseButtons button = MouseButtons.None)
        {
            Vect2 p = canvas.Device.TransformToDevice.HomogeneTransform(new Vect2(x, y));
            // Coordinates are rounded to the nearest pixel; the event carries one click and no
            // wheel delta.
            var args = new MouseEventArgs(button, 1, (int)System.Math.Round(p.x), (int)System.Math.Round(p.y), 0);
            // BindingFlags.NonPublic | Instance finds the protected handler; a misspelled name
            // yields null and fails at Invoke.
            typeof(Control).GetMethod(eventName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canvas, new object[] { args });
        }

        [Fact]
        public void DraggingANodeWithTheToolMovesTheDimensions()
        {
            var drawing = new VisualDrawingDatabase(new GdiVisualDrawingFactory());
            var group = new GridPolygonGroup(drawing, new GridObjectConfigurator());
            new QuickGridBuilder(group)
                .AddPolygon(new Vect2(0, 0), new Vect2(2000, 0), new Vect2(2000, 1000), new Vect2(0, 1000))
                .AddVerticalLine(800);
            group.Dimensions2Calculate = XDimensionTargets.CenterLines;
            // The later assertions read the dimensions without recalculating, so they depend on
            // this flag; the explicit call fills them once for the first check.
            group.AutoCalculateExtendedModel = true;
            group.RecalculateExtendedModel();
            Assert.Equal(new[] { 800.0, 1200.0 }, HorizontalDimensions(group));

            var stack = new CommandStack();
            using (var form = new Form { ClientSize = new Size(300, 200) })
            using (var canvas = new GdiUserControl(drawing) { Dock = DockStyle.Fill })
            {
                form.Controls.Add(canvas);
                form.Show();
                CompositeGDITool.CreateAndAttach(canvas, stack).AddSubtool(new NetNodeMovementTool(group));

                // The control passes a move to the tools before it records the position, so the
                // cursor is moved onto each point twice.
                Mouse(canvas, "OnMouseMove", 800, 1000);
                // The press lands on the division's top end at (800, 1000), on the upper outline
                // edge.
                Mouse(canvas, "OnMouseDown", 800, 1000, MouseButtons.Left);
                Mouse(canvas, "OnMouseMove", 1200, 1000, MouseButtons.Left);
                Mouse(canvas, "OnMouseMove", 1200, 1000, MouseButtons.Left);
                Mouse(canvas, "OnMouseUp", 1200, 1000, MouseButtons.Left);
            }

            // Dragging that end to x = 1200 turns two horizontal dimensions into three, which
            // still sum to the 2000 width.
            Assert.Equal(new[] { 800.0, 400.0, 800.0 }, HorizontalDimensions(group));
            stack.Undo();
            Assert.Equal(new[] { 800.0, 1200.0 }, HorizontalDimensions(group));
        }
    }
}
