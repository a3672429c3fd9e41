/*
 * Declares an element index that is equatable and duplicatable, reports its dual indexing mode,
 * and finds a child of a queried parent through a lookup context.
 */
namespace Welnevan.AppFwExt.ProjectFramework
{
	using System;
	using Welnevan.ProductModeling;

	public interface IProjectElementIndex : IEquatable<IProjectElementIndex>, IDuplicatable
	{
		DualIndexingMode DualIndexingMode { get; }

		/// <summary>
		/// indexOwner defaults to null, so callers may leave it out.
		/// </summary>
		ICoreProjectElement FindChild(ICoreProjectElement queriedParent,
		                              IProjectElementLookupContext lookupContext,
		                              ICoreProjectElement indexOwner = null);
	}
}
