/*
 * Extends the core element with a parent, a separate indexing parent, a DAG priority and DAG
 * descendants beyond Children.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	using System.Collections.Generic;
	using System.Diagnostics.Contracts;

	public interface IProjectElement : ICoreProjectElement
	{
		int DAGPriority { get; }

		IProjectElement Parent { get; }

		IProjectElement IndexingParent { get; }

		IEnumerable<ICoreProjectElement> AdditionalDAGDescendants { get; }
	}
}
