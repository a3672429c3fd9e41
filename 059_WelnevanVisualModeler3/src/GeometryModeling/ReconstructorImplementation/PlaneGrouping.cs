/*
 * Gathers the triangles of a polyhedron that lie on one plane and turns them into polygonal faces
 * bounded by halfedges. Triangles are stored in insertion-ordered lists, with three position and
 * index entries per triangle, plus a set used for membership tests; TryUnite merges groups that
 * share a triangle. How faces are built depends on the triangle count. A single triangle becomes a
 * face on its own. Two triangles become one quadrilateral when they share an edge. Three or more
 * are projected to 2D along the axis picked from the normal, united by a GPC clipper, and the
 * resulting outlines are mapped back to boundary halfedges. GetFaces writes into a
 * TrianglePermutation; AddFaces writes into a FaceSourceCollection.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation {
    class PlaneGrouping {
        private readonly Plane3 _plane;
        private ApproximateComparer _apx; 
        /// <summary>
        /// The axis GetMaxCoordAxis picks from the normal, used by Project in UniteTrianglesGPC.
        /// _positiveProjection records its sign; when it is false, GetHalfedges reverses each loop.
        /// </summary>
        private readonly Welnevan.Math.LinearAlgebra.Axis _projectionAxis;
        private readonly bool _positiveProjection;
        private readonly Polyhedron _polyhedron;

        /// <summary>
        /// Triangle k at list position i owns the _positions and _vertexIndices entries 3i..3i+2;
        /// _triangles holds the same numbers for fast lookup.
        /// </summary>
        private ExtendableFastList<int> _trianglesList = new ExtendableFastList<int>(cacheSize: 8);
        private readonly HashSet<int> _triangles = new HashSet<int>();
        private ExtendableFastList<Vect3> _positions = new ExtendableFastList<Vect3>(cacheSize: 8);
        private ExtendableFastList<int> _vertexIndices = new ExtendableFastList<int>(cacheSize: 8);

        public int TriangleCount { get { return _triangles.Count;} }
        /// <summary>
        /// Smallest triangle number; LINQ Min throws on an empty set.
        /// </summary>
        public int FirstTriangle { get { return _triangles.Min(); } }
        /// <summary>
        /// Compares only the plane offset D using the caller's comparer; the normal is not checked.
        /// </summary>
        public bool MatchDistance(double d, ref ApproximateComparer apx) { return apx.Equals(_plane.D, d); }

        public IEnumerable<int> Triangles { get { return _triangles; } }

        public PlaneGrouping(ref Plane3 plane, ref ApproximateComparer apx, Polyhedron polyhedron) {
            _apx = apx;
            _polyhedron = polyhedron;
            _plane = plane;
            _projectionAxis = BaseMath.GetMaxCoordAxis(ref plane.Normal, out _positiveProjection);
        }

        public void AddTriangle(ref Vect3 v0, ref Vect3 v1, ref Vect3 v2 ,int i0, int i1, int i2, int tri) {
            _trianglesList.Add(tri);
            _triangles.Add(tri);
            _positions.Add(v0, v1, v2);
            _vertexIndices.Add(i0, i1, i2);
        }

        /// <summary>
        /// Merges only when the two groups share at least one triangle; if they are disjoint, it
        /// returns false and changes nothing. It copies the other group's triangles that are not
        /// shared, taking the three positions and indices from the same offset 3*i, and leaves the
        /// other group unchanged. For example, this {1,2} united with other {2,5} becomes {1,2,5}.
        /// </summary>
        public bool TryUnite(PlaneGrouping other) {
            var intersection = new HashSet<int>(this._triangles);
            intersection.IntersectWith(other._triangles);
            if(intersection.Count == 0) return false;
            var triangles = other._trianglesList;
            for (int i = 0; i < triangles.Count; i++) {
                var tri = triangles[i];
                if (!intersection.Contains(tri)) {
                    var vI = 3*i;
                    var i0 = other._vertexIndices[vI  ];
                    var i1 = other._vertexIndices[vI+1];
                    var i2 = other._vertexIndices[vI+2];
                    var v0 = other._positions[vI];
                    var v1 = other._positions[vI + 1];
                    var v2 = other._positions[vI + 2];
                    this.AddTriangle(ref v0, ref v1, ref v2, i0, i1, i2, tri);  
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null when the permutation refuses the triangles.
        /// </summary>
        public PolygonalFace[] GetFaces(TrianglePermutation permutation) {
            switch (_triangles.Count) {
                case 1:
                    int tri = _triangles.First();
                    var polyface = GetSingleTriFace(permutation, tri);
                    if (polyface == null) return null;
                    return new[] { polyface };
                case 2:
                    return GetFaces2(permutation);
                default:
                    return GetFacesGPC(permutation);
            }
        }

        public bool AddFaces(FaceSourceCollection faces) {
            switch (_triangles.Count) {
                case 1:
                    return faces.AddTriangleFace(_triangles.First());
                case 2:
                    return AddRectangularFace(faces);
                default:
                    return AddFacesGPC(faces);
            }
        }

        /// <summary>
        /// The contour is the three consecutive positions starting at CounterPosition, read before
        /// the append; the face has no holes.
        /// </summary>
        private static PolygonalFace GetSingleTriFace(TrianglePermutation permutation, int tri) {
            var offset = permutation.CounterPosition;
            if (!permutation.AppendTriangles(new[] { tri })) return null;
            var polyface = new PolygonalFace();
            polyface.Contour = new[] { offset, offset + 1, offset + 2 };
            polyface.Holes = new int[][] { };
            polyface.FirstTriangleStartHalfedge = offset;
            polyface.TriangleCount = 1;
            return polyface;
        }

        //если треугольники смежны (допускаются ложноотрицательные срабатывания) возвращает контур из четырёх полурёбер, иначе null
        private int[] GetRectangularContour(int[] tris) {
            var v0a = _vertexIndices[0]; var v0b = _vertexIndices[1]; var v0c = _vertexIndices[2];
            var v1a = _vertexIndices[3]; var v1b = _vertexIndices[4]; var v1c = _vertexIndices[5];
            var t0a = tris[0] + 0; var t0b = tris[0] + 1; var t0c = tris[0] + 2;
            var t1a = tris[1] + 0; var t1b = tris[1] + 1; var t1c = tris[1] + 2;

            int[] contour = null;
            if (v0a == v1b && v0b == v1a) {
                contour = new [] { t0b, t0c, t1b, t1c};
            } else if (v0a == v1a && v0b == v1c) {
                contour = new [] { t0b, t0c, t1a, t1b};
            } else if (v0a == v1c && v0b == v1b) {
                contour = new [] { t0b, t0c, t1c, t1a};
            } else if (v0b == v1b && v0c == v1a) {
                contour = new [] { t0c, t0a, t1b, t1c}; 
            } else if (v0b == v1a && v0c == v1c) {
                contour = new [] { t0c, t0a, t1a, t1b};
            } else if (v0b == v1c && v0c == v1b) {
                contour = new [] { t0c, t0a, t1c, t1a};
            } else if (v0c == v1b && v0a == v1a) {
                contour = new [] { t0a, t0b, t1b, t1c};
            } else if (v0c == v1a && v0a == v1c) {
                contour = new [] { t0a, t0b, t1a, t1b};
            } else if (v0c == v1c && v0a == v1b) {
                contour = new [] { t0a, t0b, t1c, t1a};
            }
            return contour;
        }

        /// <summary>
        /// Without a shared edge, it returns two single-triangle faces, or null if either append
        /// fails. Otherwise it appends both triangles, reorders the four contour halfedges in the
        /// permutation, and returns one face with TriangleCount 2.
        /// </summary>
        private PolygonalFace[] GetFaces2(TrianglePermutation permutation) {
            var tris = _triangles.ToArray();

            var contour = GetRectangularContour(tris);
            if (contour == null) { // can be averted by GpcClipper implementation
                PolygonalFace polyface_0 = GetSingleTriFace(permutation, tris[0]);
                PolygonalFace polyface_1 = GetSingleTriFace(permutation, tris[1]);
                if (polyface_0 != null && polyface_1 != null) return new[] { polyface_0, polyface_1 };
                return null;
            }

            var firstTriangleStartHalfedge = permutation.CounterPosition;
            if (!permutation.AppendTriangles(tris)) return null;
            permutation.ReorderHalfedges(contour);
            var polyface0 = new PolygonalFace {
                Contour = contour,
                Holes = new int[0][],
                FirstTriangleStartHalfedge = firstTriangleStartHalfedge,
                TriangleCount = 2
            }; 
            return new[] {polyface0};
        }

        private bool AddRectangularFace(FaceSourceCollection faces) {
            if (_triangles.Count != 2) {
                // AddFaces calls this only when the group holds exactly two triangles.
                throw new System.Exception(":(");
            }
            var tris = _triangles.ToArray();
            var contour = GetRectangularContour(tris);

            if (contour == null) { // can be averted by GpcClipper implementation
                // The && short-circuits, so the second triangle is not added when the first is
                // refused.
                return faces.AddTriangleFace(tris[0]) && faces.AddTriangleFace(tris[1]);
            }
            return faces.Add(contour, tris);
        }

        /// <summary>
        /// For each united polygon, the outer loop and holes are mapped to halfedges; this also
        /// collects the group triangles touching those vertices. The triangles are appended before
        /// the loops are checked, so a polygon whose loops cannot be mapped still consumes
        /// triangles in the permutation but yields no face. Returns null as soon as an append is
        /// refused.
        /// </summary>
        private PolygonalFace[] GetFacesGPC(TrianglePermutation permutation) {
            VectorMap<Vect2, int> projections2Indices = new VectorMap<Vect2, int>(_apx);
            GpcClipper.ResultPolygon[] result = UniteTrianglesGPC(projections2Indices);

            var list = new LimitedFastList<PolygonalFace>(result.Length);
            for (int i = 0; i < result.Length; i++) {
                GpcClipper.ResultPolygon resPolygon = result[i];
                var allTrianglesOnFace = new HashSet<int>();
                var halfedgeContour = GetHalfedges(resPolygon.Contour, allTrianglesOnFace, projections2Indices);
                var halfedgeHoles = resPolygon.Holes.Select(hc => GetHalfedges(hc, allTrianglesOnFace, projections2Indices)).ToArray();
                var firstTriangleStartHalfedge = permutation.CounterPosition;
                if (!permutation.AppendTriangles(allTrianglesOnFace)) return null;
                if (halfedgeContour != null && !(halfedgeHoles == null || halfedgeHoles.Any(h => h == null))) {
                    permutation.ReorderHalfedges(halfedgeContour);
                    foreach (var halfedgeHole in halfedgeHoles) {
                        permutation.ReorderHalfedges(halfedgeHole);
                    }
                    PolygonalFace polyface = new PolygonalFace {
                        Contour = halfedgeContour,
                        Holes = halfedgeHoles,
                        FirstTriangleStartHalfedge = firstTriangleStartHalfedge,
                        TriangleCount = allTrianglesOnFace.Count
                    };
                    list.Add(polyface);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Starts with all triangles as candidates and removes those claimed by each successfully
        /// mapped polygon; any left over are added as nonmanifold triangle faces. Returns true only
        /// when every polygon mapped and was accepted and no triangle remained. With 5 triangles
        /// and one polygon claiming 4, the fifth is added as nonmanifold and the result is false.
        /// </summary>
        private bool AddFacesGPC(FaceSourceCollection faces) {
            VectorMap<Vect2, int> projections2Indices = new VectorMap<Vect2, int>(_apx);
            var result = UniteTrianglesGPC(projections2Indices);

            var candidateTris = new HashSet<int>(_triangles);
            bool success = true;
            foreach (var resPoly in result) {
                var allTrianglesOnFace = new HashSet<int>();
                int[] halfedgeContour = GetHalfedges(resPoly.Contour, allTrianglesOnFace, projections2Indices);
                var halfedgeHoles = resPoly.Holes.Select(hc => GetHalfedges(hc, allTrianglesOnFace, projections2Indices)).ToArray();
                if (halfedgeContour == null || !halfedgeHoles.All(h => h != null)) {
                    success = false;
                    continue;
                }
                success &= faces.Add(halfedgeContour, halfedgeHoles, allTrianglesOnFace.ToArray());
                foreach (var t in allTrianglesOnFace) {
                    candidateTris.Remove(t);
                }
            }
            faces.AddNonmanifoldTriangleFaces(candidateTris.ToArray());
            return success && candidateTris.Count == 0;
        }

        /// <summary>
        /// For each 2D loop point, finds the mesh vertex it was projected from and scans that
        /// vertex's halfedges. It keeps one that belongs to a group triangle whose opposite is
        /// missing (&lt; 0) or lies outside the group, i.e. a boundary halfedge; when several
        /// qualify, the last one scanned wins. Every group triangle touching the vertex goes into
        /// allTrianglesOnFace, boundary or not. Returns null if a point is not in the map, the
        /// vertex has no halfedge list, or no boundary halfedge exists.
        /// </summary>
        private int[] GetHalfedges(Vect2[] projectedPositions, HashSet<int> allTrianglesOnFace, VectorMap<Vect2, int> projections2Indices) {
            var oppositeHalfedges = _polyhedron.OppositeHalfedges;
            int[] halfedgeHole = new int[projectedPositions.Length];
            for (int i = 0; i < projectedPositions.Length; i++) {
                var Xk = projectedPositions[i];
                // если точку не найдена, что-то очень неладно с точностью
                int indexYk;
                if (!projections2Indices.TryGetValue(Xk, out indexYk)) {
                    return null;
                }
                ExtendableFastList<int> halfedgesYk;
                if (!_polyhedron.HalfedgesAtVertex(indexYk, out halfedgesYk)) {
                    return null;
                }

                bool contour = false;
                for (int j = 0; j < halfedgesYk.Count; j++) {
                    int halfedge1 = halfedgesYk[j];
                    // The triangle's start halfedge is the same number used as its id in
                    // _triangles.
                    int t1 = GeometryModelingUtils.TriangleStartHalfedge(halfedge1);
                    if (_triangles.Contains(t1)) {
                        allTrianglesOnFace.Add(t1);
                        int halfedge2 = oppositeHalfedges[halfedge1];
                        if (halfedge2 < 0 || !_triangles.Contains(GeometryModelingUtils.TriangleStartHalfedge(halfedge2))) {
                            contour = true;
                            halfedgeHole[i] = halfedge1;
                        }
                    }
                }
                if (!contour) return null;
            }
            // A negative projection flips the 2D orientation, so the loop order is reversed to
            // match.
            if (!_positiveProjection) {
                System.Array.Reverse(halfedgeHole);
            }
            return halfedgeHole;
        }

        /// <summary>
        /// Projects every stored triangle to 2D and unions it into one clipper. It also records
        /// each projected point's mesh vertex index in a map keyed with the comparer _apx, so a
        /// later triangle's vertex overwrites an earlier entry at the same key. The clipper's
        /// result is a set of polygons, each with its holes.
        /// </summary>
        private GpcClipper.ResultPolygon[] UniteTrianglesGPC(VectorMap<Vect2, int> projections2Indices) {
            GpcClipper clipper = new GpcClipper(ref _apx);
            for (int i = 0; i < _positions.Count; i+=3) {
                int i0 = i;
                int i1 = i + 1;
                int i2 = i + 2;
                var a = _positions[i0].Project(_projectionAxis);
                var b = _positions[i1].Project(_projectionAxis);
                var c = _positions[i2].Project(_projectionAxis);
                projections2Indices[a] = _vertexIndices[i0];
                projections2Indices[b] = _vertexIndices[i1];
                projections2Indices[c] = _vertexIndices[i2];
                clipper.Union(new[] { a, b, c });
            }
            return clipper.GetCurrentResult();
        }
    }
}
