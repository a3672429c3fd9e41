/*
 * Builds one level of an oriented-bounding-box tree over a triangle mesh. Each builder holds the
 * shared vertex and index arrays, the triangle numbers for its own node, and a native TriangleUtil
 * that does the partitioning. SplitNodeOnNeed checks the depth and triangle-count limits, then
 * asks a strategy for a splitting plane through Node.OBB and has TriangleUtil sort the triangles
 * into left and right lists. If neither side receives every triangle, it attaches two child nodes,
 * each built from a child builder one level deeper. Node must be set before splitting, because the
 * plane is read from Node.OBB and written back to Node.SplittingPlane.
 */
using System;
using System.Runtime.InteropServices;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.NativeUtils;

namespace Welnevan.VisualModeler3.GeometryModeling.BVH {
    internal class OBBTreeBuilder {
        internal TriangleUtil _triangleUtil;
        public Vect3[] Vertices { get; }
        public int[] Indices { get; }
        public int[] Triangles { get; }
        /// <summary>
        /// Picks which plane the strategy returns and is also passed to the native split. It grows
        /// by one for each failed attempt, and each child starts one above the parent, so a child's
        /// first attempt uses a different plane from its parent's.
        /// </summary>
        public int SplitStrategyCounter { get; private set; }
        public int Level { get; }
        public int MaxDepth { get; }
        public int TriangleCountLimit { get; }
        public OBBTreeNode Node { get; set; }

        /// <summary>
        /// The root builder starts at level 0 with strategy counter 0.
        /// </summary>
        public OBBTreeBuilder(Polyhedron polyhedron, int maxDeph, int triangleCountLimit)
            : this(polyhedron.Vertices,
                   polyhedron.Halfedge2Vertex,
                   polyhedron.GetTriangleIndices(),
                   CreateTriangleUtil(polyhedron), //к сожалению это нужно, а можно было бы хранить до этого момента
                   maxDeph,
                   triangleCountLimit,
                   0,
                   0) {
            Vertices = polyhedron.Vertices;
            Indices = polyhedron.Halfedge2Vertex;
            // The root covers every triangle: TriangleRange over Indices.Length / 3, so 12 indices
            // give four triangles.
            Triangles = Arrays.TriangleRange(Indices.Length / 3);
            _triangleUtil = CreateTriangleUtil(polyhedron);
        }

        /// <summary>
        /// Children share Vertices, Indices and _triangleUtil with their parent; only the triangle
        /// list, level and counter differ.
        /// </summary>
        private OBBTreeBuilder(Vect3[] vertices, int[] indices, int[] triangles, TriangleUtil triangleUtil, int maxDeph, int triangleCountLimit, int level, int splitStrategyCounter) {
            Vertices = vertices;
            Indices = indices;
            Triangles = triangles;
            _triangleUtil = triangleUtil;
            MaxDepth = maxDeph;
            TriangleCountLimit = triangleCountLimit;
            Level = level;
            SplitStrategyCounter = splitStrategyCounter;
        }

        /// <summary>
        /// Pins the vertex and halfedge-to-vertex arrays so their addresses can be passed as raw
        /// pointers, with vertices read as doubles and the triangle count as index count / 3. The
        /// handles are released in finally even if the constructor throws.
        /// </summary>
        private static unsafe TriangleUtil CreateTriangleUtil(Polyhedron polyhedron) {
            GCHandle vHandle = GCHandle.Alloc(polyhedron.Vertices, GCHandleType.Pinned);
            GCHandle iHandle = GCHandle.Alloc(polyhedron.Halfedge2Vertex, GCHandleType.Pinned);
            try {
                return new TriangleUtil((double*) vHandle.AddrOfPinnedObject(),
                                        (int*) iHandle.AddrOfPinnedObject(),
                                        polyhedron.Halfedge2Vertex.Length / 3);
            } finally {
                vHandle.Free();
                iHandle.Free();
            }
        }
        
        /// <summary>
        /// childTriangles becomes the child's whole working set. Level + 1 counts toward MaxDepth,
        /// and counter + 1 moves the child to the next plane strategy.
        /// </summary>
        public OBBTreeBuilder CreateChildBuilder(int[] childTriangles) {
            return new OBBTreeBuilder(Vertices,
                                      Indices,
                                      childTriangles,
                                      _triangleUtil,
                                      MaxDepth,
                                      TriangleCountLimit,
                                      Level + 1,
                                      SplitStrategyCounter + 1);
        }

        /// <summary>
        /// Does nothing when a limit is reached or when all three attempts produced a one-sided
        /// split; otherwise it creates both children. Splitting the children is not triggered here.
        /// </summary>
        public void SplitNodeOnNeed() {
            if (CheckCanSplit()) {
                int[] leftTriangles;
                int[] rightTriangles;
                if (TrySplitTriangles(out leftTriangles, out rightTriangles)) {
                    Node.Left = new OBBTreeNode(CreateChildBuilder(leftTriangles));
                    Node.Right = new OBBTreeNode(CreateChildBuilder(rightTriangles));
                }
            }
        }

        private bool CheckCanSplit() {
            // With MaxDepth 10 and TriangleCountLimit 8, a node at level 3 holding 9 triangles may
            // split, but one holding 8 may not.
            return Level < MaxDepth && Triangles.Length > TriangleCountLimit;
        }

        /// <summary>
        /// Tries at most three planes. An attempt fails when one side ends up as long as the node's
        /// triangle list, i.e. nothing was separated. Each failure bumps SplitStrategyCounter so
        /// the next GetSplittingPlane call yields another plane. After three failures it returns
        /// false, and the out arrays still hold the last attempt's lists.
        /// </summary>
        public bool TrySplitTriangles(out int[] leftTriangles, out int[] rightTriangles) {
            leftTriangles = null;
            rightTriangles = null;
            int attemps = 3;
            bool hasSplitOccurred = false;
            while (!hasSplitOccurred && attemps > 0) {
                SplitTrianglesSSE(out leftTriangles, out rightTriangles);

                if (leftTriangles.Length == Triangles.Length ||
                    rightTriangles.Length == Triangles.Length) {
                    ++SplitStrategyCounter;
                    --attemps;
                    continue;
                }
                hasSplitOccurred = true;
            }
            return hasSplitOccurred;
        }

        /// <summary>
        /// Both outputs are allocated at full length because either side may receive every
        /// triangle. The native call writes the real counts into lLen and rLen, and the arrays are
        /// then trimmed to those counts. The plane goes in as four doubles (nx, ny, nz, D).
        /// Node.SplittingPlane is overwritten on every attempt, so it ends up holding the last
        /// plane tried.
        /// </summary>
        public unsafe void SplitTrianglesSSE(out int[] leftTriangles, out int[] rightTriangles) {
            Plane3 splittingPlane = OBBTree.SplittingPlaneStrategyF.GetSplittingPlane(Node.OBB, SplitStrategyCounter);
            double[] planeCoef = new double[] { splittingPlane.Normal.x, splittingPlane.Normal.y, splittingPlane.Normal.z, splittingPlane.D };
            Node.SplittingPlane = splittingPlane;
            leftTriangles = new int[Triangles.Length];
            rightTriangles = new int[Triangles.Length];
            // All four arrays stay pinned so the GC cannot move them while native code writes
            // through the pointers; they are freed in finally.
            GCHandle iHandle = GCHandle.Alloc(Triangles, GCHandleType.Pinned);
            GCHandle lHandle = GCHandle.Alloc(leftTriangles, GCHandleType.Pinned);
            GCHandle pHandle = GCHandle.Alloc(planeCoef, GCHandleType.Pinned);
            GCHandle rHandle = GCHandle.Alloc(rightTriangles, GCHandleType.Pinned);
            int lLen = 0;
            int rLen = 0;
            try {
                _triangleUtil.SplitTriangles((int*) iHandle.AddrOfPinnedObject(),
                                             (double*) pHandle.AddrOfPinnedObject(),
                                             (int*) lHandle.AddrOfPinnedObject(),
                                             &lLen,
                                             (int*) rHandle.AddrOfPinnedObject(),
                                             &rLen,
                                             SplitStrategyCounter,
                                             Triangles.Length);
                Array.Resize(ref leftTriangles, lLen);
                Array.Resize(ref rightTriangles, rLen);
            } finally {
                iHandle.Free();
                lHandle.Free();
                pHandle.Free();
                rHandle.Free();
            }
        }
    }
}
