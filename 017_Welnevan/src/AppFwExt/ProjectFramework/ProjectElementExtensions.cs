/*
 * Extension methods for project elements: guards on the frozen state, a walk up the
 * indexing-parent chain, walks down the child tree or the DAG, and building paths from an
 * element's Index. Indexing-parent lookups ask the lookup context first, so a context can
 * substitute a parent for any element. The child-tree walks use explicit stacks instead of
 * recursion. FindDescendant hands path resolution to ProjectElementPath and supplies a fresh
 * ProjectElementLookupContext when none is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Welnevan.Collections;
using Welnevan.DebugUtils;
using Welnevan.Utils;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.AppFwExt.ProjectFramework
{
	public static class ProjectElementExtensions
	{
		/// <summary>
		/// CallerMemberName fills operation with the calling member's name, so the exception
		/// message names the refused operation.
		/// </summary>
		public static void CheckNotFrozen(this ICoreProjectElement projectElement, [CallerMemberName] string operation = "")
		{
			if (projectElement.IsFrozen)
			{
				throw new InvalidOperationException(operation + " is invalid for a frozen CoreProjectElement!");
			}
		}

		public static void CheckFrozen(this ICoreProjectElement projectElement, [CallerMemberName] string operation = "")
		{
			if (!projectElement.IsFrozen)
			{
				throw new InvalidOperationException(operation + " is only valid for frozen CoreProjectElement!");
			}
		}

		public static bool ContainsChild(this ICoreProjectElement projectElement, ICoreProjectElement element, bool recursive = true)
		{
			// Matching is by reference (== on the interface). With recursive false only direct
			// children are compared; otherwise each child's subtree is searched by a recursive
			// call.
			return projectElement.Children.Any(child => child == element || recursive && ContainsChild(child, element));
		}

		/// <summary>
		/// A special parent from the context wins; the element's own IndexingParent is used only
		/// when the context returns null.
		/// </summary>
		public static IProjectElement GetIndexingParent(this IProjectElement projectElement, IProjectElementLookupContext ctx) => ctx.TryGetSpecialIndexingParent(projectElement) ?? projectElement.IndexingParent;

		public static IEnumerable<IProjectElement> IndexingParentsUpToRoot(this IProjectElement projectElement, IProjectElementLookupContext customContext = null)
		{
			// Because this is an iterator, the default context and the null check run only when
			// enumeration starts, not at the call.
			customContext = customContext ?? new ProjectElementLookupContext();

			Welnevan.DebugUtils.Expect.ArgShouldNotBeNull(projectElement, nameof(projectElement));

			var nextParent = projectElement.GetIndexingParent(customContext);
			// Yields parents nearest first, ending with the element whose indexing parent is null;
			// the starting element itself is never yielded.
			while (nextParent != null)
			{
				yield return nextParent;
				nextParent = nextParent.GetIndexingParent(customContext);
			}
		}

		/// <summary>
		/// Walks the whole child tree without the root; First() throws when no descendant of type T
		/// exists.
		/// </summary>
		public static T FirstDescendantOfType<T>(this ICoreProjectElement projectElement) where T : ICoreProjectElement => projectElement.EnumerateDescendantsWalkChildTree(true).OfType<T>().First();

		public static ICoreProjectElement FindDescendant(this ICoreProjectElement root, ProjectElementPath path, IProjectElementLookupContext customContext = null) => path.FindDescendantImpl(root, customContext ?? new ProjectElementLookupContext());

		public static IEnumerable<ICoreProjectElement> EnumerateDescendantsWalkChildTree(this ICoreProjectElement root, bool skipRoot = false)
		{
			// "Manual stack", so we won't get into a StackOverflow exception situation
			// due to the deep nesting of the model

			var nodesToAdd = new ExtendableFastList<ICoreProjectElement>(16); // A reasonable buffer size to not have to re-allocate often

			if (!skipRoot)
			{
				nodesToAdd.Add(root);
			}

			CollectDescendantsFastChildTreeOnly(root, ref nodesToAdd);

            // The whole walk finishes before returning, so the caller gets a completed array
            // rather than a lazy sequence.
            return nodesToAdd.ToArray();
		}

		[Obsolete("This method can be extra slow. Use EnumerateDescendantsWalkChildTree() whenever possible!")]
		public static IEnumerable<ICoreProjectElement> EnumerateDescendants(this ICoreProjectElement root, TraversalRules rules = TraversalRules.Default, Predicate<ICoreProjectElement> skipChildrenBelow = null)
		{
			// SkipRoot is honored in every branch. ChildTreeOnly takes precedence over
			// NonRecursive, and in that branch skipChildrenBelow is ignored.
			bool skipRoot = rules.HasAny(TraversalRules.SkipRoot);

			if (rules.HasAny(TraversalRules.ChildTreeOnly))
			{
				return root.EnumerateDescendantsWalkChildTree(skipRoot);
			}

			var initialBundle = skipRoot ? new ICoreProjectElement[0] : new[] { root };
			var descendantEnumerator = GetDescendantEnumerator(skipChildrenBelow);

			if (rules.HasAny(TraversalRules.NonRecursive))
			{
				// NonRecursive gives the root (unless skipped) followed by one level from the
				// descendant enumerator, with AdditionalDAGDescendants ahead of Children.
				return initialBundle.Concat(descendantEnumerator(root));
			}

			// Full traversal follows the DAG edges from AllLocalDAGDescendants and is ordered by
			// PriorityComparer.
			return GraphTraversalUtil<ICoreProjectElement>.TraverseByPriority(root, descendantEnumerator, PriorityComparer.Instance, skipRoot);
		}

		/// <summary>
		/// Walks the child tree only and does not descend below an element of type T, so only the
		/// shallowest T descendants are returned.
		/// </summary>
		public static IEnumerable<T> EnumerateShallowestDescendantsInChildTree<T>(this ICoreProjectElement root) where T : ICoreProjectElement
		{
			var result = new List<T>();
			var unprocessedNodes = new Stack<ICoreProjectElement>(root.Children);

			while (unprocessedNodes.Count > 0)
			{
				var nextNode = unprocessedNodes.Pop();
				// A matching node is collected and its children are not pushed, so a T nested
				// under another T is never returned. The stack pops in reverse, so the result is
				// not in breadth-first order.
				if (nextNode is T)
				{
					result.Add((T)nextNode);
					continue;
				}

				foreach (var child in nextNode.Children)
				{
					unprocessedNodes.Push(child);
				}
			}

			return result;
		}

		private static void CollectDescendantsFastChildTreeOnly(ICoreProjectElement root, ref ExtendableFastList<ICoreProjectElement> result)
		{
			// Each node's children go into the result when the node is reached. Example: root has
			// A, B; A has A1; B has B1. The result is A, B, then B is popped giving B1, then A
			// giving A1: [A, B, B1, A1].
			var unprocessedNodes = new Stack<ICoreProjectElement>(root.Children);
			result.AddRange(root.Children);

			while (unprocessedNodes.Count > 0)
			{
				var nextNode = unprocessedNodes.Pop();
                result.AddRange(nextNode.Children);

				foreach (var child in nextNode.Children)
				{
					unprocessedNodes.Push(child);
				}
			}
		}

		/// <summary>
		/// ?? binds tighter than ?:, so the else branch is just element.Children. IProjectElement
		/// instances list AdditionalDAGDescendants before Children.
		/// </summary>
		public static IEnumerable<ICoreProjectElement> AllLocalDAGDescendants(this ICoreProjectElement element) => element is IProjectElement pe ? pe.AdditionalDAGDescendants.Concat(element.Children) : null ?? element.Children;

		/// <summary>   
		///   Gets the descendant enumerator.
		/// </summary>
		/// <param name="stopOnNode">The stop on node.</param>
		/// <returns>   
		///   The descendant enumerator.
		/// </returns>
		static Func<ICoreProjectElement, IEnumerable<ICoreProjectElement>> GetDescendantEnumerator(Predicate<ICoreProjectElement> stopOnNode = null) =>
			stopOnNode != null
				? new Func<ICoreProjectElement, IEnumerable<ICoreProjectElement>>(e => stopOnNode(e) ? Enumerable.Empty<ICoreProjectElement>() : e.AllLocalDAGDescendants())
				: new Func<ICoreProjectElement, IEnumerable<ICoreProjectElement>>(e => e.AllLocalDAGDescendants());

		/// <summary>
		/// Appends the element's own Index to the parent's PathFromRoot; it does not check that
		/// parent actually holds element.
		/// </summary>
		public static ProjectElementPath GetPath(this ICoreProjectElement element, ProjectElement parent) => element.GetPath(parent.PathFromRoot);

		public static ProjectElementPath GetPath(this ICoreProjectElement element, ProjectElementPath pathToParent) => pathToParent.Append(element.Index);

		internal static ProjectElement AsProjectElement(this ICoreProjectElement e) => e as ProjectElement;

		private sealed class PriorityComparer : IComparer<ICoreProjectElement>
		{
			public static PriorityComparer Instance { get; } = new PriorityComparer();

			/// <summary>
			/// Ascending by DAGPriority, with values that are not IProjectElement counted as 0.
			/// Example: priorities 5 and 2 give 3, so the first sorts after the second.
			/// </summary>
			public int Compare(ICoreProjectElement x, ICoreProjectElement y) => (x is IProjectElement pe ? pe.DAGPriority : 0) - ((y as IProjectElement)?.DAGPriority ?? 0);
		}
	}
}
