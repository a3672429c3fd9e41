/*
 * Builds a prism's mesh and halfedge polyhedron by extruding a counter-clockwise profile from z 0
 * to the given height. Both outputs share one index order: the bottom cap (triangulation
 * reversed), then the top cap (triangulation shifted by the vertex count), then six entries per
 * loop vertex for the side walls, contour before holes. Mesh walls get their own vertices with
 * per-slot normals and distance-based u values. The polyhedron reuses the cap vertices, and
 * ConstructPolyhedronIndicesForPolyline links every side halfedge to its opposite, using TURN to
 * address the reversed bottom cap.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils.Collections;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives
{
	sealed class PrismManager : PrimitiveManager<PrismParameters>
	{
		public static readonly PrismManager Instance = new PrismManager();

		/// <summary>
		/// Both meshes and polyhedra can be built, so the base passes a context that may request
		/// either.
		/// </summary>
		protected override ModelElements DefinedModelElements{get{return ModelElements.Meshes | ModelElements.Polyhedrons;}}

		protected override void CreateGeometry(PrismParameters parameters, PrimitiveEvaluationContext context, ref Welnevan.VisualModeler3.GeometryModeling.Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
		{
			ProfileShape vShape = parameters.BaseShape.EvaluateProfile(context);
			// The reversed bottom cap and the swapped hole windings below rely on this fixed
			// orientation.
			vShape.OrientCounterClockwise();

			int[] vIdxTriangles = vShape.Triangulation;
			// This counts indices, not triangles: two triangles give 6.
			int vTriCount = vIdxTriangles.Length;

			int vVCount = vShape.TotalVertexCount;
			int vNCount = vShape.TotalNormalCount;

			double vHeight = parameters.Height;

			Loop[] vHoles = vShape.Holes;

			Loop vContour = vShape.Contour;
			
			ModelElements vModelingLevel = context.ModelingLevel;

			Vect3[] vPoints = null;
			int[] vHalfedge = null;
			int[] vOpposite = null;

			VertexPNT[] meshVertices = null;
			int[] meshIndices = null;

			if(vModelingLevel.EvaluateMeshes())
			{
				// Vertex layout: bottom cap [0,V), top cap [V,2V), side bottoms [2V,2V+N), side
				// tops [2V+N,2V+2N), where V is vVCount and N is vNCount.
				meshVertices = new VertexPNT[vVCount*2+vShape.TotalNormalCount*2];
				meshIndices = new int[vTriCount*2+vVCount*6];

				// The bottom cap is reversed so it winds opposite to the top cap.
				vIdxTriangles.ReverseCopyInto(meshIndices);
				for(int i=0; i<vIdxTriangles.Length; ++i)
					meshIndices[i+vTriCount] = vIdxTriangles[i]+vVCount;

			}

			if(vModelingLevel.EvaluatePolyhedron())
			{
				// The points are the bottom ring followed by the top ring. The halfedge and
				// opposite arrays match the mesh index layout in size and order.
				vPoints = new Vect3[vShape.TotalVertexCount*2];
				vHalfedge = new int[vTriCount*2+vVCount*6];
				vOpposite = new int[vHalfedge.Length];
				Dictionary<Int32PairC,int> vPolygonAdjacency;
				// vHEContainer holds, for each index of the unreversed triangulation, the index of
				// its opposite, or -1 on a boundary edge. vPolygonAdjacency is read below to find
				// the cap halfedge for a given pair of loop vertices.
				int[] vHEContainer = GeometryModelingUtils.ConstuctOppositeContainer(vIdxTriangles, out vPolygonAdjacency);

				vIdxTriangles.ReverseCopyInto(vHalfedge);
				// Bottom-cap position i holds the unreversed edge at TURN(i), and its partner is
				// moved back into reversed positions. -1 boundary entries are later overwritten by
				// the side walls.
				for(int i=0; i<vHEContainer.Length; ++i)
				{
					int n = vHEContainer[TURN(vTriCount,i)];
					vOpposite[i] = n==-1 ? -1 : TURN(vTriCount, n);
				}

				// The top cap is the triangulation shifted by vTriCount, so opposite indices shift
				// by the same amount.
				for(int i=0; i<vIdxTriangles.Length; ++i)
				{
					{
						vHalfedge[i+vTriCount] = vIdxTriangles[i]+vVCount;
						int n = vHEContainer[i];
						vOpposite[i+vTriCount] = n==-1 ? -1 : n+vTriCount;
					}
				}
				int vBaseHalfedgeIdx = 2*vTriCount;

				int vContourCount = vContour.Vertices.Length;
				int vHolePos = 0;

				ConstructPolyhedronIndicesForPolyline(vTriCount, vVCount, vHalfedge, vOpposite, vPolygonAdjacency, vBaseHalfedgeIdx, vContourCount, vHolePos);

				// Each hole's vertices follow the previous loop's in index space, and its side
				// halfedges follow the previous loop's 6 per vertex.
				for(int i=0; i<vHoles.Length; ++i)
				{
					vHolePos += vContourCount;
					vBaseHalfedgeIdx += vContourCount*6;
					vContourCount = vHoles[i].Vertices.Length;
					ConstructPolyhedronIndicesForPolyline(vTriCount, vVCount, vHalfedge, vOpposite, vPolygonAdjacency, vBaseHalfedgeIdx, vContourCount, vHolePos);
				}

			}

			Vect3F normalBase = -Vect3F.UnitZ;
			Vect3F normalTop = Vect3F.UnitZ;

			Vect2[] baseVertices = vContour.Vertices;
			for(int i=0; i<baseVertices.Length; ++i)
			{
				Vect2 pos = baseVertices[i];
				Vect3 posBase = new Vect3(pos, 0d);
				Vect3 posTop = new Vect3(pos, vHeight);

				if(vModelingLevel.EvaluatePolyhedron())
				{
					vPoints[i] = posBase;
					vPoints[i+vVCount] = posTop;
				}

				if(vModelingLevel.EvaluateMeshes())
				{
					// Cap vertices use their x,y position as texture coordinates, a planar
					// mapping.
					meshVertices[i] = new VertexPNT(posBase, normalBase, pos);
					meshVertices[i+vVCount] = new VertexPNT(posTop, normalTop, pos);
				}
			}

			// Hole vertices are written after the contour, in the same order the triangulation
			// indices assume.
			int vBaseIdx = vContour.Vertices.Length;
			for(int i=0; i<vHoles.Length; ++i)
			{
				baseVertices = vHoles[i].Vertices;
				for(int j=0; j<baseVertices.Length; ++j)
				{
					Vect2 pos = baseVertices[j];
					Vect3 posBase = new Vect3(pos, 0d);
					Vect3 posTop = new Vect3(pos, vHeight);

					if(vModelingLevel.EvaluatePolyhedron())
					{
						vPoints[vBaseIdx] = posBase;
						vPoints[vBaseIdx+vVCount] = posTop;
					}

					if(vModelingLevel.EvaluateMeshes())
					{
						meshVertices[vBaseIdx] = new VertexPNT(posBase, normalBase, pos);
						meshVertices[vBaseIdx+vVCount] = new VertexPNT(posTop, normalTop, pos);
					}
					
					++vBaseIdx;
				}
			}

			if(vModelingLevel.EvaluateMeshes())
			{
				int meshIndexBase = vTriCount*2;
				int meshVIndexBase = vVCount*2;

				Loop polyline = vContour;

				ConstructMeshSideForPolyline(vNCount, (float)vHeight, meshVertices, meshIndices, meshIndexBase, meshVIndexBase, polyline, false);

				foreach(Loop hole in vHoles)
				{
					// Side indices advance by six per vertex of the previous loop, and side
					// vertices by that loop's Normals length. This requires Normals.Length to
					// equal the number of slots ConstructMeshSideForPolyline writes for that loop.
					meshIndexBase += (6*polyline.Vertices.Length);
					meshVIndexBase += polyline.Normals.Length;
					polyline = hole;

					ConstructMeshSideForPolyline(vNCount, (float)vHeight, meshVertices, meshIndices, meshIndexBase, meshVIndexBase, polyline, true);

				}
			}

			if(vModelingLevel.EvaluateMeshes())
			{
				var vSurfaceGroups = new TriangleList[3];
				// The second arguments match each block's triangle count: the sides form 2*vVCount
				// triangles from 6*vVCount indices, and each cap has vTriCount/3.
				vSurfaceGroups[0] = new TriangleList(2*vTriCount, 2*vVCount);
				vSurfaceGroups[1] = new TriangleList(vTriCount, vTriCount/3);
				vSurfaceGroups[2] = new TriangleList(0, vTriCount/3);

				// With a negative height the top lies below the base, so every triangle's winding
				// is flipped to keep the faces pointing outward.
				if(vHeight < 0)
					for(int i=0; i<meshIndices.Length; i+=3)
						Array.Reverse(meshIndices, i, 3);

				Mesh vMesh = new Mesh(
					meshVertices,
					meshIndices,
					vSurfaceGroups, new Welnevan.MathF.Geometry.AABB3F(meshVertices)
					);
				
				mesh = vMesh;


			}

			if(vModelingLevel.EvaluatePolyhedron())
			{
				TriangleList[] vSurfaceGroups = new TriangleList[3];
				vSurfaceGroups[0] = new TriangleList(2*vTriCount, 2*vVCount);
				vSurfaceGroups[1] = new TriangleList(vTriCount, vTriCount/3);
				vSurfaceGroups[2] = new TriangleList(0, vTriCount/3);
				
				polyhedron = new Welnevan.VisualModeler3.GeometryModeling.Polyhedron
					{
						Vertices = vPoints,
						Halfedge2Vertex = vHalfedge,
						OppositeHalfedges = vOpposite,
						SurfaceGroups = vSurfaceGroups
					};
			}
		}

		/// <summary>
		/// Writes a loop's wall vertices and quads. Each vertex gets one slot, a sharp vertex after
		/// the first gets a second slot, and vertex 0 gets a closing slot. For a square with four
		/// sharp corners that makes 1+3*2+1=8 slots, and the quads start at slots 0, 2, 4 and 6.
		/// </summary>
		static void ConstructMeshSideForPolyline(
			int normalCount,
			float height,
			VertexPNT[] meshVertices, 
			int[] meshIndices, 
			int meshIndexBase, 
			int meshVIndexBase, 
			Loop polyline,
			bool ishole)
		{
			int lPolylineSize = polyline.Vertices.Length;
			int lPolylineSizeExceptLast = lPolylineSize-1;
			Vect2F[] lPNormals = Vect2F.ToVect2FArray(polyline.Normals);
			Vect2F[] lPVertices = Vect2F.ToVect2FArray(polyline.Vertices);
			double[] lPDistances = polyline.DistanceData;
			bool[] lPSmoothMask = polyline.SmoothMask;

			float lActUVDist = 0f;
			float lMaxUVDist = height;
			int lActPosition = 0;
			AddTopBottomVertices(meshVIndexBase, normalCount, meshVertices, lActPosition, lPNormals, lPVertices, lActUVDist, lMaxUVDist, 0, ishole);
			// u grows by each edge's length, so the texture runs along the perimeter in distance
			// units.
			lActUVDist += (float)lPDistances[0];

			for(int i=1; i<lPVertices.Length ; ++i)
			{
				++lActPosition;
				AddTopBottomVertices(meshVIndexBase, normalCount, meshVertices, lActPosition, lPNormals, lPVertices, lActUVDist, lMaxUVDist, i, ishole);

				if(!lPSmoothMask[i])
				{
					++lActPosition;
					AddTopBottomVertices(meshVIndexBase, normalCount, meshVertices, lActPosition, lPNormals, lPVertices, lActUVDist, lMaxUVDist, i, ishole);
				}

				lActUVDist += (float)lPDistances[i];
			}

			// Vertex 0 is repeated with u equal to the full perimeter, which closes the seam with
			// its own texture coordinate.
			++lActPosition;
			AddTopBottomVertices(meshVIndexBase, normalCount, meshVertices, lActPosition, lPNormals, lPVertices, lActUVDist, lMaxUVDist, 0, ishole);

			int i0, i1, i2, i3, i4, i5;

			// Each quad is two triangles, (b, b+1, b+N+1) and (b+N+1, b+N, b), where b is a bottom
			// slot and b+N is the top slot above it.
			int lTopVIdxBase = meshVIndexBase;
			int lBottomVIdxOffset = normalCount+1;
			int lOppVIdxOffset = normalCount;

			if(!ishole)
			{
				i0 = 0;
				i1 = 1;
				i2 = 2;
				i3 = 3;
				i4 = 4;
				i5 = 5;
			}
			else
			{
				// Hole loops swap two entries in each triangle, which reverses the winding of
				// their walls.
				i0 = 1;
				i1 = 0;
				i2 = 2;
				i3 = 4;
				i4 = 3;
				i5 = 5;
			}

			for( int i=0; i<lPolylineSize; ++i )
			{
				int lIdxBase = meshIndexBase+6*i;
				meshIndices[lIdxBase+i0] = lTopVIdxBase;
				meshIndices[lIdxBase+i1] = lTopVIdxBase+1;
				meshIndices[lIdxBase+i2] = lTopVIdxBase+lBottomVIdxOffset;
				meshIndices[lIdxBase+i3] = lTopVIdxBase+lBottomVIdxOffset;
				meshIndices[lIdxBase+i4] = lTopVIdxBase+lOppVIdxOffset;
				meshIndices[lIdxBase+i5] = lTopVIdxBase;

				if(i < lPolylineSizeExceptLast)
					lTopVIdxBase += (lPSmoothMask[i+1] ? 1 : 2);
				
			}
		}

		/// <summary>
		/// The slot at startVIndex+normalIdx gets the bottom vertex (z and v are 0), and the slot
		/// normalCount further gets the top vertex, where z and v both equal h.
		/// </summary>
		static void AddTopBottomVertices(
			int startVIndex, 
			int normalCount,
			VertexPNT[] meshVertices, 
			int normalIdx,
			Vect2F[] normals,
			Vect2F[] positions, 
			float u, 
			float h,
			int positionIdx, bool ishole)
		{
			Vect2F pos = positions[positionIdx];
			Vect2F nrm = normals[normalIdx];
			// The normal is negated for hole loops, matching their reversed quad winding.
			if(ishole) nrm.Negate();

			int vPoseIdxBase = startVIndex+normalIdx;
			
			meshVertices[vPoseIdxBase] = V(pos, nrm, u, 0);
			meshVertices[vPoseIdxBase+normalCount] = V(pos, h, nrm, u, h);
		}

		/// <summary>
		/// Fills six side halfedges per loop vertex and links their opposites. Pairs inside a quad
		/// are three apart, while neighbouring quads are nine apart, so the first and last quads
		/// wrap to each other. Every loop edge, given as a vertex pair, must be a key in
		/// polygonAdjacency or the lookup throws.
		/// </summary>
		static void ConstructPolyhedronIndicesForPolyline(int triCount, int vertexCount, int[] halfedges, int[] opposite, Dictionary<Int32PairC,int> polygonAdjacency, int startIndex, int polylineSize, int polylineStartIndex)
		{
			int polylineSizeExceptLast = polylineSize-1;

			int uhePos = polylineStartIndex;
			// The contour always starts at index 0, so a positive start index means a hole, which
			// is wound in reverse.
			bool isUpperHoleQuad = uhePos > 0;

			int vElementDistance = vertexCount+1;
			int vElementDistanceUpperRight = vertexCount;

			int i0UpperLeft;
			int i1UpperRight;
			int i2TriangleOneRight;
			int i3TriangleOneLeft;
			int i4TriangleTwoRight;
			int i5TriangleTwoLeft;

			int i4TriangleTwoNeighbor;
			int i2TriangleOneNeighbor;
			int i3TriangleOneOpposite;

			int i5TriangleTwoOpposite;

			if(!isUpperHoleQuad)
			{
				i0UpperLeft = 0;
				i1UpperRight = 1;
				i2TriangleOneRight = 2;
				i3TriangleOneLeft = 3;
				i4TriangleTwoRight = 4;
				i5TriangleTwoLeft = 5;

				i4TriangleTwoNeighbor = 4;
				i2TriangleOneNeighbor = 1;
				i3TriangleOneOpposite = 2;

				i5TriangleTwoOpposite = 5;
			}
			else
			{
				i0UpperLeft = 1;
				i1UpperRight = 0;
				i2TriangleOneRight = 2;
				i3TriangleOneLeft = 4;
				i4TriangleTwoRight = 3;
				i5TriangleTwoLeft = 5;

				i4TriangleTwoNeighbor = 5;
				i2TriangleOneNeighbor = 2;
				i3TriangleOneOpposite = 1;

				i5TriangleTwoOpposite = 4;
			}

			int vHalfedgeOffset = startIndex;

			int vRightUpperVertex = uhePos;
			halfedges[vHalfedgeOffset+i0UpperLeft] = vRightUpperVertex;
			halfedges[vHalfedgeOffset+i1UpperRight] = vRightUpperVertex+1;
			halfedges[vHalfedgeOffset+i2TriangleOneRight] = vRightUpperVertex+vElementDistance;
			halfedges[vHalfedgeOffset+i3TriangleOneLeft] = vRightUpperVertex+vElementDistance;
			halfedges[vHalfedgeOffset+i4TriangleTwoRight] = vRightUpperVertex+vElementDistanceUpperRight;
			halfedges[vHalfedgeOffset+i5TriangleTwoLeft] = vRightUpperVertex;

			Int32PairC vQuadrilateral = new Int32PairC(polylineStartIndex, polylineStartIndex+1);

			// Entry +0 is linked both ways with the bottom cap halfedge on the same loop edge,
			// whose position is translated through TURN.
			int vForwardEdge = opposite[vHalfedgeOffset] = TURN(triCount, polygonAdjacency[vQuadrilateral]);
			opposite[vHalfedgeOffset] = vForwardEdge;
			opposite[vForwardEdge] = vHalfedgeOffset;

			// For the contour, +1 pairs with +10, which is the next quad's +4. Holes use +2 and
			// +11 (the next quad's +5) instead.
			int vSofortEdge = opposite[vHalfedgeOffset+i2TriangleOneNeighbor] = (vHalfedgeOffset+i2TriangleOneNeighbor+9);
			int vLeftVerticleEdge = opposite[vHalfedgeOffset+i3TriangleOneOpposite] = (vHalfedgeOffset+i3TriangleOneOpposite+3);
			// Entry +3 is linked both ways with the top cap halfedge, which needs only the
			// vTriCount shift.
			int vOppositeEdge = opposite[vHalfedgeOffset+3] = (polygonAdjacency[vQuadrilateral]+triCount);
			opposite[vOppositeEdge] = vHalfedgeOffset+3;

			// The first quad's back neighbour is the last quad, 6*(size-1) further on.
			int vShiftAfterEdge = opposite[vHalfedgeOffset+i4TriangleTwoNeighbor] = startIndex+6*(polylineSizeExceptLast)+(i4TriangleTwoNeighbor-3);

			int vRightVerticleEdge = opposite[vHalfedgeOffset+i5TriangleTwoOpposite] = vHalfedgeOffset+i5TriangleTwoOpposite-3;

			for(int i=1; i<polylineSizeExceptLast; ++i)
			{
				vHalfedgeOffset = startIndex+6*i;
				vRightUpperVertex = uhePos+i;
				halfedges[vHalfedgeOffset+i0UpperLeft] = vRightUpperVertex;
				halfedges[vHalfedgeOffset+i1UpperRight] = vRightUpperVertex+1;
				halfedges[vHalfedgeOffset+i2TriangleOneRight] = vRightUpperVertex+vElementDistance;
				halfedges[vHalfedgeOffset+i3TriangleOneLeft] = vRightUpperVertex+vElementDistance;
				halfedges[vHalfedgeOffset+i4TriangleTwoRight] = vRightUpperVertex+vElementDistanceUpperRight;
				halfedges[vHalfedgeOffset+i5TriangleTwoLeft] = vRightUpperVertex;

				vQuadrilateral = new Int32PairC(polylineStartIndex+i, polylineStartIndex+i+1);

				vForwardEdge = opposite[vHalfedgeOffset] = TURN(triCount, polygonAdjacency[vQuadrilateral]);
				opposite[vHalfedgeOffset] = vForwardEdge;
				opposite[vForwardEdge] = vHalfedgeOffset;

				vSofortEdge = opposite[vHalfedgeOffset+i2TriangleOneNeighbor] = (vHalfedgeOffset+i2TriangleOneNeighbor+9);
				vLeftVerticleEdge = opposite[vHalfedgeOffset+i3TriangleOneOpposite] = (vHalfedgeOffset+i3TriangleOneOpposite+3);
				vOppositeEdge = opposite[vHalfedgeOffset+3] = (polygonAdjacency[vQuadrilateral]+triCount);
				opposite[vOppositeEdge] = vHalfedgeOffset+3;

				vShiftAfterEdge = opposite[vHalfedgeOffset+i4TriangleTwoNeighbor] = vHalfedgeOffset+i4TriangleTwoNeighbor-9;

				vRightVerticleEdge = opposite[vHalfedgeOffset+i5TriangleTwoOpposite] = vHalfedgeOffset+i5TriangleTwoOpposite-3;
			}

			// The last quad connects the loop's final vertex back to its first, closing the ring.
			vHalfedgeOffset = startIndex+6*polylineSizeExceptLast;

			halfedges[vHalfedgeOffset+i0UpperLeft] = uhePos+polylineSizeExceptLast;
			halfedges[vHalfedgeOffset+i1UpperRight] = uhePos;
			halfedges[vHalfedgeOffset+i2TriangleOneRight] = uhePos+vertexCount;
			halfedges[vHalfedgeOffset+i3TriangleOneLeft] = uhePos+vertexCount;
			halfedges[vHalfedgeOffset+i4TriangleTwoRight] = uhePos+polylineSizeExceptLast+vertexCount;
			halfedges[vHalfedgeOffset+i5TriangleTwoLeft] = uhePos+polylineSizeExceptLast;

			vQuadrilateral = new Int32PairC(polylineStartIndex, polylineStartIndex+polylineSizeExceptLast);

			vForwardEdge = opposite[vHalfedgeOffset] = TURN(triCount, polygonAdjacency[vQuadrilateral]);
			opposite[vForwardEdge] = vHalfedgeOffset;

			// The forward neighbour wraps to the first quad's matching entry.
			vSofortEdge = opposite[vHalfedgeOffset+i2TriangleOneNeighbor] = startIndex+i2TriangleOneNeighbor+3;
			vLeftVerticleEdge = opposite[vHalfedgeOffset+i3TriangleOneOpposite] = (vHalfedgeOffset+i3TriangleOneOpposite+3);
			vOppositeEdge = opposite[vHalfedgeOffset+3] = (polygonAdjacency[vQuadrilateral]+triCount);
			opposite[vOppositeEdge] = vHalfedgeOffset+3;

			vShiftAfterEdge = opposite[vHalfedgeOffset+i4TriangleTwoNeighbor] = vHalfedgeOffset+i4TriangleTwoNeighbor-9;

			vRightVerticleEdge = opposite[vHalfedgeOffset+i5TriangleTwoOpposite] = vHalfedgeOffset+i5TriangleTwoOpposite-3;
		}

		/// <summary>
		/// Returns the position of an edge within the reversed copy of an n-entry triangulation;
		/// applying it twice gives back i. For n=6: TURN(6,0)=4, TURN(6,4)=0 and TURN(6,1)=3, using
		/// integer division.
		/// </summary>
		static int TURN(int n, int i)
		{
			// - i, weil halfedges im Uhrzeigersinn orientiert sind
			int lCalc = n-i;
			return 3*((lCalc-1)/3) + (lCalc+1)%3;
		}

		/// <summary>
		/// The same one-to-three material expansion as the shared helper, whose count errors report
		/// "Prism".
		/// </summary>
		public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
		{
			return MapMaterialsTopBottomSide(givenParameters);
		}
	}
}
