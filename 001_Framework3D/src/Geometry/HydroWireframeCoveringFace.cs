/*
 * Groups wireframe faces into one covering face and derives shared geometry from them: a plane, an
 * axis-aligned box, and a 2D extent with 3D corners expressed in the local frame of the face
 * enumerated first. Edge queries sort edges by how many faces they touch and whether the face
 * across them is in this group, and GetContours chains the boundary edges into loops tagged with
 * the covering face on the other side. One horizontal and one vertical lock-dimension tree are
 * rebuilt from corners or vertices and reconciled with linked covering faces found by recursive
 * neighbour walks. Resize and Move spread per-vertex displacements across neighbouring covering
 * faces through a shared dictionary and a visited set. update must run UpdateCorners before
 * updateDimLocks, which reads the corners.
 */
using Framework3D.Geometry;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;
using Framework3D.VirtualDatabase.LockDimensionInfo;

namespace Framework3D.Geometry
{
    /// <summary>
    /// The derived values (Plane, BoundingBox, the corners, directions and 2D extent) keep whatever
    /// the last update or Update call computed; editing Faces does not refresh them.
    /// </summary>
    public class HydroWireframeCoveringFace
    {
        /// <summary>
        /// Gets object's axis aligned bounding box.
        /// </summary>
        public AABB3 BoundingBox { get; private set; }

        /// <summary>
        /// Corners.
        /// </summary>
        public Vect3 BottomLeft { get; private set; }
        /// <summary>
        /// Like BottomLeft, set by UpdateCorners by mapping a corner of Min2D/Max2D, with z 0,
        /// through Transform2Dto3D.
        /// </summary>
        public Vect3 BottomRight { get; private set; }
        public Vect3 TopLeft { get; private set; }
        public Vect3 TopRight { get; private set; }
        /// <summary>
        /// Unit vectors along the x and y axes of the first face's 2D frame; updateDimLocks passes
        /// them to the horizontal and vertical trees.
        /// </summary>
        public Vect3 HorizontalDir { get; private set; }
        public Vect3 VerticalDir { get; private set; }
        /// <summary>
        /// Extent in the first face's 2D frame that covers the 2D boxes of every face once they are
        /// mapped into that frame.
        /// </summary>
        public Vect2 Min2D { get; private set; }
        public Vect2 Max2D { get; private set; }
        /// <summary>
        /// The first face's Transform as it was when UpdateCorners ran; maps 2D points with z 0
        /// into world space.
        /// </summary>
        public Matrix4x4 Transform2Dto3D { get; private set; }

        public bool NeedsUpdate { get; set; }

        /// <summary>
        /// Needs at least one face, since First() throws on an empty set before ?. is reached.
        /// </summary>
        public bool IsIntoInfillGrid => Faces.First()?.Group is HydroWireframeSash;

        /// <summary>
        /// Riceve i bordi che non hanno una faccia sopra (che non condividono alcuna faccia con un'altra Covering face) o i bordi che condividono
        /// con una faccia che appartiene ad un'altra Covering face (bordi esternamente posizionati)
        /// </summary>
        public List<HydroWireframeEdge> ContourEdges
        {
            get
            {
                // Edges touching one face are always contour edges. Edges between two faces count
                // only when the other face is outside Faces. An edge shared by two faces of this
                // group is skipped from both sides, and edges with 0 or more than 2 faces never
                // appear.
                var contourEdges = new List<HydroWireframeEdge>();
                foreach (var face in Faces)
                {
                    foreach (HydroWireframeEdge e in face.AllEdges)
                    {
                        if (e.FaceCount == 1)
                        {
                            // List.Contains keeps an edge reached from several faces from being
                            // added twice, and the list keeps first-seen order.
                            if (!contourEdges.Contains(e))
                            {
                                contourEdges.Add(e);
                            }
                        }
                        else if (e.FaceCount == 2)
                        {
                            var face2 = e.AnotherFace(face);
                            if (!Faces.Contains<WireframeFace>(face2) && !contourEdges.Contains(e))
                            {
                                contourEdges.Add(e);
                            }
                        }
                    }
                }

                return contourEdges;
            }
        }

        /// <summary>
        /// Gets internal edges
        /// Internal edges are edges with 2 faces and that share this Covering Face and another Covering Face
        /// </summary>
        public List<HydroWireframeEdge> InternalEdges
        {
            get
            {
                var internalEdges = new List<HydroWireframeEdge>();
                foreach (var face in Faces)
                {
                    foreach (HydroWireframeEdge e in face.AllEdges)
                    {
                        if (e.FaceCount == 2)
                        {
                            var face2 = e.AnotherFace(face);
                            // Keeps only edges whose two faces are both in this group and which
                            // carry no Arc, so curved shared edges are left out.
                            if (Faces.Contains<WireframeFace>(face2) && e.Arc == null && !internalEdges.Contains(e))
                            {
                                internalEdges.Add(e);
                            }
                        }
                    }
                }

                return internalEdges;
            }
        }

        /// <summary>
        /// Wireframe faces that belong to this covering face.
        /// </summary>
        [WeakCollection(WeaknessMode.Both)]
        public HashSet<HydroWireframeFace> Faces { get; private set; } = new HashSet<HydroWireframeFace>();

        /// <summary>
        /// Lock dimensions of all couvering faces
        /// </summary>
        public LockDimensionTree HorizontalLockDimTree { get; set; } = new LockDimensionTree(LockOrientation.Horizontal);
        public LockDimensionTree VerticalLockDimTree { get; set; } = new LockDimensionTree(LockOrientation.Vertical);

        /// <summary>
        /// Plane of the wireframe faces
        /// </summary>
        public Plane3 Plane { get; private set; } = new Plane3();
        public string CoveringPlaneID { get; set; } = "";

        public HydroWireframeCoveringFace()
        {
        }

        /// <summary>
        /// Builds new tree objects from the given trees through the LockDimensionTree constructor
        /// rather than keeping the caller's references.
        /// </summary>
        public HydroWireframeCoveringFace(LockDimensionTree verticalLockTree, LockDimensionTree horizontalLockTree)
        {
            VerticalLockDimTree = new LockDimensionTree(verticalLockTree);
            HorizontalLockDimTree = new LockDimensionTree(horizontalLockTree);
        }

        public HashSet<WireframeVertex> Vertices
        {
            get
            {
                // Rebuilt on every access. The set removes vertices shared by several faces, and
                // its enumeration order is not tied to face order.
                var vertices = new HashSet<WireframeVertex>();
                foreach (var face in Faces)
                {
                    foreach (var vertex in face.Verts)
                    {
                        vertices.Add(vertex);
                    }
                }

                return vertices;
            }
        }

        /// <summary>
        /// Gets object edges.
        /// </summary>
        public List<HydroWireframeEdge> Edges => GetEdgesHashSet.ToList();

        /// <summary>
        /// Each access builds a new set. Edges turns it into a list, so that list follows hash-set
        /// enumeration order.
        /// </summary>
        public HashSet<HydroWireframeEdge> GetEdgesHashSet
        {
            get
            {
                var edges = new HashSet<HydroWireframeEdge>();
                foreach (var face in Faces)
                {
                    foreach (HydroWireframeEdge edge in face.AllEdges)
                    {
                        edges.Add(edge);
                    }
                }

                return edges;
            }
        }

        /// <summary>
        /// Each inner list is one closed chain of boundary edges. Each edge is paired with the
        /// covering face across it, or null when no face on it lies outside this covering face.
        /// </summary>
        public List<List<Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>>> GetContours()
        {
            var vResult = new List<List<Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>>>();

            List<HydroWireframeEdge> vRemainingEdges = new List<HydroWireframeEdge>();
            foreach (var edge in this.Edges)
            {
                // Boundary edges have other than two faces, or two faces from different covering
                // faces. The || short-circuits, so the faces are only cast and compared for edges
                // with exactly two faces.
                if (edge.FaceCount != 2 ||
                   (edge.FirstFace as HydroWireframeFace).CoveringFace != (edge.SecondFace as HydroWireframeFace).CoveringFace)
                {
                    vRemainingEdges.Add(edge);
                }
            }

            while (vRemainingEdges.Count > 0)
            {
                List<Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>> vResultPart = new List<Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>>();

                var firstEdge = vRemainingEdges.First();
                HydroWireframeCoveringFace coveringFace = null;
                // FirstFace is checked before SecondFace. The first one whose CoveringFace is not
                // this one, by reference, is the neighbour.
                if (firstEdge.FirstFace != null &&
                    (firstEdge.FirstFace as HydroWireframeFace).CoveringFace != this)
                {
                    coveringFace = (firstEdge.FirstFace as HydroWireframeFace).CoveringFace;
                }
                else if (firstEdge.SecondFace != null &&
                         (firstEdge.SecondFace as HydroWireframeFace).CoveringFace != this)
                {
                    coveringFace = (firstEdge.SecondFace as HydroWireframeFace).CoveringFace;
                }
                vResultPart.Add(new Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>(firstEdge, coveringFace));
                var currentEdge = firstEdge;
                vRemainingEdges.Remove(firstEdge);

                // The second edge must meet the first at firstEdge.EndVertex, which sets the
                // walking direction. Later searches accept either end, since chained edges need
                // not share orientation.
                var nextEdge = vRemainingEdges.Find(e => e.StartVertex == currentEdge.EndVertex ||
                                                    e.EndVertex == currentEdge.EndVertex);
                // The walk stops when the found edge touches firstEdge.StartVertex, and that
                // closing edge is added after the loop. For a square AB, BC, CD, DA: BC and CD are
                // added inside the loop, DA closes it, and the result is AB, BC, CD, DA.
                while (nextEdge.StartVertex != firstEdge.StartVertex &&
                       nextEdge.EndVertex != firstEdge.StartVertex)
                {
                    coveringFace = null;
                    if (nextEdge.FirstFace != null &&
                        (nextEdge.FirstFace as HydroWireframeFace).CoveringFace != this)
                    {
                        coveringFace = (nextEdge.FirstFace as HydroWireframeFace).CoveringFace;
                    }
                    else if (nextEdge.SecondFace != null &&
                             (nextEdge.SecondFace as HydroWireframeFace).CoveringFace != this)
                    {
                        coveringFace = (nextEdge.SecondFace as HydroWireframeFace).CoveringFace;
                    }

                    vResultPart.Add(new Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>(nextEdge, coveringFace));
                    vRemainingEdges.Remove(nextEdge);

                    currentEdge = nextEdge;
                    // Relies on every chain closing back at firstEdge.StartVertex. If no remaining
                    // edge connects, Find returns null, and the loop condition then dereferences
                    // that null.
                    nextEdge = vRemainingEdges.Find(e => e.StartVertex == currentEdge.EndVertex ||
                                                    e.EndVertex == currentEdge.EndVertex ||
                                                    e.StartVertex == currentEdge.StartVertex ||
                                                    e.EndVertex == currentEdge.StartVertex);
                }

                // Same neighbour rule for the closing edge, which the loop condition found but did
                // not add.
                coveringFace = null;
                if (nextEdge.FirstFace != null &&
                    (nextEdge.FirstFace as HydroWireframeFace).CoveringFace != this)
                {
                    coveringFace = (nextEdge.FirstFace as HydroWireframeFace).CoveringFace;
                }
                else if (nextEdge.SecondFace != null &&
                         (nextEdge.SecondFace as HydroWireframeFace).CoveringFace != this)
                {
                    coveringFace = (nextEdge.SecondFace as HydroWireframeFace).CoveringFace;
                }
                vResultPart.Add(new Tuple<HydroWireframeEdge, HydroWireframeCoveringFace>(nextEdge, coveringFace));
                vRemainingEdges.Remove(nextEdge);

                vResult.Add(vResultPart);
            }

            return vResult;
        }

        /// <summary>
        /// updates the locks tree.
        /// </summary>
        /// <param name="allCoveringFaces"></param>
        public void updateLockDimensionTree(HashSet<HydroWireframeCoveringFace> allCoveringFaces)
        {
            var vertices = Vertices.ToList();

            // if it's an infill element
            if (Faces.Count > 0 &&
                Faces.First().Group is HydroWireframeSash sash)
            {
                // The roots are moved into the sash coordinate system so update sees the vertices
                // in that frame. The inverse then moves them back, so this branch changes the
                // sash's roots and never touches this covering face's own trees.
                var matToSashCoord = sash.GetMatrixCoordinateSystemFromNormal();
                var matFromSashCoord = matToSashCoord.Inverse;

                sash.HorizontalRoot.HomogenTransform(matToSashCoord);
                sash.VerticalRoot.HomogenTransform(matToSashCoord);

                sash.HorizontalRoot.update(Vertices.ToList(), true);
                sash.VerticalRoot.update(Vertices.ToList(), true);

                sash.HorizontalRoot.HomogenTransform(matFromSashCoord);
                sash.VerticalRoot.HomogenTransform(matFromSashCoord);
            }
            else
            {
                // fix the initial locks in a copy
                var initialHorizontalCopyTree = new LockDimensionTree(this.HorizontalLockDimTree);
                var initialVerticalCopyTree = new LockDimensionTree(this.VerticalLockDimTree);

                // update root nodes to get the new nodes
                var newHorizontalNodes = this.HorizontalLockDimTree.Root.update(Vertices.ToList(), false);
                var newVerticalNodes = this.VerticalLockDimTree.Root.update(Vertices.ToList(), false);

                // The false/true argument selects horizontal or vertical in
                // CheckIfNodesExistIntoLinkedCoveringFace.
                var horNodesToRemove = CheckIfNodesExistIntoLinkedCoveringFace(false, newHorizontalNodes, allCoveringFaces);
                var verNodesToRemove = CheckIfNodesExistIntoLinkedCoveringFace(true, newVerticalNodes, allCoveringFaces);

                horNodesToRemove.ToList().ForEach(node => initialHorizontalCopyTree.removeNode(node));
                verNodesToRemove.ToList().ForEach(node => initialVerticalCopyTree.removeNode(node));
                // update THIS locks

                this.HorizontalLockDimTree = initialHorizontalCopyTree;
                this.VerticalLockDimTree = initialVerticalCopyTree;
            }
        }

        /// <summary>
        /// For each node, looks for an equal node in a refreshed copy of the matching tree of each
        /// other linked covering face. A node found in none is returned, and it is also removed
        /// from the live trees of those other faces.
        /// </summary>
        private HashSet<LockDimensionNode> CheckIfNodesExistIntoLinkedCoveringFace(bool isVertical, List<LockDimensionNode> listNodes, HashSet<HydroWireframeCoveringFace> allCoveringFaces)
        {
            var linkedCovFace = GetLinkedCoveringFaces(isVertical, allCoveringFaces);
            var nodesToRemove = new HashSet<LockDimensionNode>();
            foreach (var node in listNodes)
            {
                bool nodeAlreadyExists = false;

                // if a node whose intersect already exists in another Covering, doesn't add it
                foreach (var covFace in linkedCovFace)
                {
                    // GetLinkedCoveringFaces always includes this covering face, so the comparison
                    // skips it.
                    if (Equals(covFace))
                    {
                        continue;
                    }

                    var lockTree = isVertical ? covFace.VerticalLockDimTree : covFace.HorizontalLockDimTree;

                    // make a copy of lock dim tree to update without changing the original tree
                    var copyLockTree = new LockDimensionTree(lockTree);
                    // The copy is refreshed with covFace's current vertices, so the match uses
                    // up-to-date nodes while covFace's stored tree stays as it was.
                    copyLockTree.Root.update(covFace.Vertices.ToList(), false);

                    if (copyLockTree.getEqualNode(node) != null)
                    {
                        nodeAlreadyExists = true;
                        break;
                    }
                }

                if (!nodeAlreadyExists)
                {
                    nodesToRemove.Add(node);

                    // Unlike the lookup above, this removal acts on the other covering faces'
                    // stored trees, not on copies.
                    foreach (var covFace in linkedCovFace)
                    {
                        if (!Equals(covFace))
                        {
                            var vLockTree = isVertical ? covFace.VerticalLockDimTree : covFace.HorizontalLockDimTree;
                            vLockTree.removeNode(node);
                        }
                    }
                }
            }

            return nodesToRemove;
        }

        /// <summary>
        /// Updates the plane, bounding box, corners and dimension locks.
        /// </summary>
        public void update()
        {
            // UpdateBoundingBox calls InvalidateDerivedData on each face before UpdateCorners
            // reads BoundingBox2 and Transform from them. updateDimLocks must come last because it
            // reads BottomLeft, TopLeft, BottomRight and the directions.
            UpdatePlane();
            UpdateBoundingBox();
            UpdateCorners();
            updateDimLocks();
        }

        public void UpdatePlane()
        {
            // With no faces, Plane keeps its previous value.
            if (Faces.Count > 0)
            {
                Plane = new Plane3(Faces.First().Plane);
            }
        }

        public void UpdateBoundingBox()
        {
            // Starting at +infinity and -infinity lets the first vertex set both bounds. With no
            // faces, the box is built from these infinities unchanged.
            var min = Vect3.PositiveInfinities;
            var max = Vect3.NegativeInfinities;
            foreach (var wireframeFace in Faces)
            {
                foreach (var wireframeVertex in wireframeFace.Verts)
                {
                    if (wireframeVertex.Coords.x < min.x)
                    {
                        min.x = wireframeVertex.Coords.x;
                    }

                    if (wireframeVertex.Coords.y < min.y)
                    {
                        min.y = wireframeVertex.Coords.y;
                    }

                    if (wireframeVertex.Coords.z < min.z)
                    {
                        min.z = wireframeVertex.Coords.z;
                    }

                    if (wireframeVertex.Coords.x > max.x)
                    {
                        max.x = wireframeVertex.Coords.x;
                    }

                    if (wireframeVertex.Coords.y > max.y)
                    {
                        max.y = wireframeVertex.Coords.y;
                    }

                    if (wireframeVertex.Coords.z > max.z)
                    {
                        max.z = wireframeVertex.Coords.z;
                    }
                }

                // Called once per face, after that face's vertices have been scanned.
                wireframeFace.InvalidateDerivedData();
            }
            BoundingBox = new AABB3(min, max);
        }

        public void UpdateCorners()
        {
            // With no faces, every corner and direction keeps its previous value.
            if (Faces.Count == 0)
                return;

            // All corners are expressed in this face's local 2D frame. HashSet enumeration order
            // decides which face that is, and ElementAt(i) below walks the same order, so index 0
            // is skipped consistently.
            var face = Faces.ElementAt(0);
            var inverseTransform = face.InverseTransform;
            var boundingBox2 = face.BoundingBox2;
            Vect2 min = new Vect2(boundingBox2.Min);
            Vect2 max = new Vect2(boundingBox2.Max);

            for (int i = 1; i < Faces.Count; i++)
            {
                var face2 = Faces.ElementAt(i);
                var boundingBox2_2 = face2.BoundingBox2;
                var transform2 = face2.Transform;

                // Each box corner goes from the other face's 2D frame to 3D through its Transform,
                // then into the first face's frame through inverseTransform, and z is dropped.
                // Example: first box (0,0)-(1,2) and second mapping to (1,0)-(3,2) give min (0,0)
                // and max (3,2).
                var minB = Vect3.Transform(Vect3.Transform(new Vect3(boundingBox2_2.Min.x, boundingBox2_2.Min.y, 0), transform2), inverseTransform);
                var maxB = Vect3.Transform(Vect3.Transform(new Vect3(boundingBox2_2.Max.x, boundingBox2_2.Max.y, 0), transform2), inverseTransform);

                if (minB.x < min.x)
                {
                    min.x = minB.x;
                }

                if (minB.y < min.y)
                {
                    min.y = minB.y;
                }

                if (maxB.x > max.x)
                {
                    max.x = maxB.x;
                }

                if (maxB.y > max.y)
                {
                    max.y = maxB.y;
                }
            }

            BottomLeft = Vect3.Transform(new Vect3(min.x, min.y, 0), face.Transform);
            BottomRight = Vect3.Transform(new Vect3(max.x, min.y, 0), face.Transform);
            TopLeft = Vect3.Transform(new Vect3(min.x, max.y, 0), face.Transform);
            TopRight = Vect3.Transform(new Vect3(max.x, max.y, 0), face.Transform);
            // TransformNormal ignores translation, so only the frame's rotation and scale shape
            // the axes, which Normalized brings to unit length.
            HorizontalDir = Vect3.TransformNormal(new Vect3(1, 0, 0), face.Transform).Normalized;
            VerticalDir = Vect3.TransformNormal(new Vect3(0, 1, 0), face.Transform).Normalized;
            Min2D = min;
            Max2D = max;
            Transform2Dto3D = face.Transform;
        }

        /// <summary>
        /// The vertical tree is fed the left side BottomLeft to TopLeft, and the horizontal tree
        /// the bottom side BottomLeft to BottomRight. Both need UpdateCorners to have run first.
        /// </summary>
        public void updateDimLocks()
        {
            VerticalLockDimTree.Root.update(BottomLeft, TopLeft, VerticalDir);
            HorizontalLockDimTree.Root.update(BottomLeft, BottomRight, HorizontalDir);
        }

        private void Move(ResizeInfo direction, ref Dictionary<HydroWireframeVertex, ResizeInfo> dicVertexDirection, ref HashSet<HydroWireframeCoveringFace> covFaceMoved, HashSet<HydroWireframeCoveringFace> allCoveringFaces)
        {
            // Marked before recursing, so neighbours that point back here are not revisited. This
            // prevents endless recursion.
            covFaceMoved.Add(this);

            // Every vertex not yet in the dictionary gets the same displacement, with
            // IsCommunVertice false. Vertices already present keep their earlier entry.
            foreach (HydroWireframeVertex vertex in Vertices)
            {
                if (!dicVertexDirection.ContainsKey(vertex))
                {
                    dicVertexDirection.Add(vertex, new ResizeInfo(direction.Direction, false));
                }
            }

            var covFacesNeighbors = Utility.GetCoveringFacesNeighbors(this, allCoveringFaces);

            // Spreads the same displacement to every covering face reachable through neighbours
            // that is not already in covFaceMoved.
            foreach (var coveringFace in covFacesNeighbors)
            {
                if (!covFaceMoved.Contains(coveringFace))
                {
                    coveringFace.Move(direction, ref dicVertexDirection, ref covFaceMoved, allCoveringFaces);
                }
            }
        }

        public void Resize(Vect3 direction, LockDimensionNode edgeNodeToResize, double offset, ref Dictionary<HydroWireframeVertex, ResizeInfo> dicVertexDirection, HashSet<HydroWireframeCoveringFace> allCoveringFaces, ref HashSet<HydroWireframeCoveringFace> covFaceTreated, LockDimensionTree unionTree, HashSet<HydroWireframeEdge> edges)
        {
            // unionTree supplies the nodes to move (vertsToMove) and a matching list of distances
            // (listOffset). The counter i pairs them by position, so both must have the same
            // length and order.
            unionTree.GetListNodesToResize(edgeNodeToResize, offset, direction, out var vertsToMove, out var listOffset, edges);

            foreach (HydroWireframeVertex vertex in Vertices)
            {
                // A vertex flagged IsCommunVertice already got its displacement from a neighbour
                // that was handled earlier, so it is skipped.
                if (!dicVertexDirection.ContainsKey(vertex) ||
                    !dicVertexDirection[vertex].IsCommunVertice)
                {
                    int i = 0;
                    foreach (var node in vertsToMove)
                    {
                        double distance = listOffset[i++];

                        // if the vertex lies in the direction of the node
                        if (node.VertexIsLocatedInTheDirectionOf(direction, vertex))
                        {
                            // append offset info
                            if (dicVertexDirection.ContainsKey(vertex))
                            {
                                dicVertexDirection[vertex].Direction += direction * distance;
                            }
                            else
                            {
                                dicVertexDirection.Add(vertex, new ResizeInfo(direction * distance, false));
                            }
                        }
                    }

                    // A vertex beyond no node still gets a zero entry, so neighbours see it as
                    // present but not moved.
                    if (!dicVertexDirection.ContainsKey(vertex))
                    {
                        dicVertexDirection.Add(vertex, new ResizeInfo(new Vect3(0), false));
                    }
                }
            }

            covFaceTreated.Add(this);

            var covFacesNeighbors = Utility.GetCoveringFacesNeighbors(this, allCoveringFaces);

            foreach (var coveringF in covFacesNeighbors)
            {
                if (!covFaceTreated.Contains(coveringF))
                {
                    var communs = new Dictionary<HydroWireframeVertex, ResizeInfo>();
                    foreach (HydroWireframeVertex vertex in coveringF.Vertices)
                    {
                        if (dicVertexDirection.ContainsKey(vertex))
                        {
                            // The flag freezes this shared vertex, so a later Resize of the
                            // neighbour leaves it alone at the check above.
                            dicVertexDirection[vertex].IsCommunVertice = true;
                            communs.Add(vertex, dicVertexDirection[vertex]);
                        }
                    }

                    // If every shared vertex has zero displacement, the neighbour is not marked
                    // treated and another path can still reach it. All is true on an empty
                    // dictionary, so a neighbour with no shared vertex in the dictionary is
                    // skipped too.
                    if (!communs.All(pair => pair.Value.Direction.ApproximateEquals(new Vect3(0))))
                    {
                        // move with the direction of the first common vertex
                        if (communs.Count > 1 && communs.All(pair => pair.Value.Direction.ApproximateEquals(communs.First().Value.Direction)))
                        {
                            coveringF.Move(communs.First().Value, ref dicVertexDirection, ref covFaceTreated, allCoveringFaces);
                        }
                        else
                        {
                            coveringF.Resize(direction, edgeNodeToResize, offset, ref dicVertexDirection, allCoveringFaces, ref covFaceTreated, unionTree, edges);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always contains this covering face. The walk is transitive: each step compares against
        /// the tree of the face it is currently on, so C joins through B even if its tree does not
        /// intersect this one.
        /// </summary>
        public HashSet<HydroWireframeCoveringFace> GetLinkedCoveringFaces(bool isVertical, HashSet<HydroWireframeCoveringFace> allCoveringFaces)
        {
            var covFaceTreated = new HashSet<HydroWireframeCoveringFace>();
            var communsCoveringFaces = new HashSet<HydroWireframeCoveringFace>();
            GetCommunsCoveringFaces(isVertical, allCoveringFaces, ref covFaceTreated, ref communsCoveringFaces);
            return communsCoveringFaces;
        }

        /// <summary>
        /// Gets the list of covering faces that have the same dimension lock on the same orientation
        /// </summary>
        private void GetCommunsCoveringFaces(bool isVertical, HashSet<HydroWireframeCoveringFace> allCoveringFaces, ref HashSet<HydroWireframeCoveringFace> covFaceTreated, ref HashSet<HydroWireframeCoveringFace> communsCoveringFaces)
        {
            covFaceTreated.Add(this);
            var thisDimTree = isVertical ? VerticalLockDimTree : HorizontalLockDimTree;
            communsCoveringFaces.Add(this);

            var covFacesNeighbors = Utility.GetCoveringFacesNeighbors(this, allCoveringFaces);

            foreach (var coveringF in covFacesNeighbors)
            {
                if (!covFaceTreated.Contains(coveringF))
                {
                    var covFaceTree = isVertical ? coveringF.VerticalLockDimTree : coveringF.HorizontalLockDimTree;

                    // A neighbour whose root does not intersect is not marked treated, so the walk
                    // can still reach it through another face.
                    if (thisDimTree.Root.intersectionWith(covFaceTree.Root) != null)
                    {
                        coveringF.GetCommunsCoveringFaces(isVertical, allCoveringFaces, ref covFaceTreated, ref communsCoveringFaces);
                    }
                }
            }
        }

        /// <summary>
        /// Uses BottomLeft and TopLeft from the last UpdateCorners call. Both edge endpoints must
        /// lie on that segment.
        /// </summary>
        public bool EdgeIsOnLeftSide(HydroWireframeEdge edge)
        {
            var lineFaceLeftSide = new LineSegment3(BottomLeft, TopLeft);

            // if both edge vertice positions are on the segment left side 
            if (lineFaceLeftSide.ContainsPoint(edge.StartVertex.Coords) && lineFaceLeftSide.ContainsPoint(edge.EndVertex.Coords))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test against the bottom side, BottomRight to BottomLeft, from the last
        /// UpdateCorners call.
        /// </summary>
        public bool EdgeIsOnBottomSide(HydroWireframeEdge edge)
        {
            var lineFaceBottomSide = new LineSegment3(BottomRight, BottomLeft);

            // if both edge vertice positions are on the segment bottom side 
            if (lineFaceBottomSide.ContainsPoint(edge.StartVertex.Coords) && lineFaceBottomSide.ContainsPoint(edge.EndVertex.Coords))
            {
                return true;
            }
            return false;
        }
    }
}
