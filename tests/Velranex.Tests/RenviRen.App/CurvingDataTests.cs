/*
 * Builds a curved grid group as a panel 2000 wide and 1000 high with one vertical bar at x = 0. It
 * then turns the handle at x = -1000 to a right angle and checks that CurvingData places
 * separators only at the panel's two ends. The bar is added inside BeginOperation/EndOperation,
 * and the angle change runs after that bracket.
 */
using System.Linq;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class CurvingDataTests
    {
        [Fact]
        public void AKinkedFirstHandleBoundsTheCurvingDataOnce()
        {
            // A 2000 wide, 1000 high panel with one straight vertical bar at x = 0, as the static
            // template builds it, whose first handle (x = -1000) is set to 90 degrees.
            var group = new global::RenviRen.Structure.GridManager.RenviRenCurvedGpGroup(new global::RenviRen.Structure.GridManager.RenviRenCurvedGridObjectFactory());
            var gp = group.AddGridPolygon(new[] {
                new global::Welnevan.Math.LinearAlgebra.Vect2(-1000, 0), new global::Welnevan.Math.LinearAlgebra.Vect2(1000, 0),
                new global::Welnevan.Math.LinearAlgebra.Vect2(1000, 1000), new global::Welnevan.Math.LinearAlgebra.Vect2(-1000, 1000) });
            group.BeginOperation();
            new global::Welnevan.GridManager.Commands.GAddStraightSegmentCommand(group, -1, new global::Welnevan.Math.Geometry.Line2(global::Welnevan.Math.Geometry.Orientation.Vertical, 0)).Execute();
            group.EndOperation();
            new global::RenviRen.Structure.GridManager.Commands.ChangeAngleCommand(group, global::Welnevan.Math.Geometry.Orientation.Vertical, -1000, System.Math.PI / 2).Execute();

            var curving = new global::RenviRen.Structure.Templates.Curved.CurvingData(group);

            // Separators at -1000 and 1000 only: the kinked handle adds no bound of its own, and
            // one interval spans the whole width.
            Assert.Equal(new[] { -1000d, 1000d }, curving.Separators.Select(s => s.Position));
            Assert.Equal(1, curving.IntervalsCount);
        }
    }
}
