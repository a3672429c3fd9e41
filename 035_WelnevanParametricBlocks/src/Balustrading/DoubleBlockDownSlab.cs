/*
 * Stairless variant of DoubleBlockDown: the constructor clears HaveStairs, ShallowCopy keeps this
 * exact type, and it reports the same BlockDown object type as the stair version.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class DoubleBlockDownSlab : DoubleBlockDown
    {
        #region Constructors

        /// <summary>
        /// Létrehozza a támelem  modell egy új példányát.
        /// </summary>
        /// <param name="pViewContext">A nézet, amelyhez az támelem model tartozik.</param>
        public DoubleBlockDownSlab(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // HaveStairs is cleared after the base constructor has run, so any later check of
            // HaveStairs sees the stairless setting.
            HaveStairs = false;
        }

        #endregion


        #region Public methods

        public override ParametricObject ShallowCopy()
        {
            var result = new DoubleBlockDownSlab(ViewContext);
            result.ShallowSet(this);

            return result;
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.BlockDown;
        }

        #endregion
    }
}
