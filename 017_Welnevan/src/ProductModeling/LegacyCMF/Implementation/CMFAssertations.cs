/*
 * Reports whether a managed object's interceptor currently sits in any container other than an
 * XmlLibrary.
 */
namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    public static class CMFAssertations
    {
        public static bool LookupContextIsNotLibrary(object obj)
        {
            return (obj.GetInterceptor().CurrentContainer as XmlLibrary) == null;
        }
    }
}
