/*
 * Kinds of cache usage records, store, hit and miss, valued 0 to 2.
 */
namespace Welnevan.ProductModeling.Utils
{
    public enum CacheUsageEntryType
    {
        Store = 0,
        Hit,
        Miss
    }
}
