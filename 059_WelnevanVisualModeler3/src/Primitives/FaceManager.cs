using Welnevan.MathF.Extrusion;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;
using System.Linq;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Utils;

namespace Welnevan.VisualModeler3.Primitives {

    internal class FaceManager : PrimitiveManager<FaceParameters> {
        public static readonly FaceManager Instance = new FaceManager();

        protected override void CreateGeometry(FaceParameters parameters, PrimitiveEvaluationContext context,
                                               ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition) {
            ProfileShape profile = parameters.Shape.EvaluateProfile(context);
            bool doubleSide = parameters.DoubleSide;
            if (context.EvaluateMeshes) {
                // A double-sided face holds two copies of every vertex, one facing up and one
                // facing down.
                var vpnt = new VertexPNT[doubleSide ? profile.TotalVertexCount * 2 : profile.TotalVertexCount];

                var triList = profile.Triangulation;

                var triangulation = new int[doubleSide ? triList.Length * 2 : triList.Length];

                int startIdx = 0;
                AddAllVertices(vpnt, profile, Vect3F.UnitZ, ref startIdx);
                // The front triangles keep the profile's own winding, with the normal along +Z.
                System.Array.Copy(triList, triangulation, triList.Length);
                if (doubleSide) {
                    AddAllVertices(vpnt, profile, -Vect3F.UnitZ, ref startIdx);
                    // The back face copies the triangles in reverse order; this flips the winding
                    // so the back faces toward -Z.
                    triList.ReverseCopyInto(triangulation, triList.Length, triList.Length);
                    for (int i = triList.Length; i < triangulation.Length; ++i) {
                        triangulation[i] += profile.TotalVertexCount;
                    }
                }

                mesh = new Mesh(vpnt, 
                                triangulation,
                                new[] { new TriangleList(0, triangulation.Length / 3) },
                                new AABB3F(vpnt));
            }
        }

        /// <summary>
        /// Writes the contour first and then each hole, the same order the profile triangulation
        /// indexes.
        /// </summary>
        protected static void AddAllVertices(VertexPNT[] vpnt, ProfileShape profile, Vect3F normal, ref int startIdx) {
            Vect2F[] contour = profile.Contour.Vertices.Select(v => new Vect2F(v)).ToArray();
            AddPolygonVertices(vpnt, contour, normal, ref startIdx);
            foreach (Loop loop in profile.Holes) {
                Vect2F[] curHole = loop.Vertices.Select(v => new Vect2F(v)).ToArray();
                AddPolygonVertices(vpnt, curHole, normal, ref startIdx);
            }
        }

        protected static void AddPolygonVertices(VertexPNT[] vpnt, Vect2F[] positions, Vect3F normal, ref int startIdx) {
            int curVertIdx = startIdx;
            for (int i = 0; i < positions.Length; ++i) {
                // Texture coordinates equal the XY position, so the mapping is one unit per model
                // unit.
                vpnt[curVertIdx] = new VertexPNT(new Vect3F(positions[i], 0.0f), normal, positions[i]);
                ++curVertIdx;
            }
            startIdx += positions.Length;
        }

        public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount) {
            return givenParameters;
        }
    }
}
