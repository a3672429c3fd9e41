using Welnevan.GridManager;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Winforms.Framework.Tools.GridManager.CPMultiselection
{
    /// <summary>
    /// Lays the given faces out flat: picks a spanning tree of shared edges, then hinges each face
    /// onto its tree parent.
    /// </summary>
    public class Unfolding : IUnfolding
    {
        private HashSet<SkeletonEdge> _edges;

        private readonly SkeletonFace[] _faces;

        private ApproximateComparer _apx;

        public WireframeSkeleton WireframeSkeleton { get; }

        private readonly Dictionary<SkeletonFace, Matrix3x3> _transforms = new Dictionary<SkeletonFace, Matrix3x3>();

        private readonly Dictionary<SkeletonFace, Vect2[]> _transformedContours = new Dictionary<SkeletonFace, Vect2[]>();

        public IEnumerable<CoveringPlane> CoveringPlanes => _faces.Select(f => f.CoveringPlane);

        public IEnumerable<SkeletonFace> Faces => _faces;

        public IEnumerable<SkeletonEdge> Edges => _edges;

        public int FaceCount => _faces.Length;

        public int EdgeCount => _edges.Count;

        public double GridPolygonDistance { get; }

        public Unfolding(WireframeSkeleton wireframeSkeleton, IEnumerable<CoveringPlane> coveringPlanes, double gridPolygonDistance = 0) :
            this(wireframeSkeleton, coveringPlanes.Select(wireframeSkeleton.GetSkeletonFaceSafe), gridPolygonDistance)
        {
        }

        public Unfolding(WireframeSkeleton wireframeSkeleton, IEnumerable<SkeletonFace> skeletonFaces, double gridPolygonDistance = 0)
        {
            GridPolygonDistance = gridPolygonDistance;
            WireframeSkeleton = wireframeSkeleton;
            _faces = skeletonFaces.ToArray();

            // A covering plane with no skeleton face fails earlier in GetSkeletonFaceSafe, so this
            // catches null faces passed in directly.
            if (_faces.Any(f => f == null))
            {
                throw new Exception("Unfolding ctr: face is null!");
            }

            _apx = ApproximateComparer.Default;

            // Must run before FindTransforms, which walks only the tree edges collected here.
            FindSpanningTree();

            FindTransforms();
        }

        /// <summary>
        /// Grows the tree one face at a time, always along the lowest-weight edge leading out of
        /// the faces found so far, as in Prim's algorithm.
        /// </summary>
        private void FindSpanningTree()
        {
            _edges = new HashSet<SkeletonEdge>();
            HashSet<SkeletonFace> foundFaces = new HashSet<SkeletonFace>();
            HashSet<SkeletonEdge> innerEdges = new HashSet<SkeletonEdge>();

            // Look for the first vertical face or, if non existent, take any face.
            SkeletonFace face = _faces.FirstOrDefault(f => f.CoveringPlane.IsVertical) ?? _faces.First();

            while (face != null)
            {
                foundFaces.Add(face);

                // Returns null once no unused edge joins two selected faces, so a disconnected
                // selection stops with some faces left out.
                SkeletonEdge minimalEdge = MinimalEdgeFrom(foundFaces, innerEdges);

                if (minimalEdge == null)
                {
                    break;
                }

                SkeletonFace nextFace = foundFaces.Contains(minimalEdge.FirstFace) ? minimalEdge.SecondFace : minimalEdge.FirstFace;

                if (nextFace != null)
                {
                    _edges.Add(minimalEdge);
                    // Edges of the new face that touch already found faces would close a cycle, so
                    // they are excluded from later searches.
                    innerEdges.UnionWith(nextFace.Edges.Where(e => foundFaces.Contains(e.FirstFace) || foundFaces.Contains(e.SecondFace)));
                }

                face = nextFace;
            }
        }

        /// <summary>
        /// Get the minimal edge from the set
        /// </summary>
        /// <param name="faceSet">the set of polygons in the wireframe model</param>
        /// <param name="innerEdges">there's no point looking for "outer" edges</param>
        /// <returns>the minimal edge between a face member of the set and a polygone outside the set</returns>
        private SkeletonEdge MinimalEdgeFrom(IEnumerable<SkeletonFace> faceSet, HashSet<SkeletonEdge> innerEdges)
        {
            // Both faces of an edge must be in the selection; on equal weights the edge found
            // first is kept.
            return faceSet
                .SelectMany(f => f.Edges, (f, e) => new { f, e })
                .Where(c => !innerEdges.Contains(c.e) && _faces.Contains(c.e.FirstFace) && _faces.Contains(c.e.SecondFace))
                .Select(c => c.e)
                .Aggregate<SkeletonEdge, SkeletonEdge>(null, (e1, e2) => e1 != null ? (e1.Weight > e2.Weight ? e2 : e1) : e2);
        }

        /// <summary>
        /// Returns the optimal transformation for the specified face.
        /// If the face belongs to this unfolding, it will be placed such that it doesn't overlap faces included previously.
        /// In this case, this might not be the case for the face's original wireframe face skeleton!
        /// If the specified face is null, the identity matrix is returned.
        /// </summary>
        /// <param name="face">the wireframe face whose transform shall be retrieved </param>
        /// <returns>transform</returns>
        public Matrix3x3 GetTransform(SkeletonFace face)
        {
            if (face == null)
                return Matrix3x3.Identity;
            return _transforms[face];
        }

        private static Vect2[] GetContour(SkeletonFace face, ref Matrix3x3 transform)
        {
            var contour = face.CoveringPlane.Polygon2D.Vertices.ToArray();
            transform.HomogeneTransformAllInplace(contour);
            return contour;
        }
        
        /// <summary>
        /// Walks the tree depth first from a horizontal face, or the first face, which keeps its
        /// own 2D coordinates.
        /// </summary>
        private void FindTransforms()
        {
            SkeletonFace face = _faces.FirstOrDefault(f => f.CoveringPlane.IsHorizontal) ?? _faces.First();

            Stack<SkeletonFace> stack = new Stack<SkeletonFace>();
            stack.Push(face);
            _transforms[face] = Matrix3x3.Identity;
            _transformedContours[face] = face.CoveringPlane.Polygon2D.Vertices.ToArray();
            
            Dictionary<SkeletonFace, SkeletonFace> predecessors = new Dictionary<SkeletonFace, SkeletonFace> { [face] = null };

            while (stack.Count > 0)
            {
                face = stack.Pop();

                // Every pushed face has its predecessor recorded before the push, so it is already
                // placed when popped.
                if (predecessors.TryGetValue(face, out SkeletonFace predecessor) && predecessor != null) // is null for the first face
                {
                    SkeletonEdge edge = WireframeSkeleton.EdgeBetween(face, predecessor);

                    // since wireframe skeleton merely produces edges and vertices, we have to convert into our 2d contour system that's all wrapped up in our wireframe hull for "custom purposes"
                    Matrix3x3 predecessorsTransform = _transforms[predecessor];

                    // The shared edge is read in the predecessor's plane coordinates and then
                    // moved into the layout by the predecessor's transform.
                    Vect2 firstVertex = predecessor.CoveringPlane.InverseTransform.HomogeneTransform(edge.StartVertex.Coords).XY;
                    Vect2 secondVertex = predecessor.CoveringPlane.InverseTransform.HomogeneTransform(edge.EndVertex.Coords).XY;

                    Vect2[] predecessorsContour = _transformedContours[predecessor]; // contour in atlas world coords for intersection check after each variant below

                    firstVertex = predecessorsTransform.HomogeneTransform(firstVertex);
                    secondVertex = predecessorsTransform.HomogeneTransform(secondVertex);

                    Vect2 firstVertexFace = face.CoveringPlane.InverseTransform.HomogeneTransform(edge.StartVertex.Coords).XY;
                    Vect2 secondVertexFace = face.CoveringPlane.InverseTransform.HomogeneTransform(edge.EndVertex.Coords).XY;
                    Vect2 edgeFace = secondVertexFace - firstVertexFace;
                    Vect2 edgePredecessors = secondVertex - firstVertex;
                    // Perpendicular to the edge, scaled to GridPolygonDistance; with a distance of
                    // 0 both candidates coincide and the faces touch.
                    Vect2 edgeNormalFace = new Vect2(edgePredecessors.y, -edgePredecessors.x).Normalized * GridPolygonDistance;
                    double angle = Vect2.EnclosingAngleCounterClockwise(edgeFace, edgePredecessors);

                    // Rotates the face so its copy of the edge runs along the predecessor's edge,
                    // then shifts it onto the edge with the gap on one side or the other.
                    Matrix3x3 upMatrix = Matrix3x3.CreateAffineTransform(-firstVertexFace, angle);
                    Matrix3x3 upTransformUp = upMatrix * Matrix3x3.CreateTranslation(firstVertex + edgeNormalFace);
                    Matrix3x3 upTransformDown = upMatrix * Matrix3x3.CreateTranslation(firstVertex - edgeNormalFace);
                    Vect2[] contourUp = GetContour(face, ref upTransformUp);
                    Vect2[] contourDown = GetContour(face, ref upTransformDown);

                    // look first whether the "up" transformation leads to overlaps or not
                    if (GpcClipper.DoIntersect(predecessorsContour, contourUp, ref _apx) == false)
                    {
                        _transforms[face] = upTransformUp;
                        _transformedContours[face] = contourUp;
                    }
                    // if "up" is overlapping, go for "down" ...
                    else
                    {
                        _transforms[face] = upTransformDown;
                        _transformedContours[face] = contourDown;
                    }
                }

                SkeletonFace[] nextFaces = face.Edges.Where(e => _edges.Contains(e)).Select(e => e.OppositeFace(face)).ToArray();

                foreach (SkeletonFace f in nextFaces)
                {
                    // Guards against pushing a face twice; the tree has no cycles, so this mainly
                    // skips the predecessor.
                    if (!predecessors.ContainsKey(f))
                    {
                        predecessors[f] = face;
                        stack.Push(f);
                    }
                }
            }

            // Now move this set of faces such that the unfolding moves to the left bottom
            Matrix3x3 move = Matrix3x3.CreateTranslation(-new AABB2(_transformedContours.Values.SelectMany(c => c)).Min);

            foreach (SkeletonFace f in _transforms.Keys.ToList())
            {
                var transform = _transforms[f];
                // Only the transforms are shifted; the stored contours keep their unshifted
                // positions.
                transform *= move;
                _transforms[f] = transform;
            }
        }

        public bool AreConnected(CoveringPlane cp1, CoveringPlane cp2)
        {
            return AreConnected(WireframeSkeleton.GetSkeletonFace(cp1), WireframeSkeleton.GetSkeletonFace(cp2));
        }

        public bool AreConnected(SkeletonFace face1, SkeletonFace face2)
        {
            // True only if a spanning tree edge joins the two faces, not merely any shared edge.
            return _edges.Any(e => e.IsEdgeOfFaces(face1, face2));
        }

        public Matrix3x3 GetTransform(CoveringPlane coveringPlane)
        {
            // Throws if the plane has no skeleton face or is not part of this layout.
            return _transforms[WireframeSkeleton.GetSkeletonFace(coveringPlane)];
        }
    }
}
