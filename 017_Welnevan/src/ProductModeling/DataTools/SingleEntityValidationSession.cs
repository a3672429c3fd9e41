/*
 * Runs one aggregate root through each filterable data tool of its repository whose traits match
 * the session's Filter, after Prepare sets up the session for that repository. Each tool that
 * leaves the warning-level error count unchanged gets a "no issues" line, and tool exceptions are
 * written to the output instead of being rethrown.
 */
using Task = System.Threading.Tasks.Task;
using Welnevan.Utils;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.Data.Errors;
using System;
using System.Linq;
using System.Threading.Tasks;
namespace Welnevan.ProductModeling.DataTools {
	/// <summary>
	/// A <see cref="ContentValidationSession"/> specialized in running a single entity
	/// through the validation process.
	/// </summary>
	public class SingleEntityValidationSession : ContentValidationSession {
		public SingleEntityValidationSession (IRepositoryErrorAggregator errorAggregator, IDiagnosticOutputWriter output = null) : base (errorAggregator, output) { }
		public async Task<bool> ValidateSingleEntity (ILibrary library, ICanBeEntity aggregateRoot) {
			// The repository is chosen by the entity's runtime type, not its declared type.
			return await ValidateSingleEntity (library.GetRepository (aggregateRoot.GetType ()), aggregateRoot);
		}
		public async Task<bool> ValidateSingleEntity (IAnyRepository repository, ICanBeEntity aggregateRoot) {
			// Set up operation context
			Prepare (repository.ActualRepository);
			// Specialized interface for data tools
			var tools = repository.GetAllTools ().OfType<IFilterableAggregateRootTool> ();
			var issues = 0;
			// Process everything and report our progress
			foreach (var tool in tools.Where (dt => dt.HasTraits (Filter))) {
				try {
					await tool.RunAsync (aggregateRoot);
					var nextIssues = _errorAggregator.CountErrors (Severity.Warning);
					// The count is compared with the previous tool's count: with counts 0, 2, 2,
					// the first and third tools report no issues.
					if (nextIssues == issues) {
						_output?.WriteLine ($"'{tool.DisplayName}' has found no issues.");
					}
					issues = nextIssues;
				} catch (Exception ex) {
					_output?.WriteLine (Log.StringifyException (ex));
				} finally {
					_output?.Flush ();
				}
			}
			return issues > 0;
		}
	}
}
