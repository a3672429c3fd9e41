/*
 * Builds the render mesh of a pyramid. Its base is a profile, possibly with holes, at Z = 0, and
 * its apex sits at the parameters' Apex in X and Y and at Height in Z. The vertex buffer holds the
 * base vertices, then one apex copy per base vertex carrying the normal of its side triangle, then
 * rim vertices for the sides, one per profile normal. The index buffer holds the base
 * triangulation followed by one side triangle per base vertex.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using System;

namespace Welnevan.VisualModeler3.Primitives
{
	internal sealed class PyramidManager : PrimitiveManager<PyramidParameters>
	{
		public static readonly PyramidManager Instance = new PyramidManager();

		protected override ModelElements DefinedModelElements
		{
			get { return ModelElements.Meshes; }
		}

		protected override void CreateGeometry( PyramidParameters parameters, PrimitiveEvaluationContext context, ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition )
		{
			var profile = parameters.BaseShape.EvaluateProfile( context );
			profile.OrientCounterClockwise();
			int[] baseTriangles = profile.Triangulation;
			int baseTriCount = baseTriangles.Length;
			int baseVertexCount = profile.TotalVertexCount;

			double height = parameters.Height;
			var apex3 = new Vect3( parameters.Apex, parameters.Height );
			var apex = new Vect3F( apex3 );

			var holes = profile.Holes;
			var extContour = profile.Contour;

			var modelingLevel = context.ModelingLevel;

			VertexPNT[] vertexBuffer = null;
			int[] indexBuffer = null;
			if( modelingLevel.EvaluateMeshes() )
			{
				// For n base vertices and N profile normals, the buffer holds n + n + N vertices,
				// and the indices are the base triangulation plus 3 * n side entries.
				vertexBuffer = new VertexPNT[ baseVertexCount * 2 + profile.TotalNormalCount ];
				indexBuffer = new int[ baseTriCount + baseVertexCount * 3 ];

				baseTriangles.ReverseCopyInto( indexBuffer );
			}
			Vect3F nBottom = -Vect3F.UnitZ;

			var vertices = extContour.Vertices;
			for( int i = 0; i < vertices.Length; i++ ) // the upper part of the base
			{
				Vect2F v0 = ( Vect2F )vertices[ i ];

				var V0 = new Vect3F( v0, 0 );
				var V1 = new Vect3F( ( Vect2F )vertices[ ( i + 1 ) % vertices.Length ], 0 );

				if( modelingLevel.EvaluateMeshes() )
				{
					vertexBuffer[ i ] = new VertexPNT( V0, nBottom, v0 );
					vertexBuffer[ i + baseVertexCount ] = new VertexPNT( apex, Vect3F.Cross( V0 - apex, V1 - apex ).Normalized, v0 );
				}
			}

			int vertexOffset = vertices.Length;
			for( int j = 0; j < holes.Length; j++ )
			{
				vertices = holes[ j ].Vertices;
				for( int i = 0; i < vertices.Length; i++ ) // the upper part of the base
				{
					Vect2 v0 = vertices[ i ];

					var V0 = new Vect3F( ( Vect2F )v0, 0 );
					var V1 = new Vect3F( ( Vect2F )vertices[ ( i + 1 ) % vertices.Length ], 0 );

					if( modelingLevel.EvaluateMeshes() )
					{
						vertexBuffer[ vertexOffset + i ] = new VertexPNT( V0, nBottom, ( Vect2F )v0 );
						vertexBuffer[ vertexOffset + i + baseVertexCount ] = new VertexPNT( ( Vect3F )apex3, Vect3F.Cross( V0 - apex, V1 - apex ).Normalized, default( Vect2F ) );
					}
				}
				vertexOffset += vertices.Length;
			}

			if( modelingLevel.EvaluateMeshes() )
			{
				// pass 1: non planar sides

				int startFaceIndex = baseTriCount;
				int startVertexIndexOfSide = baseVertexCount * 2;
				var polyline = profile.Contour;

				ConstructMeshSideForPolyline( baseVertexCount, vertexBuffer, indexBuffer, startFaceIndex, startVertexIndexOfSide, polyline, false );

				foreach( var hole in profile.Holes )
				{
					// Each loop wrote one triangle per vertex and used one rim vertex per normal,
					// so both start positions move past the previous loop.
					startFaceIndex += 3 * polyline.Vertices.Length;
					startVertexIndexOfSide += polyline.Normals.Length;

					polyline = hole;
					ConstructMeshSideForPolyline( baseVertexCount, vertexBuffer, indexBuffer, startFaceIndex, startVertexIndexOfSide, polyline, true );
				}

				// Offsets are index positions and counts are triangles: the sides start after the
				// base triangulation and have one triangle per base vertex.
				var surfaceGroups = new TriangleList[]
				{
					new TriangleList( baseTriCount, baseVertexCount ), // Sides
					new TriangleList( 0, baseTriCount / 3 ) // Bottom
				};

				// A negative height puts the apex below the base, which mirrors the winding.
				// Reversing a range of aligned triples turns [a,b,c,d,e,f] into [f,e,d,c,b,a],
				// which flips every triangle.
				if( height < 0 )
				{
					Array.Reverse( indexBuffer, 0, baseTriCount );
					Array.Reverse( indexBuffer, baseTriCount, indexBuffer.Length - baseTriCount );
				}

				mesh = new Mesh( vertexBuffer, indexBuffer, surfaceGroups, new AABB3F( vertexBuffer ) );
			}

			context.ModelingLevel.EvaluatePolyhedron();
		}

		/// <summary>
		/// Writes one side triangle per loop vertex, made of a rim vertex, the next rim vertex and
		/// the apex copy idx0, and gives that apex copy the running length as U with V of 1. Where
		/// the smooth mask is false, a second rim vertex with the next normal is added at the same
		/// point, so the faces meeting there keep separate normals. A closing rim vertex repeats
		/// vertex 0. A four-vertex loop with corners 1 to 3 sharp uses normal indices 0 to 7.
		/// </summary>
		private static void ConstructMeshSideForPolyline( int offset, VertexPNT[] vertexBuffer, int[] indexBuffer, int meshIndexBase, int meshVIndexBase, Loop polyline, bool isHole )
		{
			var normals = polyline.Normals;
			var projectedVertices = polyline.Vertices;
			var lengths = polyline.DistanceData;
			var mask = polyline.SmoothMask;

			float currentLength = 0;

			int normalIdx = 0;

			int meshIdx = meshIndexBase;

			// For the outer contour, meshVIndexBase is 2 * offset, so this equals offset + i, the
			// apex copy of vertex i.
			int idx0 = meshVIndexBase - offset;

			AddSideVertex( meshVIndexBase, vertexBuffer, ( Vect2F )normals[ normalIdx ], ( Vect2F )projectedVertices[ 0 ], 0, isHole );
			indexBuffer[ meshIdx++ ] = meshVIndexBase;
			indexBuffer[ meshIdx++ ] = meshVIndexBase + 1;
			indexBuffer[ meshIdx++ ] = idx0;
			vertexBuffer[ idx0 ].Texture = new Vect2F( currentLength, 1 );

			for( int i = 1; i < projectedVertices.Length; i++ )
			{
				idx0 = meshVIndexBase - offset + i;

				++normalIdx;

				AddSideVertex( meshVIndexBase + normalIdx, vertexBuffer, ( Vect2F )normals[ normalIdx ], ( Vect2F )projectedVertices[ i ], currentLength, isHole );

				if( !mask[ i ] )
				{
					++normalIdx;
					AddSideVertex( meshVIndexBase + normalIdx, vertexBuffer, ( Vect2F )normals[ normalIdx ], ( Vect2F )projectedVertices[ i ], currentLength, isHole );
				}

				currentLength += ( float )lengths[ i ];

				indexBuffer[ meshIdx++ ] = meshVIndexBase + normalIdx;
				indexBuffer[ meshIdx++ ] = meshVIndexBase + normalIdx + 1;
				indexBuffer[ meshIdx++ ] = idx0;
				vertexBuffer[ idx0 ].Texture = new Vect2F( currentLength, 1 );
			}

			++normalIdx;

			AddSideVertex( meshVIndexBase + normalIdx, vertexBuffer, ( Vect2F )normals[ normalIdx ], ( Vect2F )projectedVertices[ 0 ], currentLength, isHole );
		}

		private static void AddSideVertex( int vertexBufferIndex, VertexPNT[] vertexBuffer, Vect2F normal, Vect2F XYProjectedVertex, float texCoordU, bool isHole )
		{
			// A hole's normal is passed through Negate before the vertex is written.
			if( isHole )
			{
				normal.Negate();
			}
			vertexBuffer[ vertexBufferIndex ] = V( XYProjectedVertex, normal, texCoordU, 0 );
		}

		public override IVisualMaterial[] MapMaterials( IVisualMaterial[] givenParameters, int totalMPCount )
		{
			return MapMaterialsBottomSide( givenParameters, "Pyramid" );
		}
	}
}
