/*
 * Holds the faces and edges that a SkeletonBuilder detects once for a wireframe group, and answers
 * lookups on them. Faces are found by covering plane and edges by the pair of faces they join. It
 * also offers a connectivity test over a subset of faces and builds connection data for a
 * selection of covering planes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan;
using Welnevan.GridManager;
using Welnevan.Wireframe;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen.Tools.GridManager.CPMultiselection
{
    public class WireframeSkeleton
    {
		public WireframeGroup WireframeGroup { get; private set; }
        private List<SkeletonFace> _skeletonFaces;
        private List<SkeletonEdge> _skeletonEdges;

        public IEnumerable<SkeletonFace> SkeletonFaces { get { return _skeletonFaces; } }
        public IEnumerable<SkeletonEdge> SkeletonEdges { get { return _skeletonEdges; } }

        /// <summary>
        /// Matches with == on the covering plane and returns null when none matches.
        /// </summary>
        public SkeletonFace GetSkeletonFace(CoveringPlane coveringPlane)
        {
            return _skeletonFaces.FirstOrDefault(f => f.CoveringPlane == coveringPlane);
        }

        /// <summary>
        /// Same match, but First throws InvalidOperationException when no face has this plane.
        /// </summary>
        public SkeletonFace GetSkeletonFaceSafe (CoveringPlane coveringPlane)
        {
            return _skeletonFaces.First(f => f.CoveringPlane == coveringPlane);
        }

        /// <summary>
        /// Returns the first edge for which IsEdgeOfFaces holds for the pair, or null if there is
        /// none.
        /// </summary>
        public SkeletonEdge EdgeBetween(SkeletonFace face1, SkeletonFace face2 = null)
        {
            return _skeletonEdges.FirstOrDefault(e => e.IsEdgeOfFaces(face1, face2));
        }

        public WireframeSkeleton(WireframeGroup pGroup)
        {
            this.WireframeGroup = pGroup;
            SkeletonBuilder builder = new SkeletonBuilder(WireframeGroup);
            builder.Detect();
            _skeletonFaces = builder.SkeletonFaces.ToList();
            _skeletonEdges = builder.SkeletonEdges.ToList();
        }

        /// <summary>
        /// the method checks if the given faces are connected
        /// </summary>
        public bool IsConnected(IEnumerable<SkeletonFace> subset)
        {
            // An empty subset counts as connected.
            SkeletonFace face = subset.FirstOrDefault();
            if (face == null)
            {
                return true;
            }

            Stack<SkeletonFace> stack = new Stack<SkeletonFace>();
            stack.Push(face);
            HashSet<SkeletonFace> visited = new HashSet<SkeletonFace>();
            while (stack.Count > 0)
            {
                SkeletonFace f = stack.Pop();
                visited.Add(f);
                // Neighbours outside the subset are ignored. A face can be pushed twice before it
                // is popped, but the visited set counts it once.
                foreach (SkeletonFace neib in f.NeighbourFaces.Where(neib => !visited.Contains(neib) && subset.Contains(neib)))
                {
                    stack.Push(neib);
                }
            }

            // Example: for the subset {A, B, C} where only A and B are neighbours, the walk visits
            // 2 faces against a subset of 3, so the result is false.
            return subset.ContainsExactlyNElements(visited.Count);
        }

        #region For CPMultiselection
        internal ExternalConnectionData[] GetExternalConnections(CPEditingGridPolygonGroup gpg)
        {
			return GetExternalConnections(gpg.Apx, gpg.CoveringPlanes);
        }

		internal ExternalConnectionData[] GetExternalConnections(ApproximateComparer apx, IEnumerable<CoveringPlane> selectedCpSet)
		{
			// Planes with no face become null entries in the list.
			var selectedSet = selectedCpSet.Select(GetSkeletonFace).ToList();
			// Each selected face gets its own connection data, built with the whole selected list
			// and the comparer.
			return selectedSet.Select(sf => new ExternalConnectionData(sf, selectedSet, apx)).ToArray();
		}
		#endregion
	}
}
