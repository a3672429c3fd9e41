/*
 * Holds one horizontal and two vertical cutting planes as one cut; the getters return them as
 * given, and Release releases all three, so the cut's owner frees every plane through it.
 */
namespace Kernel.dotnet
{
    /// <summary>
    /// A horizontal plane and two vertical planes that cut a part together.
    /// </summary>
    public class HN_IFCCuttingTriplePlanPtr : HN_IFCCuttingPtr
    {
        private readonly HN_IFCCuttingPlanPtr mPlanH;
        private readonly HN_IFCCuttingPlanPtr mPlanV1;
        private readonly HN_IFCCuttingPlanPtr mPlanV2;

        public HN_IFCCuttingTriplePlanPtr(HN_IFCCuttingPlanPtr pPlanH, HN_IFCCuttingPlanPtr pPlanV1, HN_IFCCuttingPlanPtr pPlanV2)
        {
            mPlanH = pPlanH;
            mPlanV1 = pPlanV1;
            mPlanV2 = pPlanV2;
        }

        public HN_IFCCuttingPlanPtr getPlanH()
        {
            return mPlanH;
        }

        public HN_IFCCuttingPlanPtr getPlanV1()
        {
            return mPlanV1;
        }

        public HN_IFCCuttingPlanPtr getPlanV2()
        {
            return mPlanV2;
        }

        /// <summary>
        /// The order is H, V1, V2; a null plane, which the constructor accepts, throws here.
        /// </summary>
        public override void Release()
        {
            mPlanH.Release();
            mPlanV1.Release();
            mPlanV2.Release();
        }
    }
}
