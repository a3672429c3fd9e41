using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    ///     Representation of one window hit, performing a ray cast. Is comparable to other hits. [Nearest=smallest]
    /// </summary>
    public class Hit : IEnumerable<VisualNode>, IComparable<Hit>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Hit" /> class.
        /// </summary>
        /// <param name="leaf">The leaf.</param>
        /// <param name="distance">The distance.</param>
        internal Hit(LeafNode leaf, float distance)
        {
            // Nodes are collected from the hit leaf upward through Parent links, so index 0 is the
            // leaf and the last entry is the root.
            Distance = distance;

            for (VisualNode node = leaf; node != null; node = node.Parent)
            {
                _nodeList.Add(node);
            }
        }

        /// <summary>
        ///     Determines whether the  hit contains the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><c>true</c> if the specified element contains element; otherwise, <c>false</c>.</returns>
        public bool Contains(VisualNode element)
        {
            return _nodeList.Contains(element);
        }

        /// <summary>
        ///     Performs a search along the path of the hit and returns the first hit of a type.
        /// </summary>
        /// <typeparam name="TLookFor">The type of the look for.</typeparam>
        /// <returns></returns>
        public TLookFor Find<TLookFor>() where TLookFor : VisualNode
        {
            // Because the list is ordered leaf to root, this returns the match nearest to the
            // leaf, or null when none exists.
            return _nodeList.OfType<TLookFor>().FirstOrDefault();
        }

        /// <summary>
        ///     Performs a search along the hit.
        /// </summary>
        /// <param name="searchFunc">The search function.</param>
        /// <param name="startSearchOver">The start search over [not incl].</param>
        /// <returns></returns>
        public VisualNode Find(Func<VisualNode, bool> searchFunc, VisualNode startSearchOver = null)
        {
            // Searches from leaf to root; when startSearchOver is given, only nodes above it are
            // tested.
            return FindImpl(_nodeList, searchFunc, startSearchOver);
        }

        /// <summary>
        /// Searches from root to leaf; when startSearchUnder is given, only nodes below it are
        /// tested.
        /// </summary>
        public VisualNode FindTopDown(Func<VisualNode, bool> searchFunc, VisualNode startSearchUnder = null)
        {
            return FindImpl(_nodeList.AsEnumerable().Reverse(), searchFunc, startSearchUnder);
        }

        public static IEnumerable<VisualNode> FindTopDownAll(IEnumerable<Hit> hits,
            Func<VisualNode, bool> searchFunc)
        {
            // Hits with no matching node are dropped, so the result can be shorter than the hit
            // list, or empty.
            return hits.Select(h => h.FindTopDown(searchFunc)).Where(result => result != null);
        }

        private static VisualNode FindImpl(IEnumerable<VisualNode> nodes, Func<VisualNode, bool> searchFunc,
            VisualNode startSearchAfter)
        {
            // With no start node, searching begins at once; otherwise it begins with the node
            // after the start node.
            bool startSearching = startSearchAfter == null;
            foreach (VisualNode node in nodes)
            {
                if (startSearching && searchFunc(node))
                {
                    return node;
                }

                // The flag is set after the test, so the start node itself is never returned. If
                // the start node is absent from the path, the method returns null.
                startSearching |= node == startSearchAfter;
            }

            return null;
        }

        /// <summary>
        ///     Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        ///     Anumerator which iterate over hit.
        /// </returns>
        public IEnumerator<VisualNode> GetEnumerator()
        {
            return _nodeList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _nodeList.GetEnumerator();
        }

        /// <summary>
        ///     Gets the distance.
        /// </summary>
        public float Distance { get; }

        private readonly List<VisualNode> _nodeList = new List<VisualNode>();

        /// <summary>
        ///     Compares the current object with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///     A value that indicates the relative order of the objects being compared. The return value has the following
        ///     meanings:
        ///     Value
        ///     Meaning
        ///     Less than zero
        ///     This object is less than the <paramref name="other" /> parameter.
        ///     Zero
        ///     This object is equal to <paramref name="other" />.
        ///     Greater than zero
        ///     This object is greater than <paramref name="other" />.
        /// </returns>
        public int CompareTo(Hit other)
        {
            // Equal distances compare as 0, so sorting leaves the order of equally distant hits
            // unspecified.
            if (Distance == other.Distance)
            {
                return 0;
            }

            return Distance < other.Distance ? -1 : 1;
        }
    }
}
