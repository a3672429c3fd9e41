/*
 * Builds a recoloured copy of a scene. Each mesh primitive is duplicated with its faces regrouped
 * into separate surface groups and a random diffuse colour on every material slot. Line segments
 * along face outlines or hard edges are collected in transformed coordinates. Rainbowize visits
 * the world's children, packs all collected segments into one Line3DGroup and, unless Silent is
 * set, replaces the world's contents with the generated nodes. The traversal context supplies the
 * transform used for both the new primitive and the line endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    public class RainbowPonyVisitor: SceneVisitor
    {
        static readonly Random _rnd = new Random();
        readonly TraversalContext _ctx = new TraversalContext();
        readonly List<VisualNode> _generatedNodes = new List<VisualNode>();
        /// <summary>
        /// A flat list of endpoints, two per segment. It is never cleared, so every CreateLineGroup
        /// call includes all segments gathered so far.
        /// </summary>
        readonly List<Vect3F> _hardLines = new List<Vect3F>();
        /// <summary>
        /// Set per primitive before any AddLine call, which relies on it.
        /// </summary>
        Matrix4F _currentTransform;
        public bool FaceLines { get; set; }
        public bool ReconstructGeometry { get; set; }
        public bool Silent { get; set; }

        public RainbowPonyVisitor(IObjectContext objectContext)
        {
            ObjectContext = objectContext;
        }

        public IEnumerable<VisualNode> GeneratedNodes { get { return _generatedNodes; } }

        public IObjectContext ObjectContext { get; private set; }

        static Vect3F NextColor()
        {
            double r = _rnd.NextDouble(), g = _rnd.NextDouble(), b = _rnd.NextDouble();
            return new Vect3F(r, g, b);
        }

        public override void Visit(VisualNode node)
        {
            _ctx.DO(node, () => VisitChildren(node));
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            _ctx.DO(primitive, () =>
            {
                // Captured first so that AddLine maps vertices with the same transform given to
                // the generated primitive below.
                _currentTransform = (Matrix4F)_ctx.TransformStack3D.CurrentProduct;
                var geometry = primitive.Geometry;
                // A primitive with no geometry yet is evaluated on the spot, using the same fixed
                // tolerances as reconstruction.
                if (geometry == null)
                {
                    ((IParametricPrimitive)primitive).EvaluateGeometry(
                        new PrimitiveEvaluationContext(ObjectContext, ModelElements.All, 0.001f, 0.017453292f));
                    geometry = primitive.Geometry;
                }
                if (ReconstructGeometry)
                {
                    var reconstructor = new GeometryReconstructor(geometry.Mesh);
                    reconstructor.ReconstructMissingModelElements(0.001f, 0.017453292f);
                    geometry = reconstructor.ResultGeometry;
                }
                // Without face and edge data, neither regrouping nor line extraction is possible,
                // so the primitive yields nothing.
                if (geometry == null || geometry.FaceData == null || geometry.EdgeData == null)
                    return;
                geometry = RegroupFaces(geometry);
                var materials = new VisualMaterial[geometry.MaterialParameterCount];
                for (int i = 0; i < materials.Length; ++i)
                {
                    materials[i] = Materials.Default;
                    materials[i].DiffuseColor = NextColor();
                }
                var result = new VisualPrimitive<MathF.Transformations.MatrixTransform3D>(geometry);
                result.BindMaterialParameters(materials);
                result.Transform.Value = _ctx.TransformStack3D.CurrentProduct;
                _generatedNodes.Add(result);
                if (FaceLines)
                {
                    var p = geometry.Polyhedron;
                    foreach (var face in geometry.FaceData.Faces)
                    {
                        var pts = face.Contour.Select(he => p.StartVertexOf(he)).ToList();
                        // Appending the first vertex closes the loop: a face with 4 contour
                        // vertices gives 5 points and 4 segments.
                        pts.Add(pts[0]);
                        for (int i = 0; i < pts.Count -1 ; i++)
                        {
                            AddLine((Vect3F)pts[i], (Vect3F)pts[i + 1]);
                        }
                    }
                }
                else
                {
                var p = geometry.Polyhedron;
                    var et = geometry.EdgeData.EdgeTypes;
                for (int h = 0; h < et.Length; h++)
                {
                    var op = p.OppositeHE(h);
                    // Each shared edge is taken once, from its lower-index halfedge. For opposite
                    // halfedges 4 and 9, h=4 is tested and h=9 is skipped; border halfedges with
                    // no opposite are always tested.
                    if (op >= 0 && op < h)
                        continue;
                    if (et[h] == EdgeType.Hard)
                    {
                        var v1 = p.StartVertexOf(h);
                        var v2 = p.StartVertexOf(h.NextHalfedge());
                        AddLine((Vect3F)v1, (Vect3F)v2);
                    }
                }
                }
            });
        }

        /// <summary>
        /// Both endpoints go through a homogeneous transform by _currentTransform, so the lines
        /// land in the same space as the generated primitive.
        /// </summary>
        private void AddLine(Vect3F start, Vect3F end)
        {
            start = Matrix4F.HomogeneTransform(ref start, ref _currentTransform);
            end = Matrix4F.HomogeneTransform(ref end, ref _currentTransform);
            _hardLines.Add(start);
            _hardLines.Add(end);
        }

        /// <summary>
        /// Rebuilds geometry so that each face is its own surface group, built from the face's
        /// first triangle halfedge and triangle count. The mesh gets a deep copy of the groups,
        /// while the polyhedron, if present, takes the uncopied array and shares all other arrays
        /// with the original. A null polyhedron stays null.
        /// </summary>
        static Geometry RegroupFaces(Geometry geometry)
        {
            var surfaceGroups = geometry.FaceData.Faces.Select(f => new TriangleList(f.FirstTriangleStartHalfedge, f.TriangleCount)).ToArray();
            var surfaceGroupsClone = TriangleList.DeepCopy(surfaceGroups);

            var m1 = geometry.Mesh;
            var m2 = new Mesh(m1.Vertices, m1.Indices, surfaceGroupsClone, m1.BoundingBox);

            Polyhedron p1 = geometry.Polyhedron;
            Polyhedron p2 = null;
            if (p1 != null)
            {
                p2 = new Polyhedron
                    {
                        Halfedge2Vertex = p1.Halfedge2Vertex,
                        OppositeHalfedges = p1.OppositeHalfedges,
                        SurfaceGroups = surfaceGroups,
                        Vertex2Halfedge = p1.Vertex2Halfedge,
                        Vertices = p1.Vertices
                    };
            }
            return new Geometry(m2, p2, geometry.EdgeData, geometry.FaceData, ManifoldInfo.Unknown);
        }

        public void CreateLineGroup()
        {
            var lg = new Line3DGroup(_hardLines.ToArray(), Materials.Black);
            _generatedNodes.Add(lg);
        }

        public void Rainbowize(VisualGroup world)
        {
            foreach (var item in world.Children.ToArray())
            {
                item.Accept(this);
            }
            CreateLineGroup();
            // With Silent set, the world is left untouched and results are reachable only through
            // GeneratedNodes.
            if (!Silent)
            {
                world.Clear();
                world.Add(GeneratedNodes);
            }
        }
    }
}
