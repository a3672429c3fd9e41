/*
 * Builds the geometry of a box from a CuboidParameters: the rectangle spans the X and Z axes and
 * the thickness runs along Y. CreateGeometry first shifts the rectangle's X and Z range by its
 * anchor. Then, gated by the context flags, it fills a halfedge polyhedron, a render mesh with
 * per-face normals and texture coordinates, and edge data that reuses the polyhedron's
 * opposite-halfedge table. MapMaterials spreads one or two given materials over three slots.
 */
using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives
{
	internal sealed class CuboidManager : PrimitiveManager<CuboidParameters>
	{
		public static readonly CuboidManager Instance = new CuboidManager();

		protected override ModelElements DefinedModelElements
		{
			get { return ModelElements.All; }
		}

		protected override void CreateGeometry(
			CuboidParameters parameters,
			PrimitiveEvaluationContext context,
			ref Polyhedron polyhedron,
			ref Mesh mesh,
			ref EdgeData edgeData,
			ref IFaceGroupDefinition faceDefinition )
		{
			double xmin = 0;
			double xmax = parameters.Rectangle.Width;
			double ymin = 0;
			double ymax = parameters.Rectangle.Height;

			// Traced for width 4 and height 2: BottomCenter gives X -2..2 and Z -1..1, BottomRight
			// gives X -4..0 and Z 0..2, CenterRight gives X -4..0 and Z -2..0, CenterCenter gives
			// X 0..4 and Z -2..0, and BottomLeft keeps X 0..4 and Z 0..2. Each of these cases
			// falls through to BottomLeft, which builds the box; any other anchor throws.
			switch( parameters.Rectangle.Anchor )
			{
				case AnchorType.BottomCenter:
					ymax *= 0.5;
					ymin -= ymax;
					xmax *= 0.5;
					xmin -= xmax;
					goto case AnchorType.BottomLeft;

				case AnchorType.BottomRight:
					xmin = -xmax;
					xmax = 0;
					goto case AnchorType.BottomLeft;

				case AnchorType.CenterRight:
					ymin = -ymax;
					ymax = 0;
					xmin = -xmax;
					xmax = 0;
					goto case AnchorType.BottomLeft;

				case AnchorType.CenterCenter:
					ymin = -ymax;
					ymax = 0;
					goto case AnchorType.BottomLeft;

				case AnchorType.BottomLeft:
					double xthickness = parameters.Thickness;

					if( context.EvaluatePolyhedron )
					{
						// Vertices 0 to 3 lie at Z = ymin and 4 to 7 at Z = ymax. Halfedge i
						// belongs to triangle i / 3, and each pair of triangles forms one quad.
						// The surface groups are pairs of index offset and triangle count, so they
						// cover the first four quads, then quad 4-5-6-7, then quad 3-2-1-0.
						polyhedron = new Polyhedron
						{
							Vertices = new Vect3[]
							{
								new Vect3( xmin, 0, ymin ),
								new Vect3( xmax, 0, ymin ),
								new Vect3( xmax, xthickness, ymin ),
								new Vect3( xmin, xthickness, ymin ),
								new Vect3( xmin, 0, ymax ),
								new Vect3( xmax, 0, ymax ),
								new Vect3( xmax, xthickness, ymax ),
								new Vect3( xmin, xthickness, ymax ),
							},
							Halfedge2Vertex = new int[]
							{
								0, 1, 5, 5, 4, 0,
								1, 2, 6, 6, 5, 1,
								2, 3, 7, 7, 6, 2,
								3, 0, 4, 4, 7, 3,
								4, 5, 6, 6, 7, 4,
								3, 2, 1, 1, 0, 3,
							},
							OppositeHalfedges = new int[]
							{
								33, 10, 5, 24, 19, 2, 31, 16, 11, 25, 1, 8,
								30, 22, 17, 27, 7, 14, 34, 4, 23, 28, 13, 20,
								3, 9, 29, 15, 21, 26, 12, 6, 35, 0, 18, 32
							},
							Vertex2Halfedge = new int[]
							{
								0, 1, 7, 13, 4, 3, 9, 15
							},
							SurfaceGroups = new TriangleList[]
							{
								new TriangleList( 0, 8 ),
								new TriangleList( 12 * 2, 2 ),
								new TriangleList( 15 * 2, 2 ),
							}
						};
					}

					if( context.EvaluateMeshes )
					{
						var minusY = -Vect3F.UnitY;
						var plusY = Vect3F.UnitY;
						var minusX = -Vect3F.UnitX;
						var plusX = Vect3F.UnitX;
						var minusZ = -Vect3F.UnitZ;
						var plusZ = Vect3F.UnitZ;

						// U on the four side faces runs once around the perimeter. For width 3 and
						// height 1, lengthSum is 8, s1 is 0.125, s2 is 0.5 and s3 is 0.625, so
						// left, front, right and back take 0..0.125, 0.125..0.5, 0.5..0.625 and
						// 0.625..1. If width and height are both zero, these divisions are 0/0,
						// which gives NaN.
						float lengthSum = (float)( parameters.Rectangle.Width + parameters.Rectangle.Height ) * 2;
						float s1 = ( float )parameters.Rectangle.Height / lengthSum;
						float s2 = s1 + ( float )parameters.Rectangle.Width / lengthSum;
						float s3 = s2 + s1;

						// Each face has its own four vertices so that its normal stays flat; the
						// trailing numbers are the indices used below.
						var vertices = new VertexPNT[]
						{
							// j=0, bottom
							V( xmin, 0, ymin, minusY, 0, 0 ), // 0
							V( xmax, 0, ymin, minusY, 1, 0 ), // 1
							V( xmax, 0, ymax, minusY, 1, 1 ), // 2
							V( xmin, 0, ymax, minusY, 0, 1 ), // 3

							// j=1, top
							V( xmax, xthickness, ymin, plusY, 1, 0), // 4
							V( xmin, xthickness, ymin, plusY, 0, 0 ), // 5
							V( xmin, xthickness, ymax, plusY, 0, 1 ), // 6
							V( xmax, xthickness, ymax, plusY, 1, 1 ), // 7

							// j=2, left
							V( xmin, xthickness, ymin, minusX, 0, 0 ), // 8
							V( xmin, 0, ymin, minusX, 0, 1 ), // 9
							V( xmin, 0, ymax, minusX, s1, 1 ), // 10
							V( xmin, xthickness, ymax, minusX, s1, 0 ), // 11

							// j=3, front
							V( xmin, 0, ymax, plusZ, s1, 1 ), // 12 
							V( xmax, 0, ymax, plusZ, s2, 1 ), // 13
							V( xmax, xthickness, ymax, plusZ, s2, 0 ), // 14
							V( xmin, xthickness, ymax, plusZ, s1, 0 ), // 15

							// j=4, right
							V( xmax, 0, ymin, plusX, s3, 1 ), // 16
							V( xmax, xthickness, ymin, plusX, s3, 0 ), // 17
							V( xmax, xthickness, ymax, plusX, s2, 0 ), // 18
							V( xmax, 0, ymax, plusX, s2, 1 ), // 19

							// j=5, back
							V( xmin, xthickness, ymin, minusZ, 1, 0 ), // 20
							V( xmax, xthickness, ymin, minusZ, s3, 0 ), // 21
							V( xmax, 0, ymin, minusZ, s3, 1 ), // 22
							V( xmin, 0, ymin, minusZ, 1, 1 ), // 23
						};

						var indices = new int[]
						{
							0, 1, 2, 2, 3, 0, // Bottom
							4, 5, 6, 6, 7, 4, // Top
							8, 9, 10, 10, 11, 8, // Left
							12, 13, 14, 14, 15, 12, // Front
							16, 17, 18, 18, 19, 16, // Right
							20, 21, 22, 22, 23, 20 // Back
						};

						var surfaceGroups = new TriangleList[]
						{
							new TriangleList( 0, 2 ), // Bottom
							new TriangleList( 6, 2 ), // Top
							new TriangleList( 12, 8 ) // Sides
						};

						mesh = new Mesh( vertices, indices, surfaceGroups,
										 new AABB3F( new Vect3F( ( float )xmin, 0, ( float )ymin ), new Vect3F( ( float )xmax, ( float )xthickness, ( float )ymax ) ) );
					}

					if( context.EvaluateEdges )
					{
						edgeData = new EdgeData( 36 );
						// Opposite halfedges are copied only when a polyhedron exists, whether it
						// was built above or passed in through the ref parameter.
						if( polyhedron != null )
						{
							edgeData.OppositeHalfedges = polyhedron.OppositeHalfedges;
						}
						// Twelve halfedges are marked hard, one on each box edge, and six are
						// marked inner, one on the diagonal of each face.
						edgeData.Hard( new int[] { 19, 1, 7, 13, 18, 0, 6, 12, 24, 25, 27, 28 } );
						edgeData.Inner( new int[] { 23, 5, 11, 17, 29, 35 } );
					}

					faceDefinition = new RectangularFaceGroupDefinition( 0, 6 );
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public override IVisualMaterial[] MapMaterials( IVisualMaterial[] givenParameters, int totalMPCount )
		{
			// Only the first two materials are read. One material fills all three slots. With two,
			// the first goes to slots 0 and 1 and the second to slot 2. An empty array throws.
			switch( System.Math.Min( givenParameters.Length, 2 ) )
			{
				case 1:
					return new IVisualMaterial[] { givenParameters[ 0 ], givenParameters[ 0 ], givenParameters[ 0 ] };
				case 2:
					return new IVisualMaterial[] { givenParameters[ 0 ], givenParameters[ 0 ], givenParameters[ 1 ] };
				default:
					throw new MaterialParameterCountMismatchException( "Cuboid" );
			}
		}
	}
}
