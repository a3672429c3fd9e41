using Autodesk.Revit.DB;
using LANRORIX.RevitTools;
using Xunit;

namespace Velranex.Tests.LanrorixRevitToolsTests
{
    public class Coordinate2DHashTests
    {
        /// <summary>
        /// The curtain grid export hashes its nodes with a precision of 3 digits: two grid points
        /// 0.0004 ft apart are one node, a point 0.01 ft away is another.
        /// </summary>
        [Fact]
        public void NodesCloserThanTheRequestedPrecisionAreMerged()
        {
            var nodes = new Coordinate2DHash(3);
            int first = nodes.AddCoordinate(new XYZ(4, 3, 0));

            Assert.Equal(first, nodes.AddCoordinate(new XYZ(4.0004, 3, 0)));
            Assert.NotEqual(first, nodes.AddCoordinate(new XYZ(4.01, 3, 0)));
            Assert.Equal(2, nodes.CoordinateCount());
        }
    }
}
