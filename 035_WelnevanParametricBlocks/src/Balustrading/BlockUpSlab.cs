using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;
using Welnevan.Wireframe;
using Welnevan.Serialization;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// This is the slab-only variant. It has no stairs, so CreateSlabBody builds a plain box.
    /// </summary>
    public class BlockUpSlab : BlockUp
    {
        #region Constructors

        /// <summary>
        /// Létrehozza a támelem  modell egy új példányát.
        /// </summary>
        /// <param name="pViewContext">A nézet, amelyhez az támelem model tartozik.</param>
        public BlockUpSlab(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // This is set after the base constructor has run, so the connection faces are built
            // while HaveStairs still holds its inherited value.
            HaveStairs = false;
        }

        #endregion

        #region Public methods

        public override ParametricObject ShallowCopy()
        {
            var result = new BlockUpSlab(ViewContext);
            result.ShallowSet(this);

            return result;
        }

        /// <summary>
        /// Visszaadja az osztály paramétereit egy gyűjteményben. 
        /// </summary>
        /// <returns>Az osztály paramétereit tároló gyűjtemény.</returns>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> dic = base.GetParameters();
            // A plain slab has no steps, so the step count is hidden from the parameter list. The
            // check makes this safe when the base does not supply it.
            if (dic.ContainsKey(ObjectParameter.NumberOfSteps))
                dic.Remove(ObjectParameter.NumberOfSteps);

            return dic;
        }

        public override ParametricObjectType GetObjectType()
        {
            // This reports the same object type as BlockUp.
            return ParametricObjectType.BlockUp;
        }

        #endregion
    }
}
