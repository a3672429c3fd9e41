/*
 * Checks that a wireframe skeleton built from a model's root group has an edge between the floor's
 * covering plane and each of the two faces that share the floor's straight back line.
 */
using System.Linq;
using Xunit;

namespace Velranex.Tests.RenviRenApp
{
    public class WireframeSkeletonTests
    {
        [Fact]
        public void AStraightContourLineBetweenDifferentPlanePairsGivesOneSkeletonEdgePerPair()
        {
            // A floor whose back line y = 1 m borders an upright wall from x = 0 to 1 m and a
            // sloped one from x = 1 to 2 m (millimetres, as the program models).
            var model = new global::Welnevan.Wireframe.WireframeModel();
            model.BeginOperation();
            // The floor also lists (1,1,0) on its back line, splitting that line at x = 1 m where
            // the two walls meet.
            var floor = model.AddFace(new[] { V(0, 0, 0), V(2, 0, 0), V(2, 1, 0), V(1, 1, 0), V(0, 1, 0) });
            var upright = model.AddFace(new[] { V(0, 1, 0), V(1, 1, 0), V(1, 1, 1), V(0, 1, 1) });
            var sloped = model.AddFace(new[] { V(1, 1, 0), V(2, 1, 0), V(2, 2, 1), V(1, 2, 1) });
            model.EndOperation();
            // The covering planes are updated after the operation ends, before the skeleton and
            // the assertions read them.
            model.RootGroup.ForceUpdateCoveringPlanes();

            var skeleton = new global::RenviRen.Tools.GridManager.CPMultiselection.WireframeSkeleton(model.RootGroup);
            var floorFace = skeleton.GetSkeletonFaceSafe(floor.CoveringPlane);

            Assert.NotNull(skeleton.EdgeBetween(floorFace, skeleton.GetSkeletonFaceSafe(upright.CoveringPlane)));
            Assert.NotNull(skeleton.EdgeBetween(floorFace, skeleton.GetSkeletonFaceSafe(sloped.CoveringPlane)));
        }

        private static global::Welnevan.Math.LinearAlgebra.Vect3 V(double x, double y, double z)
        {
            // Scales metres to model units, so V(2, 1, 0) gives (2000, 1000, 0).
            return new global::Welnevan.Math.LinearAlgebra.Vect3(x * 1000, y * 1000, z * 1000);
        }
    }
}
