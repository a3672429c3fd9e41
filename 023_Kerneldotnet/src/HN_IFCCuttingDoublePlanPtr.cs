/*
 * Holds two cutting planes as one cut; the getters return them as given, and Release releases the
 * first plane, then the second.
 */
namespace Kernel.dotnet
{
    /// <summary>
    /// Two planes that cut a part together.
    /// </summary>
    public class HN_IFCCuttingDoublePlanPtr : HN_IFCCuttingPtr
    {
        private readonly HN_IFCCuttingPlanPtr mPlan1;
        private readonly HN_IFCCuttingPlanPtr mPlan2;

        public HN_IFCCuttingDoublePlanPtr(HN_IFCCuttingPlanPtr pPlan1, HN_IFCCuttingPlanPtr pPlan2)
        {
            mPlan1 = pPlan1;
            mPlan2 = pPlan2;
        }

        public HN_IFCCuttingPlanPtr getPlan1()
        {
            return mPlan1;
        }

        public HN_IFCCuttingPlanPtr getPlan2()
        {
            return mPlan2;
        }

        /// <summary>
        /// Neither plane may be null here, since the constructor stores its arguments unchecked.
        /// </summary>
        public override void Release()
        {
            mPlan1.Release();
            mPlan2.Release();
        }
    }
}
