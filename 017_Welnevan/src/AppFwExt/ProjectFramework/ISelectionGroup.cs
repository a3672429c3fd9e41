/*
 * Describes a selection group by its elements, its path from the root, and a flag for selection
 * feedback only.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	using System.Collections.Generic;
	using Welnevan.ProductModeling;

	public interface ISelectionGroup
	{
		IEnumerable<ICoreProjectElement> SelectionGroupElements { get; }

		ProjectElementPath PathFromRoot { get; }

		bool OnlySelectionFeedback { get; }
	}
}
