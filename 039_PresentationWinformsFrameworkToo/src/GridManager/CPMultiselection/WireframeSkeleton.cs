/*
 * Builds the skeleton faces and edges of a wireframe group once, in the constructor, through
 * SkeletonBuilder. It then answers lookups over them: the face for a covering plane, the edge
 * between two faces, whether a subset of faces is connected through neighbour links, and per-face
 * external connection data for a selection of covering planes.
 */
using Welnevan;
using Welnevan.GridManager;
using Welnevan.Math;
using Welnevan.Wireframe;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection
{
    public class WireframeSkeleton
    {
        public WireframeGroup WireframeGroup { get; private set; }

        private List<SkeletonFace> _skeletonFaces;
        private List<SkeletonEdge> _skeletonEdges;

        public IEnumerable<SkeletonFace> SkeletonFaces => _skeletonFaces;

        public IEnumerable<SkeletonEdge> SkeletonEdges => _skeletonEdges;

        /// <summary>
        /// Returns null when no face has this covering plane.
        /// </summary>
        public SkeletonFace GetSkeletonFace(CoveringPlane coveringPlane)
        {
            return _skeletonFaces.FirstOrDefault(f => f.CoveringPlane == coveringPlane);
        }

        /// <summary>
        /// First throws InvalidOperationException when no face matches, instead of returning null.
        /// </summary>
        public SkeletonFace GetSkeletonFaceSafe(CoveringPlane coveringPlane)
        {
            return _skeletonFaces.First(f => f.CoveringPlane == coveringPlane);
        }

        /// <summary>
        /// Returns the first edge that IsEdgeOfFaces accepts, or null when there is none.
        /// </summary>
        public SkeletonEdge EdgeBetween(SkeletonFace face1, SkeletonFace face2 = null)
        {
            return _skeletonEdges.FirstOrDefault(e => e.IsEdgeOfFaces(face1, face2));
        }

        public WireframeSkeleton(WireframeGroup pGroup)
        {
            WireframeGroup = pGroup;
            SkeletonBuilder sb = new SkeletonBuilder(WireframeGroup);
            // Detect runs before the faces and edges are read from the builder.
            sb.Detect();
            _skeletonFaces = sb.SkeletonFaces.ToList();
            _skeletonEdges = sb.SkeletonEdges.ToList();
        }

        /// <summary>
        /// Does a depth-first walk from the first face, stepping only to neighbours that are inside
        /// the subset. It then compares the subset with the number of visited faces. For example,
        /// with A and B adjacent and C apart, the walk from A visits A and B, so 2 of 3 faces are
        /// reached and the result is false.
        /// </summary>
        public bool IsConnected(IEnumerable<SkeletonFace> subset)
        {
            SkeletonFace face = subset.FirstOrDefault();

            if (face == null) // subset is empty
            {
                // An empty subset counts as connected.
                return true;
            }

            Stack<SkeletonFace> stack = new Stack<SkeletonFace>();
            stack.Push(face);

            HashSet<SkeletonFace> visited = new HashSet<SkeletonFace>();

            while (stack.Count > 0)
            {
                SkeletonFace currentFace = stack.Pop();
                // A face can be pushed twice before it is popped, but the visited set counts it
                // once.
                visited.Add(currentFace);

                foreach (SkeletonFace f in currentFace.NeighbourFaces.Where(f => !visited.Contains(f) && subset.Contains(f)))
                {
                    stack.Push(f);
                }
            }
            
            return subset.ContainsExactlyNElements(visited.Count);
        }

        internal ExternalConnectionData[] GetExternalConnections(CPEditingGridPolygonGroup gpg)
        {
            return GetExternalConnections(gpg.Apx, gpg.CoveringPlanes);
        }

        internal ExternalConnectionData[] GetExternalConnections(ApproximateComparer apx, IEnumerable<CoveringPlane> selectedCpSet)
        {
            // Covering planes without a skeleton face become null entries here.
            var selectedSet = selectedCpSet.Select(GetSkeletonFace).ToList();
            
            // Each selected face gets its connection data computed against the whole selected
            // list.
            return selectedSet.Select(sf => new ExternalConnectionData(sf, selectedSet, apx)).ToArray();
        }
    }
}
