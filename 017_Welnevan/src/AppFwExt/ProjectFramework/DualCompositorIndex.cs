using System;
using Welnevan.ProductModeling;

namespace Welnevan.AppFwExt.ProjectFramework
{
	/// <summary>
	///   Dummy index used to signal our assigned <see cref="ProjectElementPath"/> to adhere DualPath conventions
	///   (cause the indexing is dual path indexing).
	/// </summary>
	/// <remarks>
	///   This class just has to mock all the IProjectElementIndex requirements, but we know it will never be
	///   indexed by the ProjectElement that owns the Index property, since the index property MUST use
	///   single path indexing anyway.
	///
	///   We must know what index our indexing parent assigned us, hence we remember the semantically equivalent but
	///   actually used single index.
	/// </remarks>
	internal class DualCompositorIndex : IProjectElementIndex
	{
		private readonly ICoreProjectElement _projectElement;
		private readonly IProjectElementIndex _index; // the "inner" index that another element uses for single path indexing into us

		/// <summary>
		///   Initializes a new instance of the <see cref="DualCompositorIndex"/> class.
		/// </summary>
		/// <param name="projectElement">The project element containing this dual path index as <see cref="IProjectElement.Index"/>.</param>
		public DualCompositorIndex(ICoreProjectElement projectElement)
		{
			_projectElement = projectElement;
			// Must be read before this object is assigned as the element's Index, otherwise it
			// would wrap itself.
			_index = projectElement.Index;
		}

		public bool Equals(IProjectElementIndex other)
		{
			// Equality is delegated to the wrapped index, so a dual index equals its single-path
			// counterpart.
			return _index.Equals(other);
		}

		/// <summary>
		///   This index shouldn't be used as a key for collections.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="InvalidOperationException"></exception>
		public override int GetHashCode()
		{
			// Equals and GetHashCode disagree here by design, so putting this index into a hash
			// set or dictionary throws.
			throw new InvalidOperationException("Dual path and index can't be used as key!");
		}

		public object Duplicate(DuplicationContext ctx)
		{
			// The duplicate wraps the same element, not a duplicate of it, and re-reads that
			// element's Index.
			return new DualCompositorIndex(_projectElement);
		}

		public ICoreProjectElement FindChild(ICoreProjectElement queriedParent, IProjectElementLookupContext lookupContext, ICoreProjectElement indexOwner = null)
		{
			if (indexOwner != null)
			{
				// The owner is always supplied from the captured element; a caller-supplied owner
				// is rejected.
				throw new ArgumentException("DualCompositorIndex.FindChild() : invalid usage, indexOwner should be null!", nameof(indexOwner));
			}

			return _index.FindChild(queriedParent, lookupContext, _projectElement);
		}

		/// <summary>
		/// Asking a dual index for its dual mode always throws.
		/// </summary>
		public DualIndexingMode DualIndexingMode => throw new InvalidOperationException("I am the DualCompositorIndex I _DO_ dual path indexing!");

		public override string ToString()
		{
			return string.Format("Dual[{0}]", _index);
		}
	}
}
