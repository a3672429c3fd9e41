/*
 * Counts cache stores, lookups, hits and misses for subclasses that report each event through
 * Notify.
 */
using System.Linq;

namespace Welnevan.ProductModeling.Utils
{
    public class HasLookupStats
    {
        public int StoreCount { get; private set; }
        public int LookupCount { get; private set; }
        public int HitCount { get; private set; }
        public int MissCount { get; private set; }
        
        public double HitRatio
        {
            // Before any lookup this is 0/0, which gives NaN; for example, 3 hits out of 4 lookups
            // give 0.75.
            get { return HitCount / ((double)LookupCount); }
        }

        protected void Notify(CacheUsageEntryType usageType)
        {
            if (usageType == CacheUsageEntryType.Store)
            {
                ++StoreCount;
                return;
            }

            // Every non-store event counts as a lookup, and any type other than Hit counts as a
            // miss.
            ++LookupCount;

            if (usageType == CacheUsageEntryType.Hit)
            {
                ++HitCount;
                return;
            }

            ++MissCount;
        }

        public override string ToString()
        {
            return string.Format("(Store:{0} Lookup:{1} Hit:{2} Miss:{3} Ratio:{4})", StoreCount, LookupCount, HitCount, MissCount, HitRatio);
        }
    }
}
