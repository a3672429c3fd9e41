using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
	/// <summary>
	/// A static class containing methods to traverse a KD-tree.
	/// </summary>
	public static class KDTreeTraversal
	{
		/// <summary>
		/// Breadth-first traversal of a KD-tree.
		/// </summary>
		/// <typeparam name="T">The type of KD-tree's data.</typeparam>
		/// <param name="tree">The KD-tree to be processed.</param>
		/// <returns>Enumeration of the KD-tree's nodes.</returns>
		public static IEnumerator<KDTreeNode<TPosition, T>> BreadthFirst<T, TPosition>(KDTree<TPosition, T> tree) where TPosition : IVector, new()
		{
			// Iterator methods run nothing until the first MoveNext, so an empty tree gives no
			// items and a null tree throws only at that point.
			if (tree.Root == null)
				yield break;

			// FIFO order yields nodes level by level, left child before right.
			Queue<KDTreeNode<TPosition, T>> queue = new Queue<KDTreeNode<TPosition, T>>(new[] { tree.Root });

			while (queue.Count != 0)
			{
				KDTreeNode<TPosition, T> current = queue.Dequeue();

				yield return current;

				if (current.Left != null)
					queue.Enqueue(current.Left);
				if (current.Right != null)
					queue.Enqueue(current.Right);
			}
		}

		/// <summary>
		/// Depth-first pre-order traversal of a KD-tree.
		/// </summary>
		/// <typeparam name="T">The type of KD-tree's data.</typeparam>
		/// <param name="tree">The KD-tree to be processed.</param>
		/// <returns>Enumeration of the KD-tree's nodes.</returns>
		public static IEnumerator<KDTreeNode<TPosition, T>> PreOrder<T, TPosition>(KDTree<TPosition, T> tree) where TPosition : IVector, new()
		{
			if (tree.Root == null)
				yield break;

			Stack<KDTreeNode<TPosition, T>> stack = new Stack<KDTreeNode<TPosition, T>>();
			KDTreeNode<TPosition, T> current = tree.Root;

			while (stack.Count != 0 || current != null)
			{
				if (current != null)
				{
					// The node stays on the stack after it is yielded, so once its left chain runs
					// out it is popped to reach its right subtree.
					stack.Push(current);

					yield return current;

					current = current.Left;
				}
				else
				{
					// The popped node was already yielded; only its right subtree is left to walk.
					current = stack.Pop();
					current = current.Right;
				}
			}
		}

		/// <summary>
		/// Depth-first in-order traversal of a KD-tree.
		/// </summary>
		/// <typeparam name="T">The type of KD-tree's data.</typeparam>
		/// <param name="tree">The KD-tree to be processed.</param>
		/// <returns>Enumeration of the KD-tree's nodes.</returns>
		public static IEnumerator<KDTreeNode<TPosition, T>> InOrder<T, TPosition>(KDTree<TPosition, T> tree) where TPosition : IVector, new()
		{
			if (tree.Root == null)
				yield break;

			Stack<KDTreeNode<TPosition, T>> stack = new Stack<KDTreeNode<TPosition, T>>();
			KDTreeNode<TPosition, T> current = tree.Root;

			while (stack.Count != 0 || current != null)
			{
				if (current != null)
				{
					stack.Push(current);
					current = current.Left;
				}
				else
				{
					current = stack.Pop();

					// A node comes out only after its whole left subtree has been yielded.
					yield return current;

					current = current.Right;
				}
			}
		}

		/// <summary>
		/// Depth-first post-order traversal of a KD-tree.
		/// </summary>
		/// <typeparam name="T">The type of KD-tree's data.</typeparam>
		/// <param name="tree">The KD-tree to be processed.</param>
		/// <returns>Enumeration of the KD-tree's nodes.</returns>
		public static IEnumerator<KDTreeNode<TPosition, T>> PostOrder<T, TPosition>(KDTree<TPosition, T> tree) where TPosition : IVector, new()
		{
			if (tree.Root == null)
				yield break;

			Stack<KDTreeNode<TPosition, T>> stack = new Stack<KDTreeNode<TPosition, T>>(new[] { tree.Root });
			// Starting with previous equal to the root makes the first step count as a descent.
			KDTreeNode<TPosition, T> previous = tree.Root;
			KDTreeNode<TPosition, T> current;

			while (stack.Count != 0)
			{
				current = stack.Peek();

				// Coming down from the parent (or starting at the root): go left if possible, else
				// right, and a leaf is emitted at once.
				if (previous == current || previous.Left == current || previous.Right == current)
				{
					if (current.Left != null)
						stack.Push(current.Left);
					else if (current.Right != null)
						stack.Push(current.Right);
					else
						yield return stack.Pop();
				}
				else if (current.Left == previous)
				{
					if (current.Right != null)
						stack.Push(current.Right);
					else
						yield return stack.Pop();
				}
				else if (current.Right == previous)
					yield return stack.Pop();
				else
					throw new InvalidOperationException();

				// Set even when current was just popped, so the next peek sees its parent
				// returning from a child.
				previous = current;
			}
		}
	}
}
