/*
 * Abstract base that ties each handle subobject to its owning net component handle and hands that
 * handle's group to the grid object base.
 */
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Structure.GridManager.GridObjects
{
    public abstract class NCHSubobject 
        : GridObject
    {
        public RenviRenNetComponentHandle OwnerHandle { get; private set; }

        /// <summary>
        /// A null owner handle throws when its group is read, before anything is stored.
        /// </summary>
        public NCHSubobject(RenviRenNetComponentHandle pOwnerHandle)
            : base(pOwnerHandle.OwnerGroup)
        {
            this.OwnerHandle = pOwnerHandle;
        }

        private Matrix3x3 mLastTransform = Matrix3x3.Identity;

        public void DoFeedback(double pOffset)
        {
        }
    }
}
