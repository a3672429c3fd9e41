using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;
using Welnevan.Utils;
namespace Welnevan.AppFwExt.ProjectFramework
{
	public static class ProjectElementUtils
	{
		/// <summary>
		/// True when any of the flags to check is set; TraversalRules.Default is taken as the
		/// no-flags value.
		/// </summary>
		public static bool HasAny(this TraversalRules ruleset, TraversalRules rules2Check) => (ruleset & rules2Check) != TraversalRules.Default;

		/// <summary>
		/// An empty rules2Check always returns true.
		/// </summary>
		public static bool HasAll(this TraversalRules ruleset, TraversalRules rules2Check) => (ruleset & rules2Check) == rules2Check;

		/// <summary>
		///   Duplicates <paramref name="sourceChild"/>, ensures it gets an <see cref="IProjectElementIndex"/> assigned,
		///   and adds it to the destination parent by calling <code>parent.AddChildInternal()</code>.
		/// </summary>
		/// <typeparam name="T">The type of sourceChild</typeparam>
		/// <param name="ctx">The duplication context to access the Duplicate() authority</param>
		/// <param name="sourceChild">the child to be duplicated</param>
		/// <param name="parent">the destination-parent to add the duplicate (<paramref name="sourceChild"/>) to</param>
		/// <returns>the duplicate of the source child</returns>
		public static T DuplicateAddChild<T>(this DuplicationContext ctx, T sourceChild, ProjectElement parent) where T : ProjectElement
		{
			var dupChild = ctx.Duplicate(sourceChild);
			// The duplicate is added to parent before being returned; parent must be ready to
			// accept children.
			parent.AddChildInternal(dupChild);
			return dupChild;
		}

		/// <summary>
		/// Lazy: nothing is duplicated or added until the result is enumerated, and each
		/// enumeration duplicates again.
		/// </summary>
		public static IEnumerable<T> DuplicateAddChildAll<T>(this DuplicationContext ctx, IEnumerable<T> sourceChildren, ProjectElement destinationParent) where T : ProjectElement => sourceChildren.Select(c => DuplicateAddChild(ctx, c, destinationParent));

		/// <summary>
		/// ToList forces the lazy overload so all children are added immediately and only once.
		/// </summary>
		public static List<T> DuplicateAddChildAll<T>(this DuplicationContext ctx, List<T> sourceChildren, ProjectElement destinationParent) where T : ProjectElement => ctx.DuplicateAddChildAll((IEnumerable<T>) sourceChildren, destinationParent).ToList();

		public static T[] DuplicateAddChildAll<T>(this DuplicationContext ctx, T[] sourceChildren, ProjectElement destinationParent) where T : ProjectElement => ctx.DuplicateAddChildAll((IEnumerable<T>) sourceChildren, destinationParent).ToArray();
	}
}
