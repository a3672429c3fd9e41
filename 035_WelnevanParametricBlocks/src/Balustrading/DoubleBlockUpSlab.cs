/*
 * DoubleBlockUp variant that turns stairs off and keeps its own type when copied.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.MathF.Extrusion;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// Slab variant of DoubleBlockUp without stairs that reports the same object type as DoubleBlockUp.
    /// </summary>
    public class DoubleBlockUpSlab : DoubleBlockUp
    {
        public DoubleBlockUpSlab(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Set after the base constructor has run, so this value replaces whatever the base
            // set.
            HaveStairs = false;
        }

        /// <summary>
        /// Overridden so a copy stays a DoubleBlockUpSlab instead of becoming a plain
        /// DoubleBlockUp.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            DoubleBlockUpSlab newBlock = new DoubleBlockUpSlab(base.ViewContext);
            newBlock.ShallowSet(this);

            return newBlock;
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.BlockUp;
        }
    }
}
