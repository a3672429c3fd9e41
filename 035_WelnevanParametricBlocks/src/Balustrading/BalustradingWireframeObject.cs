/*
 * Top-level balustrading wireframe object. When added, it creates the lines group and the slab
 * body group as its children, and Chain views the inherited chain as a BalustradingBlockChain.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BalustradingWireframeObject : BuildingBlockWireframeObject
    {
        public new BalustradingBlockChain Chain
        {
            // The getter casts, so an inherited chain of another type throws InvalidCastException.
            get { return (BalustradingBlockChain)BuildingBlockChain; }
            set { BuildingBlockChain = value; }
        }

        [Ref]
        public BalustradingLinesGroup LinesGroup { get; set; }

        [Ref]
        public BalustradingSlabBodyGroup SlabBodyGroup { get; set; }

        protected override void OnAdded()
        {
            base.OnAdded();
            LinesGroup = new BalustradingLinesGroup();
            SlabBodyGroup = new BalustradingSlabBodyGroup();
            AddGroup(LinesGroup);
            AddGroup(SlabBodyGroup);
        }
    }
}
