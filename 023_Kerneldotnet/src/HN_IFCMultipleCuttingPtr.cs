/*
 * Holds an ordered list of cuts, any of which may itself be composite; Release walks the list, so
 * nested cuts are released in turn.
 */
using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// A run of cuts along a part, in order.
    /// </summary>
    public class HN_IFCMultipleCuttingPtr : HN_IFCCuttingPtr
    {
        private readonly List<HN_IFCCuttingPtr> mCuttings;

        public HN_IFCMultipleCuttingPtr(IEnumerable<HN_IFCCuttingPtr> pCuttings)
        {
            // The sequence is copied, so later changes to it don't reach this list.
            mCuttings = new List<HN_IFCCuttingPtr>(pCuttings);
        }

        public int Count => mCuttings.Count;

        public HN_IFCCuttingPtr getIfcCutting(int pIndex)
        {
            return mCuttings[pIndex];
        }

        public override void Release()
        {
            foreach (HN_IFCCuttingPtr cutting in mCuttings)
                cutting.Release();
        }
    }
}
