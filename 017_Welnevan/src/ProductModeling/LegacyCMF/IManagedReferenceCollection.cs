/*
 * An internal collection, initialized with its object manager and the managed object interceptor.
 */
using Welnevan.ProductModeling.LegacyCMF.Implementation;

namespace Welnevan.ProductModeling.LegacyCMF
{
    internal interface IManagedReferenceCollection
    {
        void Init(IObjectManager mgr, ManagedObjectInterceptor interceptor);
    }
}
