/*
 * A KD-tree over positions that carry data. Each new node splits on the axis after its parent's,
 * cycling through the position's dimensions. FindNearest walks the tree recursively and keeps a
 * list of the best nodes found so far, sorted by squared distance. Enumeration is handed to a
 * replaceable traversal delegate.
 */
namespace Welnevan.Collections
{
	using System.Collections;
	using System.Collections.Generic;

	using Welnevan.Math.LinearAlgebra;

	/// <summary>
	/// A KD-tree of positions with data: insertion and k-nearest-neighbour search. Enumeration
	/// walks the nodes in the order of the traversal method (breadth-first by default).
	/// </summary>
	public class KDTree<TPosition, T> : IEnumerable<KDTreeNode<TPosition, T>> where TPosition : IVector, new()
	{
		/// <summary>
		/// The dimension count is read once from a newly created position, which is why TPosition
		/// has a new() constraint.
		/// </summary>
		private readonly int _dimensions = new TPosition().DimensionCount;

		public KDTreeNode<TPosition, T> Root { get; private set; }

		public int Count { get; private set; }

		public KDTreeTraversalMethod<T, TPosition> TraversalMethod { get; set; } = KDTreeTraversal.BreadthFirst<T, TPosition>;

		public void Add(TPosition position, T data)
		{
			Count++;
			if (Root == null)
			{
				Root = new KDTreeNode<TPosition, T>(position, data, 0);
				return;
			}
			KDTreeNode<TPosition, T> current = Root;
			while (true)
			{
				// Only a strictly smaller coordinate goes left, so positions equal to the node's
				// coordinate on its axis go right.
				bool left = KDTreePositionComparer<TPosition>.GetCoord(position, current.Axis) < KDTreePositionComparer<TPosition>.GetCoord(current.Position, current.Axis);
				KDTreeNode<TPosition, T> next = left ? current.Left : current.Right;
				if (next == null)
				{
					// The axis cycles: with 2 dimensions the root splits on 0, its children on 1,
					// and their children on 0 again.
					var node = new KDTreeNode<TPosition, T>(position, data, (current.Axis + 1) % _dimensions);
					if (left)
						current.Left = node;
					else
						current.Right = node;
					return;
				}
				current = next;
			}
		}

		/// <summary>
		/// The count nearest nodes, nearest first, with their squared distances.
		/// </summary>
		public KDTreeNodeList<TPosition, T> FindNearest(TPosition position, int count)
		{
			// Room for count + 1 entries, because Search inserts a node before it trims the list
			// back to count.
			var result = new KDTreeNodeList<TPosition, T>(count + 1);
			Search(Root, position, count, result);
			return result;
		}

		private void Search(KDTreeNode<TPosition, T> node, TPosition position, int count, KDTreeNodeList<TPosition, T> result)
		{
			// A count of 0 or less, or an empty tree, leaves the result empty.
			if (node == null || count <= 0)
				return;
			double distance = KDTreePositionComparer<TPosition>.SquaredDistance(position, node.Position);
			// Inserting before the first entry that is farther away keeps the list sorted. Equal
			// distances go after existing entries.
			int index = result.FindIndex(d => d.Distance > distance);
			result.Insert(index < 0 ? result.Count : index, new KDTreeNodeDistance<TPosition, T>(node, distance));
			if (result.Count > count)
				result.RemoveAt(result.Count - 1);

			double delta = KDTreePositionComparer<TPosition>.GetCoord(position, node.Axis) - KDTreePositionComparer<TPosition>.GetCoord(node.Position, node.Axis);
			KDTreeNode<TPosition, T> near = delta < 0 ? node.Left : node.Right;
			KDTreeNode<TPosition, T> far = delta < 0 ? node.Right : node.Left;
			Search(near, position, count, result);
			// The far side is searched when fewer than count nodes are known, or when the squared
			// gap to the split plane is below the worst kept squared distance. Example: a delta of
			// 3 gives 9, so the far side is searched if the worst kept distance is 10 and skipped
			// if it is 8.
			if (result.Count < count || delta * delta < result[result.Count - 1].Distance)
				Search(far, position, count, result);
		}

		public IEnumerator<KDTreeNode<TPosition, T>> GetEnumerator()
		{
			// The traversal delegate receives the whole tree and decides the visiting order.
			return TraversalMethod(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
