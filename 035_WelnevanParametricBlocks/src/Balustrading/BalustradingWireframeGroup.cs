/*
 * Segment group of a balustrading wireframe. When added, it creates five leaf groups (slab
 * contour, rail line, surface, hand rail and railing system) and keeps references to them.
 * ClearGroupsExceptSlabContour removes local elements from the four non-contour leaves. The static
 * DisableViewsRecursively walks a group tree and disables views: the subtree passed as cgGroup
 * keeps its slab contour views, every other segment group found loses the views of all five
 * leaves, and slab body groups outside cgGroup are disabled as a whole.
 */
using System.Linq;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingWireframeGroup : WireframeGroup
    {
        [Ref]
        public BalustradingSlabLineLeafGroup SlabContourGroup { get; set; }

        [Ref]
        public BalustradingRailLineLeafGroup RailLineGroup { get; set; }

        [Ref]
        public BalustradingSurfaceLeafGroup SurfaceGroup { get; set; }

        [Ref]
        public BalustradingWireframeLeafGroup HandRailGroup { get; set; }

        [Ref]
        public BalustradingWireframeLeafGroup RailingSystemGroup { get; set; }

        /// <summary>
        /// Equal to mParent.
        /// </summary>
        public BalustradingLinesGroup ParentGroup
        {
            get { return (BalustradingLinesGroup)mParent; }
        }

        /// <summary>
        /// SlabContourGroup is left alone, so the contour survives while the other four leaves lose
        /// their local elements.
        /// </summary>
        public void ClearGroupsExceptSlabContour()
        {
            Wireframe.RemoveGroupLocalElements(RailLineGroup);
            Wireframe.RemoveGroupLocalElements(SurfaceGroup);
            Wireframe.RemoveGroupLocalElements(HandRailGroup);
            Wireframe.RemoveGroupLocalElements(RailingSystemGroup);
        }



        /// <summary>
        /// Only the direct subgroups of group other than cgGroup get full disabling, and group
        /// itself is never tested. The cgGroup subtree is handled last, and this call does not
        /// disable its slab contours.
        /// </summary>
        public static void DisableViewsRecursively(WireframeGroup group, WireframeGroup cgGroup)
        {
            foreach (var subgroup in group.SubGroups.Except(new WireframeGroup[]{ cgGroup }))
                DisableViewsRecursively(subgroup);

            DisableViewsRecursivelyExceptSlabContour(cgGroup);
        }

        /// <summary>
        /// Stops at the first segment group on each branch. Slab body groups inside this subtree
        /// are not disabled here.
        /// </summary>
        private static void DisableViewsRecursivelyExceptSlabContour(WireframeGroup grp)
        {
            if (grp is BalustradingWireframeGroup)
            {
                DisableViewsExceptSlabContour(grp as BalustradingWireframeGroup);
            }
            else
            {
                foreach (var subgroup in grp.SubGroups)
                    DisableViewsRecursivelyExceptSlabContour(subgroup);
            }
        }

        /// <summary>
        /// Slab body groups get their views fully disabled; for segment groups all leaves, the slab
        /// contour leaf included, are disabled.
        /// </summary>
        private static void DisableViewsRecursively(WireframeGroup grp)
        {
            if (grp is BalustradingSlabBodyGroup)
            {
                grp.Wireframe.DisableViewsFor(grp);
            }

            // A slab body group is not a segment group, so it also falls into the else branch and
            // its subgroups are visited too.
            if (grp is BalustradingWireframeGroup)
            {
                DisableViewsExceptSlabContour(grp as BalustradingWireframeGroup);
                // The slab contour is disabled separately because DisableViewsExceptSlabContour
                // leaves it out.
                grp.Wireframe.DisableViewsFor((grp as BalustradingWireframeGroup).SlabContourGroup);
            }
            else
            {
                foreach (var subgroup in grp.SubGroups)
                    DisableViewsRecursively(subgroup);
            }
        }

        /// <summary>
        /// Covers the same four leaves that ClearGroupsExceptSlabContour clears; the slab contour
        /// is skipped in both.
        /// </summary>
        private static void DisableViewsExceptSlabContour(BalustradingWireframeGroup grp)
        {
            WireframeModel model = grp.Wireframe;
            model.DisableViewsFor(grp.RailLineGroup);
            model.DisableViewsFor(grp.SurfaceGroup);
            model.DisableViewsFor(grp.HandRailGroup);
            model.DisableViewsFor(grp.RailingSystemGroup);
        }

        protected override void OnAdded()
        {
            base.OnAdded();
            // All five leaf properties are null until OnAdded runs.
            SlabContourGroup = new BalustradingSlabLineLeafGroup();
            RailLineGroup = new BalustradingRailLineLeafGroup();
            SurfaceGroup = new BalustradingSurfaceLeafGroup();
            HandRailGroup = new BalustradingWireframeLeafGroup();
            RailingSystemGroup = new BalustradingWireframeLeafGroup();
            AddGroup(SlabContourGroup);
            AddGroup(RailLineGroup);
            AddGroup(SurfaceGroup);
            AddGroup(HandRailGroup);
            AddGroup(RailingSystemGroup);
        }
    }
}
