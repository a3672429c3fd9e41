/*
 * Turns the triangle meshes of scene primitives into merged planar faces. MergeFaces walks every
 * node under each root and passes each VisualPrimitive to MergeTriangles. MergeTriangles groups
 * coplanar triangles that share an edge not crossed by a separation line, then projects each group
 * to 2D. It unions the group's triangles into an outline with holes, retriangulates that, and
 * lifts the result back to 3D as a MergedFace. The plane dictionaries are instance state shared by
 * these steps and are reset at the start of each primitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.ImportExport.Import
{
    public class Merge
    {
        /// <summary>
        /// Kept as given and enumerated again on every MergeFaces call.
        /// </summary>
        private readonly IEnumerable<VisualNode> _nodes;
        /// <summary>
        /// Vertex attributes (position, normal, texture) collected for each plane group;
        /// GetUnprojectedVertices looks up its output vertices here by position.
        /// </summary>
        private readonly Dictionary<PlaneWithId, List<VertexPNT>> _planePNT = new Dictionary<PlaneWithId, List<VertexPNT>>();
        /// <summary>
        /// Mesh vertex indices of each plane group, flat in triples, one triple per triangle; the
        /// list grows when groups merge.
        /// </summary>
        private readonly Dictionary<PlaneWithId, List<int>> _planes = new Dictionary<PlaneWithId, List<int>>();
        /// <summary>
        /// Coordinate axis dropped when projecting a group to 2D, picked from the dominant normal
        /// component.
        /// </summary>
        private readonly Dictionary<PlaneWithId, Axis> _planeAxis = new Dictionary<PlaneWithId, Axis>();
        private readonly Dictionary<PlaneWithId, List<SimplePolygon2>> _planeContours = new Dictionary<PlaneWithId, List<SimplePolygon2>>();
        private ITriangulator _triangulator;

        public Merge(VisualNode node, ITriangulator customTriangulator = null) : this(new[]{node}, customTriangulator)
        { }

        public Merge(IEnumerable<VisualNode> nodes, ITriangulator customTriangulator = null)
        {
            // Without a custom triangulator, the one from Triangulator.Create is used.
            _triangulator = customTriangulator ?? Triangulator.Create();
            _nodes = nodes;
        }

        public List<MergedFace> MergeFaces()
        {
            var listFaces = new List<MergedFace>();
            foreach (var node in _nodes)
            {
                // The subtree including the root is visited in reverse order, so faces are
                // appended in that reversed order.
                var nodes = NodeUtils.AllNodesInSubtree(node, true).Reverse();
                foreach (var childSceneObject in nodes)
                {
                    var vp = childSceneObject as VisualPrimitive;
                    if (vp != null)
                        MergeTriangles(vp, ref listFaces);
                }
            }
            return listFaces;
        }

        /// <summary>
        /// Output record for one merged planar face: 3D vertices, triangle indices into them, the
        /// primitive's material and its transform.
        /// </summary>
        public class MergedFace
        {
            public IEnumerable<VertexPNT> Vertices { get; private set; }
            public int[] Indices { get; private set; }
            public IVisualMaterial Material { get; private set; }
            public Matrix4F Transformation { get; private set; }

            public MergedFace(List<VertexPNT> vertices, int[] indices, IVisualMaterial material, Matrix4F transformation)
            {
                Vertices = vertices;
                Indices = indices;
                Material = material;
                Transformation = transformation;
            }
        }

        /// <summary>
        /// Plane key that compares by a fresh random Guid rather than by coefficients, so two
        /// coplanar triangles start as separate groups and each group keeps its own dictionary
        /// entries until it is merged into another.
        /// </summary>
        private class PlaneWithId
        {
            public PlaneF Plane { get; }
            private Guid Id { get; }

            public PlaneWithId(PlaneF plane)
            {
                Id = Guid.NewGuid();
                Plane = plane;
            }

            public override bool Equals(object obj)
            {
                var planeWithId = obj as PlaneWithId;
                if (planeWithId != null)
                    return Id.Equals(planeWithId.Id);
                return false;
            }

            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }

            public override string ToString()
            {
                return Id.ToString();
            }
        }

        /// <summary>
        /// Adds p2 to the neighbour set of p1, creating the set on first use; called twice per line
        /// so the map stays symmetric.
        /// </summary>
        private static void AddElement(Dictionary<int, HashSet<int>> dic, int p1, int p2)
        {
            if (!dic.ContainsKey(p1))
                dic.Add(p1, new HashSet<int> { p2 });
            else
                dic[p1].Add(p2);
        }

        private static bool IndicesAreInSameSet(List<HashSet<int>> IndicesSets, int ind1, int ind2)
        {
            foreach (var set in IndicesSets)
            {
                if (set.Contains(ind1))
                    return set.Contains(ind2);
                else if (set.Contains(ind2))
                    return false;
            }
            return false;
        }

        private static HashSet<int> GetSetContainingIndice(List<HashSet<int>> IndicesSets, int indice)
        {
            foreach (var set in IndicesSets)
            {
                if (set.Contains(indice))
                    return set;
            }
            return null;
        }

        /// <summary>
        /// True if any vertex at ind1's position has a separation line to any vertex at ind2's
        /// position, so lines match by position rather than exact index. Both sets exist because
        /// every vertex index is placed in some set before this is called.
        /// </summary>
        private static bool lineExistBetweenIndices(Dictionary<int, HashSet<int>> Lines, List<HashSet<int>> IndicesSets, int ind1, int ind2)
        {
            var set1 = GetSetContainingIndice(IndicesSets, ind1);
            var set2 = GetSetContainingIndice(IndicesSets, ind2);

            foreach (var i1 in set1)
            {
                if (Lines.ContainsKey(i1))
                    foreach (var i2 in set2)
                    {
                        if (Lines[i1].Contains(i2))
                            return true;
                    }
            }
            return false;
        }

        private void MergeTriangles(VisualPrimitive primitive, ref List<MergedFace> result)
        {
            // Clear resets all plane state left over from the previous primitive.
            Clear();
            _planes.Clear();
            var mesh = primitive.Geometry.Mesh;
            // Only the first material value is used; if there is none, Materials.Default is
            // applied when faces are emitted.
            var material = primitive.Appearance.GetMaterialValues(new TraversalContext()).FirstOrDefault();

            var Lines = new Dictionary<int, HashSet<int>>();
            foreach (var sepLine in mesh.SeparationLines)
            {
                AddElement(Lines, sepLine.Item1, sepLine.Item2);
                AddElement(Lines, sepLine.Item2, sepLine.Item1);
            }

            // Groups vertex indices by position within LargeTolerance, comparing each vertex to
            // one member of each existing group and joining the first that matches; e.g. positions
            // (0,0,0),(1,0,0),(0,0,0) give sets {0,2} and {1}.
            var IndicesSets = new List<HashSet<int>>();
            for (int i = 0; i < mesh.Vertices.Count(); ++i)
            {
                bool added = false;
                foreach (var set in IndicesSets)
                {
                    if (mesh.Vertices[i].Position.ApproximateEquals(mesh.Vertices[set.FirstOrDefault()].Position, ref ApproximateComparerF.LargeTolerance))
                    {
                        set.Add(i);
                        added = true;
                        break;
                    }
                }
                if (!added)
                    IndicesSets.Add(new HashSet<int> { i });
            }

            foreach (var part in mesh.MeshParts)
            {
                for (var index = part.FirstTriangleIndex; index < part.SupremumTriIndex; index += 3)
                {
                    var ind1 = mesh.Indices[index];
                    var ind2 = mesh.Indices[index + 1];
                    var ind3 = mesh.Indices[index + 2];
                    var plane1 = new PlaneF(mesh.Vertices[ind1].Position, mesh.Vertices[ind2].Position, mesh.Vertices[ind3].Position);
                    plane1.Normalize();

                    // Triangles whose normalized plane has a NaN D are skipped and end up in no
                    // face.
                    if (!float.IsNaN(plane1.D))
                    {
                        // Each triangle starts its own group; existing coplanar groups that share
                        // an edge with it are then folded into this new one.
                        var newPlane = new PlaneWithId(plane1);
                        _planes.Add(newPlane, new List<int> { ind1, ind2, ind3 });
                        _planeAxis.Add(newPlane, GetProjectionAxis(plane1));

                        // Removals are collected and applied after the loop, because removing from
                        // _planes while enumerating it would throw.
                        var planesToRemove = new List<PlaneWithId>();
                        foreach (var curPlane in _planes)
                        {
                            var plane2 = curPlane.Key;
                            if (plane2 != newPlane)
                            {
                                if (plane2.Plane.ApproximateEquals(ref plane1))
                                {
                                    var plane1Contains1 = _planes[plane2].Contains(ind1);
                                    var plane1Contains2 = _planes[plane2].Contains(ind2);
                                    var plane1Contains3 = _planes[plane2].Contains(ind3);

                                    var ind1AndInd2AreInTheSameSet = lineExistBetweenIndices(Lines, IndicesSets, ind1, ind2);
                                    var ind1AndInd3AreInTheSameSet = lineExistBetweenIndices(Lines, IndicesSets, ind1, ind3);
                                    var ind2AndInd3AreInTheSameSet = lineExistBetweenIndices(Lines, IndicesSets, ind2, ind3);

                                    // A shared edge means two of the triangle's index values,
                                    // compared as indices and not positions, already appear in the
                                    // other group with no separation line between them. Example:
                                    // A=(0,1,2) exists and coplanar B=(2,1,3) arrives; A contains
                                    // 1 and 2, so B's list becomes [2,1,3,0,1,2] and A is removed.
                                    // One triangle can absorb several groups and so join them.
                                    if ((plane1Contains1 && plane1Contains2 && !ind1AndInd2AreInTheSameSet) ||
                                        (plane1Contains1 && plane1Contains3 && !ind1AndInd3AreInTheSameSet) ||
                                        (plane1Contains2 && plane1Contains3 && !ind2AndInd3AreInTheSameSet))
                                    {
                                        _planes[newPlane].AddRange(_planes[plane2]);
                                        List<VertexPNT> absorbedPNT;
                                        if (_planePNT.TryGetValue(plane2, out absorbedPNT))
                                            foreach (var v in absorbedPNT)
                                                AddPlaneVertexPNT(newPlane, v);
                                        planesToRemove.Add(plane2);
                                    }
                                }
                            }
                        }

                        foreach (var planeToRemove in planesToRemove)
                        {
                            _planes.Remove(planeToRemove);
                            _planeAxis.Remove(planeToRemove);
                        }

                        // Vertex attributes go only under the surviving plane. Those of removed
                        // planes were carried over to it above.
                        AddPlaneVertexPNT(newPlane, mesh.Vertices[ind1]);
                        AddPlaneVertexPNT(newPlane, mesh.Vertices[ind2]);
                        AddPlaneVertexPNT(newPlane, mesh.Vertices[ind3]);
                    }
                }
            }

            // Planes whose triangles were all dropped as back-face duplicates are absent from this
            // result.
            var planeIndices = GetPolygon2DWhileFilteringDuplicates(mesh);
            var planeContours = new Dictionary<PlaneWithId, List<SimplePolygon2>>();

            foreach (var plane in planeIndices.Keys)
            {
                // Unions the group's triangles into one outline with holes.
                var contours = GetContour((planeIndices[plane]));
                planeContours.Add(plane, contours);
            }

            foreach (var planeWithContours in planeContours)
            {
                // An exception while building one face drops only that face; the remaining planes
                // are still emitted.
                try
                {
                    var vertices2d = new List<Vect2>();
                    // The last polygon from GetContour is taken as the outer contour and the
                    // others as holes. vertices2d lists the outer contour, then each hole, and the
                    // returned indices are paired with vertices built from it, so this order must
                    // match the triangulator's numbering.
                    var contour = planeWithContours.Value.Last().GetVerticesFirstNotRepeated();
                    vertices2d.AddRange(contour);
                    // holes stays null when the union produced a single contour.
                    var holes = (planeWithContours.Value.Count > 1) ? new Vect2[planeWithContours.Value.Count - 1][] : null;
                    for (var n = 0; n < planeWithContours.Value.Count - 1; ++n)
                    {
                        holes[n] = planeWithContours.Value[n].GetVerticesFirstNotRepeated();
                        vertices2d.AddRange(holes[n]);
                    }

                    var indices = _triangulator.Triangulate(contour, holes);
                    var vertices = GetUnprojectedVertices(planeWithContours.Key, vertices2d);
                    result.Add(new MergedFace(vertices, indices, material ?? Materials.Default, (Matrix4F)primitive.Transform.GetValue()));
                }
                catch { }
            }
        }

        /// <summary>
        /// Projects each plane's triangles to 2D. A triangle whose projected points match one
        /// already kept, in the same or reverse order, is dropped when its plane has the negated D and
        /// the opposite normal (dot about -1), so a back face does not come out as a second face.
        /// </summary>
        private Dictionary<PlaneWithId, List<SimplePolygon2>> GetPolygon2DWhileFilteringDuplicates(Mesh mesh)
        {
            var result = new Dictionary<PlaneWithId, List<SimplePolygon2>>();
            var comparer = new ListVect2Comparer();
            var verticesAlreadyAdded = new Dictionary<PlaneWithId, List<List<Vect2>>>();

            var contour = new List<SimplePolygon2>();
            var vertices = new List<Vect2>();
            foreach (var p in _planes.Keys)
            {
                contour.Clear();
                var axis = _planeAxis[p];
                for (var index = 0; index < _planes[p].Count; index += 3)
                {
                    vertices.Clear();
                    var ind1 = _planes[p][index];
                    var ind2 = _planes[p][index + 1];
                    var ind3 = _planes[p][index + 2];
                    vertices.Add(Project(mesh.Vertices[ind1].Position, axis));
                    vertices.Add(Project(mesh.Vertices[ind2].Position, axis));
                    vertices.Add(Project(mesh.Vertices[ind3].Position, axis));

                    var verticesAreAlreadyInserted = false;
                    foreach (var plane in verticesAlreadyAdded)
                    {
                        if (plane.Value.Contains(vertices, comparer))
                        {
                            if (ApproximateComparerF.Default.Equals(plane.Key.Plane.D, -p.Plane.D))
                            {
                                var dot = Vect3F.Dot(plane.Key.Plane.Normal, p.Plane.Normal);

                                if (ApproximateComparerF.Default.Equals(dot, -1.0f))
                                {
                                    verticesAreAlreadyInserted = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!verticesAreAlreadyInserted)
                    {
                        contour.Add(new SimplePolygon2(vertices));

                        List<List<Vect2>> list;
                        if (!verticesAlreadyAdded.TryGetValue(p, out list))
                        {
                            list = new List<List<Vect2>>();
                            verticesAlreadyAdded[p] = list;
                        }
                        list.Add(vertices.ToList());
                    }
                }

                if (contour.Count > 0)
                    result[p] = new List<SimplePolygon2>(contour);
            }
            return result;
        }

        private List<SimplePolygon2> GetContour(List<SimplePolygon2> contours)
        {
            // MergeTriangles never passes an empty list, because planes with no kept triangles are
            // left out of its input.
            if (contours.Count == 0) throw new ArgumentException("At least one contour is required.");

            // Folds the triangles together by repeated polygon-clipping unions: each union's
            // result becomes the left operand of the next.
            var pc = new GenericPolygonClipping.PolygonClipping();
            var pIn1 = Vect2.CreatePolygonClippingPolygon(contours[0].Vertices);
            for (var i = 1; i < contours.Count; i++)
            {
                var pIn2 = Vect2.CreatePolygonClippingPolygon(contours[i].Vertices);
                var pOut = new GenericPolygonClipping.PolygonClipping.Polygon();
                pc.PolygonClip(GenericPolygonClipping.PolygonClipping.Operation.UNION, ref pIn1, ref pIn2, ref pOut);
                pIn1 = pOut;
            }

            // A single resulting contour is returned as is, with no holes.
            if (pIn1.numContours == 1)
                return new List<SimplePolygon2>{new SimplePolygon2(Vect2.GetPolygonClippingPolygonContour(0, pIn1))};

            var simplePolygons = Vect2.GetPolygonClippingPolygonContours(pIn1);
            // The first contour not flagged as a hole is taken as the outer one; contours flagged
            // as holes are clipped against it by ClipPoly.
            var outerIndex = pIn1.hole.ToList().IndexOf(false);
            var outerPoly = simplePolygons[outerIndex];
            var holesPoly = new List<SimplePolygon2>();
            for (var i = 0; i < pIn1.numContours; ++i)
                if (i != outerIndex && pIn1.hole[i])
                    holesPoly.Add(simplePolygons[i]);

            return SimplePolygon2.ClipPoly(outerPoly, holesPoly);
        }

        /// <summary>
        /// Lifts 2D points back onto the plane by solving for the coordinate that Project dropped.
        /// It reuses a stored vertex at that position (within 0.01 per axis) so its normal and
        /// texture are kept; otherwise it makes one with the plane normal and a default texture.
        /// Every surviving plane has a _planePNT entry, so one vertex is added per input point and
        /// triangulator indices stay aligned.
        /// </summary>
        private List<VertexPNT> GetUnprojectedVertices(PlaneWithId planeWithId, IEnumerable<Vect2> contour)
        {
            var axis = _planeAxis[planeWithId];
            Vect3F vect3 = default(Vect3F);
            var vertices = new List<VertexPNT>();
            foreach (var vertex in contour)
            {
                // These branches mirror Project: axis X means the point holds (y,z), Y means
                // (x,z), and Z means (x,y).
                if (axis == Axis.X)
                    planeWithId.Plane.UnprojectYZ((Vect2F)vertex, ref vect3);
                else if (axis == Axis.Y)
                    planeWithId.Plane.UnprojectXZ((Vect2F)vertex, ref vect3);
                else
                    planeWithId.Plane.UnprojectXY((Vect2F)vertex, ref vect3);

                List<VertexPNT> pntList;
                if (_planePNT.TryGetValue(planeWithId, out pntList))
                {
                    if (!pntList.Any(e => ApproximateEquals(e.Position, vect3)))
                        vertices.Add(new VertexPNT(vect3, planeWithId.Plane.Normal, default(Vect2F)));
                    else
                    {
                        // When several stored vertices share this position but differ in normal or
                        // texture, the first one stored is used.
                        var vect = pntList.FirstOrDefault(e => ApproximateEquals(e.Position, vect3));
                        vertices.Add(vect);
                    }
                }
            }
            return vertices;
        }

        /// <summary>
        /// Per-axis absolute tolerance of 0.01 with a strict comparison: (1,2,3) and (1.005,2,3)
        /// match, but (1,2,3) and (1.02,2,3) do not.
        /// </summary>
        private bool ApproximateEquals(Vect3F v1, Vect3F v2)
        {
            return System.Math.Abs(v1.x - v2.x) < 0.01 && System.Math.Abs(v1.y - v2.y) < 0.01 && System.Math.Abs(v1.z - v2.z)  < 0.01;
        }

        /// <summary>
        /// Stores a vertex for the plane unless one exactly equal in position, normal and texture
        /// is already there, so vertices that share a position but differ in normal or texture are
        /// all kept.
        /// </summary>
        private void AddPlaneVertexPNT(PlaneWithId plane, VertexPNT v)
        {
            List<VertexPNT> pntList;
            if (!_planePNT.TryGetValue(plane, out pntList))
            {
                pntList = new List<VertexPNT>();
                _planePNT[plane] = pntList;
            }
            if (!pntList.Any(e => e.Position.EqualsExactly(v.Position) && e.Normal.EqualsExactly(v.Normal) && e.Texture.EqualsExactly(v.Texture)))
                pntList.Add(v);
        }

        /// <summary>
        /// Drops the coordinate named by axis and keeps the other two in x, y, z order; any axis
        /// other than Y or Z drops x.
        /// </summary>
        private static Vect2 Project(Vect3F vect3, Axis axis)
        {
            if (axis == Axis.Y)
                return new Vect2F(vect3.x, vect3.z);
            else if (axis == Axis.Z)
                return new Vect2F(vect3.x, vect3.y);
            return new Vect2F(vect3.y, vect3.z);
        }

        /// <summary>
        /// Picks the axis of the largest absolute normal component, so the projection does not
        /// collapse the triangle; ties go to X, then Y. Example: normal (0.1,0.9,0.2) gives Y.
        /// </summary>
        private static Axis GetProjectionAxis(PlaneF plane)
        {
            var absX = System.Math.Abs(plane.Normal.x);
            var absY = System.Math.Abs(plane.Normal.y);
            var absZ = System.Math.Abs(plane.Normal.z);

            if (ApproximateComparerF.Default.IsGreaterOrEqual(absX, absY) && ApproximateComparerF.Default.IsGreaterOrEqual(absX, absZ))
                return Axis.X;

            if (ApproximateComparerF.Default.IsGreaterOrEqual(absY, absX) && ApproximateComparerF.Default.IsGreaterOrEqual(absY, absZ))
                return Axis.Y;

            if (ApproximateComparerF.Default.IsGreaterOrEqual(absZ, absX) && ApproximateComparerF.Default.IsGreaterOrEqual(absZ, absY))
                return Axis.Z;

            return Axis.Z;
        }

        private void Clear()
        {
            _planes.Clear();
            _planeAxis.Clear();
            _planeContours.Clear();
            _planePNT.Clear();
        }
    }
}
