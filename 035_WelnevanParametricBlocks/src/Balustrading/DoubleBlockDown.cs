using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using Welnevan.ParametricBlocks.Balustrading;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// Lépcsőkorlátelem modellje.
    /// </summary>
    public class DoubleBlockDown : DoubleBlockUp
    {
        #region Constructors

        /// <summary>
        /// Létrehozza a lépcsőkorlátelem  modell egy új példányát.
        /// </summary>
        /// <param name="pViewContext">A nézet, amelyhez az lépcsőkorlátelem model tartozik.</param>
        public DoubleBlockDown(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // This negates whatever default height the base sets, turning the rising element into
            // a descending one. Geometry relies on the sign of Height.
            Height = -Height;
        }
        #endregion

        #region Public methods

        public override ParametricObject ShallowCopy()
        {
            var result = new DoubleBlockDown(ViewContext);
            result.ShallowSet(this);

            return result;
        }

        public override ParametricObjectType GetObjectType()
        {
            // This reports BlockDown rather than a double-specific type.
            return ParametricObjectType.BlockDown;
        }
        #endregion
    }
}
