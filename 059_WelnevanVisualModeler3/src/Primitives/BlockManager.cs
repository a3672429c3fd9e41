/*
 * Builds the geometry of an axis-aligned box spanning the origin to (A, B, C). CreateGeometry
 * fills only what the evaluation context asks for: a triangulated halfedge polyhedron with 8
 * shared corners, a render mesh with 24 vertices so each face has its own normal and texture
 * coordinates, and edge data. The edge data borrows the polyhedron's halfedge pairing when both
 * are built in the same call. Materials map to top, bottom and sides, and one shared Instance
 * serves every block.
 */
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;

using Welnevan.Math.LinearAlgebra;

using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives
{
	internal sealed class BlockManager : PrimitiveManager<BlockParameters>
	{
		#region Implementation of PrimitiveManager<>
		protected override ModelElements DefinedModelElements {
			get { return ModelElements.All; }
		}

		protected override void CreateGeometry (
			BlockParameters parameters, PrimitiveEvaluationContext context, ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
		{
			double A = parameters.A, B = parameters.B, C = parameters.C;
			if (context.EvaluatePolyhedron) {
				polyhedron = new Polyhedron();
				polyhedron.Vertices = new Vect3[] {
					new Vect3(0,0,0),
					new Vect3(A,0,0),
					new Vect3(A,B,0),
					new Vect3(0,B,0),
					new Vect3(0,0,C),
					new Vect3(A,0,C),
					new Vect3(A,B,C),
					new Vect3(0,B,C)
				};
				// Twelve triangles of three entries each, two per rectangular face, so triangle t
				// owns halfedges 3t to 3t+2 of the 36.
				polyhedron.Halfedge2Vertex = new int[] {
					0,1,5, 5,4,0,
					1,2,6, 6,5,1,
					2,3,7, 7,6,2,
					3,0,4, 4,7,3,
					4,5,6, 6,7,4, // bottom
					3,2,1, 1,0,3
				};
				polyhedron.OppositeHalfedges = new int[] {
					33,10,5,24,19,2, 31,16,11,25,1,8,
					30,22,17,27,7,14, 34,4,23,28,13,20,
					3,9,29,15,21,26, 12,6,35,0,18,32
				};
				// Each entry names a halfedge whose Halfedge2Vertex value is that vertex, e.g.
				// vertex 7 maps to 15, the first entry of triangle 7,6,2.
				polyhedron.Vertex2Halfedge = new int[] {
					0,1,7,13,4,3,9,15
				};
				// Each TriangleList holds a start index and a triangle count; the top starts at 24
				// because the eight side triangles take 8 × 3 entries.
				polyhedron.SurfaceGroups = new TriangleList[] {
					new TriangleList(0,8), // sides
					new TriangleList(24,2), // top
					new TriangleList(30,2) // bottom
				};
			}
			if (context.EvaluateMeshes) {
				Vect3F down = -Vect3F.UnitY, up = Vect3F.UnitY, left = -Vect3F.UnitX, right = Vect3F.UnitX,
					zoom = Vect3F.UnitZ, zoomOut = -Vect3F.UnitZ;
				// Side faces are unrolled along u as front, right, back, left: for A = 2 and B = 3
				// they span 0–2, 2–5, 5–7 and 7–10, and v runs from C at z = 0 down to 0 at z = C.
				float a = (float) A, ab = a+(float) B, ab2a = ab + a, ab2a2b = ab2a + (float) B, c = (float) C;
				float y = (float) B;
				mesh = new Mesh(
					new VertexPNT[] {
						V(0, 0, 0, down, 0, c), // front
						V(A, 0, 0, down, a, c),
						V(A, 0, C, down, a, 0),
						V(0, 0, C, down, 0, 0),
						V(A, 0, 0, right, a, c), // right
						V(A, B, 0, right, ab, c),
						V(A, B, C, right, ab, 0),
						V(A, 0, C, right, a, 0),
						V(A, B, 0, up, ab, c), // back
						V(0, B, 0, up, ab2a, c),
						V(0, B, C, up, ab2a, 0),
						V(A, B, C, up, ab, 0),
						V(0, B, 0, left, ab2a, c), // left
						V(0, 0, 0, left, ab2a2b, c),
						V(0, 0, C, left, ab2a2b, 0),
						V(0, B, C, left, ab2a, 0),
						V(0, 0, C, zoom, 0, y), // top
						V(A, 0, C, zoom, a, y),
						V(A, B, C, zoom, a, 0),
						V(0, B, C, zoom, 0, 0),
						V(0, B, 0, zoomOut, 0, 0), // bottom
						V(A, B, 0, zoomOut, a, 0),
						V(A, 0, 0, zoomOut, a, y),
						V(0, 0, 0, zoomOut, 0, y),
					},
					new int[] {
						 0,  1,  2, // front
						 2,  3,  0,
						 4,  5,  6, // right
						 6,  7,  4,
						 8,  9, 10, // back
						10, 11,  8,
						12, 13, 14, // left
						14, 15, 12,
						16, 17, 18, // top
						18, 19, 16,
						20, 21, 22, // bottom
						22, 23, 20
					},
					new TriangleList[] {
						new TriangleList(0,8), // sides
						new TriangleList(24,2), // top
						new TriangleList(30,2) // bottom
					},
					new MathF.Geometry.AABB3F(Vect3F.Zero,new Vect3F((float) A,(float) B,(float) C))
				);
			}
			if (context.EvaluateEdges) {
				edgeData = new EdgeData(36);
				// The pairing is only available when the polyhedron was evaluated in this same
				// call.
				if (polyhedron != null)
					edgeData.OppositeHalfedges = polyhedron.OppositeHalfedges;
				edgeData.Hard(new int[] { 19,1,7,13,18,0,6,12,  24,25,27,28 });
				// These six are the diagonals that split each face into its two triangles, e.g. 5
				// is opposite 2 on the face through vertices 0, 1, 5 and 4.
				edgeData.Inner(new int[] { 23,5,11,17,29,35 });
			}
			faceDefinition = new RectangularFaceGroupDefinition(0,6);
		}

		public override IVisualMaterial[] MapMaterials (IVisualMaterial[] givenParameters, int totalMPCount)
		{
			return MapMaterialsTopBottomSide(givenParameters);
		}
		#endregion

		public BlockManager () {}

		/// <summary/>
		public static readonly BlockManager Instance = new BlockManager();
	}
}
