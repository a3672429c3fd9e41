/*
 * Accepts RepositoryError reports, returns them as IErrorCollection groups, and has a Reset
 * operation.
 */
using System.Collections.Generic;
using Welnevan.ProductModeling.Data.Errors;

namespace Welnevan.ProductModeling.Data
{
    public interface IRepositoryErrorAggregator
    {
        void Report(RepositoryError error);

        IEnumerable<IErrorCollection> GetErrorCollections();

        void Reset();
    }
}
