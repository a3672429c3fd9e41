using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet
{
    /// <summary>
    /// A cutting plane: a point on it and its normal.
    /// </summary>
    public class HN_IFCCuttingPlanPtr : HN_IFCCuttingPtr
    {
        private readonly Vect3 mRefPoint;
        private readonly Vect3 mNormal;

        public HN_IFCCuttingPlanPtr(Vect3 pRefPoint, Vect3 pNormal)
        {
            mRefPoint = pRefPoint;
            mNormal = pNormal;
        }

        public Vect3 getRefPoint()
        {
            return mRefPoint;
        }

        public Vect3 getNormal()
        {
            return mNormal;
        }
    }
}
