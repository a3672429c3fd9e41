/*
 * Records one cache event (a store, hit or miss) with the time it happened, the lookup key and,
 * optionally, the product involved.
 */
using System;

namespace Welnevan.ProductModeling.Utils
{
    /// <summary>
    /// Represents an usage of an object cache, i.e., a storage attempt, a hit or a miss.
    /// </summary>
    public class CacheUsageEntry
    {
        public DateTime Time { get; }
        public CacheUsageEntryType EntryType { get; }
        public BasicObjectCache.Key Parameters { get; }
        public Object Product { get; }
        
        public CacheUsageEntry(BasicObjectCache.Key parameters, CacheUsageEntryType entryType, object product = null)
        {
            // Stamped with local time at construction.
            Time = DateTime.Now;
            Parameters = parameters. DuplicateMe();
            EntryType = entryType;
            Product = product;
        }

        public override string ToString()
        {
            // An entry type outside the three cases prints as an empty word.
            string type = "";
            switch (EntryType)
            {
                case CacheUsageEntryType.Store: type = "Store"; break;
                case CacheUsageEntryType.Hit:   type =   "Hit"; break;
                case CacheUsageEntryType.Miss:  type =  "Miss"; break;
            }
            // A hit prints as "(time Hit params: key)".
            return string.Format("({0} {1} params: {2})", Time, type, Parameters);
        }
    }
}
