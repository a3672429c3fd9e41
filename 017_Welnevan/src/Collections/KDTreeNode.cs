using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Collections
{
    /// <summary>
    /// A node of a KD-tree: a position, the data stored at it, and the two subtrees split along
    /// the node's axis.
    /// </summary>
    public class KDTreeNode<TPosition, T> where TPosition : IVector, new()
    {
        public KDTreeNode(TPosition position, T data, int axis)
        {
            Position = position;
            Data = data;
            Axis = axis;
        }

        public TPosition Position { get; }

        public T Data { get; }

        /// <summary>
        /// The coordinate index this node splits its subtrees on.
        /// </summary>
        public int Axis { get; }

        public KDTreeNode<TPosition, T> Left { get; internal set; }

        public KDTreeNode<TPosition, T> Right { get; internal set; }
    }
}
