using System.Runtime.CompilerServices;
using Welnevan.Serialization.Attributes;

namespace Welnevan.AppFwExt.ProjectFramework
{
	public class ProjectElementLookupContext : IProjectElementLookupContext
	{
		/// <summary>
		/// Shared default instance; it never supplies special parents or children.
		/// </summary>
		public static IProjectElementLookupContext Default { get; } = new ProjectElementLookupContext();

		/// <summary>
		///   If the provided context holds any information about special indexing parent relations,
		///   return that parent.
		///
		///   Parent relation: given <paramref name="child"/>, which is indexed by a <see cref="ProjectElementPath"/> from
		///   another project element, returns the <see cref="IProjectElement.IndexingParent"/>
		///   of that <paramref name="child"/>.
		///
		///   Where a "special indexing parent" deviates from :
		///   _use a single projectElement's IndexingParent property when traversing the ProjectElementPath_.
		///
		///   Instead, when traversing a path (which always requires a context), the path refers
		///   to one and the same projectElement, as well as its respective lookup-context, which might
		///   hold the information about the "detoured" IndexingParent.
		///
		///   Typical use:
		///   when copying partial sub-trees, this allows many projectElements of the subtree to have their
		///   IndexingParent set to zero (=not yet known/not yet assigned),
		///   while path-indexing into those projectElements still works.
		/// </summary>
		/// <param name="child">The project element that would get indexed for its parent</param>
		/// <returns>
		///   the tentative <see cref="IProjectElement.IndexingParent"/> of <paramref name="child"/>, or Null
		/// </returns>
		public virtual IProjectElement TryGetSpecialIndexingParent(ICoreProjectElement child) => null;

		/// <summary>
		///   Overridden by implementations of this interface to yield projectElements that would
		///   otherwise not be found via direct access of the given <paramref name="index"/>
		///   starting from the parent.
		///
		///   Example: In a scenario where there's a DAG-Parent of children, indexing by
		///   <see cref="PositionalIndex"/> does not yield the desired result.
		/// </summary>
		/// <param name="parent">the project element currently on the path-traversal</param>
		/// <param name="index">the index just incountered in index traversal</param>
		/// <returns>the result of a special index lookup, or Null</returns>
		public virtual IProjectElement FindSpecialChild(ICoreProjectElement parent, IProjectElementIndex index) => null;
	}
}
