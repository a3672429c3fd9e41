/*
 * Generic graph walk that yields each reachable node once, with the visiting order chosen by a
 * pluggable IItemStore. Traverse pops a node, skips it if already visited, yields it and pushes
 * its descendants; a stack gives depth-first order, a queue breadth-first order and a priority
 * queue comparer order. Because Traverse is an iterator, nothing runs until the result is
 * enumerated, and the descendant callback is called for each node only as the walk reaches it.
 */
using System;
using Welnevan.Collections;
using System.Collections.Generic;

namespace Welnevan.Utils
{
    public class GraphTraversalUtil<T> where T : class
    {
        /// <summary>
        /// Shared seed collection passed to the HashSet constructor for every visited set.
        /// </summary>
        private static readonly FakeCollection<T> _hashSetCapacityInitializer = new FakeCollection<T>(101);

        public static IEnumerable<T> Traverse(T root, Func<T, IEnumerable<T>> enumerateDescendants, IItemStore store, bool skipRoot = false)
        {
            // Duplicates are decided by T's equality, so cycles and shared children are visited
            // once; a node may still be pushed several times and is dropped when popped again.
            var visited = new HashSet<T>(_hashSetCapacityInitializer);
            store.Push(root);
            while (store.Count > 0)
            {
                var current = store.Pop();
                if (visited.Add(current))
                {
                    // A skipped root is still expanded. Skipping uses reference identity, while
                    // the visited set uses equality.
                    if (!(skipRoot && ReferenceEquals(current, root)))
                        yield return current;

                    foreach (var descendant in enumerateDescendants(current))
                    {
                        store.Push(descendant);
                    }
                }
            }
        }

        public static IEnumerable<T> TraverseByPriority(T root, Func<T, IEnumerable<T>> enumerateDescendants, IComparer<T> priorityComparer, bool skipRoot = false)
        {
            return Traverse(root, enumerateDescendants, new PriorityQueueStore(priorityComparer), skipRoot);
        }

        /// <summary>
        /// Children pop in reverse of the order enumerateDescendants returns them: root A with
        /// children B, C yields A, then C and its subtree, then B.
        /// </summary>
        public class DepthFirstStore : IItemStore
        {
            private readonly Stack<T> _stack = new Stack<T>();

            public int Count { get { return _stack.Count; } }

            public void Push(T item)
            {
                _stack.Push(item);
            }

            public T Pop()
            {
                return _stack.Pop();
            }
        }

        public static IEnumerable<T> TraverseDepthFirst(T root, Func<T, IEnumerable<T>> enumerateDescendants, bool skipRoot = false)
        {
            return Traverse(root, enumerateDescendants, new DepthFirstStore(), skipRoot);
        }

        /// <summary>
        /// Root A with children B and C, where B has child D, yields A, B, C, D.
        /// </summary>
        public class BreadthFirstStore : IItemStore
        {
            private readonly Queue<T> _queue = new Queue<T>();

            public int Count { get { return _queue.Count; } }

            public void Push(T item)
            {
                _queue.Enqueue(item);
            }

            public T Pop()
            {
                return _queue.Dequeue();
            }
        }

        public static IEnumerable<T> TraverseBreadthFirst(T root, Func<T, IEnumerable<T>> enumerateDescendants, bool skipRoot = false)
        {
            return Traverse(root, enumerateDescendants, new BreadthFirstStore(), skipRoot);
        }

        public class PriorityQueueStore : IItemStore
        {
            private readonly PriorityQueue<T> _queue;

            public PriorityQueueStore(IComparer<T> comparer)
            {
                _queue = new PriorityQueue<T>(comparer);
            }

            public int Count { get { return _queue.Count; } }

            public void Push(T item)
            {
                _queue.Add(item);
            }

            /// <summary>
            /// Takes whatever Peek reports as the front item under the comparer and removes that
            /// item by value.
            /// </summary>
            public T Pop()
            {
                var min = _queue.Peek();
                _queue.Remove(min);
                return min;
            }
        }

        public interface IItemStore
        {
            int Count { get; }

            void Push(T item);

            T Pop();
        }
    }
}
