/*
 * Declares an empty cache manager type with only a parameterless constructor.
 */
namespace Welnevan.ProductModeling.Utils
{
    public class CacheManager
    {
        public CacheManager()
        {
        }
    }
}
