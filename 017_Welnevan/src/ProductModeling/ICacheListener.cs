/*
 * Callbacks for an object cache: one on store, one on hit and one on miss. Only the miss callback
 * has no product argument.
 */
namespace Welnevan.ProductModeling
{
    public interface ICacheListener
    {
        void AddedToFuckingCache(IObjectCache cache, object product, string id, object parameters);
        void FoundInFuckingCache(IObjectCache cache, object product, string id, object parameters);
        void MissedInFuckingCache(IObjectCache cache, string id, object parameters);
    }
}
