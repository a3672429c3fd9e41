using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.ProductModeling.Data.Errors;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.Data
{
    public static class RepositoryErrorExtensions
    {
        /// <summary>
        /// Indicates whether there are errors with a certain <see cref="Severity"/> or higher.
        /// This can be used to ignore warnings while still reporting errors or fatals.
        /// </summary>
        /// <param name="aggregator">
        /// The aggregator instance that holds the data.
        /// </param>
        /// <param name="minimumSeverityToReport">
        /// Severity that determines if an error should be reported.
        /// </param>
        /// <returns>
        /// True, if there are errors with at least the given severity. Else, false.
        /// </returns>
        public static bool HasErrors(this IRepositoryErrorAggregator aggregator,
                                     Severity minimumSeverityToReport = Severity.Warning)
        {
            // Comparing with >= depends on the enum order of Severity; with the Warning default
            // every error at Warning or above counts.
            return aggregator.GetErrorCollections().Any(coll => coll.Any(e => e.Severity >= minimumSeverityToReport));
        }

        /// <summary>
        /// Indicates the number of errors with a certain <see cref="Severity"/> or higher.
        /// This can be used to ignore warnings while still reporting errors or fatals.
        /// </summary>
        /// <param name="aggregator">
        /// The aggregator instance that holds the data.
        /// </param>
        /// <param name="minimumSeverityToReport">
        /// Severity that determines if an error should be reported.
        /// </param>
        /// <returns>
        /// The amount of errors with at least the given severity.
        /// </returns>
        public static int CountErrors(this IRepositoryErrorAggregator aggregator,
                                      Severity minimumSeverityToReport = Severity.Warning)
        {
            // Same filter as HasErrors, summed over all collections; zero when nothing has been
            // reported.
            return aggregator.GetErrorCollections()
                             .Sum(coll => coll.Count(e => e.Severity >= minimumSeverityToReport));
        }
    }

    /// <summary>
    /// Wraps an <see cref="IDiagnosticOutputWriter"/> and an <see cref="IRepositoryErrorAggregator"/>.
    /// This class allows to write a message to the <see cref="IDiagnosticOutputWriter"/>, when
    /// an error occured and simultaneously collect them in the <see cref="IRepositoryErrorAggregator"/>.
    /// </summary>
    public class ReportingHelper
    {
        private readonly IDiagnosticOutputWriter _output;

        public IRepositoryErrorAggregator ErrorAggregator { get; }

        public IRepositoryBase Repository { get; }

        /// <summary>
        /// Output is optional; without it errors are only collected.
        /// </summary>
        public ReportingHelper(IRepositoryErrorAggregator errorAggregator, IRepositoryBase repository, IDiagnosticOutputWriter output = null)
        {
            _output = output;
            ErrorAggregator = errorAggregator;
            Repository = repository;
        }

        /// <summary>
        /// Reports an error.
        /// </summary>
        /// <param name="error">
        /// The error that occured.
        /// </param>
        /// <param name="id">
        /// The id of the <see cref="Entity"/>, whose loading caused the error.
        /// </param>
        public void Report(RepositoryError error, EntityId id)
        {
            // The error is collected before it is written, so it is recorded even if writing
            // fails. The id parameter is not used here.
            ErrorAggregator.Report(error);
            _output?.WriteLine(error.GetInfo(Verbosity.OnlyEssentials));
        }

        /// <summary>
        /// Creates a generic error that has only plaintext data.
        /// </summary>
        /// <param name="severity">
        /// The severity of the error.
        /// </param>
        /// <param name="info">
        /// The exact message of the error.
        /// </param>
        public void ReportGenericError(EntityId idOfAggregateRoot, string info, Severity severity = Severity.StillCanBuildARG)
        {
            // The error is tied to the type of the helper's repository.
            Report(new GenericAggregateRootError(Repository.Type, idOfAggregateRoot, severity, info), idOfAggregateRoot);
        }
    }

    /// <summary>
    /// Aggregates and provides errors from multiple <see cref="IRepositoryBase"/> instances.
    /// </summary>
    public class RepositoryErrorAggregator : IRepositoryErrorAggregator
    {
        private readonly Dictionary<Type, ErrorCollection> _aggregatedErrors = new Dictionary<Type, ErrorCollection>();

        /// <summary>
        /// Adds a new <see cref="RepositoryError"/> to the aggregator.
        /// </summary>
        /// <param name="error">
        /// The error.
        /// </param>
        public void Report(RepositoryError error)
        {
            // Errors are grouped by their aggregate root type, and a collection is created the
            // first time a type reports.
            GetErrorCollectionForRepository(error.AggregateRootType).Add(error);
        }

        /// <summary>
        /// Resets the aggregator.
        /// </summary>
        public void Reset()
        {
            // Removes every collection, so the counts start again at zero.
            _aggregatedErrors.Clear();
        }

        private ErrorCollection GetErrorCollectionForRepository(Type aggregateRootType)
        {
            ErrorCollection collection;
            if (!_aggregatedErrors.TryGetValue(aggregateRootType, out collection))
            {
                collection = new ErrorCollection(aggregateRootType);
                _aggregatedErrors.Add(aggregateRootType, collection);
            }

            return collection;
        }

        /// <summary>
        /// Returns all collected errors.
        /// </summary>
        /// <returns>
        /// An enumeration of <see cref="IErrorCollection"/> instances, each of which containing errors of the same
        /// <see cref="IErrorCollection.AggregateRootType"/> respectively.
        /// </returns>
        public IEnumerable<IErrorCollection> GetErrorCollections()
        {
            // This is a live view of the dictionary's values, so it changes when later reports add
            // new types.
            return _aggregatedErrors.Values;
        }
    }
}
