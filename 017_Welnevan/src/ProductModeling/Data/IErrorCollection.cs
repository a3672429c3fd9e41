/*
 * An enumerable of RepositoryError values tied to one aggregate root type, as the error aggregator
 * returns them.
 */
using System;
using System.Collections.Generic;
using Welnevan.ProductModeling.Data.Errors;

namespace Welnevan.ProductModeling.Data
{
    public interface IErrorCollection : IEnumerable<RepositoryError>
    {
        Type AggregateRootType { get; }
    }
}
