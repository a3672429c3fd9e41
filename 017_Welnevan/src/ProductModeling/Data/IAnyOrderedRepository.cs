/*
 * Adds index-based lookup, save and remove to the untyped repository, for repositories whose
 * entities have a position.
 */
using Welnevan.ProductModeling.Data.EntityStubs;

namespace Welnevan.ProductModeling.Data
{
    public interface IAnyOrderedRepository : 
        IAnyRepository
    {
        EntityStub          TryGetEntityStub        (
            int                 index
        );

        /// <summary>
        /// The product context is optional and defaults to null.
        /// </summary>
        object              TryGetSingle            (
            int                 index,
            IProductContext     customContext   = null
        );

        /// <summary>
        /// Like the key-based save, it reports the kind of change as a RepositoryChangeInfo.
        /// </summary>
        RepositoryChangeInfo Save                   (
            int                 index,
            object              value
        );


        RepositoryChangeInfo Remove                 (
            int                 index
        );
    }
}
