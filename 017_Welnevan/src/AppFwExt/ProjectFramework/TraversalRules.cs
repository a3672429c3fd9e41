/*
 * Traversal options as combinable bit flags; Default, zero, sets none of them.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	using System;

	[Flags]
	public enum TraversalRules
	{
		Default = 0,
		NonRecursive = 1,
		ChildTreeOnly = 2,
		SkipRoot = 8,
	}
}
