/*
 * Wireframe group that, when added, creates a lines group and a slab body group as its children
 * and keeps [Ref] references to both.
 */
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingCustomWireframeGroup : WireframeGroup
    {
        [Ref]
        public BalustradingLinesGroup LinesGroup { get; set; }

        [Ref]
        public BalustradingSlabBodyGroup SlabBodyGroup { get; set; }

        protected override void OnAdded()
        {
            base.OnAdded();
            // Both properties stay null until OnAdded runs.
            LinesGroup = new BalustradingLinesGroup();
            SlabBodyGroup = new BalustradingSlabBodyGroup();
            AddGroup(LinesGroup);
            AddGroup(SlabBodyGroup);
        }
    }
}
