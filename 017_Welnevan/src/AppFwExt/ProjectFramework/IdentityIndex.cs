/*
 * An index that picks a child by type alone: lookup scans the parent's direct children for the
 * single child of type TChild. It returns null when there is none and throws when there are
 * several. Any two instances of the same generic index type compare equal. The one-argument
 * variant fixes the parent type to CoreProjectElement and overrides duplication so a copy keeps
 * that narrower type.
 */
using System;
using System.Linq;
using Welnevan.ProductModeling;

namespace Welnevan.AppFwExt.ProjectFramework
{
	public class IdentityIndex<TParent, TChild> : ProjectElementIndexBase<IdentityIndex<TParent, TChild>, TParent, TChild>, IIdentityIndex where TParent : class, ICoreProjectElement where TChild : class, ICoreProjectElement
	{
		protected override bool EqualsImpl(IdentityIndex<TParent, TChild> other) => true;

		public TChild FindChild(ProjectElement parent, IProjectElementLookupContext lookupContext) => (TChild)FindChild(parent, lookupContext, null);

		protected override TChild FindChildImpl(TParent queriedParent)
		{
			TChild typedChild = null;
			// With NonRecursive and SkipRoot this yields one level only: the parent's Children
			// and, for an IProjectElement, its AdditionalDAGDescendants first; OfType then keeps
			// the TChild ones.
			foreach (var child in queriedParent.EnumerateDescendants(TraversalRules.NonRecursive|TraversalRules.SkipRoot).OfType<TChild>())
			{
				if (typedChild != null)
				{
					throw new InvalidOperationException("IdentityIndex found more than 1 children!");
				}

				typedChild = child;
			}

			return typedChild;
		}

		protected override IdentityIndex<TParent, TChild> DuplicateImpl(DuplicationContext ctx)
		{
			return new IdentityIndex<TParent, TChild>();
		}

		public override string ToString()
		{
			return typeof(TChild).Name;
		}
	}

	[Serializable]
	public class IdentityIndex<TChild> : IdentityIndex<CoreProjectElement, TChild> where TChild : CoreProjectElement
	{
		/// <summary>
		/// Overridden so the duplicate is an IdentityIndex&lt;TChild&gt; again rather than the
		/// two-argument base type.
		/// </summary>
		protected override IdentityIndex<CoreProjectElement, TChild> DuplicateImpl(DuplicationContext ctx)
		{
			return new IdentityIndex<TChild>();
		}
	}
}
