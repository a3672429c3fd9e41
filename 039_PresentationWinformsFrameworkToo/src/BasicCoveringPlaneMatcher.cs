/*
 * Pairs each covering plane of an updated wireframe group with a plane from a given original set.
 * The pairing uses the part of InitialFaceId after its first dot. Pairs whose normals differ by
 * more than 5 degrees start out as suspect. The suspect set is then shrunk repeatedly over the
 * group's skeleton adjacency until it stops changing. Planes still suspect at the end are dropped
 * from the returned dictionary, and all other pairs are kept.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using Welnevan.Math;
using Welnevan.ParametricBlocks;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Commands;
using RenviRen.Structure;
using Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation;
using Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection;
using Presentation.Winforms.Framework.Tools.GridManager;

namespace Presentation.Winforms.Framework.Tools
{
    internal class BasicCoveringPlaneMatcher
    {
        WireframeGroup _group;
        CoveringPlane[] _originalPlanes;
        Dictionary<CoveringPlane, CoveringPlane> _updatedToOriginal;
        List<CoveringPlane> _differentNormals;
        WireframeSkeleton _testSk;

        /// <summary>
        /// Angular tolerance of 5 degrees, converted to radians, shared by all instances and used
        /// to compare an updated normal with its original.
        /// </summary>
        static readonly ApproximateComparer _radialApx = new ApproximateComparer(BaseMath.Deg2Rad(5));
        ApproximateComparer _heightCheckApx = RenviRenGridPolygonGroup.DefaultApx;

        public BasicCoveringPlaneMatcher(WireframeGroup group, IEnumerable<CoveringPlane> originalPlanes)
        {
            _group = group;
            _originalPlanes = originalPlanes.ToArray();
        }

        /// <summary>
        /// Keeps a suspect plane only if fewer of its neighbours than expected lie outside the
        /// suspect set: 1 for a roof, 2 otherwise, capped at the neighbour count. For example, a
        /// non-roof plane with 3 neighbours, 2 of them not suspect, is cleared because 2 &gt;= 2.
        /// The new list is always a subset of the old one, so comparing counts detects any change.
        /// </summary>
        bool FilterDifferentNormals()
        {
            List<CoveringPlane> newDiffNormals = new List<CoveringPlane>();
            foreach (var cp in _differentNormals)
            {
                var neighbourPlanes = _testSk.GetSkeletonFace(cp).NeighbourFaces.Select(n => n.CoveringPlane).ToArray();
                int sameNormalNeighbours = neighbourPlanes.Count(n => !_differentNormals.Contains(n));
                int expected = (RenviRenGridManagerUtils.GetClassificaiton(cp) == CPClassification.Roof) ? 1 : 2;
                expected = Math.Min(expected, neighbourPlanes.Length);
                if (sameNormalNeighbours < expected)
                {
                    newDiffNormals.Add(cp);
                }
            }
            bool changed = _differentNormals.Count != newDiffNormals.Count;
            _differentNormals = newDiffNormals;
            return changed;
        }

        /// <summary>
        /// Splitting at the first dot only means "G1.F3" and "G2.F3" match, and "a.b.c" compares
        /// "b.c". An ID with no dot never matches anything.
        /// </summary>
        bool SameIDIgnoringGroup(string ID1, string ID2)
        {
            string[] id1Splat = ID1.Split(new[] { '.' }, 2);
            string[] id2Splat = ID2.Split(new[] { '.' }, 2);

            return id1Splat.Length == 2 && id2Splat.Length == 2 && id1Splat[1] == id2Splat[1];
        }

        public Dictionary<CoveringPlane, CoveringPlane> GetMatchingCoveringPlanes()
        {
            
            _updatedToOriginal = new Dictionary<CoveringPlane, CoveringPlane>();

            foreach (var updatedCp in _group.CoveringPlanes)
            {
                // If several originals share the suffix, the first one in _originalPlanes wins.
                var findMatch = _originalPlanes.FirstOrDefault(cp => SameIDIgnoringGroup(cp.InitialFaceId, updatedCp.InitialFaceId));
                if (findMatch != null)
                    _updatedToOriginal[updatedCp] = findMatch;
            }

            _differentNormals = _updatedToOriginal.Where(kv => !_radialApx.SameNormals(kv.Key.Normal, kv.Value.Normal)).Select(kv => kv.Key).ToList();

            // The skeleton is built from the updated group and supplies the neighbour faces used
            // by the filter.
            _testSk = new WireframeSkeleton(_group);

            // Repeats until a fixed point, because clearing one plane can give its suspect
            // neighbours enough non-suspect neighbours to clear too.
            do
            {
            } while (FilterDifferentNormals());

            foreach (var diff in _differentNormals)
            {
                _updatedToOriginal.Remove(diff);
            }

            return _updatedToOriginal;
        }
    }
}
