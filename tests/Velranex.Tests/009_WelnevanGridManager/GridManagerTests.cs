/*
 * Builds small grids with QuickGridBuilder, changes them with bay commands or a movement
 * descriptor, and checks the result through the sorted widths of the group's infills. Commands run
 * through a CommandStack when undo is tested, and directly otherwise. After each change the tests
 * call GetResult on the same builder again before they read the infills.
 */
using System;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Xunit;

namespace Velranex.Tests.GridManagerTests
{
    public class GridManagerTests
    {
        /// <summary>
        /// Widths are sorted ascending so the assertions do not depend on the order of AllInfills;
        /// a 2000 grid split at 800 yields {800, 1200}.
        /// </summary>
        private static double[] InfillWidths(GridPolygonGroup group)
        {
            return group.AllInfills.Select(infill => infill.BoundingBox.Width).OrderBy(w => w).ToArray();
        }

        [Fact]
        public void InsertingABayGivesTwoInfillsAndUndoRestoresOne()
        {
            var builder = new QuickGridBuilder(2000, 1000);
            GridPolygonGroup group = builder.GetResult();
            Assert.Equal(new[] { 2000.0 }, InfillWidths(group));

            var stack = new CommandStack();
            // A vertical bay at position 0, extended in the Plus direction by 800, splits the 2000
            // width into 800 and 2000 − 800 = 1200; the height stays 1000.
            stack.Execute(new GInsertBayLockedCommand(group, Orientation.Vertical, 0, BayExtensionMode.Plus, 800));
            builder.GetResult();
            Assert.Equal(new[] { 800.0, 1200.0 }, InfillWidths(group));
            Assert.All(group.AllInfills, infill => Assert.Equal(1000, infill.BoundingBox.Height, 6));

            stack.Undo();
            builder.GetResult();
            Assert.Equal(new[] { 2000.0 }, InfillWidths(group));
            // After undo the single infill is again a rectangle of four contour segments.
            Assert.Equal(4, group.Single().ContourSegments.Count());
        }

        [Fact]
        public void ChangingAMiddleBayFromItsStartShiftsTheDivisionsBeforeIt()
        {
            var builder = new QuickGridBuilder(2000, 1000).AddVerticalLine(800).AddVerticalLine(1400);
            GridPolygonGroup group = builder.GetResult();

            // Unlocked: the divisions before the bay shift with its start, the one after it stays.
            var stack = new CommandStack();
            // The 600 wide bay 800–1400 becomes 1000 wide and grows Minus, so its start moves from
            // 800 to 400 and the outline edge at 0 shifts by −400 with it: widths 400 − (−400) =
            // 800, 1000 and 2000 − 1400 = 600.
            stack.Execute(new GChangeBayThicknessCommand(group, Orientation.Vertical, 800, 1400, 1000,
                BayExtensionMode.Minus, ChainingMode.UnlockedShiftOtherDivisions));
            builder.GetResult();
            Assert.Equal(new[] { 600.0, 800.0, 1000.0 }, InfillWidths(group));

            // With the outline locked, a start pushed past the contour is refused.
            Assert.Throws<InvalidOperationException>(() => new GChangeBayThicknessCommand(group, Orientation.Vertical, 400, 1400, 2200,
                BayExtensionMode.Minus, ChainingMode.LockOutlineShiftOtherDivisions).Execute());
        }

        [Fact]
        public void ALineMovedAcrossTwoPolygonsStopsAtTheNarrowerOne()
        {
            // The lower square spans x 0 to 1000 and the upper rectangle 0 to 2000; the vertical
            // line at 500 crosses both.
            var builder = new QuickGridBuilder()
                .AddPolygon(new Vect2(0, 0), new Vect2(1000, 0), new Vect2(1000, 1000), new Vect2(0, 1000))
                .AddPolygon(new Vect2(0, 1000), new Vect2(2000, 1000), new Vect2(2000, 2000), new Vect2(0, 2000))
                .AddVerticalLine(500);
            GridPolygonGroup group = builder.GetResult();

            var descriptor = new GNcMovementDescriptor(group, -1, Orientation.Vertical, 500, 800, false);
            Assert.True(descriptor.IsValid);
            Assert.Equal(500, descriptor.Offset, 6);
        }
    }
}
