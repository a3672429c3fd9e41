/*
 * Represents one skeleton face tied to a covering plane and holds the edges attached to it.
 * Neighbours are found through each edge's opposite face. Two faces are Equal when they share a
 * covering plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection
{
    public class SkeletonFace : IEquatable<SkeletonFace>
    {
        public CoveringPlane CoveringPlane { get; }

        private readonly List<SkeletonEdge> _edges = new List<SkeletonEdge>();

        public IEnumerable<SkeletonEdge> Edges { get { return _edges; } }

        /// <summary>
        /// An edge whose OppositeFace yields null adds no neighbour.
        /// </summary>
        public IEnumerable<SkeletonFace> NeighbourFaces => Edges.Select(edge => edge.OppositeFace(this)).Where(f => f != null);

        public SkeletonFace(CoveringPlane coveringPlane)
        {
            CoveringPlane = coveringPlane;
        }

        public bool IsNeigbour(SkeletonFace face)
        {
            // This uses ==, so a match needs the same instance, not just an equal covering plane.
            return NeighbourFaces.Any(f => f == face);
        }

        public bool Equals(SkeletonFace other) => CoveringPlane == other.CoveringPlane;

        internal void AddEdge(SkeletonEdge edge)
        {
            _edges.Add(edge);
        }

        public override string ToString()
        {
            return $"[SkeletonFace CP: {CoveringPlane}]";
        }

        /// <summary>
        /// Adds both endpoints of every edge. Because the result is a set, a vertex shared by two
        /// edges is kept once, so a square's 4 edges give 4 vertices.
        /// </summary>
        internal void CollectContourVertices(ISet<WireframeVertex> result)
        {
            foreach (var e in _edges) 
            {
                result.Add(e.StartVertex);
                result.Add(e.EndVertex);
            }
        }
    }
}
