/*
 * Extension helpers for scene nodes. They cast to the appearance and transform interfaces, giving
 * null instead of throwing, test whether one node lies under another, and flatten subtrees with an
 * explicit stack. They also provide an equality comparer that matches nodes by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    ///     Some helpfull methods for nodes.
    /// </summary>
    public static class NodeUtils
    {
        /// <summary>
        ///     The equality comparer implementing equality by reference.
        /// </summary>
        public static readonly IEqualityComparer<VisualNode> ByRefComparer = new ByRefNodeComparer();

        /// <summary>
        ///     Tries the get internal appearance. [returns null if none]
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public static InternalNodeAppearance TryGetInternalAppearance(this VisualNode node)
        {
            // Also null when the node has an appearance of another type than
            // InternalNodeAppearance.
            return (node as IHasAppearance)?.Appearance as InternalNodeAppearance;
        }

        /// <summary>
        ///     Tries the get transform.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>the transform or null no transform on node.</returns>
        public static Transform2D TryGetTransform2D(this VisualNode node)
        {
            return (node as IHasTransform2D)?.Transform;
        }

        public static Transform3D TryGetTransform3D(this VisualNode node)
        {
            return (node as IHasTransform3D)?.Transform;
        }

        /// <summary>
        /// Counts only descendants, not the node itself; recursion goes as deep as the tree.
        /// </summary>
        public static bool InSubtree(this VisualNode node, VisualNode other)
        {
            return node.Children.Any(c => c == other || InSubtree(c, other));
        }

        /// <summary>
        /// Pre-order depth-first walk. Children are pushed in order, so the last child is visited
        /// first. The start node is always popped first, so removing index 0 drops exactly it.
        /// </summary>
        public static IEnumerable<VisualNode> AllNodesInSubtree(this VisualNode node, bool includeThis = true)
        {
            var result = new List<VisualNode>();
            var stack = new Stack<VisualNode>();
            stack.Push(node);
            FetchStack(result, stack);
            if (!includeThis)
                result.RemoveAt(0);
            return result;
        }

        /// <summary>
        /// Roots are pushed in order, so the last root is walked first. Nothing is deduplicated: a
        /// root lying inside another root's subtree has its nodes listed twice.
        /// </summary>
        public static IEnumerable<VisualNode> AllNodesInSubtree(IEnumerable<VisualNode> nodes)
        {
            var result = new List<VisualNode>();
            var stack = new Stack<VisualNode>();
            foreach (var node in nodes)
                stack.Push(node);
            FetchStack(result, stack);
            return result;
        }

        public static IEnumerable<VisualNode> AllNodesInSubtree(params VisualNode[] nodes)
        {
            return AllNodesInSubtree(nodes.AsEnumerable());
        }

        private static void FetchStack(List<VisualNode> result, Stack<VisualNode> stack)
        {
            while (stack.Count > 0)
            {
                var node = stack.Pop();
                result.Add(node);
                foreach (VisualNode c in node.Children)
                    stack.Push(c);
            }
        }

        private class ByRefNodeComparer : IEqualityComparer<VisualNode>
        {
            public bool Equals(VisualNode x, VisualNode y)
            {
                return x == y;
            }

            /// <summary>
            /// Uses the identity hash, so any GetHashCode override on nodes is ignored and hashing
            /// stays consistent with reference equality.
            /// </summary>
            public int GetHashCode(VisualNode obj)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
