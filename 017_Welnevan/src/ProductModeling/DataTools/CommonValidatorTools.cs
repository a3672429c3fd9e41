/*
 * Supplies a validator tool that runs the sub-entity analyzer over a root definition and reports
 * into the shared error aggregator; because the method has one parameter, the base collection
 * exposes it as a filterable tool.
 */
using Welnevan.Utils;
using Welnevan.ProductModeling.Data;
using Welnevan.ProductModeling.DefinitionDOM;
using Welnevan.ProductModeling.DefinitionDOM.Utils;

namespace Welnevan.ProductModeling.DataTools
{
	public class CommonValidatorTools<T> : RepositoryDataToolCollection<T>
		where T : ProductComponentDefinition
	{
		private readonly IRepositoryErrorAggregator _errorAggregator;

		public CommonValidatorTools(IRepository<T> repository, IDiagnosticOutputWriter output, IRepositoryErrorAggregator errorAggregator)
			: base(repository, output)
		{
			_errorAggregator = errorAggregator;
		}

		[ValidatorTool(RunOnSave = true, HiddenFromGUI = true, RunOnCI = true)]
		public void AnalyzeSubEntity(T rootDef)
		{
			// A fresh analyzer is created for each call.
			var a = new SubEntityAnalyzer(_errorAggregator);
			a.Run(rootDef);
		}
	}
}
