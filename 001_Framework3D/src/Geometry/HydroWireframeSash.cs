/*
 * Models a sash grid as a group of wireframe faces, edges and vertices that can be stretched onto
 * a new outline. SortVertices reads the boundary and splits the vertices into corner, side and
 * internal lists. Polygon, the stretch routines and GetNumberedVerts all read those lists, so they
 * hold only until the geometry changes. Two lock-dimension trees are built in the plane's local
 * frame and moved into model coordinates only when they are compared with vertices.
 * StretchSashGrid first tries a subdivided StretchAreaMatrix stretch that respects the trees and
 * the frame widths, and falls back to plain bilinear interpolation.
 */
namespace Framework3D.Geometry
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Framework3D.VirtualDatabase;
    using Framework3D.VirtualDatabase.LockDimensionInfo;

    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using Welnevan.Serialization.Attributes;
    using Welnevan.Wireframe;

    using Kernel.dotnet;
    using Kernel.dotnet.Framework;


    [Serializable]
    public class HydroWireframeSash : WireframeGroup
    {
        /// <summary>
        /// The getter uses an 'as' cast, so it returns null when the owning model is a plain
        /// WireframeModel, as the second constructor allows.
        /// </summary>
        [Ref] public HydroWireframeModel Wireframe
        {
            get
            {
                return mWireframe as HydroWireframeModel;
            }

            set
            {
                this.mWireframe = value;
            }
        }

        /// <summary>
        /// Each read runs SortVertices again and rebuilds all six lists. Union also drops
        /// duplicates. Corners never appear here, because SortVertices skips the end vertices of
        /// each side.
        /// </summary>
        public List<HydroWireframeVertex> SideVertices
        {
            get
            {
                this.SortVertices();
                return LeftVertices.Union(RightVertices.Union(TopVertices.Union(BottomVertices))).ToList();
            }
        }

        /// <summary>
        /// Does not sort. It reflects the last SortVertices or GetCornersPolygon, so it holds four
        /// points after a successful sort and is empty after a failed one.
        /// </summary>
        public List<Vect3> Polygon
        {
            get
            {
                List<Vect3> result = new List<Vect3>();
                foreach (HydroWireframeVertex item in CornerVertices)
                {
                    result.Add(item.Coords);
                }

                return result;
            }
        }

        /// <summary>
        /// The trees are held in the plane's local frame, since ResetLockTree builds them from a
        /// zero origin and the local size. M carries them into model coordinates so update can
        /// compare them with the vertex coordinates, and MInv carries them back. Without the
        /// closing pair of transforms, the trees would stay in model space and later stretches
        /// would read them in the wrong frame.
        /// </summary>
        public void updateLockDimensionTree()
        {
            if (Faces.Count() > 0)
            {
                var verts = Verts.ToList();
                Matrix4x4 M = GetMatrixCoordinateSystemFromNormal();
                Matrix4x4 MInv = M.Inverse;
                this.HorizontalRoot.HomogenTransform(M);
                this.VerticalRoot.HomogenTransform(M);
                this.HorizontalRoot.update(verts, true);
                this.VerticalRoot.update(verts, true);
                this.HorizontalRoot.HomogenTransform(MInv);
                this.VerticalRoot.HomogenTransform(MInv);
            }
        }

        /// <summary>
        /// An edge that borders exactly one face lies on the outline. The explicit cast throws
        /// InvalidCastException if such an edge is not a HydroWireframeEdge.
        /// </summary>
        public List<HydroWireframeEdge> ContourEdges
        {
            get
            {
                List<HydroWireframeEdge> edges = new List<HydroWireframeEdge>();
                foreach (var edge in Edges)
                {
                    if (edge.FaceCount == 1)
                    {
                        edges.Add((HydroWireframeEdge)edge);
                    }
                }

                return edges;
            }
        }

        /// <summary>
        /// After a successful SortVertices this holds four vertices. GetNumberedVerts reads them as
        /// 0 bottom-left, 1 bottom-right, 2 top-right and 3 top-left. Every list here is replaced
        /// by a new instance on each sort, so a reference taken earlier stays stale.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> CornerVertices { get; private set; } = new List<HydroWireframeVertex>();

        /// <summary>
        /// Vertices strictly inside the fourth ordered outline side. The corners at its ends are
        /// not included.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> LeftVertices { get; private set; } = new List<HydroWireframeVertex>();

        /// <summary>
        /// Vertices strictly inside the second ordered outline side.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> RightVertices { get; private set; } = new List<HydroWireframeVertex>();

        /// <summary>
        /// Vertices strictly inside the third ordered outline side.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> TopVertices { get; private set; } = new List<HydroWireframeVertex>();

        /// <summary>
        /// Vertices strictly inside the first ordered outline side, whose lower-x end becomes
        /// corner 0.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> BottomVertices { get; private set; } = new List<HydroWireframeVertex>();

        /// <summary>
        /// Every vertex that lies in none of the corner or side lists.
        /// </summary>
        [WeakCollection(WeaknessMode.WeakAndSerialized)]
        public List<HydroWireframeVertex> InternalVertices { get; private set; } = new List<HydroWireframeVertex>();

        public LockDimensionRoot HorizontalRoot { get; set; }

        public LockDimensionRoot VerticalRoot { get; set; }

        /// <summary>
        /// Any orientation other than Horizontal returns the vertical tree.
        /// </summary>
        public LockDimensionRoot LockRoot(LockOrientation orientation)
        {
            if (orientation != LockOrientation.Horizontal)
            {
                return VerticalRoot;
            }

            return HorizontalRoot;
        }

        /// <summary>
        /// Builds the trees right away, so neither root is null after construction, even before a
        /// wireframe is assigned.
        /// </summary>
        public HydroWireframeSash()
        {
            this.ResetLockTree();
        }

        /// <summary>
        /// The model must be stored first, because the new group id comes from its GroupIdProvider.
        /// </summary>
        public HydroWireframeSash(WireframeModel wireframe)
        {
            this.mWireframe = wireframe;
            this.IntID = mWireframe.GroupIdProvider.NewId();
            this.ResetLockTree();
        }

        /// <summary>
        /// Throws away both trees and any locks they held. The horizontal root spans the local box
        /// along x. The vertical root moves the box's z extent into y and sets z to zero. For
        /// example, a local size of (1200, 5, 800) gives a horizontal size of (1200, 5, 800) and a
        /// vertical size of (1200, 800, 0).
        /// </summary>
        public void ResetLockTree()
        {
            Vect3 Min = new Vect3(0, 0, 0);
            Vect3 LocalSize = this.LocalBoundingBox.Max - this.LocalBoundingBox.Min;
            this.HorizontalRoot = new LockDimensionRoot( Min, LocalSize, new Vect3(1, 0, 0), LockOrientation.Horizontal);
            Vect3 verticalSize = this.LocalBoundingBox.Max - this.LocalBoundingBox.Min;
            verticalSize.y = verticalSize.z;
            verticalSize.z = 0;
            this.VerticalRoot = new LockDimensionRoot( Min, verticalSize, new Vect3(0, 1, 0), LockOrientation.Vertical);
        }

        /// <summary>
        /// Empties the existing list instances in place, unlike SortVertices, which replaces them.
        /// The model is then asked to clear this group.
        /// </summary>
        public void Clear()
        {
            this.CornerVertices.Clear();
            this.InternalVertices.Clear();
            this.LeftVertices.Clear();
            this.RightVertices.Clear();
            this.TopVertices.Clear();
            this.BottomVertices.Clear();

            Wireframe.Clear(this);

        }

        /// <summary>
        /// A group with no faces counts as 3D. The cross product is near zero only for parallel
        /// normals. Opposite normals such as (0,0,1) and (0,0,-1) therefore still count as planar
        /// and give false.
        /// </summary>
        public bool Is3D()
        {
            if (Faces.Count() == 0)
            {
                return true;
            }

            Vect3 normal = Faces.First().Normal;
            foreach (var face in AllFaces)
            {
                if (System.Math.Abs(Vect3.Cross(normal, face.Normal).Length) > 1e-05)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stretch the SashGrid between zero and four corners, using the corners (some of them or all of them) for a bilinear interpollation of the vertex coordinates
        /// </summary>
        /// <param name="targetPolygon"></param>
        /// <returns></returns>
        public bool StretchWithBilerp(List<Vect3> targetPolygon)
        {
            bool ok = false;
            // Refreshes the corners so that Polygon gives the current source quad.
            this.SortVertices();
            Matrix4x4 M = GetMatrixCoordinateSystemFromNormal();
            Matrix4x4 MInv = M.Inverse;
            // Index 0 to 3 of both 2D lists is read below. The source must therefore sort into
            // four corners, and the target must supply at least four points.
            var targetFrom2D = Utility.ToVect2(this.Polygon, MInv);
            Matrix4x4 M2 = Utility.GetMatrixCoordinateSystemFromNormal(targetPolygon);
            Matrix4x4 MInv2 = M2.Inverse;
            var targetTo2D = Utility.ToVect2(targetPolygon, MInv2);
            foreach (HydroWireframeVertex vert in Verts)
            {
                // The vertex is brought into the source plane and its local z is dropped.
                // inverseBilerp finds its two parameters inside the source quad, and bilerp places
                // those parameters inside the target quad. A vertex at the centre of a source
                // rectangle lands at the bilinear centre of the target.
                Vect3 v = Utility.HomogeneTransform(vert.Coords, MInv);
                Vect2 interpolatedCoord = Utility.bilerp(targetTo2D[0], targetTo2D[1], targetTo2D[2], targetTo2D[3],
                    Utility.inverseBilerp(targetFrom2D[0], targetFrom2D[1], targetFrom2D[2], targetFrom2D[3], new Vect2(v.x, v.y)));
                // The result goes to HCoords in the target plane's frame through M2. Coords is not
                // written directly.
                vert.HCoords = Utility.HomogeneTransform(interpolatedCoord.ToVect3(), M2);

                // True as soon as one vertex has been moved, so an empty group returns false.
                ok = true;
            }

            return ok;
        }

        /// <summary>
        /// Gives each vertex integer column and row indices (i, j) from its position in the corner
        /// plane. CornerVertices must already be sorted, because corners 0 and 3 are read here
        /// without a refresh. Starti advances past the last column so that the next call numbers
        /// its sash to the right, and Startj stays as it is. nbStepH and nbStepV return the column
        /// and row spans.
        /// </summary>
        public Dictionary<IHydroWireframeVertex, int[]> GetNumberedVerts(ref int Starti, ref int Startj, ref int nbStepH, ref int nbStepV)
        {
            Dictionary<IHydroWireframeVertex, int[]> idxDico = new Dictionary<IHydroWireframeVertex, int[]>();
            List<Tuple<HydroWireframeVertex, double>> hvert = new List<Tuple<HydroWireframeVertex, double>>();
            List<Tuple<HydroWireframeVertex, double>> vvert = new List<Tuple<HydroWireframeVertex, double>>();
            // A frame at corner 0 in the plane of the corners, whose inverse gives each vertex
            // local x and y.
            Matrix4x4 bBox =
                Utility.GetMatrixCoordinateSystemFromNormal(Utility.GetNormal(this.Polygon), this.CornerVertices[0].Coords);
            Matrix4x4 inverseBBox = bBox.Inverse;
            foreach (HydroWireframeVertex vert in this.Verts)
            {
                int idxH;
                double hsize = 0;
                Vect3 localCoords = inverseBBox.HomogeneTransform(vert.Coords);
                // Left-side vertices and corners 0 and 3 get the key double.MinValue and go to the
                // front, so the left column always comes first.
                if (this.LeftVertices.Exists(delegate (HydroWireframeVertex vert2) { return vert2 == vert; }) ||
                    vert == this.CornerVertices[0] || vert == this.CornerVertices[3])
                {
                    idxH = 0;
                    hsize = double.MinValue;
                }
                else if (this.RightVertices.Exists(delegate (HydroWireframeVertex vert2) { return vert2 == vert; }) ||
                         vert == this.CornerVertices[1] || vert == this.CornerVertices[2])
                {
                    // Right-side vertices and corners 1 and 2 get double.MaxValue and are
                    // appended. Later interior vertices stop in front of them, since no x exceeds
                    // MaxValue.
                    idxH = hvert.Count;
                    hsize = double.MaxValue;
                }
                else
                {
                    hsize = localCoords.x;
                    // Insertion sort by local x. The scan stops at the first entry that is not
                    // smaller, so a tie goes in front of the existing equal entry and hvert stays
                    // ordered.
                    for (idxH = 0; idxH < hvert.Count && localCoords.x > hvert[idxH].Item2; idxH++)
                    {
                    }
                }

                hvert.Insert(idxH, new Tuple<HydroWireframeVertex, double>(vert, hsize));

                // Reuses idxH and hsize for the vertical ordering: bottom with corners 0 and 1
                // first, top with corners 2 and 3 last, and the rest by local y.
                idxH = 0;
                if (this.BottomVertices.Exists(delegate (HydroWireframeVertex vert2) { return vert2 == vert; }) ||
                    vert == this.CornerVertices[0] || vert == this.CornerVertices[1])
                {
                    idxH = 0;
                    hsize = double.MinValue;
                }
                else if (this.TopVertices.Exists(delegate (HydroWireframeVertex vert2) { return vert2 == vert; }) ||
                         vert == this.CornerVertices[2] || vert == this.CornerVertices[3])
                {
                    idxH = vvert.Count;
                    hsize = double.MaxValue;
                }
                else
                {
                    hsize = localCoords.y;
                    for (; idxH < vvert.Count && localCoords.y > vvert[idxH].Item2; idxH++)
                    {
                    }
                }

                vvert.Insert(idxH, new Tuple<HydroWireframeVertex, double>(vert, hsize));
            }

            int maxI = 0, maxJ = 0;
            foreach (HydroWireframeVertex vert in this.Verts)
            {
                // Walks the sorted list up to this vertex and counts distinct keys. Values within
                // 1e-05 of the previous key share an index. The left column's MinValue key does
                // not bump i, so it gets Starti exactly. For a grid with a left side, one interior
                // column and a right side, and Starti 0, the indices are 0, 1 and 2, nbStepH is 2
                // and Starti becomes 3.
                int i = Starti;
                double lastsize = double.MinValue;
                foreach (Tuple<HydroWireframeVertex, double> item in hvert)
                {
                    if (Math.Abs(lastsize - item.Item2) > 1e-05)
                    {
                        lastsize = item.Item2;
                        i++;
                    }

                    if (item.Item1 == vert)
                    {
                        break;
                    }
                }

                int j = Startj;
                lastsize = double.MinValue;
                foreach (Tuple<HydroWireframeVertex, double> item in vvert)
                {
                    if (Math.Abs(lastsize - item.Item2) > 1e-05)
                    {
                        lastsize = item.Item2;
                        j++;
                    }

                    if (item.Item1 == vert)
                    {
                        break;
                    }
                }

                idxDico[vert] = new int[] { i, j };
                maxI = Math.Max(maxI, i);
                maxJ = Math.Max(maxJ, j);
            }

            nbStepH = maxI - Starti;
            nbStepV = maxJ - Startj;
            Starti = maxI + 1;
            return idxDico;
        }

        /// <summary>
        /// Adds v when the unit directions from both corners are parallel within 1e-05. That means
        /// v lies on the line through the corners, not necessarily between them.
        /// </summary>
        private bool AddVertexToSideList(HydroWireframeVertex v, HydroWireframeVertex Corner1, HydroWireframeVertex Corner2, List<HydroWireframeVertex> l)
        {
            Vect3 dir = v.Coords - Corner1.Coords;
            dir.Normalize();
            Vect3 dir2 = v.Coords - Corner2.Coords;
            dir2.Normalize();
            if (Math.Abs(Vect3.Cross(dir, dir2).Length) < 1e-05)
            {
                l.Add(v);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Repeats the corner extraction of SortVertices without building the side lists. It needs
        /// at least one face, because faceList[0] supplies the normal used to order the outline. It
        /// returns an empty list when the outline does not order into exactly four sides.
        /// </summary>
        internal List<HydroWireframeVertex> GetCornersPolygon()
        {
            //Get Corner Vertices (ordered counter-clockwise)
            this.CornerVertices = new List<HydroWireframeVertex>();
            List<WireframeEdge> contourEdges = new List<WireframeEdge>();
            foreach (var edge in this.Edges)
            {
                if (edge.FaceCount == 1)
                {
                    contourEdges.Add(edge);
                }
            }

            List<WireframeFace> faceList = Faces.ToList();
            List<Utility.OrderedEdgeInfo> edges = Utility.OrderEdges(contourEdges, faceList[0].Normal);

            if (edges.Count != 4)
            {
                return this.CornerVertices;
            }

            // The first side is oriented by x alone, lower x first. For example, a side from
            // (1000,0) to (0,0) gives corners (0,0) then (1000,0). A side with equal x puts its
            // end vertex first.
            if (edges[0].StartCoord.x < edges[0].EndCoord.x)
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].StartVertex);
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].EndVertex);
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].StartVertex);
            }

            // Corner 2 is the end of the second side that is not corner 1. This assumes that the
            // second side touches corner 1.
            if (edges[1].StartVertex == this.CornerVertices[1])
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[1].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[1].StartVertex);
            }

            // Corner 3 is the end of the third side that is not yet listed. That closes the
            // counter-clockwise loop.
            if (this.CornerVertices.Contains(edges[2].StartVertex))
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[2].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[2].StartVertex);
            }

            return this.CornerVertices;
        }

        public bool SortVertices()
        {
            // All six lists are replaced before any check runs. On failure (no faces, or an
            // outline that is not four sides) every list and Polygon are empty and false is
            // returned.
            this.CornerVertices = new List<HydroWireframeVertex>();
            this.LeftVertices = new List<HydroWireframeVertex>();
            this.RightVertices = new List<HydroWireframeVertex>();
            this.TopVertices = new List<HydroWireframeVertex>();
            this.BottomVertices = new List<HydroWireframeVertex>();
            this.InternalVertices = new List<HydroWireframeVertex>();
            if (Faces.Count() == 0)
            {
                return false;
            }

            //Get Corner Vertices (ordered counter-clockwise)
            List<WireframeEdge> contourEdges = new List<WireframeEdge>();
            foreach (var edge in this.Edges)
            {
                if (edge.FaceCount == 1)
                {
                    contourEdges.Add(edge);
                }
            }

            List<WireframeFace> faceList = Faces.ToList();
            List<Utility.OrderedEdgeInfo> edges = Utility.OrderEdges(contourEdges, faceList[0].Normal);

            if (edges.Count != 4)
            {
                return false;
            }

            if (edges[0].StartCoord.x < edges[0].EndCoord.x)
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].StartVertex);
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].EndVertex);
                this.CornerVertices.Add((HydroWireframeVertex)edges[0].StartVertex);
            }

            if (edges[1].StartVertex == this.CornerVertices[1])
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[1].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[1].StartVertex);
            }

            if (this.CornerVertices.Contains(edges[2].StartVertex))
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[2].EndVertex);
            }
            else
            {
                this.CornerVertices.Add((HydroWireframeVertex)edges[2].StartVertex);
            }

            // Each ordered side may be split into several wireframe edges. Their endpoints, other
            // than the side's two corners, become side vertices. Contains stops the shared middle
            // points being added twice: a bottom split into A-B, B-C and C-D adds B and C once
            // each.
            foreach (var edge in edges[0].WireframeEdges)
            {
                if ((edge.StartVertex != edges[0].StartVertex) && (edge.StartVertex != edges[0].EndVertex) &&
                    (!this.BottomVertices.Contains(edge.StartVertex)))
                {
                    this.BottomVertices.Add((HydroWireframeVertex)edge.StartVertex);
                }

                if ((edge.EndVertex != edges[0].StartVertex) && (edge.EndVertex != edges[0].EndVertex) &&
                    (!this.BottomVertices.Contains(edge.EndVertex)))
                {
                    this.BottomVertices.Add((HydroWireframeVertex)edge.EndVertex);
                }
            }

            foreach (var edge in edges[1].WireframeEdges)
            {
                if ((edge.StartVertex != edges[1].StartVertex) && (edge.StartVertex != edges[1].EndVertex) &&
                    (!this.RightVertices.Contains(edge.StartVertex)))
                {
                    this.RightVertices.Add((HydroWireframeVertex)edge.StartVertex);
                }

                if ((edge.EndVertex != edges[1].StartVertex) && (edge.EndVertex != edges[1].EndVertex) &&
                    (!this.RightVertices.Contains(edge.EndVertex)))
                {
                    this.RightVertices.Add((HydroWireframeVertex)edge.EndVertex);
                }
            }

            foreach (var edge in edges[2].WireframeEdges)
            {
                if ((edge.StartVertex != edges[2].StartVertex) && (edge.StartVertex != edges[2].EndVertex) &&
                    (!this.TopVertices.Contains(edge.StartVertex)))
                {
                    this.TopVertices.Add((HydroWireframeVertex)edge.StartVertex);
                }

                if ((edge.EndVertex != edges[2].StartVertex) && (edge.EndVertex != edges[2].EndVertex) &&
                    (!this.TopVertices.Contains(edge.EndVertex)))
                {
                    this.TopVertices.Add((HydroWireframeVertex)edge.EndVertex);
                }
            }

            foreach (var edge in edges[3].WireframeEdges)
            {
                if ((edge.StartVertex != edges[3].StartVertex) && (edge.StartVertex != edges[3].EndVertex) &&
                    (!this.LeftVertices.Contains(edge.StartVertex)))
                {
                    this.LeftVertices.Add((HydroWireframeVertex)edge.StartVertex);
                }

                if ((edge.EndVertex != edges[3].StartVertex) && (edge.EndVertex != edges[3].EndVertex) &&
                    (!this.LeftVertices.Contains(edge.EndVertex)))
                {
                    this.LeftVertices.Add((HydroWireframeVertex)edge.EndVertex);
                }
            }

            // Internal vertices are found by elimination, after all side and corner lists are
            // complete.
            foreach (var vertex in Verts)
            {
                if (!this.BottomVertices.Contains(vertex) && !this.RightVertices.Contains(vertex) && !this.TopVertices.Contains(vertex) && !this.LeftVertices.Contains(vertex) && !this.CornerVertices.Contains(vertex))
                {
                    this.InternalVertices.Add((HydroWireframeVertex)vertex);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a normal from copies of the corner coordinates, so the corner list must be
        /// current.
        /// </summary>
        private Vect3 GetGridNormal()
        {
            List<Vect3> list = new List<Vect3>();
            foreach (HydroWireframeVertex item in this.CornerVertices)
            {
                list.Add(new Vect3(item.Coords));
            }

            return Utility.GetNormal(list);
        }

        /// <summary>
        /// Moves each vertex into the frame of m and snaps one coordinate onto the line p1–p2. If
        /// bIsH is false, x is kept and y is interpolated; otherwise y is kept and x is
        /// interpolated. With p1=(0,0), p2=(100,50) and x=40, y becomes 40*50/100=20. p1 and p2
        /// must differ in the interpolated-from axis. The result stays in m's frame in HCoords.
        /// </summary>
        private void StretchSideVertices(List<HydroWireframeVertex> VertexList, bool bIsH, Matrix4x4 m, Vect3 p1, Vect3 p2)
        {
            foreach (HydroWireframeVertex item in VertexList)
            {
                Vect3 p = new Vect3(item.Coords);
                p = Matrix4x4.HomogeneTransform(ref p, ref m);
                if (!bIsH)
                {
                    p.y = p1.y + (p.x - p1.x) * (p2.y - p1.y) / (p2.x - p1.x);
                }
                else
                {
                    p.x = p1.x + (p.y - p1.y) * (p2.x - p1.x) / (p2.y - p1.y);
                }

                item.HCoords = p;
            }

        }

        /// <summary>
        /// Finds parallelogram coordinates by drawing lines through Point parallel to each side and
        /// meeting them with the sides from Poly[0]. For P0=(0,0), P1=(100,0), P3=(0,50) and Point
        /// (25,10), S=(25,0) and S2=(0,10), which gives (0.25, 0.2). Lengths are unsigned, so a
        /// point behind P0 still gets positive ratios. If either intersection fails or a side is
        /// shorter than 0.0001, the ratio stays as constructed.
        /// </summary>
        private Vect2 CalculateRatioInParallelogramme(List<Vect3> Poly, Vect3 Point)
        {
            Vect2 ratio = new Vect2();
            Vect3 S = Vect3.NaN;
            Vect3 S2 = Vect3.NaN;
            Line3 l1 = new Line3(Poly[0], Poly[0] - Poly[1]);
            Line3 l1p = new Line3(Point, Poly[0] - Poly[3]);
            Intersection inter = IntersectionUtil.Intersect(l1p, l1);
            if (inter.IntersectionType == IntersectionType.Point)
            {
                S = inter.GetVect3();
            }

            l1 = new Line3(Poly[0], Poly[0] - Poly[3]);
            l1p = new Line3(Point, Poly[0] - Poly[1]);
            inter = IntersectionUtil.Intersect(l1p, l1);
            if (inter.IntersectionType == IntersectionType.Point)
            {
                S2 = inter.GetVect3();
            }

            if ((!Vect3.IsNaN(S)) && (!Vect3.IsNaN(S2)) && ((Poly[1] - Poly[0]).Length > 0.0001) && ((Poly[3] - Poly[0]).Length > 0.0001))
            {
                ratio.x = (S - Poly[0]).Length / (Poly[1] - Poly[0]).Length;
                ratio.y = (S2 - Poly[0]).Length / (Poly[3] - Poly[0]).Length;
            }

            return ratio;
        }

        private Vect2 CalculateRatioWithVanishingPoint(Vect3 VanishingPoint, bool isFirstVanishingPoint, List<Vect3> PolySource, Vect3 Point)
        {
            Vect2 ratio = new Vect2(0, 0);
            Vect3 S = Vect3.NaN;
            Vect3 S2 = Vect3.NaN;
            // Works on a copy so that the caller's polygon is not rotated.
            List<Vect3> Poly = new List<Vect3>(PolySource);

            // For the second vanishing point the corner order is rotated by one, so the same side
            // indices below read the other pair of opposite sides.
            if (!isFirstVanishingPoint)
            {
                // Permute first Top Left corner with second
                Vect3 temp = Poly[0];
                Poly.RemoveAt(0);
                Poly.Add(temp);
            }

            // The line from the vanishing point through Point is met with side 0–3 (S) and with
            // side 1–2 (S2).
            Line3 l1p = new Line3(VanishingPoint, VanishingPoint - Point);
            Line3 l1 = new Line3(Poly[0], Poly[0] - Poly[3]);
            Intersection inter = IntersectionUtil.Intersect(l1p, l1);
            if (inter.IntersectionType == IntersectionType.Point)
            {
                S = inter.GetVect3();
            }

            l1 = new Line3(Poly[1], Poly[1] - Poly[2]);
            inter = IntersectionUtil.Intersect(l1p, l1);
            if (inter.IntersectionType == IntersectionType.Point)
            {
                S2 = inter.GetVect3();
            }

            // ratio.x is Point's fraction of the way from S to S2, and ratio.y is S's fraction
            // along side 0–3. For the square (0,0), (100,0), (100,100), (0,100) with vanishing
            // point (-1000,50) and Point (50,50), both values are 0.5. If S and S2 coincide or
            // either is missing, the ratio stays (0,0).
            if ((!Vect3.IsNaN(S)) && (!Vect3.IsNaN(S2)) && ((S - S2).Length > 0.0001))
            {
                ratio.x = (Point - S).Length / (S2 - S).Length;
                if ((Poly[3] - Poly[0]).Length > 0.0001)
                {
                    ratio.y = (Poly[0] - S).Length / (Poly[3] - Poly[0]).Length;
                }
                else
                {
                    ratio.y = 0;
                }
            }

            return ratio;
        }

        /// <summary>
        /// Vertices lose both geometry and graph data, but edges lose only their graph elements.
        /// Faces pass invalidateChildren on, and any covering face is flagged for update instead of
        /// being rebuilt here.
        /// </summary>
        public void InvalidateGeometry(bool invalidateChildren = false)
        {
            foreach (HydroWireframeVertex vert in this.Verts)
            {
                vert.InvalidateGeometry();
                vert.InvalidateGraphElement();
            }

            foreach (HydroWireframeEdge edge in this.AllEdges)
            {
                edge.InvalidateGraphElement();
            }

            foreach (HydroWireframeFace face in this.AllFaces)
            {
                face.InvalidateGeometry(invalidateChildren);
                face.InvalidateDerivedData();
                face.InvalidateGraphElement();
                if (face.CoveringFace != null)
                {
                    face.CoveringFace.NeedsUpdate = true;
                }
            }
        }

        /// <summary>
        /// Deep-copies the group into Wireframe, tagging every copy's EditId with ParentFaceId.
        /// Vertices are copied first, because edges look their ends up in vCopies. Edges come next,
        /// because faces look theirs up in eCopies. The vertices' end-edge slots are remapped last,
        /// once every edge copy exists. The new group's constructor takes a fresh id from
        /// Wireframe.
        /// </summary>
        public HydroWireframeSash Clone(HydroWireframeModel Wireframe, ObjectId ParentFaceId)
        {
            var group = new HydroWireframeSash(Wireframe);
            Wireframe.PushOperationGroup(group);

            Dictionary<WireframeVertex, HydroWireframeVertex> vCopies = new Dictionary<WireframeVertex, HydroWireframeVertex>();
            Dictionary<WireframeEdge, HydroWireframeEdge> eCopies = new Dictionary<WireframeEdge, HydroWireframeEdge>();
            Dictionary<WireframeFace, HydroWireframeFace> fCopies = new Dictionary<WireframeFace, HydroWireframeFace>();


            var verts = this.Verts.ToArray();
            foreach (HydroWireframeVertex vert in verts)
            {
                // A new resource carrying only the type name is attached, instead of sharing the
                // original resource object.
                var newVert = new HydroWireframeVertex(vert.Coords, Wireframe, base.ViewContext, null);
                var res = new HydroWireframeVertexResource();
                res.Name = vert.NodeTypeName;
                newVert.ResourceCollection.SetValidResource(res, null);
                // Keeps the first component of the new object's own id and sets ParentFaceId as
                // its parent part.
                newVert.EditId = new ObjectId(newVert.EditId.Id[0], ParentFaceId);
                // The final loop overwrites each non-null slot by index, so this clone must keep
                // the original's slot layout.
                newVert.EndEdges = vert.EndEdges.Clone(newVert);
                newVert.NodeClass = vert.NodeClass;
                vCopies.Add(vert, newVert);
                Wireframe.AddVertex(newVert);
            }

            var edges = this.AllEdges.ToArray();
            foreach (HydroWireframeEdge edge in edges)
            {
                // The Dictionary indexer throws KeyNotFoundException if an edge end is not among
                // this group's Verts, so every edge endpoint must belong to the group.
                var newEdge = new HydroWireframeEdge(vCopies[edge.StartVertex], vCopies[edge.EndVertex], Wireframe, base.ViewContext, null);
                var res = new HydroWireframeEdgeResource();
                res.Name = edge.EdgeTypeName;
                newEdge.ResourceCollection.SetValidResource(res, null);
                newEdge.EditId = new ObjectId(newEdge.EditId.Id[0], ParentFaceId);
                newEdge.EdgeClass = edge.EdgeClass;
                newEdge.Mirrored = edge.Mirrored;
                newEdge.AlphaAngle = edge.AlphaAngle;
                eCopies.Add(edge, newEdge);
                Wireframe.AddEdge(newEdge);
            }

            var faces = this.AllFaces.ToArray();

            foreach (HydroWireframeFace face in faces)
            {
                List<WireframeVertex> hVerts = new List<WireframeVertex>();
                foreach (var vert in face.Verts)
                {
                    hVerts.Add(vCopies[vert]);
                }

                List<WireframeEdge> hEdges = new List<WireframeEdge>();
                foreach (var edge in face.AllEdges)
                {
                    hEdges.Add(eCopies[edge]);
                }

                var newFace = new HydroWireframeFace(hVerts, hEdges, Wireframe, base.ViewContext, null);
                var res = new HydroWireframeFaceResource();
                res.Name = face.InfillTypeName;
                newFace.ResourceCollection.SetValidResource(res, null);
                newFace.EditId = new ObjectId(newFace.EditId.Id[0], ParentFaceId);
                newFace.InfillClass = face.InfillClass;
                // Nested sashes in the face's infill grid are cloned recursively while that grid
                // is pushed. They take the new face's EditId as their parent.
                Wireframe.PushOperationGroup(newFace.InfillGrid);
                foreach (HydroWireframeSash item in face.InfillGrid.SubGroups)
                {
                    var sashCopy = item.Clone(Wireframe, newFace.EditId);
                    newFace.InfillGrid.AddGroup(sashCopy);
                }

                Wireframe.PopOperationGroup(true);
                fCopies.Add(face, newFace);
                Wireframe.AddFace(newFace, true);
                newFace.InvalidateDerivedData();
            }

            foreach (var oldVert in vCopies)
            {
                HydroWireframeVertex oldHv = oldVert.Key as HydroWireframeVertex;
                HydroWireframeVertex newHv = oldVert.Value;

                // Replaces each old edge reference by its copy at the same index. Empty slots stay
                // null.
                for (int i = 0; i < oldHv.EndEdges.Count; i++)
                {
                    HydroWireframeEdge oldE = oldHv.EndEdges[i];
                    if (oldE != null)
                    {
                        HydroWireframeEdge newE = eCopies[oldE];
                        newHv.EndEdges[i] = newE;
                    }
                }
            }

            Wireframe.PopOperationGroup(true);
            return group;
        }

        public void InvalidateDerivedData()
        {
            foreach (HydroWireframeFace face in this.AllFaces)
            {
                face.InvalidateDerivedData();
            }
        }

        /// <summary>
        /// Create a Matrix 4x4 from a plane.
        /// </summary>
        /// <returns></returns>
        public Matrix4x4 GetMatrixCoordinateSystemFromNormal()
        {
            if (this.Polygon.Count >= 3)
            {
                List<Vect3> polygon = this.Polygon;
                return Utility.GetMatrixCoordinateSystemFromNormal(Utility.GetNormal(polygon), polygon[0]);
            }

            if (this.AllEdges.Count() > 1)
            {
                Vect3 origin = this.Polygon.Count > 0 ? this.Polygon[0] : this.AllEdges.First().StartVertex.Coords;
                Vect3 normal = Utility.GetNormalFromEdges(this.AllEdges);
                if (normal == Vect3.Zero)
                {
                    return Matrix4x4.CreateTranslation(origin);
                }

                return Utility.GetMatrixCoordinateSystemFromNormal(normal, origin);
            }

            return Matrix4x4.Identity;
        }

        /// <summary>
        /// Try to stretch SashGrid in Grid with sashPolygon. If not possible (Matrix incompatibility)
        /// try simple stretch of corner vertex, and Bilinear interpollation of other vertices
        /// </summary>
        /// <param name="sashPolygon"></param>
        /// <returns></returns>
        public bool StretchSashGrid(List<Vect3> sashPolygon)
        {
            bool OK = false;
            // Refreshes the corner and side lists that both stretch paths read.
            this.SortVertices();
            Matrix4x4 M = GetMatrixCoordinateSystemFromNormal();
            Matrix4x4 MInv = M.Inverse;
            List<Vect2> targetFrom2D = Utility.ToVect2(this.Polygon, MInv);
            // No corners means SortVertices failed, and neither path can run.
            if (targetFrom2D.Count == 0)
            {
                return false;
            }

            // Both polygons need an internal box with positive width and height before the matrix
            // approach is tried.
            AABB2 bBoxTarget2D = Utility.GetInternalBoundingBox(targetFrom2D);
            bool compatible = bBoxTarget2D.Min.x < bBoxTarget2D.Max.x && bBoxTarget2D.Min.y < bBoxTarget2D.Max.y;
            Matrix4x4 M2 = Utility.GetMatrixCoordinateSystemFromNormal(sashPolygon);
            Matrix4x4 MInv2 = M2.Inverse;
            List<Vect2> sashPoly2D = Utility.ToVect2(sashPolygon, MInv2);
            AABB2 bBoxSash2DSash2D = Utility.GetInternalBoundingBox(sashPoly2D);
            compatible &= bBoxSash2DSash2D.Min.x < bBoxSash2DSash2D.Max.x && bBoxSash2DSash2D.Min.y < bBoxSash2DSash2D.Max.y;
            StretchAreaMatrix sourceMatrix = null;
            if (compatible)
            {
                // The source is described in its own 2D plane: its outline, then the corner, left,
                // right, top, bottom and internal vertices, each projected by MInv.
                sourceMatrix = new StretchAreaMatrix(targetFrom2D, Utility.Get2DVertices(CornerVertices, MInv),
                    Utility.Get2DVertices(LeftVertices, MInv), Utility.Get2DVertices(RightVertices, MInv),
                    Utility.Get2DVertices(TopVertices, MInv), Utility.Get2DVertices(BottomVertices, MInv),
                    Utility.Get2DVertices(InternalVertices, MInv));
                compatible = sourceMatrix.CompatibleWith(sashPoly2D);
            }

            if (compatible)
            {
                if (this.doStretch(sourceMatrix, MInv, M2, sashPoly2D))
                {
                    OK = true;
                }
                else
                {
                    // A failed stretch is retried once with fresh lock trees, which drops all
                    // locks.
                    this.ResetLockTree();
                    OK = this.doStretch(sourceMatrix, MInv, M2, sashPoly2D);
                }
            }
            else
            {
                // Matrix-incompatible or degenerate outlines take the bilinear path.
                OK = this.StretchWithBilerp(sashPolygon);
            }

            // Runs even when the stretch failed.
            this.InvalidateDerivedData();

            return OK;
        }

        /// <summary>
        /// Builds the x cut positions from the horizontal lock tree merged with frame-width
        /// segments of the group's vertical edges. Offsets and positions are clamped to the source
        /// width. The y cuts are built the same way. The source matrix is subdivided and projected
        /// onto the target. It returns false before any tree or vertex is changed.
        /// </summary>
        private bool doStretch(StretchAreaMatrix sourceMatrix, Matrix4x4 source3Dto2D, Matrix4x4 target2Dto3D, List<Vect2> targetSashPolygon)
        {
            AABB2 sourceAreaSize = sourceMatrix.InternalBBox;
            List<AbreitedSegment> hsegs = this.HorizontalRoot.GetSubdivisionsSegment();

            List<AbreitedSegment> abreiteSegH = this.GetAbreiteSegmentsX(source3Dto2D);
            Utility.Merge(hsegs, abreiteSegH);
            Utility.ClampOffsets(hsegs, 0, sourceAreaSize.Max.x - sourceAreaSize.Min.x);
            List<double> xlabels = Utility.ToSubdivisions(hsegs);
            Utility.Clamp(xlabels, 0, sourceAreaSize.Max.x - sourceAreaSize.Min.x);
            List<AbreitedSegment> vsegs = this.VerticalRoot.GetSubdivisionsSegment();
            List<AbreitedSegment> abreiteSegY = this.GetAbreiteSegmentsY(source3Dto2D);
            Utility.Merge(vsegs, abreiteSegY);
            Utility.ClampOffsets(vsegs, 0, sourceAreaSize.Max.y - sourceAreaSize.Min.y);
            List<double> ylabels = Utility.ToSubdivisions(vsegs);
            Utility.Clamp(ylabels, 0, sourceAreaSize.Max.y - sourceAreaSize.Min.y);
            sourceMatrix.SubDivide(xlabels, ylabels);
             
            // The new matrix is built from the subdivided source, so the SubDivide call must come
            // first.
            StretchAreaMatrix stretchMatrix = new StretchAreaMatrix(sourceMatrix, targetSashPolygon);
            if (stretchMatrix.CanStretch(targetSashPolygon))
            {
                stretchMatrix.Stretch(targetSashPolygon);

                //Work on tree lock dimension
                //Update Tree before vertices positions update because bilerp uses the old values
                // of vertices positions of centers of sah grids
                this.HorizontalRoot.Stretch(stretchMatrix.StretchArea[1, 1].Width, hsegs);
                // The trees take their new extent from the centre cell [1,1] of the stretch
                // matrix.
                this.VerticalRoot.Stretch(stretchMatrix.StretchArea[1, 1].Height, vsegs);

                //Now update Vertices coords
                foreach (WireframeVertex2D vert in stretchMatrix.Vertices)
                {
                    // 2D results get z = 0 and are mapped into model space with target2Dto3D. They
                    // are written to HCoords.
                    vert.Vertex.HCoords = target2Dto3D.AffineTransform(new Vect3(vert.Coordinate, 0));
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Values passed in are kept for sides that have no matching edge. When several edges share
        /// a class, the last one in AllEdges wins.
        /// </summary>
        public void GetSideTypes(ref string leftEdgeType, ref string rightEdgeType, ref string bottomEdgeType, ref string topEdgeType)
        {
            foreach (HydroWireframeEdge e in this.AllEdges)
            {
                switch (e.EdgeClass)
                {
                    case EdgeClassEnum.FRAME_BOTTOM:
                        bottomEdgeType = e.EdgeTypeName;
                        break;
                    case EdgeClassEnum.FRAME_TOP:
                        topEdgeType = e.EdgeTypeName;
                        break;
                    case EdgeClassEnum.FRAME_LEFT:
                        leftEdgeType = e.EdgeTypeName;
                        break;
                    case EdgeClassEnum.FRAME_RIGHT:
                        rightEdgeType = e.EdgeTypeName;
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the largest ABREITE_L per frame side from each edge's end type. Because each side
        /// starts at 0, negative values never win and sides without data report 0. For example,
        /// left edges with 40 and 55 give 55.
        /// </summary>
        public void GetAbreite(out double left, out double right, out double top, out double bottom)
        {
            left = 0;
            right = 0;
            top = 0;
            bottom = 0;
            foreach (HydroWireframeEdge e in this.AllEdges)
            {
                if (e.EdgeType != null)
                {
                    var endType = e.EdgeType.EndType;
                    if (endType != null)
                    {
                        switch (e.EdgeClass)
                        {
                            case EdgeClassEnum.FRAME_BOTTOM:
                                if (endType.Getd("ABREITE_L", out double AbreiteL))
                                {
                                    bottom = Math.Max(bottom, AbreiteL);
                                }

                                break;
                            case EdgeClassEnum.FRAME_TOP:
                                if (endType.Getd("ABREITE_L", out double AbreiteL2))
                                {
                                    top = Math.Max(top, AbreiteL2);
                                }

                                break;
                            case EdgeClassEnum.FRAME_LEFT:
                                if (endType.Getd("ABREITE_L", out double AbreiteL3))
                                {
                                    left = Math.Max(left, AbreiteL3);
                                }

                                break;
                            case EdgeClassEnum.FRAME_RIGHT:
                                if (endType.Getd("ABREITE_L", out double AbreiteL4))
                                {
                                    right = Math.Max(right, AbreiteL4);
                                }

                                break;
                        }
                    }
                }
            }
        }

        public void GetOverlap(out double left, out double right, out double top, out double bottom)
        {
            // Starting from double.MinValue lets negative widths win, unlike GetAbreite. A lone
            // bottom value of -5 stays -5.
            left = double.MinValue;
            right = double.MinValue;
            top = double.MinValue;
            bottom = double.MinValue;
            foreach (HydroWireframeEdge e in this.AllEdges)
            {
                if (e.EdgeType != null)
                {
                    var endType = e.EdgeType.EndType;
                    if (endType != null)
                    {
                        switch (e.EdgeClass)
                        {
                            case EdgeClassEnum.FRAME_BOTTOM:
                                if (endType.Getd("WIDTH_ML", out double WidthMl))
                                {
                                    bottom = Math.Max(bottom, WidthMl);
                                }

                                break;
                            case EdgeClassEnum.FRAME_TOP:
                                if (endType.Getd("WIDTH_ML", out double WidthMl2))
                                {
                                    top = Math.Max(top, WidthMl2);
                                }

                                break;
                            case EdgeClassEnum.FRAME_LEFT:
                                if (endType.Getd("WIDTH_ML", out double WidthMl3))
                                {
                                    left = Math.Max(left, WidthMl3);
                                }

                                break;
                            case EdgeClassEnum.FRAME_RIGHT:
                                if (endType.Getd("WIDTH_ML", out double WidthMl5))
                                {
                                    right = Math.Max(right, WidthMl5);
                                }

                                break;
                        }
                    }
                }
            }

            // Sides where no edge gave a value fall back to 0.
            bottom = bottom == double.MinValue ? 0 : bottom;
            right = right == double.MinValue ? 0 : right;
            top = top == double.MinValue ? 0 : top;
            left = left == double.MinValue ? 0 : left;
        }

        /// <summary>
        /// Gets Abreitesegments parallel to x axis
        /// </summary>
        /// <param name="matrix3Dto2D"></param>
        /// <returns></returns>
        internal List<AbreitedSegment> GetAbreiteSegmentsX(Matrix4x4 matrix3Dto2D)
        {
            List<AbreitedSegment> asegs = new List<AbreitedSegment>();
            foreach (HydroWireframeEdge e in this.AllEdges)
            {
                Vect3 curV1 = matrix3Dto2D.AffineTransform(e.OrientedStartVertex.HCoords);
                Vect3 curV2 = matrix3Dto2D.AffineTransform(e.OrientedEndVertex.HCoords);

                if (Math.Abs((curV2 - curV1).x) < 1e-05)
                {
                    double offset, offset2;
                    if (curV1.y <= curV2.y)
                    {
                        offset = e.Abreite_L;
                        offset2 = e.Abreite_R;
                    }
                    else
                    {
                        offset = e.Abreite_R;
                        offset2 = e.Abreite_L;
                    }

                    //Do something only if abreites are significant
                    if (Math.Abs(offset + offset2) > 1e-05)
                    {
                        AbreitedSegment seg = new AbreitedSegment();
                        seg.Start = seg.End = curV1.x;
                        seg.StartOffset = offset;
                        seg.EndOffset = offset2;
                        Utility.Merge(asegs, seg);
                    }
                }
            }
            asegs.Sort();
            return asegs;
        }

        /// <summary>
        /// Gets Abreitesegments parallel to y axis
        /// </summary>
        /// <param name="matrix3Dto2D"></param>
        /// <returns></returns>
        internal List<AbreitedSegment> GetAbreiteSegmentsY(Matrix4x4 matrix3Dto2D)
        {
            List<AbreitedSegment> asegs = new List<AbreitedSegment>();
            foreach (HydroWireframeEdge e in this.AllEdges)
            {
                Vect3 curV1 = matrix3Dto2D.AffineTransform(e.OrientedStartVertex.HCoords);
                Vect3 curV2 = matrix3Dto2D.AffineTransform(e.OrientedEndVertex.HCoords);

                if (Math.Abs((curV2 - curV1).y) < 1e-05)
                {
                    double offset, offset2;
                    if (curV1.x <= curV2.x)
                    {
                        offset = e.Abreite_L;
                        offset2 = e.Abreite_R;
                    }
                    else
                    {
                        offset = e.Abreite_R;
                        offset2 = e.Abreite_L;
                    }

                    //Do something only if abreites are significant
                    if (Math.Abs(offset + offset2) > 1e-05)
                    {
                        AbreitedSegment seg = new AbreitedSegment();
                        seg.Start = seg.End = curV1.y;
                        seg.StartOffset = offset2;
                        seg.EndOffset = offset;
                        Utility.Merge(asegs, seg);
                    }
                }
            }
            asegs.Sort();

            return asegs;
        }

        /// <summary>
        /// Without corners, the minimum is the frame width on the two sides across the orientation:
        /// top plus bottom for Vertical, left plus right for Horizontal. Otherwise a copy of the
        /// tree is moved into model coordinates, leaving the stored tree untouched.
        /// </summary>
        public double GetMinSize(LockOrientation orientation)
        {
            if (this.Polygon.Count == 0)
            {
                double left, right, top, bottom;
                this.GetAbreite(out left, out right, out top, out bottom);
                var abreite = orientation == LockOrientation.Vertical ? top + bottom : left + right;
                return abreite;
            }
            
            LockDimensionRoot treeLockCopy = new LockDimensionRoot(this.LockRoot(orientation));
            Matrix4x4 M = GetMatrixCoordinateSystemFromNormal();
            treeLockCopy.HomogenTransform(M);

            // Faces the comparer treats as the same plan share one entry that keeps their largest
            // size. The entries are then summed, so equal plans with 300 and 350 plus another with
            // 200 give 550.
            Dictionary<LockDimensionNode, double> planDistances = new Dictionary<LockDimensionNode, double>(new Framework3D.Virtual_Database.LockDimensionInfo.LockDimensionNodeComparer(orientation));

            foreach (HydroWireframeFace face in AllFaces)
            {
                double faceMinSize;
                var currentPlanAABB = new LockDimensionNode(face.BoundingBox.Min, face.BoundingBox.Max, treeLockCopy.Direction(), orientation);
                // A locked plan holding the face gives its distance directly. Otherwise a
                // whole-tree lock on the same plane applies, and failing that the face computes
                // its own minimum.
                var targetPlan = treeLockCopy.containsFaceLocked(face);
                if (targetPlan == null)
                {
                    if (treeLockCopy.IsLocked() && treeLockCopy.EqualsPlanes(currentPlanAABB))
                    {
                        faceMinSize = treeLockCopy.Distance;
                    }
                    else
                    {
                        faceMinSize = face.GetMinSize( orientation, treeLockCopy);
                    }
                }
                else
                {
                    faceMinSize = targetPlan.Distance;
                }

                if (planDistances.ContainsKey(currentPlanAABB))
                {
                    planDistances[currentPlanAABB] = Math.Max(planDistances[currentPlanAABB], faceMinSize);
                }
                else 
                {
                    planDistances.Add(currentPlanAABB, faceMinSize);
                }
            }

            return planDistances.Sum(x => x.Value);
        }
    }
}
