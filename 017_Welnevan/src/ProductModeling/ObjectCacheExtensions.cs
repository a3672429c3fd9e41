using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.ProductModeling
{
    public static class ObjectCacheExtensions
    {
        /// <summary>
        /// Moves the cached object from its previous id to the one its manager now gives it.
        /// </summary>
        public static void ChangeIdOfManagedObject(this IObjectCache cache, IObjectManager manager, object obj, string prevId)
        {
            cache.ObjectIdChanged(manager, obj, prevId);
        }
    }
}
