/*
 * Declares the basic contract of a project element: an index, its children with a child count, and
 * a Freeze operation whose state IsFrozen reports, plus the dual indexing mode enum.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	using System.Collections.Generic;
	using System.Diagnostics.Contracts;
	
	using Welnevan.ProductModeling;

	public enum DualIndexingMode
	{
		NoDualIndexing,
		EnforceDual,
		EnableFallback,
		Compositor
	}
	
	public interface ICoreProjectElement
	{
		IProjectElementIndex Index { get; }

		IEnumerable<ICoreProjectElement> Children { get; }

		int ChildCount { get; }

		bool IsFrozen { get; }

		void Freeze();
	}
}
