/*
 * Checks that HatchSkinner applies a SkinnedVertexGroup's transform only to the boundary edges in
 * the group's range from start to end, leaving the other edges unchanged.
 */
using System.Collections.Generic;
using VisualDrawing.CADInterop;
using WW.Cad.Model.Entities;
using WW.Math;
using Xunit;

namespace Velranex.Tests.CADInteropTests
{
    public class HatchSkinningTests
    {
        /// <summary>
        /// A square of four line edges whose only group moves edges 2 and 3; edges 0 and 1 stay.
        /// </summary>
        [Fact]
        public void AGroupOfEdgesMovesOnlyTheEdgesFromItsStartToItsEnd()
        {
            var path = new DxfHatch.BoundaryPath(BoundaryPathType.External);
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(0, 0), new Point2D(10, 0)));
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(10, 0), new Point2D(10, 10)));
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(10, 10), new Point2D(0, 10)));
            path.Edges.Add(new DxfHatch.BoundaryPath.LineEdge(new Point2D(0, 10), new Point2D(0, 0)));
            var hatch = new DxfHatch();
            hatch.BoundaryPaths.Add(path);

            new HatchSkinner(new List<global::Welnevan.MathF.Skinning.SkinnedVertexGroup>
            {
                // With start 2 and end 3, only edges 2 and 3 take the translation of 100 along x.
                new global::Welnevan.MathF.Skinning.SkinnedVertexGroup(0, 2, 3, new global::Welnevan.MathF.Transformations.Translation2D(100, 0))
            }).ApplySkinningTo(hatch);

            // These are the start x values of the edges: 0 and 10 stay unchanged, while the moved
            // pair become 10 + 100 = 110 and 0 + 100 = 100.
            Assert.Equal(new[] { 0.0, 10.0, 110.0, 100.0 }, path.Edges.ConvertAll(e => ((DxfHatch.BoundaryPath.LineEdge)e).Start.X));
        }
    }
}
