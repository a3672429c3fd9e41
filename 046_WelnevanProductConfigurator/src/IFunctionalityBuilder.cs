/*
 * Declares a functionality builder: Init takes the definition group, and Build fills a group
 * instance from parameter values within an update context.
 */
using Welnevan.RubyScripting.ParameterManagement;

namespace Welnevan.ProductConfigurator
{
	#region Building the content

	public interface IFunctionalityBuilder
	{
		void Build(
			FunctionalityGroupInstance group,
			ParameterInstanceCollection parameters,
			ProductTreeUpdateContext updateContext);
		bool DefinesNoChildProducts { get; }
		void Init(FunctionalityDefinitionGroup fgs);
	}
	#endregion
}
